/*
 * Tests the HTTP Bugzilla client against a one-shot local HTTP server. They check the request path
 * it builds, that a failed answer becomes a RequestException carrying the status and body, and the
 * base address that dependency injection gives when the configuration is empty. CallAsync starts
 * the listener, runs one client call, and returns both the path the server saw and whatever the
 * call threw.
 */
using System;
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
using Xunit;

namespace Allabex.BugzillaService.Client.Tests
{
    public class HttpBugzillaServiceClientTests
    {
        // Serves one request on 127.0.0.1 with the given answer and hands back the request's path.
        private static async Task<(string path, Exception error)> CallAsync(int status, string body, Func<HttpBugzillaServiceClient, Task> call)
        {
            // Port 0 makes the OS choose a free loopback port; the probe is stopped at once only
            // so HttpListener can bind that same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The reply is arranged before the client call so the listener is already waiting;
            // RawUrl keeps the query string, which the GetBugById test relies on.
            var served = listener.GetContextAsync().ContinueWith(t =>
            {
                var ctx = t.Result;
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
                return ctx.Request.RawUrl;
            });
            // The trailing slash of "/bugzilla/" is kept in the base address; every expected path
            // below starts with that prefix.
            using var client = new HttpBugzillaServiceClient(new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/bugzilla/"), Timeout = TimeSpan.FromSeconds(10) });
            // Any throw is captured rather than failing the test, and the served task is awaited
            // afterwards, so the path is still returned when the call failed.
            var error = await Record.ExceptionAsync(() => call(client));
            return (await served, error);
        }

        [Fact]
        public async Task SendsTheRouteOfApiEndpoints()
        {
            var result = false;
            // The body "true" with status 200 must come back from CheckAccess as true.
            var (path, error) = await CallAsync(200, "true", async c => result = await c.CheckAccess());
            Assert.Null(error);
            Assert.True(result);
            Assert.Equal("/bugzilla/Bugzilla/v2.0/CheckAccess", path);
        }

        [Fact]
        public async Task FailedAnswerBecomesRequestException()
        {
            // A 404 with a JSON error body; both the status code and the server's error text must
            // appear in the exception message.
            var (path, error) = await CallAsync(404, "{\"error\":\"no bug 7\"}", c => c.GetBugById(7));
            Assert.Equal("/bugzilla/Bugzilla/v2.0/GetBugById/?id=7", path);
            var ex = Assert.IsType<RequestException>(error);
            Assert.Contains("404", ex.Message);
            Assert.Contains("no bug 7", ex.Message);
        }

        [Fact]
        public void WithoutItsSectionTheRegisteredClientUsesTheFallbackAddress()
        {
            var services = new ServiceCollection();
            services.AddSingleton<IServerCertificateValidator, AcceptingValidator>();
            services.AddSingleton(new ProxyProvider(null));
            // An empty configuration has no section for this client, so the registration must fall
            // back to the address asserted below.
            services.AddHttpBugzillaServiceClient(new ConfigurationBuilder().Build());
            using var provider = services.BuildServiceProvider();
            var client = provider.GetRequiredService<HttpBugzillaServiceClient>();
            Assert.Equal("https://service.example:5445/bugzilla/", client.BaseAddress);
        }

        /// <summary>
        /// Trusts no extra certificates and accepts a server certificate only when there are no SSL
        /// policy errors.
        /// </summary>
        private sealed class AcceptingValidator : IServerCertificateValidator
        {
            public void AddTrustServerCertificates(string url)
            {
            }

            public Func<HttpRequestMessage, X509Certificate2, X509Chain, SslPolicyErrors, bool> ServerCertificateValidationCallback =>
                (request, certificate, chain, errors) => errors == SslPolicyErrors.None;
        }
    }
}
