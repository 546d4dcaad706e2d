using System.Net;
using System.Net.Sockets;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Services;
using LorroNex.Shared.Models;
using LorroNex.Shared.Services;

namespace LorroNex.Client.Tests;

public class TurnAndStunTests : IClassFixture<TurnServerFixture>
{
    private readonly TurnServerFixture _server;

    public TurnAndStunTests(TurnServerFixture server) => _server = server;

    [SkippableFact]
    public async Task Turn_client_allocates_relays_to_peer_and_receives_data()
    {
        Skip.IfNot(_server.Available, "coturn's turnserver is not installed (apt-get install coturn)");
        await using var turn = new TurnClient();
        using var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        var peerEp = (IPEndPoint)peer.Client.LocalEndPoint!;

        var bad = await turn.AllocateAsync(_server.Endpoint, TurnServerFixture.User, "wrong");
        Assert.False(bad.Success);

        var allocation = await turn.AllocateAsync(_server.Endpoint, TurnServerFixture.User, TurnServerFixture.Password);
        Assert.True(allocation.Success, allocation.ErrorMessage);
        Assert.NotNull(allocation.RelayedEndpoint);
        Assert.True(turn.IsAllocated);
        Assert.True(await turn.CreatePermissionAsync(peerEp));

        // Out through the relay: the peer sees the data coming from the relayed address.
        await turn.SendToAsync(new byte[] { 9, 8, 7 }, peerEp);
        var got = await peer.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(new byte[] { 9, 8, 7 }, got.Buffer);
        Assert.Equal(allocation.RelayedEndpoint!.Port, got.RemoteEndPoint.Port);

        // In through the relay: the peer answers the relayed address, the client gets a Data indication.
        var inbound = new TaskCompletionSource<TurnDataReceivedEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
        turn.DataReceived += (_, e) => inbound.TrySetResult(e);
        await peer.SendAsync(new byte[] { 1, 2 }, allocation.RelayedEndpoint);
        var e = await inbound.Task.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(new byte[] { 1, 2 }, e.Data);
        Assert.Equal(peerEp, e.PeerEndpoint);

        Assert.True(await turn.RefreshAsync());
    }

    [SkippableFact]
    public async Task Birthday_predictor_reports_the_mapping_of_each_socket()
    {
        Skip.IfNot(_server.Available, "coturn's turnserver is not installed (apt-get install coturn)");
        var predictor = new BirthdayPortPredictor(new BirthdayProbeOptions { Enabled = true, SocketCount = 16, PredictedPortCount = 0 });

        var result = await predictor.CreateCandidatesAsync(_server.Endpoint);

        Assert.Equal(16, result.SuccessfulSockets);
        Assert.Equal(16, result.Candidates.Count);
        Assert.All(result.Candidates, c => Assert.Equal(IPAddress.Loopback, c.Address));
        Assert.Equal(16, result.Candidates.Select(c => c.Port).Distinct().Count());
    }

    /// <summary>No UPnP/NAT-PMP gateway probing in tests.</summary>
    private sealed class NoPortMapper : IPortMapper
    {
        public event EventHandler<PortMappingEventArgs>? MappingChanged { add { } remove { } }
        public Task<bool> MapPortAsync(int internalPort, int externalPort, string protocol = "UDP", string description = "LorroNex") => Task.FromResult(false);
        public Task<bool> UnmapPortAsync(int externalPort, string protocol = "UDP") => Task.FromResult(false);
        public Task<bool> IsAvailableAsync() => Task.FromResult(false);
        public PortMappingInfo? GetMapping(int externalPort, string protocol = "UDP") => null;
    }

    /// <summary>
    /// No host network monitoring in tests: interfaces that parallel tests bring up (WireGuardUserspaceTests'
    /// TUN) would mark the context stale at any moment, and the real detector probes public DNS servers.
    /// </summary>
    private sealed class NoNetworkMonitor : INetworkChangeDetector
    {
        public event EventHandler<NetworkChangedEventArgs>? NetworkChanged { add { } remove { } }
        public NetworkChangeInfo GetCurrentState() => new();
        public void StartMonitoring() { }
        public void StopMonitoring() { }
        public void ReportExternalChange(string? source = null) { }
    }

    [SkippableFact]
    public async Task Orchestrator_builds_context_from_stun_and_nat_detection()
    {
        Skip.IfNot(_server.Available, "coturn's turnserver is not installed (apt-get install coturn)");
        var stun = new StunClient();
        var servers = new List<IceServer> { new() { Url = $"stun:127.0.0.1:{_server.Endpoint.Port}" } };
        await using var orchestrator = new NatTraversalOrchestrator(
            new ClientStunClient(servers, stun), servers, new List<IceServer>(), 51820,
            new NatTypeDetector(stun, servers), new IceCandidateEnhancer(), new NoPortMapper(),
            new HolePunchCoordinator(), new NatKeepaliveService(), new AdaptiveTransport(),
            new NoNetworkMonitor(), new DerpServerSelector(), new StunServerDiscovery(),
            new AddressFamilySelector(), new KcpTransport(), "100.64.0.0/10", null);
        var states = new List<NatTraversalState>();
        orchestrator.NatTraversalStateChanged += (_, e) => states.Add(e.State);

        var context = await orchestrator.InitializeAsync();

        Assert.True(context.IsInitialized);
        Assert.Equal("127.0.0.1", context.LocalNatInfo!.PublicIp);
        Assert.Contains(context.LocalCandidates, c => c.Type == CandidateType.ServerReflexive && c.Address == "127.0.0.1");
        Assert.Equal(NatTraversalState.Ready, states[^1]);
        Assert.Same(context, await orchestrator.GetContextAsync());
        orchestrator.NotifyNetworkChanged();
        Assert.NotSame(context, await orchestrator.GetContextAsync());
    }
}
