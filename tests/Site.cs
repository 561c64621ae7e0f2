/*
 * Runs the site as a separate process for the tests and hands them HTTP clients to drive it. The
 * constructor deletes the database file, starts start.sh with PORT and FCGI_PORT set to free
 * loopback ports, and polls "/" until it answers. xUnit builds one instance for the "site"
 * collection and disposes it after the last test. Tests build clients with Visitor or Customer and
 * call Get and Post, which block on each request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace LantaFen.Tests
{
    /// <summary>
    /// Starts the site as README does, on free loopback ports and a fresh database, and stops it after.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Two levels above the test binaries' folder is taken as the repository top that holds src
        /// and start.sh.
        /// </summary>
        static readonly string Top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        readonly Process start;
        public readonly Uri Root;

        public Site()
        {
            // File.Delete does nothing when the file is absent, so a first run works as well as a
            // repeat.
            File.Delete(Path.Combine(Top, "src", "App_Data", "LantaFen.db"));
            // Setting EnvironmentVariables on a ProcessStartInfo requires UseShellExecute to be
            // false.
            var info = new ProcessStartInfo("bash", Path.Combine(Top, "start.sh")) { UseShellExecute = false };
            int port = FreePort();
            info.EnvironmentVariables["PORT"] = port.ToString();
            // The OS only reports each port as free at the moment FreePort runs; nothing holds it
            // until the site binds it.
            info.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            Root = new Uri($"http://127.0.0.1:{port}/");
            start = Process.Start(info);
            // Polls up to 120 times, one second apart, so about two minutes. Connection failures
            // surface from .Result as AggregateException and are ignored, and a non-success status
            // just waits for the next try.
            using (var client = Visitor())
                for (int i = 0; i < 120; i++)
                {
                    try { if (client.GetAsync("/").Result.IsSuccessStatusCode) return; }
                    catch (AggregateException) { }
                    Thread.Sleep(1000);
                }
            // On timeout the started process is stopped before throwing.
            Dispose();
            throw new Exception("the site did not start");
        }

        static int FreePort()
        {
            // Port 0 asks the OS for any free port, which is read back and then released when the
            // listener stops.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A visitor with its own cookies, arriving from a page of the site.</summary>
        public HttpClient Visitor()
        {
            // One CookieContainer per client keeps each visitor's session apart. Redirects are
            // followed by default, so calls return the final page.
            var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Root };
            client.DefaultRequestHeaders.Referrer = Root;
            return client;
        }

        /// <summary>
        /// GetStringAsync throws on a non-success status, and .Result blocks and wraps that failure
        /// in AggregateException.
        /// </summary>
        public static string Get(HttpClient client, string path) => client.GetStringAsync(path).Result;

        /// <summary>Opens the form at path and posts the fields with the form's hidden ones, its anti-forgery token among them.</summary>
        public static string Post(HttpClient client, string path, Dictionary<string, string> fields, string action = null)
        {
            var page = Get(client, path);
            // Every form posted this way must carry the anti-forgery token, or the test fails
            // before posting.
            Assert.Contains("__RequestVerificationToken", page);
            // Hidden inputs must be written as name, type, value in that order. Fields the test
            // gives win over hidden ones of the same name, and the caller's dictionary is filled
            // in place.
            foreach (Match hidden in Regex.Matches(page, "name=\"([^\"]+)\" type=\"hidden\" value=\"([^\"]*)\""))
                if (!fields.ContainsKey(hidden.Groups[1].Value))
                    fields[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            // When action is given, the form is read from path but posted there, as AddressesTests
            // does to post a valid token to another address.
            var response = client.PostAsync(action ?? path, new FormUrlEncodedContent(fields)).Result;
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Every registration uses the same names, email and password "secret"; only the phone
        /// varies, and login takes the phone.
        /// </summary>
        public static string Register(HttpClient client, string phone) => Post(client, "/Clients/NewClient", new Dictionary<string, string>
            { ["FName"] = "Sara", ["LName"] = "Ahmadi", ["Phone"] = phone, ["Email"] = "sara@example.com", ["Password"] = "secret" });

        public static string Login(HttpClient client, string phone, string password = "secret") =>
            Post(client, "/Clients/Login", new Dictionary<string, string> { ["phone"] = phone, ["password"] = password });

        /// <summary>A visitor who has registered with this phone and logged in.</summary>
        public HttpClient Customer(string phone)
        {
            var client = Visitor();
            Register(client, phone);
            Login(client, phone);
            return client;
        }

        public void Dispose()
        {
            // Sends SIGTERM to the bash process running start.sh, then waits up to ten seconds for
            // it to exit.
            Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit(10000);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }
}
