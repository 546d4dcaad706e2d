using System.Diagnostics;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Routes the peer's WireGuard traffic through the connected DERP relay.
/// </summary>
public class DerpRelayStrategy : IConnectionStrategy
{
    private readonly INetworkManager _networkManager;
    private readonly IDerpClient? _derpClient;
    private readonly IDerpServerSelector? _serverSelector;
    private readonly INatTraversalOrchestrator? _orchestrator;

    public string Name => "DERP-Relay";

    public int Priority => 5;

    /// <summary>
    /// Only says a client was supplied; whether it is connected is checked in TryConnectAsync.
    /// </summary>
    public bool IsAvailable => _derpClient != null;

    public DerpRelayStrategy(INetworkManager networkManager, IDerpClient? derpClient = null, IDerpServerSelector? serverSelector = null, INatTraversalOrchestrator? orchestrator = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _derpClient = derpClient;
        _serverSelector = serverSelector;
        _orchestrator = orchestrator;
    }

    public Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        if (_derpClient == null)
            return Task.FromResult(ConnectionResult.FailureResult("DERP client not available"));
        if (!_derpClient.IsConnected)
            return Task.FromResult(ConnectionResult.FailureResult("DERP client not connected"));
        if (string.IsNullOrEmpty(peer.PublicKey))
            return Task.FromResult(ConnectionResult.FailureResult("Peer has no public key"));

        var sw = Stopwatch.StartNew();
        var server = _derpClient.GetCurrentServer();
        var region = string.IsNullOrEmpty(server?.Region) ? server?.Id ?? "default" : server!.Region;
        var endpoint = $"derp://{peer.PublicKey}/{region}";

        _networkManager.RegisterTransportEndpoint(peer.PublicKey, endpoint, "derp");
        _networkManager.SetPeerTransportMode(peer.PublicKey, "derp");
        sw.Stop();

        // The selector only hears about servers that have an id, and the result passed is always a
        // success, since nothing after the checks above can fail.
        if (server != null && !string.IsNullOrEmpty(server.Id))
            _serverSelector?.RecordConnectionResult(server.Id, true, sw.Elapsed);

        Log.Debug("[DERP-Relay] Peer {NodeId} routed via DERP server {ServerId}", peer.NodeId, server?.Id);
        return Task.FromResult(ConnectionResult.SuccessResult($"derp:{server?.Id}", sw.Elapsed, endpoint));
    }
}
