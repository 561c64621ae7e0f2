#!/usr/bin/env bash
# Builds the site and its tests, then runs the tests under Mono (they start the site with start.sh).
set -eu
cd "$(dirname "$0")"
dotnet build src -v q -nologo
dotnet build tests -v q -nologo
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/LantaFen.Tests.dll "$@"
