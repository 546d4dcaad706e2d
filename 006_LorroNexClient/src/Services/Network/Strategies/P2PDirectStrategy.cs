/*
 * Tries a direct UDP path to a peer. It parses the peer's plain ip:port endpoints and returns at
 * once if a direct path is already live. Otherwise it orders the endpoints so the address family
 * the orchestrator picks comes first and asks the network manager to probe each one. It then polls
 * for a WireGuard handshake newer than the start time that arrived over no relay, and records the
 * outcome per endpoint and with the orchestrator.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using AddressFamily = System.Net.Sockets.AddressFamily;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Direct UDP path: asks the WireGuard device to probe the peer's reported endpoints and
/// succeeds once a handshake arrives over a direct (non-relayed) path.
/// </summary>
public class P2PDirectStrategy : IConnectionStrategy
{
    private static readonly TimeSpan HandshakeWait = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan RecentActivity = TimeSpan.FromSeconds(15);

    private readonly INetworkManager _networkManager;
    private readonly INatTraversalOrchestrator? _orchestrator;

    public string Name => "P2P-Direct";

    public int Priority => 1;

    public bool IsAvailable => true;

    public P2PDirectStrategy(INetworkManager networkManager, INatTraversalOrchestrator? orchestrator = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _orchestrator = orchestrator;
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        var endpoints = StrategyHelpers.GetUdpEndpoints(peer);
        if (endpoints.Count == 0)
            return ConnectionResult.FailureResult("No direct UDP endpoints reported for peer");

        var sw = Stopwatch.StartNew();
        var startUtc = DateTime.UtcNow;

        // Already on a live direct path: nothing to do.
        var before = _networkManager.GetPeerTransportStatus(peer.PublicKey);
        // Counts as live only when the status is established and direct and has received data in
        // the last 15 seconds; the reported time is zero because nothing was done.
        if (before != null && before.IsEstablished && IsDirect(before) &&
            startUtc - before.LastRxTime < RecentActivity)
        {
            return ConnectionResult.SuccessResult("p2p-direct:existing", TimeSpan.Zero, endpoints[0].ToString());
        }

        // Order endpoints so the family the orchestrator picked for this peer goes first.
        var family = AddressFamily.InterNetwork;
        // Without an orchestrator IPv4 endpoints go first; the candidates handed to it are all
        // marked server-reflexive.
        if (_orchestrator != null)
        {
            var candidates = endpoints.Select(ep => new IceCandidate
            {
                Address = ep.Address.ToString(),
                Port = ep.Port,
                Type = CandidateType.ServerReflexive
            }).ToList();
            family = _orchestrator.SelectAddressFamily(peer.NodeId, candidates);
        }
        // OrderBy is stable, so endpoints of the same family keep the peer's order.
        endpoints = endpoints.OrderBy(ep => ep.AddressFamily == family ? 0 : 1).ToList();

        var probed = new List<string>();
        var suppressed = 0;
        var unsupported = 0;
        foreach (var ep in endpoints)
        {
            var text = ep.ToString();
            var r = _networkManager.ProbeEndpoint(peer.PublicKey, text);
            if (r == EndpointProbeResult.Suppressed) suppressed++;
            else if (r == EndpointProbeResult.Unsupported) unsupported++;
            else probed.Add(text);
        }

        // Fails at once only when every endpoint was suppressed; if any was probed or reported
        // unsupported, the wait below still runs.
        if (probed.Count == 0 && suppressed > 0 && unsupported == 0)
            return ConnectionResult.FailureResult("Probe suppressed by device (busy or backing off)");

        Log.Debug("[P2P-Direct] Probing {Count} endpoint(s) of {NodeId}", probed.Count, peer.NodeId);

        // startUtc was taken before probing, so a handshake caused by a probe counts; IsDirect
        // rejects handshakes seen while a relay flag is set.
        var ok = await StrategyHelpers.WaitForHandshakeAsync(
            _networkManager, peer.PublicKey, startUtc, HandshakeWait, IsDirect, cancellationToken).ConfigureAwait(false);
        sw.Stop();

        // Success is recorded against the first probed endpoint, or against the first ordered one
        // when none was probed.
        var chosen = probed.FirstOrDefault() ?? endpoints[0].ToString();
        if (ok)
        {
            _networkManager.RecordEndpointSuccess(chosen, sw.Elapsed.TotalMilliseconds);
            _orchestrator?.RecordConnectionResult(peer.NodeId, family, true, sw.Elapsed.TotalMilliseconds);
            return ConnectionResult.SuccessResult("p2p-direct", sw.Elapsed, chosen);
        }

        // Only endpoints that were actually probed are marked as failed.
        foreach (var ep in probed)
            _networkManager.RecordEndpointFailure(ep);
        _orchestrator?.RecordConnectionResult(peer.NodeId, family, false, sw.Elapsed.TotalMilliseconds, 1.0);
        return ConnectionResult.FailureResult($"No handshake over a direct path within {HandshakeWait.TotalSeconds}s");
    }

    /// <summary>
    /// A path is direct when none of the DERP, TCP or WebSocket flags is set.
    /// </summary>
    private static bool IsDirect(PeerTransportStatus s)
        => !s.IsDerpConnected && !s.IsTcpConnected && !s.IsWebSocketConnected;
}
