/*
 * Re-applies a peer through the network manager, then waits up to HandshakeWait for a WireGuard
 * handshake and reports success with the elapsed time and current transport mode. A failed update
 * or a missed handshake becomes a failure result, while cancellation propagates to the caller.
 */
using System.Diagnostics;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Last resort: hands the peer (with all its endpoints) to WireGuard again and lets its own
/// handshake retries find a path; succeeds when any handshake arrives.
/// </summary>
public class WireGuardFallbackStrategy : IConnectionStrategy
{
    /// <summary>
    /// The failure message renders this as "No WireGuard handshake within 12s".
    /// </summary>
    private static readonly TimeSpan HandshakeWait = TimeSpan.FromSeconds(12);

    private readonly INetworkManager _networkManager;
    private readonly INatTraversalOrchestrator? _orchestrator;

    public string Name => "WireGuard-Fallback";

    public int Priority => 7;

    public bool IsAvailable => true;

    public WireGuardFallbackStrategy(INetworkManager networkManager, INatTraversalOrchestrator? orchestrator = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _orchestrator = orchestrator;
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        var sw = Stopwatch.StartNew();
        // Taken before the update and passed to the handshake wait as its reference time.
        var startUtc = DateTime.UtcNow;
        try
        {
            // OperationCanceledException is excluded from the catch below, so cancellation reaches
            // the caller instead of becoming a failure result.
            await _networkManager.UpdatePeerAsync(peer).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return ConnectionResult.FailureResult($"Updating WireGuard peer failed: {ex.Message}");
        }

        Log.Debug("[WireGuard-Fallback] Peer {NodeId} re-applied, waiting for handshake", peer.NodeId);
        var ok = await StrategyHelpers.WaitForHandshakeAsync(
            _networkManager, peer.PublicKey, startUtc, HandshakeWait, null, cancellationToken).ConfigureAwait(false);
        sw.Stop();

        if (!ok)
            return ConnectionResult.FailureResult($"No WireGuard handshake within {HandshakeWait.TotalSeconds}s");

        // Read after the handshake, so the reported mode is the one in effect once a handshake
        // arrived.
        var status = _networkManager.GetPeerTransportStatus(peer.PublicKey);
        return ConnectionResult.SuccessResult("wireguard-fallback", sw.Elapsed,
            StrategyHelpers.CurrentModeString(status));
    }
}
