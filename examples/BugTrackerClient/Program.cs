/*
 * Starts an HttpListener on a free loopback port, points the bug-tracker client at it through
 * in-memory configuration and dependency injection, and then makes three calls in turn. Serve runs
 * on a background task and answers two routes with fixed JSON bodies and every other path with
 * 404. Main returns 0 only when GetBugById(404) throws RequestException, and 1 when that call
 * returns normally; any other exception leaves Main. The listener has to be running before the
 * first call, because the client's URL carries the probed port.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Allabex.BugzillaService.Client;
using Allabex.Services.Common.Exceptions;
using Allabex.Services.Common.Proxy;
using Allabex.Services.Common.SslPolicy;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BugTrackerClient
{
    /// <summary>
    /// Registers the bug-tracker client against a small HttpListener service on 127.0.0.1, makes
    /// two calls and shows a failed answer arriving as RequestException.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main()
        {
            // Port 0 makes the OS choose a free port; the probe is stopped right away so that
            // HttpListener can bind to that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            // HttpListener prefixes must end in '/'; the client URL below is the same path without
            // the slash, so its requests fall under this prefix.
            listener.Prefixes.Add($"http://127.0.0.1:{port}/bugzilla/");
            listener.Start();
            // Serve runs unawaited on the thread pool, and its loop ends once disposal stops the
            // listener when Main returns.
            _ = Task.Run(() => Serve(listener));

            // The client registration receives this configuration, whose URL is built from the
            // probed loopback port.
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["BugzillaService:Url"] = $"http://127.0.0.1:{port}/bugzilla",
                    ["BugzillaService:Timeout"] = "10",
                })
                .Build();
            var services = new ServiceCollection();
            // These are registered as singletons, so any service resolved below that depends on
            // them gets these same instances.
            services.AddSingleton<IServerCertificateValidator, TrustedHostsValidator>();
            services.AddSingleton(new ProxyProvider(null));
            services.AddHttpBugzillaServiceClient(configuration);
            // Disposing the provider at the end of Main also disposes the singletons it created.
            using var provider = services.BuildServiceProvider();
            var client = provider.GetRequiredService<HttpBugzillaServiceClient>();

            Console.WriteLine($"CheckAccess: {await client.CheckAccess()}");
            // The canned body "[{},{},{}]" holds three objects, so this prints "3 users" when each
            // object becomes one list entry.
            Console.WriteLine($"GetUsers: {(await client.GetUsers()).Count} users");
            try
            {
                await client.GetBugById(404);
                // Reaching this line means the 404 answer raised nothing, and exit code 1 reports
                // that.
                return 1;
            }
            catch (RequestException ex)
            {
                Console.WriteLine($"GetBugById(404) failed as expected: {ex.Message}");
                return 0;
            }
        }

        // Answers the routes the calls above use; anything else is 404.
        private static async Task Serve(HttpListener listener)
        {
            // IsListening becomes false once the listener is stopped or disposed, which ends the
            // loop.
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var path = context.Request.Url.AbsolutePath;
                Console.WriteLine($"  service got {context.Request.HttpMethod} {context.Request.RawUrl}");
                // Paths are matched exactly, including the /bugzilla prefix; any unlisted path
                // gets status 404 with a JSON message body.
                var (status, body) = path switch
                {
                    "/bugzilla/Bugzilla/v2.0/CheckAccess" => (200, "true"),
                    "/bugzilla/Bugzilla/v2.0/GetUsers" => (200, "[{},{},{}]"),
                    _ => (404, "{\"message\":\"not found\"}"),
                };
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes);
                // Close completes the response and releases the context, so the client sees the
                // end of the body.
                context.Response.Close();
            }
        }

        /// <summary>
        /// Accepts valid certificates, and any certificate of a host the client was told to trust.
        /// </summary>
        private sealed class TrustedHostsValidator : IServerCertificateValidator
        {
            /// <summary>
            /// Host names compare case-insensitively, so "LOCALHOST" and "localhost" count as one
            /// entry.
            /// </summary>
            private readonly HashSet<string> m_hosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Only the host of an absolute URL is kept, with port and path dropped; a relative or
            /// unparsable string adds nothing.
            /// </summary>
            public void AddTrustServerCertificates(string url)
            {
                if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
                {
                    // The lock is needed because additions and the validation callback can run on
                    // different threads.
                    lock (m_hosts)
                    {
                        m_hosts.Add(uri.Host);
                    }
                }
            }

            public Func<HttpRequestMessage, X509Certificate2, X509Chain, SslPolicyErrors, bool> ServerCertificateValidationCallback =>
                (request, certificate, chain, errors) =>
                {
                    lock (m_hosts)
                    {
                        return errors == SslPolicyErrors.None || m_hosts.Contains(request.RequestUri.Host);
                    }
                };
        }
    }
}
