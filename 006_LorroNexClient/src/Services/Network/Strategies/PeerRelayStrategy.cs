using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;
using AddressFamily = System.Net.Sockets.AddressFamily;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Connection strategy for establishing peer-to-peer connections via relay nodes.
/// </summary>
public class PeerRelayStrategy : IConnectionStrategy
{
    private readonly INetworkManager _networkManager;
    private readonly INatTraversalOrchestrator? _orchestrator;

    private readonly IPeerConnectionManager? _peerConnectionManager;
    private readonly IAddressFamilySelector? _addressFamilySelector;

    // Timeout for individual relay attempt (prevents one bad relay from blocking all candidates)
    private static readonly TimeSpan RelayConnectionTimeout = TimeSpan.FromSeconds(15);

    // Per-relay inner timeout - bounds each relay attempt so a hung candidate yields to the next
    private static readonly TimeSpan PerRelayAttemptTimeout = TimeSpan.FromSeconds(5);

    public string Name => "Peer-Relay";

    public int Priority => 2;

    /// <summary>
    /// Strategy is available if peer connection manager is configured.
    /// </summary>
    public bool IsAvailable => _peerConnectionManager != null;

    public PeerRelayStrategy(
        INetworkManager networkManager,
        INatTraversalOrchestrator? orchestrator,
        IPeerConnectionManager? peerConnectionManager,
        IAddressFamilySelector? addressFamilySelector = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _orchestrator = orchestrator;
        _peerConnectionManager = peerConnectionManager;
        _addressFamilySelector = addressFamilySelector;
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        // Matches IsAvailable: without a connection manager no candidates can be listed or relays
        // requested.
        if (_peerConnectionManager == null)
        {
            return ConnectionResult.FailureResult("Peer connection manager not available");
        }

        // Wrap the entire relay attempt loop in a total budget so a slow relay list doesn't block other strategies
        using var totalCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        totalCts.CancelAfter(RelayConnectionTimeout);
        var stopwatch = Stopwatch.StartNew();

        try
        {
            Log.Information("[Peer-Relay] Attempting peer relay connection to {NodeId}", peer.NodeId);

            // Step 1: Get list of connected peers that could act as relays
            var relayCandidates = await GetRelayCandidatesAsync(peer.NodeId);
            if (relayCandidates.Count == 0)
            {
                Log.Debug("[Peer-Relay] No available relay candidates for {NodeId}", peer.NodeId);
                return ConnectionResult.FailureResult("No relay candidates available");
            }

            Log.Information("[Peer-Relay] Found {Count} relay candidates for {NodeId}",
                relayCandidates.Count, peer.NodeId);

            // Step 2: Sort relay candidates by priority
            var sortedCandidates = SortRelayCandidatesByPriority(relayCandidates, peer.NodeId);

            // Step 3: Try connecting through each relay candidate
            foreach (var relayCandidate in sortedCandidates)
            {
                // Budget expiry or caller cancellation surfaces here as
                // OperationCanceledException, which the outer handler rethrows rather than turning
                // into a failure result. The 15 s budget starts before candidate gathering, which
                // does not observe the token, so slow pings shrink the time left for attempts.
                totalCts.Token.ThrowIfCancellationRequested();

                // Per-relay inner timeout so one hung candidate doesn't block the rest
                using var perRelayCts = CancellationTokenSource.CreateLinkedTokenSource(totalCts.Token);
                // Linked to the total budget, so whichever limit expires first cancels the
                // attempt. With 15 s total and 5 s per relay, at most three candidates can run to
                // their full per-relay timeout.
                perRelayCts.CancelAfter(PerRelayAttemptTimeout);

                try
                {
                    var result = await TryConnectViaRelayAsync(peer, relayCandidate, perRelayCts.Token);
                    if (result.Success)
                    {
                        stopwatch.Stop();
                        Log.Information(
                            "[Peer-Relay] Successfully connected to {NodeId} via relay {RelayNodeId} in {ElapsedMs}ms",
                            peer.NodeId, relayCandidate.NodeId, stopwatch.ElapsedMilliseconds);

                        // Record success in orchestrator
                        if (_orchestrator != null)
                        {
                            // Records the relay's address family, not the target's, and falls back
                            // to IPv4 when VirtualIp does not parse.
                            var addressFamily = AddressFamily.InterNetwork;
                            if (IPAddress.TryParse(relayCandidate.VirtualIp, out var parsedIp))
                            {
                                addressFamily = parsedIp.AddressFamily;
                            }
                            _orchestrator.RecordConnectionResult(
                                peer.NodeId,
                                addressFamily,
                                success: true,
                                stopwatch.ElapsedMilliseconds,
                                0);
                        }

                        // The method and time from TryConnectViaRelayAsync are discarded. This
                        // result always reports "peer-relay" and the total elapsed time, including
                        // candidate gathering and earlier failed relays.
                        return ConnectionResult.SuccessResult(
                            method: $"peer-relay:{relayCandidate.NodeId}",
                            connectionTime: stopwatch.Elapsed);
                    }
                }
                catch (OperationCanceledException) when (totalCts.Token.IsCancellationRequested)
                {
                    // Total budget exceeded — stop trying more relays
                    throw;
                }
                catch (OperationCanceledException)
                {
                    // Per-relay timeout — continue to next candidate
                    Log.Debug(
                        "[Peer-Relay] Relay attempt timed out via {RelayNodeId} for {NodeId}",
                        relayCandidate.NodeId, peer.NodeId);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[Peer-Relay] Failed to connect via relay {RelayNodeId} for {NodeId}",
                        relayCandidate.NodeId, peer.NodeId);
                    // Continue to next relay candidate
                }
            }

            stopwatch.Stop();
            Log.Debug("[Peer-Relay] All relay attempts failed for {NodeId}", peer.NodeId);
            return ConnectionResult.FailureResult("All relay candidates failed");
        }
        catch (OperationCanceledException)
        {
            // Rethrown so the general handler below cannot turn cancellation into a failure
            // result.
            throw;
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            Log.Warning(ex, "[Peer-Relay] Peer relay connection failed for {NodeId}", peer.NodeId);
            return ConnectionResult.FailureResult(ex.Message);
        }
    }

    /// <summary>
    /// Gets candidate peers that could act as relay nodes for the target peer.
    /// Candidates are peers we're already connected to and that are reachable.
    /// </summary>
    private async Task<List<RelayCandidate>> GetRelayCandidatesAsync(string targetNodeId)
    {
        var candidates = new List<RelayCandidate>();

        if (_peerConnectionManager == null)
            return candidates;

        try
        {
            // Any exception here ends gathering early. Candidates added before it are still
            // returned, and an empty list becomes a "no candidates" failure.
            var connectedPeers = await _peerConnectionManager.GetConnectedPeersAsync();

            foreach (var connectedPeer in connectedPeers)
            {
                // Skip target peer
                if (connectedPeer.NodeId == targetNodeId)
                    continue;

                // Check if this peer can act as a relay
                // A peer can relay if we have a direct connection to it
                var latency = await MeasureLatencyAsync(connectedPeer);
                // int.MaxValue is the unreachable marker from MeasureLatencyAsync, so unreachable
                // peers never become candidates.
                if (latency != int.MaxValue) // Only include reachable peers
                {
                    // Check the connection quality of this peer
                    var targetConnectivity = await GetConnectionQualityAsync(connectedPeer);

                    candidates.Add(new RelayCandidate
                    {
                        NodeId = connectedPeer.NodeId,
                        PublicKey = connectedPeer.PublicKey,
                        VirtualIp = connectedPeer.VirtualIp,
                        Latency = latency,
                        ConnectionQuality = targetConnectivity
                    });
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[Peer-Relay] Error getting relay candidates");
        }

        return candidates;
    }

    private async Task<int> MeasureLatencyAsync(PeerInfo peer)
    {
        try
        {
            var stopwatch = Stopwatch.StartNew();
            var pingResult = await _networkManager.PingAsync(peer.VirtualIp);
            stopwatch.Stop();

            // Latency is the measured wall-clock time of the ping call. pingResult only decides
            // success, with a negative value meaning failure.
            return pingResult >= 0 ? (int)stopwatch.ElapsedMilliseconds : int.MaxValue;
        }
        catch
        {
            return int.MaxValue;
        }
    }

    private async Task<double> GetConnectionQualityAsync(PeerInfo peer)
    {
        try
        {
            if (_peerConnectionManager != null)
            {
                var stats = await _peerConnectionManager.GetPeerStatisticsAsync(peer.NodeId);
                // Missing statistics count as quality 0.0, which ranks last among candidates that
                // are otherwise tied.
                return stats?.ConnectionQuality ?? 0.0;
            }
        }
        catch
        {
            // Ignore errors
        }

        return 0.0;
    }

    private List<RelayCandidate> SortRelayCandidatesByPriority(List<RelayCandidate> candidates, string targetPeerId)
    {
        // Get preferred address family for the target peer
        var preferredFamily = _addressFamilySelector?.GetCurrentFamily(targetPeerId) ?? AddressFamily.InterNetwork;

        // Family match outranks everything else. With IPv4 preferred, an IPv4 relay at 50 ms sorts
        // before an IPv6 relay at 10 ms. The IPv6 key only reorders within a penalty group, and
        // latency and quality only break ties after that.
        return candidates
            .OrderBy(c => GetAddressFamilyMismatchPenalty(c.VirtualIp, preferredFamily)) // Lower penalty = higher priority
            .ThenBy(c => IPAddress.TryParse(c.VirtualIp, out var ip) && ip.AddressFamily == AddressFamily.InterNetworkV6 ? 0 : 1) // Prefer IPv6 relays
            .ThenBy(c => c.Latency) // Lower latency is better
            .ThenByDescending(c => c.ConnectionQuality) // Higher quality is better
            .ToList();
    }

    private static int GetAddressFamilyMismatchPenalty(string virtualIp, AddressFamily preferredFamily)
    {
        try
        {
            if (IPAddress.TryParse(virtualIp, out var parsedIp))
            {
                var candidateFamily = parsedIp.AddressFamily;
                return candidateFamily == preferredFamily ? 0 : 1;
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[Peer-Relay] Failed to parse virtual IP for address family check");
        }

        // An unparseable address is ranked the same as a mismatched family.
        return 1; // Penalty for unparseable or unknown
    }

    private async Task<ConnectionResult> TryConnectViaRelayAsync(
        PeerInfo targetPeer,
        RelayCandidate relayCandidate,
        CancellationToken cancellationToken)
    {
        try
        {
            Log.Debug("[Peer-Relay] Attempting connection to {TargetNodeId} via relay {RelayNodeId}",
                targetPeer.NodeId, relayCandidate.NodeId);

            // First, verify the relay is still reachable
            var relayPingResult = await _networkManager.PingAsync(relayCandidate.VirtualIp);
            if (relayPingResult < 0)
            {
                return ConnectionResult.FailureResult($"Relay {relayCandidate.NodeId} is not reachable");
            }

            // Check if target is already reachable through other means
            var targetTransportStatus = _networkManager.GetPeerTransportStatus(targetPeer.PublicKey);
            // This check does not depend on the relay, so once any relay answers the ping, an
            // existing transport to the target ends the loop with success and no relay request.
            if (targetTransportStatus != null && targetTransportStatus.IsEstablished && targetTransportStatus.HasTransport)
            {
                Log.Debug("[Peer-Relay] Target {TargetNodeId} already has established WireGuard transport, no relay needed",
                    targetPeer.NodeId);
                return ConnectionResult.SuccessResult(
                    method: $"direct-via-relay-check:{relayCandidate.NodeId}",
                    connectionTime: TimeSpan.Zero);
            }

            // Attempt to establish relay connection
            // This involves requesting the relay to forward our packets to the target
            Log.Debug("[Peer-Relay] Attempting to establish relay via {RelayNodeId} for {TargetNodeId}",
                relayCandidate.NodeId, targetPeer.NodeId);

            if (_peerConnectionManager != null)
            {
                var relayResult = await _peerConnectionManager.RequestPeerRelayAsync(
                    relayCandidate.NodeId,
                    targetPeer.NodeId,
                    cancellationToken);

                if (relayResult.Success)
                {
                    Log.Information("[Peer-Relay] Successfully established relay via {RelayNodeId} for {TargetNodeId}",
                        relayCandidate.NodeId, targetPeer.NodeId);

                    return ConnectionResult.SuccessResult(
                        method: $"peer-relay:{relayCandidate.NodeId}",
                        connectionTime: TimeSpan.FromMilliseconds(relayPingResult));
                }
                else
                {
                    Log.Debug("[Peer-Relay] Relay request failed via {RelayNodeId}: {Error}",
                        relayCandidate.NodeId, relayResult.Error);
                }
            }

            return ConnectionResult.FailureResult("Peer relay request failed");
        }
        catch (OperationCanceledException)
        {
            // Rethrown so the caller's filters can tell a per-relay timeout from total budget
            // expiry.
            throw;
        }
        catch (Exception ex)
        {
            // Other errors become a failure result, so the caller moves on to the next candidate.
            return ConnectionResult.FailureResult(ex.Message);
        }
    }
}

/// <summary>
/// Candidate peer that could act as a relay for P2P connections.
/// </summary>
public class RelayCandidate
{
    public string NodeId { get; set; } = string.Empty;
    public string PublicKey { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public int Latency { get; set; }
    public double ConnectionQuality { get; set; }
}
