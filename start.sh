#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:$PORT/ (default 8080): nginx in front of Mono's fastcgi
# server on $FCGI_PORT (default 9000). Builds the site and makes the database when they are missing.
# Both servers run in the foreground and stop with this script.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
app="$here/src"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
[ -f "$app/bin/LantaFen.dll" ] || dotnet build "$app" -v q -nologo
[ -f "$app/App_Data/LantaFen.db" ] || sqlite3 "$app/App_Data/LantaFen.db" < "$app/App_Data/LantaFen.sql"
run=$(mktemp -d)
sed -e "s|@RUN@|$run|g" -e "s|@APP@|$app|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
    "$here/nginx.conf" > "$run/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$app" /socket=tcp:127.0.0.1:"$FCGI_PORT" /loglevels=Error &
nginx -p "$run" -c "$run/nginx.conf" &
wait
