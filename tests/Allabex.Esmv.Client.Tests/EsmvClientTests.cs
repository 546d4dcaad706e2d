/*
 * Runs the ESMV client against an in-process ESMV web service bound to a loopback port, which is
 * started before each test and disposed after it. Each test builds a container with the
 * registrations a host uses, pointed at that service. It then drives the request transmitter to
 * send documents, the puller background service to poll them back into a recording resolver, and
 * the puller health check to report poll failures. xUnit creates a new instance per test, so each
 * test gets its own service and resolver, and the resolver's counters start at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Allabex.DbClient.Configuration;
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Adapters;
using Allabex.Esmv.Client.Configuration;
using Allabex.Esmv.Client.HealthChecks;
using Allabex.Esmv.Client.Services;
using Allabex.Services.Common.Proxy;
using Allabex.Webservice.Lib;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Xunit;

namespace Allabex.Esmv.Client.Tests
{
    public class EsmvClientTests : IAsyncLifetime
    {
        /// <summary>
        /// One id serves as system, target and puller id. A document sent to it is therefore queued
        /// for the same system that polls, and the pull test can expect it back with this sender.
        /// </summary>
        private const string SYSTEM_ID = "SYS1";
        /// <summary>
        /// Registered as an instance, so the test reads the same object the puller calls.
        /// </summary>
        private readonly RecordingResolver m_resolver = new RecordingResolver();
        private WebApplication m_service = null!;

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS pick a free port; tests read the bound address from
            // m_service.Urls after StartAsync.
            m_service = EsmvService.EsmvServiceApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await m_service.StartAsync();
        }

        public async Task DisposeAsync() => await m_service.DisposeAsync();

        // The registrations a host makes, with the options pointing at baseUrl.
        private ServiceProvider CreateServices(string baseUrl, Action<EsmvConfiguration>? configure = null, string connectionString = "Data Source=:memory:")
        {
            // The configure callback runs after the defaults, so a test can replace Pullers or
            // other settings. The default connection string opens an in-memory SQLite database,
            // and the Func<Puller> factory resolves a fresh transient Puller on every call.
            return new ServiceCollection()
                .AddLogging()
                .AddHttpClient()
                .Configure<EsmvConfiguration>(c =>
                {
                    c.Enabled = true;
                    c.SystemId = SYSTEM_ID;
                    c.TargetIds = new[] { new TargetIdConfiguration { Id = SYSTEM_ID } };
                    c.Pullers = new[] { new PullerConfiguration { Name = "test" } };
                    c.Paths.BaseUrl = baseUrl;
                    c.Paths.GetMessagesPath = "MessageDeliveryService";
                    c.Paths.TransferDocumentPath = "transferDocumentService";
                    configure?.Invoke(c);
                })
                .AddSingleton(new ProxyProvider(null))
                .AddSingleton<Clients.EsmvHttpClient>()
                .AddSingleton<EsmvDocumentTransferService>()
                .AddSingleton<EsmvRequestTransmitter>()
                .AddSingleton<EsmvPullerHealthCheck>()
                .AddSingleton<IMessagesRequestResolver>(m_resolver)
                .AddTransient<Puller>()
                .AddSingleton<Func<Puller>>(sp => () => sp.GetRequiredService<Puller>())
                .AddSingleton(new DbAdapter(SqliteFactory.Instance))
                .AddSingleton<Func<string, SqlClientSettings>>(_ => new SqlClientSettings { ConnectionSettings = connectionString })
                .AddSingleton<PullerBackgroundService>()
                .BuildServiceProvider();
        }

        /// <summary>
        /// A null targetId is passed through unchanged, so one test can send a header with no
        /// target.
        /// </summary>
        private static TransferRequest CreateDocument(string? targetId) => new TransferRequest
        {
            HeaderInfo = new HeaderInfo { PackageId = "P-1", TargetId = targetId!, DocumentType = "payment", CreationDateTime = new DateTime(2026, 1, 2, 3, 4, 5) },
            Document = "<Payment Id=\"d1\" xmlns=\"urn:example\"><Sum>10.50</Sum></Payment>",
        };

        [Fact]
        public async Task TransferredDocumentIsPulledOnceAndTheAckRemovesIt()
        {
            using var services = CreateServices(m_service.Urls.First());
            var transmitter = services.GetRequiredService<EsmvRequestTransmitter>();
            // The document is sent before the puller starts, so it is already queued for the first
            // poll.
            StatusResult sent = await transmitter.SendRequestAsync(CreateDocument(SYSTEM_ID), transmitter.GetTargetIdInfo(SYSTEM_ID), CancellationToken.None);
            Assert.False(sent.IsError, sent.StatusMessage);

            var puller = services.GetRequiredService<PullerBackgroundService>();
            await puller.StartAsync(CancellationToken.None);
            // Received completes on the resolver's first call; WaitAsync turns a puller that never
            // delivers into a TimeoutException after 20 seconds instead of a hang.
            MessagesResponse received = await m_resolver.Received.Task.WaitAsync(TimeSpan.FromSeconds(20));
            TransferRequest document = Assert.Single(received.TransferDocuments);
            Assert.Equal("P-1", document.HeaderInfo.PackageId);
            // CreateDocument sets no SenderId, so this value is filled in along the transfer path.
            Assert.Equal(SYSTEM_ID, document.HeaderInfo.SenderId);
            Assert.Equal(CreateDocument(SYSTEM_ID).Document, document.Document);

            // The ack follows the resolver's answer; once it is in, the queue has nothing left.
            var transferService = services.GetRequiredService<EsmvDocumentTransferService>();
            // A pull request built here lets the test look at the queue directly, apart from the
            // puller, to see when the ack has removed the document.
            getMessagesRequest pull = Converter.CreateGetMessagesRequests(null!, SYSTEM_ID, null!, null!, 10).Single();
            var deadline = DateTime.UtcNow.AddSeconds(20);
            // Polls every 100 ms until the queue is empty or 20 seconds pass; the assertion below
            // polls once more, so a timeout fails the test.
            while (!IsEmpty((await transferService.GetMessagesFromEsmvAsync(pull, CancellationToken.None)).Response!) && DateTime.UtcNow < deadline)
                await Task.Delay(100);
            Assert.True(IsEmpty((await transferService.GetMessagesFromEsmvAsync(pull, CancellationToken.None)).Response!));
            await puller.StopAsync(CancellationToken.None);
            // One call shows the document was handed over once and not delivered again on later
            // polls.
            Assert.Equal(1, m_resolver.Calls);
        }

        /// <summary>
        /// A null transferDocumentRequests, a null array and a zero-length array all count as
        /// empty, since the pattern matches only a non-null array with at least one element.
        /// </summary>
        private static bool IsEmpty(getMessagesResponse response) => response.transferDocumentRequests?.transferDocumentRequest is not { Length: > 0 };

        [Fact]
        public async Task ServiceFaultArrivesAsEsmvFault()
        {
            using var services = CreateServices(m_service.Urls.First());
            var transmitter = services.GetRequiredService<EsmvRequestTransmitter>();

            // With no target id and no target info the service answers with a fault, which the
            // transmitter turns into an error result carrying the fault code.
            StatusResult result = await transmitter.SendRequestAsync(CreateDocument(null), null, CancellationToken.None);

            Assert.True(result.IsEsmvFault);
            Assert.True(result.IsError);
            Assert.Equal("InvalidHeader", result.StatusCode);
        }

        [Fact]
        public async Task HealthDegradesWhenPollsFail()
        {
            // Binding to port 0 and then stopping the listener leaves a port with nothing
            // listening, so every poll against it fails to connect.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var services = CreateServices($"http://127.0.0.1:{closedPort}");
            var health = services.GetRequiredService<EsmvPullerHealthCheck>();
            var puller = services.GetRequiredService<PullerBackgroundService>();

            await puller.StartAsync(CancellationToken.None);
            var deadline = DateTime.UtcNow.AddSeconds(20);
            // Waits at most 20 seconds for failed polls to move the status away from Healthy.
            while (health.HealthStatus == HealthStatus.Healthy && DateTime.UtcNow < deadline)
                await Task.Delay(50);
            await puller.StopAsync(CancellationToken.None);

            // Failed polls give Degraded rather than Unhealthy, and with nothing fetched the
            // resolver is never called.
            Assert.Equal(HealthStatus.Degraded, (await health.CheckHealthAsync(new HealthCheckContext())).Status);
            Assert.Equal(0, m_resolver.Calls);
        }

        [Fact]
        public async Task PullerWithQueueAndSendersIsNotStarted()
        {
            // A puller that sets Queue, SenderIds and DocumentType is left out, which leaves no
            // puller to start.
            using var services = CreateServices(m_service.Urls.First(), c => c.Pullers = new[] { new PullerConfiguration { Queue = "q", SenderIds = new[] { "S2" }, DocumentType = "payment" } });
            var puller = services.GetRequiredService<PullerBackgroundService>();

            await puller.StartAsync(CancellationToken.None);

            // With no valid puller nothing polls and the service ends at once.
            await puller.ExecuteTask!.WaitAsync(TimeSpan.FromSeconds(10));
            // With no poll made, no failure has been recorded and health stays Healthy.
            Assert.Equal(HealthStatus.Healthy, services.GetRequiredService<EsmvPullerHealthCheck>().HealthStatus);
        }

        [Fact]
        public async Task DatabaseThatCannotBeOpenedStopsThePullerService()
        {
            // ReadOnly mode does not create the file and the directory is absent, so SQLite cannot
            // open the database.
            using var services = CreateServices(m_service.Urls.First(), connectionString: "Data Source=/nonexistent/esmv.db;Mode=ReadOnly");
            var puller = services.GetRequiredService<PullerBackgroundService>();

            await puller.StartAsync(CancellationToken.None);

            // Assert.ThrowsAsync matches the exact type, so the failure must reach ExecuteTask as
            // a plain Exception whose message holds SQLite's text, and the background service ends
            // with it.
            var error = await Assert.ThrowsAsync<Exception>(() => puller.ExecuteTask!.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.Contains("unable to open", error.Message);
        }

        [Fact]
        public async Task DocumentWithANullHeaderParameterIsTransferred()
        {
            using var services = CreateServices(m_service.Urls.First());
            var transmitter = services.GetRequiredService<EsmvRequestTransmitter>();
            TransferRequest document = CreateDocument(SYSTEM_ID);
            // A header parameter whose value is null must not stop the transfer.
            document.HeaderInfo.Params = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("note", null!) };

            StatusResult sent = await transmitter.SendRequestAsync(document, transmitter.GetTargetIdInfo(SYSTEM_ID), CancellationToken.None);

            Assert.False(sent.IsError, sent.StatusMessage);
        }

        [Fact]
        public async Task PullerGoesOnWhenTheResolverThrows()
        {
            using var services = CreateServices(m_service.Urls.First());
            var transmitter = services.GetRequiredService<EsmvRequestTransmitter>();
            await transmitter.SendRequestAsync(CreateDocument(SYSTEM_ID), transmitter.GetTargetIdInfo(SYSTEM_ID), CancellationToken.None);
            // Set after the send and before the puller starts, so the very first delivery already
            // throws.
            m_resolver.Fails = true;
            var health = services.GetRequiredService<EsmvPullerHealthCheck>();
            var puller = services.GetRequiredService<PullerBackgroundService>();

            await puller.StartAsync(CancellationToken.None);
            // The resolver completes Received before it throws, so this wait ends even though the
            // call fails.
            await m_resolver.Received.Task.WaitAsync(TimeSpan.FromSeconds(20));
            var deadline = DateTime.UtcNow.AddSeconds(3);
            // Gives the puller 3 seconds to turn Unhealthy; the test expects it never does, so the
            // loop normally runs to the deadline.
            while (health.HealthStatus != HealthStatus.Unhealthy && DateTime.UtcNow < deadline)
                await Task.Delay(50);
            await puller.StopAsync(CancellationToken.None);

            // The failed pack is logged and pulled again at the next poll; the puller is not stopped.
            Assert.Equal(HealthStatus.Degraded, health.HealthStatus);
        }

        /// <summary>
        /// Resolver that records what the puller hands over, can be told to fail, and otherwise
        /// accepts every document.
        /// </summary>
        private class RecordingResolver : IMessagesRequestResolver
        {
            /// <summary>
            /// RunContinuationsAsynchronously keeps the awaiting test from running inline on the
            /// puller's thread inside HandleResponseAsync.
            /// </summary>
            public TaskCompletionSource<MessagesResponse> Received { get; } = new TaskCompletionSource<MessagesResponse>(TaskCreationOptions.RunContinuationsAsynchronously);

            /// <summary>
            /// A field rather than a property, so Interlocked.Increment can take it by ref while
            /// the puller increments it on its own thread.
            /// </summary>
            public int Calls;

            public bool Fails;

            public Task<TransferResponse> HandleResponseAsync(MessagesResponse messagesResponse, CancellationToken cancellationToken)
            {
                Interlocked.Increment(ref Calls);
                // TrySetResult keeps the first response; later calls leave it as it is.
                Received.TrySetResult(messagesResponse);
                if (Fails)
                    throw new InvalidOperationException("The resolver failed");
                // Returns one success status per document, each echoing its header, which the
                // puller acks so the documents leave the queue.
                return Task.FromResult(new TransferResponse
                {
                    Results = messagesResponse.TransferDocuments
                        .Select(d => new StatusResult { HeaderInfo = d.HeaderInfo, StatusCode = StatusResult.SUCCESS_STATUS_CODE, StatusMessage = "Accepted" })
                        .ToList(),
                });
            }

            /// <summary>
            /// Log writes are accepted and dropped.
            /// </summary>
            public Task WriteLogAsync(string packetId, bool success, string note, CancellationToken cancellationToken) => Task.CompletedTask;
        }
    }
}
