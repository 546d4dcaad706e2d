using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LorroNex.Client.Services.Network;
using LorroNex.Client.Services.Network.Strategies;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;
using AddressFamily = System.Net.Sockets.AddressFamily;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Peer connection manager interface
/// </summary>
public interface IPeerConnectionManager
{
    /// <summary>
    /// Get peer connection status
    /// </summary>
    PeerConnectionState GetPeerState(string nodeId);
    
    /// <summary>
    /// Get all peer statuses
    /// </summary>
    List<PeerConnectionState> GetAllPeerStates();
    
    /// <summary>
    /// Get P2P statistics
    /// </summary>
    P2PStatistics GetP2PStatistics();
    
    /// <summary>
    /// Reconnect to a peer (for endpoint reselection)
    /// </summary>
    Task ReconnectPeerAsync(string nodeId);
    
    /// <summary>
    /// Get all connected peers
    /// </summary>
    Task<List<PeerInfo>> GetConnectedPeersAsync();
    
    /// <summary>
    /// Get peer status
    /// </summary>
    Task<PeerStatus> GetPeerStatusAsync(string nodeId);
    
    /// <summary>
    /// Get peer statistics
    /// </summary>
    Task<PeerStatistics?> GetPeerStatisticsAsync(string nodeId);
    
    /// <summary>
    /// Request peer relay through a third-party node
    /// </summary>
    Task<PeerRelayResult> RequestPeerRelayAsync(string relayNodeId, string targetNodeId, CancellationToken cancellationToken = default);
    
    /// <summary>
    /// Immediately update connection for peer (when sync service receives endpoint updates)
    /// </summary>
    Task UpdatePeerAsync(PeerInfo peer);
    
    /// <summary>
    /// Remove peer connection
    /// </summary>
    Task RemovePeerAsync(string nodeId);

    /// <summary>
    /// Record server-side peer online/offline status.
    /// When offline, PeerConnectionManager will NOT actively try to connect to this node.
    /// Server is the single source of truth — no local probing determines this.
    /// </summary>
    void MarkServerPeerStatus(string nodeId, bool online);

    /// <summary>
    /// Reset transient peer reconnection/backoff state after a local network change.
    /// Keeps peer membership intact while allowing immediate reconnection attempts.
    /// </summary>
    Task ResetForNetworkChangeAsync(string reason);

    /// <summary>
    /// Set DERP Gone cooldown - prevents reconnection to peers marked as "gone" by DERP server
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    /// <param name="isRepeat">True if called from HandleDerpGone's repeat branch (InvalidOperationException catch)</param>
    void SetDerpGoneCooldown(string publicKey, bool isRepeat = false);
    
    /// <summary>
    /// Clear DERP Gone cooldown - allows reconnection after peer comes back online
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    void ClearDerpGoneCooldown(string publicKey);
    
    /// <summary>
    /// Check if peer is in DERP Gone cooldown
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    /// <returns>True if peer is in cooldown and reconnection should be skipped</returns>
    bool IsInDerpGoneCooldown(string publicKey);

    /// <summary>
    /// A direct transport channel to a peer closed (TCP drop / WS DEAD).
    /// Roll the peer back to UDP and clear its cooldown/hysteresis state so
    /// the next evaluation can re-probe immediately instead of sitting
    /// stuck on tcp/websocket until the transport is forcibly recreated.
    /// </summary>
    void NotifyTransportChannelClosed(string publicKey);
}

/// <summary>
/// Peer connection status (for API)
/// </summary>
public class PeerStatus
{
    public bool IsConnected { get; set; }
    public bool CanRelay { get; set; }
    public ConnectionMode ConnectionMode { get; set; }
    public DateTime? LastConnectedAt { get; set; }
    public double LatencyMs { get; set; }
}

/// <summary>
/// Peer statistics information (for API)
/// </summary>
public class PeerStatistics
{
    public string NodeId { get; set; } = string.Empty;
    public uint BytesSent { get; set; }
    public uint BytesReceived { get; set; }
    public double ConnectionQuality { get; set; } // 0-100
    public int TotalConnectionAttempts { get; set; }
    public int SuccessfulConnections { get; set; }
    public int FailedConnections { get; set; }
    public DateTime? LastConnectedAt { get; set; }
    public double AverageLatency { get; set; } // milliseconds
}

/// <summary>
/// Peer connection management service
/// </summary>
public class PeerConnectionManager : IPeerConnectionManager, IDisposable
{
    /// <summary>
    /// Hold a transport pivot this long before committing, so a transient
    /// mode flip does not trigger a switch.
    /// </summary>
    private static readonly TimeSpan TransportDwell = TimeSpan.FromSeconds(15);

    /// <summary>
    /// Minimum spacing between consecutive transport switches per peer —
    /// this is what defeats the ping-pong cycle.
    /// </summary>
    private static readonly TimeSpan TransportSwitchCooldown = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Window after a switch during which adaptive loss is compared against
    /// the pre-switch baseline; no improvement rolls the peer back.
    /// </summary>
    private static readonly TimeSpan PostSwitchVerifyWindow = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Maximum window for retry delay with exponential backoff
    /// </summary>
    private const int MaxRetryDelaySeconds = 300; // 5 minutes max
    
    /// <summary>
    /// Base window for failure retry
    /// </summary>
    private const int BaseRetryDelaySeconds = 1;
    
    /// <summary>
    /// Threshold for backoff - after this many failures, start using longer delays
    /// </summary>
    private const int MaxFailedAttemptsBeforeBackoff = 3;
    
    /// <summary>
    /// Health check interval (seconds)
    /// </summary>
    private const int HealthCheckIntervalSeconds = 15;
    
    /// <summary>
    /// Connection stale threshold (seconds) - considered interrupted if no activity for this long
    /// </summary>
    private const int ConnectionStaleThresholdSeconds = 90;
    
    /// <summary>
    /// Proactive health check threshold (seconds) - re-validate if this long without activity
    /// </summary>
    private const int ProactiveCheckIntervalSeconds = 45;
    
    /// <summary>
    /// DERP upgrade probe window (seconds) - attempt P2P upgrade less frequently
    /// </summary>
    private const int DerpUpgradeIntervalSeconds = 60;
    
    /// <summary>
    /// Base window for exponential backoff on upgrade failures (seconds)
    /// </summary>
    private const int UpgradeBackoffBaseSeconds = 60;
    
    /// <summary>
    /// Maximum window for upgrade failure exponential backoff (seconds)
    /// </summary>
    private const int UpgradeBackoffMaxSeconds = 1800; // 30 minutes max
    
    /// <summary>
    /// Minimum health check interval (seconds) - fast detection when network is unstable
    /// </summary>
    private const int MinHealthCheckIntervalSeconds = 10;
    
    /// <summary>
    /// Maximum health check interval (seconds) - lower CPU usage when network is stable
    /// </summary>
    private const int MaxHealthCheckIntervalSeconds = 60;

    /// <summary>
    /// Initial DERP Gone cooldown duration (seconds)
    /// Exponential backoff: 30s -> 60s -> 120s -> 240s -> 300s (max)
    /// </summary>
    private const int InitialDerpGoneCooldownSeconds = 30;
    
    /// <summary>
    /// Maximum DERP Gone cooldown duration (seconds)
    /// </summary>
    private const int MaxDerpGoneCooldownSeconds = 300;
    
    /// <summary>
    /// Ping outcome window size per peer.
    /// Keeps the last 8 observations (≈2 min at a 15s health-check interval)
    /// </summary>
    private const int PingLossWindow = 8;

    /// <summary>
    /// Minimum number of observations before loss-based switching may trigger.
    /// Prevents a fresh node's first failed ping from flipping transport mode.
    /// </summary>
    private const int PingLossMinSamples = 4;

    /// <summary>
    /// Loss fraction above which a peer is treated as degraded and the health
    /// check interval is shortened for fast outage detection.
    /// </summary>
    private const double DegradedLossThreshold = 0.10;

    /// <summary>
    /// Health check interval (seconds) used while any peer is degraded.
    /// </summary>
    private const int DegradedHealthCheckIntervalSeconds = 5;

    /// <summary>
    /// A switch needs ModeVotesRequired matching votes among the last ModeVoteWindow evaluations,
    /// and those votes must span at least TransportDwell (see VoteSatisfied).
    /// </summary>
    private const int ModeVoteWindow = 6;
    private const int ModeVotesRequired = 3;

    /// <summary>
    /// Per-peer strategy failures after which the peer counts as
    /// "stuck" on its current strategy.
    /// </summary>
    private const int StuckPeerFailureThreshold = 5;

    /// <summary>
    /// Written only by AdjustHealthCheckInterval. A healthy ratio between 50% and 80% resets both
    /// counters.
    /// </summary>
    private int _consecutiveHealthyChecks; // Consecutive healthy check count
    private int _consecutiveUnhealthyChecks; // Consecutive unhealthy check count
    
    /// <summary>
    /// Server-side peer online/offline map. Keys are nodeIds.
    /// Value == true        → server says peer is online (needs probe)
    /// Value == false       → server says peer is offline (skip probe entirely)
    /// Key absent           → unknown, default to probe (backward compat)
    /// </summary>
    private readonly ConcurrentDictionary<string, bool> _serverOnlineMap = new(StringComparer.OrdinalIgnoreCase);
    
    /// <summary>
    /// Keyed by NodeId with case-sensitive comparison, unlike the OrdinalIgnoreCase maps declared
    /// around it.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerConnectionState> _peerStates;
    /// <summary>
    /// Single-flight slot per NodeId. TryConnectToPeerAsync adds an entry and removes it in its
    /// finally block; other paths only check for it.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConnectionAttempt> _activeAttempts;
    private readonly INetworkManager _networkManager;
    private readonly ConnectionStrategyFactory _strategyFactory;
    private readonly IConnectionStateMachineManager _stateMachineManager;
    private readonly INatTraversalOrchestrator? _orchestrator;
    private readonly IConnectionQualityMonitor? _qualityMonitor;
    private readonly SmartPathSelector? _pathSelector;
    /// <summary>
    /// An absent entry reads as Udp wherever the mode is looked up.
    /// </summary>
    private readonly ConcurrentDictionary<string, TransportMode> _peerTransportModes; // Track peer's preferred transport mode
    private readonly SemaphoreSlim _stateSemaphore = new(1, 1);
    /// <summary>
    /// Shared by health-check validation and transport switches through SafeExecuteAsync with
    /// limitConcurrency.
    /// </summary>
    private readonly SemaphoreSlim _healthCheckConcurrencySemaphore = new(3, 3); // Limit concurrent health checks to 3
    private readonly Timer _cleanupTimer;
    private readonly Timer _retryTimer;
    private readonly Timer _healthCheckTimer; // Health check timer
    private volatile bool _disposed;
    /// <summary>
    /// count is the number of failed upgrade rounds; expiresAt is when the next upgrade is allowed.
    /// </summary>
    private readonly ConcurrentDictionary<string, (int count, DateTime expiresAt)> _upgradeBackoff = new(StringComparer.OrdinalIgnoreCase); // Track upgrade failure backoff per peer
    private readonly ConcurrentDictionary<string, DateTime> _derpGoneCooldownExpiry = new(StringComparer.OrdinalIgnoreCase); // Track DERP Gone cooldown expiration per peer (publicKey -> expiration time)
    private readonly ConcurrentDictionary<string, int> _derpGoneCounts = new(StringComparer.OrdinalIgnoreCase); // Track consecutive DERP Gone events per peer (for exponential backoff)
    private readonly ProbeCircuitBreaker _circuitBreaker = new();
    
    // Sliding-window ping outcomes per peer (bool = reachable).
    private readonly ConcurrentDictionary<string, Queue<bool>> _pingOutcomes = new(StringComparer.OrdinalIgnoreCase);

    // Dwell-time + hysteresis state for transport mode switches
    private readonly ConcurrentDictionary<string, (TransportMode Mode, DateTime FirstSeenUtc)> _modeCandidates = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, Queue<(DateTime, TransportMode)>> _modeVotes = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Armed only for switches made at 5% loss or more, and consumed by VerifyPostSwitchOutcome
    /// once PostSwitchVerifyWindow has passed.
    /// </summary>
    private readonly ConcurrentDictionary<string, (TransportMode From, double LossBefore, DateTime AppliedUtc, bool FromDerp)> _pendingSwitchVerification = new(StringComparer.OrdinalIgnoreCase);
    // Stash (from, loss, fromDerp) when the switch is started so the verification record below carries the real DERP state, not a default.
    private readonly ConcurrentDictionary<string, (TransportMode From, double Loss, bool FromDerp)> _pendingSwitchIntent = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// An absent entry means 1; rollbacks raise it to 2, then 4.
    /// </summary>
    private readonly ConcurrentDictionary<string, int> _cooldownMultiplier = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Written when a switch starts and when a rollback happens, and removed when a transport
    /// channel closes.
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _lastTransportSwitchUtc = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Written only by the health-check timer callback. The initial value also sets the timer's
    /// first period.
    /// </summary>
    private int _currentHealthCheckIntervalSeconds = HealthCheckIntervalSeconds;

    /// <summary>
    /// Initialize PeerConnectionManager
    /// </summary>
    public PeerConnectionManager(INetworkManager networkManager, ConnectionStrategyFactory strategyFactory, INatTraversalOrchestrator? orchestrator = null, IConnectionStateMachineManager? stateMachineManager = null, IConnectionQualityMonitor? qualityMonitor = null, SmartPathSelector? pathSelector = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _orchestrator = orchestrator; // Optional - may be null for backward compatibility
        _strategyFactory = strategyFactory ?? throw new ArgumentNullException(nameof(strategyFactory));
        // Without an injected manager a new ConnectionStateMachineManager is created, and its
        // state machines belong to this instance alone.
        _stateMachineManager = stateMachineManager ?? new ConnectionStateMachineManager();
        _qualityMonitor = qualityMonitor;
        _pathSelector = pathSelector;
        _peerStates = new ConcurrentDictionary<string, PeerConnectionState>();
        _activeAttempts = new ConcurrentDictionary<string, ConnectionAttempt>();
        _peerTransportModes = new ConcurrentDictionary<string, TransportMode>();
        _disposed = false;

        // Start cleanup and retry timer
        _cleanupTimer = new Timer(CleanupExpiredAttempts, null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
        // Retries and upgrades are polled only every 30s. A failed peer whose 1s backoff has run
        // out can wait up to 30s here unless UpdatePeerAsync or another trigger connects it first.
        _retryTimer = new Timer(RetryFailedConnections, null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30)); // Check for retries every 30 seconds

        // Health check timer - ensures stability during network switches
        _healthCheckTimer = new Timer(HealthCheckConnections, null, 
            TimeSpan.FromSeconds(HealthCheckIntervalSeconds), 
            TimeSpan.FromSeconds(_currentHealthCheckIntervalSeconds));

        // Subscribe to orchestrator transport mode changes for fast recovery
        if (_orchestrator != null)
        {
            _orchestrator.TransportModeChanged += OnTransportModeChanged;
            _orchestrator.NatTraversalStateChanged += OnNatTraversalStateChanged;
        }

        if (_qualityMonitor != null)
        {
            _qualityMonitor.QualityDegraded += OnQualityDegraded;
            _qualityMonitor.QualityRecovered += OnQualityRecovered;
        }

        if (_pathSelector != null)
        {
            _pathSelector.PathSelectionChanged += OnPathSelectionChanged;
        }
    }

    /// <summary>
    /// Handle NAT traversal context refresh.
    /// When context is rebuilt (e.g. after network change), immediately attempt P2P upgrade
    /// for all DERP-connected peers to utilize the fresh NAT infrastructure.
    /// </summary>
    private void OnNatTraversalStateChanged(object? sender, Core.Services.NatTraversal.NatTraversalEventArgs e)
    {
        if (e.State == Core.Services.NatTraversal.NatTraversalState.Ready)
        {
            Log.Information("NAT traversal context refreshed, evaluating peers for P2P upgrade opportunity");

            // Run upgrade attempts in background to not block the event handler
            _ = Task.Run(async () =>
            {
                try
                {
                    // Small delay to let NAT reporter collect at least one endpoint
                    await Task.Delay(TimeSpan.FromSeconds(2));

                    // Find all peers currently on DERP that could be upgraded
                    var derpPeers = _peerStates.Values
                        .Where(p => p.ConnectionMode == ConnectionMode.Derp &&
                                   !_activeAttempts.ContainsKey(p.Peer.NodeId))
                        .ToList();

                    foreach (var peer in derpPeers)
                    {
                        Log.Information("NAT context refreshed, attempting P2P upgrade for {NodeId}", peer.Peer.NodeId);
                        // Each upgrade runs as its own background task, so all DERP peers are
                        // probed concurrently. Each still honours its own upgrade backoff.
                        SafeExecuteAsync(() => TryUpgradeConnectionAsync(peer.Peer.NodeId),
                            $"NatRefresh-Upgrade-{peer.Peer.NodeId}");
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error during NAT state change peer upgrade");
                }
            });
        }
    }

    /// <summary>
    /// Handle transport mode change events from NatTraversalOrchestrator
    /// </summary>
    private void OnTransportModeChanged(object? sender, TransportModeChangedEventArgs e)
    {
        // When SmartPathSelector is active, per-node transport mode from NAT orchestrator is irrelevant.
        // SmartPathSelector independently manages transport per-node based on actual quality metrics.
        if (_pathSelector != null)
        {
            Log.Debug(
                "Transport mode changed to {NewMode}, but SmartPathSelector manages per-node transport - skipping global reconnect",
                e.NewMode);
            return;
        }

        Log.Information("Transport mode changed: {OldMode} -> {NewMode} ({Reason})", e.OldMode, e.NewMode, e.Reason);

        // If transport mode changed, some peers might need to switch to a better path
        if (e.NewMode != e.OldMode)
        {
            // Update all peer transport modes and trigger reconnection for peers with degraded connections
            var peers = _peerStates.Values.Where(p => !_activeAttempts.ContainsKey(p.Peer.NodeId)).ToList();
            foreach (var peer in peers)
            {
                // Ensure peer transport mode is recorded
                if (!_peerTransportModes.ContainsKey(peer.Peer.NodeId))
                {
                    // Only a missing entry is filled in; a per-peer mode already chosen by the
                    // switch logic is kept.
                    UpdatePeerTransportMode(peer.Peer.NodeId, e.NewMode);
                }

                // Determine if upgrade is needed for this peer
                bool needsUpgrade = false;

                // If we moved from P2P to relay, peers on P2P-direct should still be fine (no change needed)
                // If we moved from relay to P2P, DERP-connected peers should try to upgrade
                if (e.NewMode == TransportMode.DerpRelay && peer.ConnectionMode == ConnectionMode.Direct)
                {
                    // Peer is on direct connection but we're now on relay mode - no action needed, keep direct
                    Log.Information("Transport mode changed to DERP relay, but peer {NodeId} has direct connection - keeping existing connection", peer.Peer.NodeId);
                    needsUpgrade = false;
                }
                else if (e.NewMode == TransportMode.Udp && peer.ConnectionMode == ConnectionMode.Derp)
                {
                    // We've upgraded to P2P mode, DERP-connected peers should try to upgrade
                    Log.Information("Transport mode changed to UDP, peer {NodeId} may be upgradeable to P2P-Direct", peer.Peer.NodeId);
                    needsUpgrade = true;
                }
                else if (e.NewMode == TransportMode.Kcp && peer.ConnectionMode == ConnectionMode.Direct)
                {
                    // Switching to KCP mode - peer should switch to KCP transport
                    Log.Information("Transport mode changed to KCP, peer {NodeId} should switch to KCP transport", peer.Peer.NodeId);
                    needsUpgrade = true;
                }

                // Only reconnect peers that actually need an upgrade
                if (needsUpgrade)
                {
                    // ReconnectPeerAsync skips peers whose state machine does not allow Reconnect.
                    SafeExecuteAsync(() => ReconnectPeerAsync(peer.Peer.NodeId), peer.Peer.NodeId);
                }
            }
        }
    }
    
    /// <summary>
    /// Handle quality degradation events from ConnectionQualityMonitor.
    /// Fair on a direct connection or Poor/Unavailable on any connection
    /// triggers endpoint reselection.
    /// </summary>
    private void OnQualityDegraded(object? sender, ConnectionQualityDegradedEventArgs e)
    {
        if (_disposed)
            return;

        // Check if we're connected to this peer
        if (!_peerStates.TryGetValue(e.NodeId, out var peerState))
            return;

        // Skip if connection attempt is already in progress for this peer
        if (_activeAttempts.ContainsKey(e.NodeId))
            return;

        var stateMachine = _stateMachineManager.GetOrCreateStateMachine(e.NodeId);

        // Only trigger quality degradation event if current state allows it
        if (stateMachine.CanFire(ConnectionTrigger.QualityDegraded))
        {
            stateMachine.Fire(ConnectionTrigger.QualityDegraded,
                $"Quality degraded: {e.PreviousQuality} -> {e.CurrentQuality}, Reason: {e.Reason}");
        }

        // Endpoint reselection strategy based on quality severity
        if (e.CurrentQuality == ConnectionQuality.Fair
            && peerState.ConnectionMode == ConnectionMode.Direct)
        {
            // Fair on direct connection — attempt endpoint reselection
            Log.Information("Quality slightly degraded for {NodeId}, attempting endpoint reselection (RTT: {Rtt:F0}ms, Loss: {Loss:P1})",
                e.NodeId, e.Metrics?.Rtt.TotalMilliseconds ?? 0, e.Metrics?.PacketLossRate ?? 0);
            // Reselection runs whether or not the state machine accepted QualityDegraded.
            SafeExecuteAsync(
                () => TryReselectEndpointAsync(e.NodeId),
                $"FairReselect-{e.NodeId}");
        }
        else if (e.CurrentQuality == ConnectionQuality.Poor ||
                 e.CurrentQuality == ConnectionQuality.Unavailable)
        {
            // Severely degraded — immediate endpoint reselection
            Log.Warning("Quality severely degraded for {NodeId} ({Quality}), endpoint reselection triggered (RTT: {Rtt:F0}ms, Loss: {Loss:P1})",
                e.NodeId, e.CurrentQuality, e.Metrics?.Rtt.TotalMilliseconds ?? 0, e.Metrics?.PacketLossRate ?? 0);
            SafeExecuteAsync(
                () => TryReselectEndpointAsync(e.NodeId),
                $"PoorReselect-{e.NodeId}");
        }
    }

    /// <summary>
    /// Try to select a different endpoint for a peer without full reconnection.
    /// Picks a random non-degraded alternative endpoint from the peer's endpoint list
    /// and pushes it to the network manager.
    /// </summary>
    private async Task<bool> TryReselectEndpointAsync(string nodeId)
    {
        if (!_peerStates.TryGetValue(nodeId, out var state))
            return false;

        // With one endpoint or none there is nothing to switch to.
        if (state.Peer.Endpoints == null || state.Peer.Endpoints.Count <= 1)
            return false;

        // Find alternative endpoints (exclude current successful one)
        var currentEndpoint = state.LastSuccessfulEndpoint;
        // A null LastSuccessfulEndpoint excludes nothing, so every endpoint is a candidate.
        var alternatives = state.Peer.Endpoints
            .Where(ep => ep != currentEndpoint)
            .ToList();

        if (alternatives.Count == 0)
            return false;

        // Filter out degraded endpoints (quality-aware selection)
        var healthyAlternatives = alternatives
            .Where(ep => !_networkManager.IsEndpointDegraded(ep))
            .ToList();

        if (healthyAlternatives.Count == 0)
        {
            Log.Information("All {Count} alternative endpoints for {NodeId} are degraded, skipping reselection",
                alternatives.Count, nodeId);
            return false;
        }

        // Pick a random healthy alternative endpoint
        var selectedEndpoint = healthyAlternatives[Random.Shared.Next(healthyAlternatives.Count)];
        Log.Information("Reselecting endpoint for {NodeId}: {Old} -> {New}",
            nodeId, currentEndpoint, selectedEndpoint);

        try
        {
            // Update the peer info with the new endpoint and re-add
            var updatedPeer = state.Peer.Clone();
            // Only the clone is narrowed to a single endpoint. state.Peer keeps the full list for
            // later reselection and reconnects.
            updatedPeer.Endpoints.Clear();
            updatedPeer.Endpoints.Add(selectedEndpoint);
            await _networkManager.UpdatePeerAsync(updatedPeer);
            // Recorded only after UpdatePeerAsync returns, so a failure leaves the previous
            // endpoint in place.
            state.LastSuccessfulEndpoint = selectedEndpoint;
            return true;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Endpoint reselection failed for {NodeId}", nodeId);
            return false;
        }
    }

    /// <summary>
    /// Handle quality recovery events from ConnectionQualityMonitor
    /// </summary>
    private void OnQualityRecovered(object? sender, ConnectionQualityRecoveredEventArgs e)
    {
        if (_disposed)
            return;

        // Check if we're connected to this peer
        if (!_peerStates.TryGetValue(e.NodeId, out var peerState))
            return;

        // Skip if connection attempt is already in progress for this peer
        if (_activeAttempts.ContainsKey(e.NodeId))
            return;

        var stateMachine = _stateMachineManager.GetOrCreateStateMachine(e.NodeId);

        // Only trigger quality recovery event if current state allows it
        if (stateMachine.CanFire(ConnectionTrigger.QualityRecovered))
        {
            stateMachine.Fire(ConnectionTrigger.QualityRecovered, 
                $"Quality recovered: {e.PreviousQuality} -> {e.CurrentQuality}");
        }

        // Trigger P2P upgrade detection when quality recovers on a DERP connection
        if (peerState.ConnectionMode == ConnectionMode.Derp)
        {
            // Excellent or Good upgrades at once. Fair upgrades only after 2 minutes since
            // LastConnectedAt; a null LastConnectedAt makes the difference null, which never
            // compares greater.
            if (e.CurrentQuality == ConnectionQuality.Excellent ||
                e.CurrentQuality == ConnectionQuality.Good)
            {
                Log.Information("Quality recovered for {NodeId} on DERP relay, attempting P2P upgrade", e.NodeId);
                SafeExecuteAsync(
                    () => TryUpgradeConnectionAsync(e.NodeId),
                    $"QualityUpgrade-{e.NodeId}");
            }
            else if (e.CurrentQuality == ConnectionQuality.Fair &&
                     (DateTime.UtcNow - peerState.LastConnectedAt) > TimeSpan.FromMinutes(2))
            {
                // For long-running DERP connections, try upgrade on Fair quality too
                // (during questionable network conditions, a tentative upgrade may succeed)
                Log.Information("Quality fair for {NodeId} on DERP relay, attempting tentative P2P upgrade", e.NodeId);
                SafeExecuteAsync(
                    () => TryUpgradeConnectionAsync(e.NodeId),
                    $"TentativeUpgrade-{e.NodeId}");
            }
        }
    }
    
    /// <summary>
    /// Handle path selection changes — when SmartPathSelector recommends
    /// a switch to a better strategy, immediately update the peer's connection mode.
    /// </summary>
    private void OnPathSelectionChanged(object? sender, PathSelectionResult e)
    {
        if (_disposed)
            return;

        // Only act if this peer is connected
        if (!_peerStates.TryGetValue(e.NodeId, out var peerState))
            return;

        // Skip if connection attempt is already in progress
        if (_activeAttempts.ContainsKey(e.NodeId))
            return;

        // Only act when ShouldSwitch is true (score improved enough)
        if (!e.ShouldSwitch)
            return;

        Log.Information(
            "SmartPathSelector suggests switching for {NodeId}: {Current} -> {Suggested} (score: {Score}, reason: {Reason})",
            e.NodeId, e.CurrentStrategy, e.SuggestedStrategy, e.QualityScore, e.Reason);

        // Immediately update the peer's connection mode without full reconnect
        if (e.SuggestedStrategy != null)
        {
            var suggestedStrategy = _strategyFactory.GetStrategyByName(e.SuggestedStrategy);
            if (suggestedStrategy != null && suggestedStrategy.IsAvailable)
            {
                // This switch bypasses TryConnectToPeerAsync: no single-flight slot, no state
                // machine trigger and no failure count. A failed try only logs.
                SafeExecuteAsync(async () =>
                {
                    var result = await suggestedStrategy.TryConnectAsync(peerState.Peer);
                    if (result.Success)
                    {
                        peerState.ConnectionMode = MapStrategyToConnectionMode(suggestedStrategy.Name);
                        peerState.LastSuccessfulStrategy = suggestedStrategy.Name;
                        peerState.LastSuccessfulEndpoint = result.Endpoint;
                        peerState.LastConnectedAt = DateTime.UtcNow;
                        _pathSelector?.MarkPathSwitched(e.NodeId, suggestedStrategy.Name);
                        _qualityMonitor?.StartMonitoring(e.NodeId, DateTime.UtcNow, result.Endpoint ?? string.Empty);
                        Log.Information("Smart path switch succeeded for {NodeId}: now using {Strategy} via {Endpoint}",
                            e.NodeId, suggestedStrategy.Name, result.Endpoint);
                    }
                    else
                    {
                        Log.Warning("Smart path switch failed for {NodeId} via {Strategy}: {Error}",
                            e.NodeId, suggestedStrategy.Name, result.ErrorMessage);
                    }
                }, $"SmartPathSwitch-{e.NodeId}");
            }
        }
    }
    
    /// <summary>
    /// Update transport mode for a peer (for intelligent endpoint selection)
    /// </summary>
    internal void UpdatePeerTransportMode(string nodeId, TransportMode mode)
    {
        _peerTransportModes[nodeId] = mode;
        Log.Debug("Peer {NodeId} transport mode updated to {Mode}", nodeId, mode);
    }

    /// <summary>
    /// The user-space transport reports a direct channel closed. Roll the
    /// originating peer back to UDP and clear its switch state so the next
    /// evaluation re-probes immediately — without this the peer sits stuck on
    /// tcp/websocket while the route is unchanged (same endpoint, same index).
    /// Mirrors the pending-verify rollback, triggered by the closed channel
    /// instead of the 60s verify window.
    /// </summary>
    public void NotifyTransportChannelClosed(string publicKey)
    {
        if (string.IsNullOrEmpty(publicKey))
            return;

        // Peers are already keyed by NodeId with PublicKey carried on the info,
        // so resolve the nodeId from the public key (peer counts here are small).
        var nodeId = _peerStates.Values.FirstOrDefault(p =>
            string.Equals(p.Peer.PublicKey, publicKey, StringComparison.Ordinal))?.Peer.NodeId;

        if (string.IsNullOrEmpty(nodeId))
            return;

        // Removing the last switch time lifts the cooldown, so the next vote-confirmed switch is
        // not throttled. Votes and any pending verification stay as they are.
        UpdatePeerTransportMode(nodeId, TransportMode.Udp);
        _modeCandidates.TryRemove(nodeId, out _);
        _lastTransportSwitchUtc.TryRemove(nodeId, out _);

        Log.Information("[Transport] Peer {NodeId} channel closed, rolled back to UDP and cleared switch history", nodeId);
    }

    /// <summary>
    /// Immediately update connection for peer (when sync service receives endpoint updates)
    /// </summary>
    public async Task UpdatePeerAsync(PeerInfo peer)
    {
        ThrowIfDisposed();
        
        // Skip if this is a self-update (should not happen after server filters, but double-safety)
        var localNodeId = _networkManager.NodeId;
        // The self check runs before MarkServerPeerStatus, so the local node never enters the
        // offline map or _peerStates.
        if (!string.IsNullOrEmpty(localNodeId) && 
            !string.IsNullOrEmpty(peer.NodeId) && 
            string.Equals(peer.NodeId, localNodeId, StringComparison.OrdinalIgnoreCase))
        {
            Log.Debug("Skipping connection management for self node: {NodeId}", peer.NodeId);
            return;
        }
        
        // Mark server peer status (status value 5 is treated as online)
        MarkServerPeerStatus(peer.NodeId, peer.Status == NodeStatus.Online);

        DateTime? lastAttempt = null;
        ConnectionMode mode = ConnectionMode.Unknown;
        int failed = 0;

        // Hold lock while reading AND writing peer state to prevent torn reads
        await _stateSemaphore.WaitAsync();
        try
        {
            // Check if we need to update peer info
            var state = _peerStates.GetOrAdd(peer.NodeId, _ => new PeerConnectionState
            {
                Peer = peer,
                ConnectionMode = ConnectionMode.Unknown,
                LastConnectionAttempt = null,
                ConnectionSuccessCount = 0,
                FailedAttempts = 0,
                P2PSuccessRate = 0.0,
                AddedAt = DateTime.UtcNow
            });

            // Update peer info if it changed
            if (!ReferenceEquals(state.Peer, peer))
            {
                // Compared by reference, so any new PeerInfo instance from the sync service
                // replaces the stored one, even with identical contents.
                state.Peer = peer;
                state.LastUpdatedAt = DateTime.UtcNow;
            }

            // Snapshot mutable fields while holding lock
            lastAttempt = state.LastConnectionAttempt;
            mode = state.ConnectionMode;
            failed = state.FailedAttempts;
        }
        finally
        {
            _stateSemaphore.Release();
        }

        // Apply backoff check outside lock to avoid holding it during await
        bool shouldConnect = !lastAttempt.HasValue ||
                           (mode == ConnectionMode.Failed &&
                            DateTime.UtcNow - lastAttempt.Value >= CalculateRetryDelay(failed));

        // Only a never-attempted peer, or a Failed peer past its backoff, connects here. A peer in
        // any other mode only has its stored PeerInfo replaced.
        if (shouldConnect)
        {
            // Try to connect to the peer immediately
            await TryConnectToPeerAsync(peer.NodeId);
        }
        else
        {
            Log.Debug("Peer {NodeId} update skipped active connect (next retry after backoff)", peer.NodeId);
        }
    }

    /// <summary>
    /// Remove peer
    /// </summary>
    public async Task RemovePeerAsync(string nodeId)
    {
        ThrowIfDisposed();

        PeerConnectionState? state = null;
        await _stateSemaphore.WaitAsync();
        try
        {
            if (_peerStates.TryRemove(nodeId, out state))
            {
                Log.Information("Removed peer {NodeId} from connection manager", nodeId);
                _pathSelector?.RemovePeer(nodeId);
            }
        }
        finally
        {
            _stateSemaphore.Release();
        }
        
        _activeAttempts.TryRemove(nodeId, out _);
        _circuitBreaker.Clear(nodeId);
        
        // Remove the WireGuard peer from the transport - otherwise its stale
        // endpoints keep probing a peer that no longer belongs to this network.
        if (state != null && !string.IsNullOrEmpty(state.Peer?.PublicKey))
        {
            try
            {
                // The transport is keyed by public key, not NodeId. A peer without one is dropped
                // only from this manager.
                await _networkManager.RemovePeerAsync(state.Peer.PublicKey);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error removing peer {NodeId} from network manager", nodeId);
            }
        }
    }
    
    public void MarkServerPeerStatus(string nodeId, bool online)
    {
        if (string.IsNullOrEmpty(nodeId))
            return;
        if (online)
        {
            // Server says online → clear from offline map so next health check probe is allowed
            if (_serverOnlineMap.TryRemove(nodeId, out _))
            {
                // The breaker is cleared only on an offline-to-online transition, not on every
                // online report, so repeated syncs do not reset throttling.
                _circuitBreaker.Clear(nodeId);
                Log.Debug("Peer {NodeId} is back online: probe circuit reset, will reconnect on next sync", nodeId);
            }
        }
        else
        {
            // Only offline is stored, because online removes the key. The map therefore holds
            // false values only, and an absent key means probe.
            _serverOnlineMap[nodeId] = false;
        }
    }
    
    private bool IsServerOffline(string nodeId)
    {
        return _serverOnlineMap.TryGetValue(nodeId, out var online) && !online;
    }

    /// <summary>
    /// Try to connect to peer using strategy factory (per-strategy connection strategy + timeout protection)
    /// 
    /// Key points:
    /// 1. Each strategy has an independent timeout cap, so a slow/hung strategy
    ///    doesn't block the entire connection sequence.
    /// 2. Overall connection attempt has a 90-second hard cap.
    /// </summary>
    private async Task TryConnectToPeerAsync(string nodeId)
    {
        ThrowIfDisposed();

        // Server-side gate: if server has marked this peer offline, skip any
        // active connection attempt. The peer reconnects once the server marks
        // it online again.
        if (IsServerOffline(nodeId))
        {
            Log.Debug("Peer {NodeId} marked offline by server, skipping active connection (waiting for server to mark online)", nodeId);
            return;
        }

        // Circuit-broken peers: throttle probes so we don't hammer the path one
        // attempt per health check, but keep probing so genuine recovery is detected.
        if (!_circuitBreaker.TryAcquireProbe(nodeId, DateTime.UtcNow))
        {
            Log.Debug(
                "[ProbeCircuit] {NodeId} is circuit-broken ({Failures} consecutive failures), skipping probe (throttled)",
                nodeId, _circuitBreaker.GetFailureStreak(nodeId));
            return;
        }

        // Get peer info
        if (!_peerStates.TryGetValue(nodeId, out var peerState))
        {
            Log.Debug("Peer {NodeId} not found in states", nodeId);
            return;
        }

        // Get state machine
        var stateMachine = _stateMachineManager.GetOrCreateStateMachine(nodeId);

        // Only attempt if in a state that allows connection
        if (!(stateMachine.CanFire(ConnectionTrigger.Connect) ||
            stateMachine.CanFire(ConnectionTrigger.Reconnect)))
        {
            // Checked before the slot is taken, so a refused state leaves no entry in
            // _activeAttempts.
            Log.Debug("Connection attempt not allowed for {NodeId} in state {State}", nodeId, stateMachine.CurrentState);
            return;
        }

        // Create connection attempt
        var attempt = new ConnectionAttempt
        {
            NodeId = nodeId,
            StartTime = DateTime.UtcNow,
            AttemptId = Guid.NewGuid().ToString()
        };

        // Check if already attempting
        if (!_activeAttempts.TryAdd(nodeId, attempt))
        {
            Log.Debug("Connection attempt already in progress for {NodeId}", nodeId);
            return;
        }

        // Use state machine to transition to connecting/reconnecting
        var trigger = stateMachine.CurrentState == Core.Services.Network.Connection.ConnectionState.Disconnected
            ? ConnectionTrigger.Connect
            : ConnectionTrigger.Reconnect;
        // Fired only after TryAdd has won the single-flight slot, so a concurrent caller that lost
        // the race never moves the state machine. Every later exit frees the slot in the finally
        // block.
        stateMachine.Fire(trigger, $"Starting connection attempt at {DateTime.UtcNow}");

        // Update UI state - mark as connecting
        peerState.LastConnectionAttempt = DateTime.UtcNow;

        try
        {
            Log.Debug("Attempting to connect to peer {NodeId} (State: {State}, failed attempts: {Failed})", 
                nodeId, stateMachine.CurrentState, peerState.FailedAttempts);

            // Check peer's preferred transport mode
            var strategies = _strategyFactory.GetAvailableStrategies().ToList();
            
            // Get peer's transport mode preference
            var peerTransportMode = _peerTransportModes.GetOrAdd(nodeId, _ => TransportMode.Udp);
            
            // Reorder strategies based on peer's transport mode
            strategies = ReorderStrategiesByTransportMode(strategies, peerTransportMode);
            
            // SmartPathSelector — when available, reorder strategies by quality score
            // instead of transport mode. The transport mode reorder above is kept as a
            // fallback for when no quality data exists yet.
            if (_pathSelector != null)
            {
                var selectorOrder = _pathSelector.GetOrderedStrategies(nodeId)
                    .ToList();

                if (selectorOrder.Count > 0)
                {
                    strategies = selectorOrder;
                    Log.Debug("Using SmartPathSelector ordered strategies for {NodeId}: {Strategies}",
                        nodeId, string.Join(", ", strategies.Select(s => s.Name)));
                }
            }

            ConnectionResult? lastResult = null;
            
            // Probe-circuit breaker state for this round
            bool circuitBroken = _circuitBreaker.IsTripped(nodeId);

            // circuitBroken is read after TryAcquireProbe has let this round through, so a tripped
            // peer gets one short probe. DERP-Relay runs alone when it is available. Otherwise the
            // first strategy in the current order runs, because every non-DERP strategy ties at 4s
            // and OrderBy keeps the original order for ties.
            if (circuitBroken && strategies.Count > 1)
            {
                // Order DERP first and cap the circuit-broken round at one strategy,
                // so the backstop probes ONE candidate instead of the whole set.
                var derpFirst = strategies.Where(s => s.Name == "DERP-Relay").ToList();
                strategies = derpFirst.Count > 0
                    ? derpFirst
                    : strategies.OrderBy(s => GetStuckPeerStrategyTimeout(s.Name)).Take(1).ToList();

                Log.Debug(
                    "[ProbeCircuit] peer {NodeId} is circuit-broken ({Failures} consecutive failures) — probing {Strategies} only",
                    nodeId,
                    _circuitBreaker.GetFailureStreak(nodeId),
                    string.Join(", ", strategies.Select(s => s.Name)));
            }

            // The normal per-strategy caps add up to 105s when all seven strategies run out their
            // time (15+15+20+10+15+15+15), so this 90s cap can cut a round short. That
            // cancellation is not caught per strategy; it ends in the outer catch as a failed
            // round.
            using var overallTimeout = new CancellationTokenSource(TimeSpan.FromSeconds(90)); // 90s hard cap

            foreach (var strategy in strategies)
            {
                // Stops before another strategy starts once the 90s cap has fired.
                overallTimeout.Token.ThrowIfCancellationRequested();

                attempt.AttemptedStrategies.Add(strategy.Name);
                // Circuit-broken peers use the shorter backstop deadline,
                // all others the per-strategy deadline
                var strategyTimeout = circuitBroken
                    ? GetStuckPeerStrategyTimeout(strategy.Name)
                    : GetStrategyTimeout(strategy.Name);
                
                // Linked to the overall token so that either deadline cancels the strategy; the
                // exception filter below tells the two apart.
                using var strategyCts = CancellationTokenSource.CreateLinkedTokenSource(overallTimeout.Token);
                strategyCts.CancelAfter(strategyTimeout);

                ConnectionResult result;
                try
                {
                    result = await strategy.TryConnectAsync(peerState.Peer, strategyCts.Token);
                }
                catch (OperationCanceledException) when (!overallTimeout.Token.IsCancellationRequested)
                {
                    // Strategy-level timeout — continue to next strategy
                     Log.Debug("Strategy {Strategy} timed out after {Timeout}s for {NodeId}, trying next strategy",
                         strategy.Name, strategyTimeout.TotalSeconds, nodeId);
                    // A per-strategy timeout becomes an ordinary failed result and the loop moves
                    // on. Only the overall cap leaves the loop.
                    result = new ConnectionResult
                    {
                        Success = false,
                        ErrorMessage = $"Strategy timed out after {strategyTimeout.TotalSeconds}s"
                    };
                }

                lastResult = result;

                if (result.Success)
                {
                    // Connection successful - update state machine then update tracking state
                    if (trigger == ConnectionTrigger.Reconnect)
                    {
                        stateMachine.Fire(ConnectionTrigger.ReconnectSuccess, $"Connected via {strategy.Name}");
                    }
                    else
                    {
                        // A first connect from Idle reports HandshakeComplete and then
                        // ConnectionSuccess; a reconnect reports a single ReconnectSuccess.
                        stateMachine.Fire(ConnectionTrigger.HandshakeComplete, $"Handshake completed via {strategy.Name}");
                        stateMachine.Fire(ConnectionTrigger.ConnectionSuccess, $"Connected via {strategy.Name}");
                    }

                    peerState.ConnectionMode = MapStrategyToConnectionMode(strategy.Name);
                    // FailedAttempts drops to 0 on success. That brings CalculateRetryDelay back
                    // to 1s and makes the next failures log at Error again.
                    peerState.ConnectionSuccessCount++;
                    peerState.FailedAttempts = 0; // Reset failure count
                    _circuitBreaker.RecordSuccess(nodeId);
                    peerState.LastSuccessfulStrategy = strategy.Name; // Cache successful strategy
                    peerState.LastSuccessfulEndpoint = result.Endpoint; // Cache endpoint
                    peerState.LastConnectedAt = DateTime.UtcNow;
                    
                    // Successful connection — reset upgrade backoff
                    _upgradeBackoff.TryRemove(nodeId, out _);
                    
                    // Update success rate
                    UpdateSuccessRate(peerState);

                    attempt.Success = true;
                    attempt.SuccessfulStrategy = strategy.Name;
                    // Start connection quality monitoring
                    _qualityMonitor?.StartMonitoring(nodeId, DateTime.UtcNow, result.Endpoint ?? string.Empty);

                    // Record connection result in SmartPathSelector for future scoring
                    _pathSelector?.RecordConnectionResult(
                        nodeId,
                        strategy.Name,
                        true,
                        double.MaxValue,
                        0.0, // Packet loss not measured at connection time
                        null);

                    // Mark this path as switched for dwell-time tracking
                    _pathSelector?.MarkPathSwitched(nodeId, strategy.Name);

                    // Measure initial RTT on new connection for immediate quality data
                    MeasureInitialRtt(nodeId, peerState);

                    Log.Information("Successfully connected to {NodeId} using {Strategy} via {Endpoint} (State: {State}, Success rate: {Rate:F1}%)",
                        nodeId, strategy.Name, result.Endpoint, stateMachine.CurrentState, peerState.P2PSuccessRate);
                    return; // Connection successful, exit
                }

                Log.Debug("Strategy {Strategy} failed for {NodeId}: {Error}", 
                    strategy.Name, nodeId, result.ErrorMessage);

                // Record failed strategy attempt for smart path scoring
                _pathSelector?.RecordConnectionResult(
                    nodeId,
                    strategy.Name,
                    false,
                    double.MaxValue,
                    0.0,
                    null);
            }

            // All strategies failed - update state machine and state
            var failTrigger = trigger == ConnectionTrigger.Reconnect 
                ? ConnectionTrigger.ReconnectFailed 
                : ConnectionTrigger.ConnectionFailed;
            stateMachine.Fire(failTrigger, "All strategies failed");
            
            // Failed is the mode that RetryFailedConnections and UpdatePeerAsync look for when
            // they schedule the next attempt.
            peerState.ConnectionMode = ConnectionMode.Failed;
            peerState.FailedAttempts++;
            if (_circuitBreaker.RecordFailure(nodeId))
            {
                Log.Warning(
                    "Peer {NodeId} tripped the probe circuit breaker after {Failures} consecutive round failures — further probes are throttled to one every {Interval}s until it reconnects",
                    nodeId,
                    5,
                    120);
            }
            
            // Update success rate
            UpdateSuccessRate(peerState);

            attempt.Success = false;
            attempt.ErrorMessage = lastResult?.ErrorMessage ?? "All strategies failed";

            // First failures at ERROR, every 100th at WARN, the rest at DEBUG
            if (peerState.FailedAttempts <= MaxFailedAttemptsBeforeBackoff)
            {
                // First few failures - full visibility
                Log.Error("Failed to connect to {NodeId} after trying all strategies (State: {State}, Failed attempts: {Failed})", 
                    nodeId, stateMachine.CurrentState, peerState.FailedAttempts);
            }
            else if (peerState.FailedAttempts % 100 == 0)
            {
                // Persistent failure - periodic visibility
                Log.Warning("Node {NodeId} still unreachable after {Failed} failed attempts (State: {State})", 
                    nodeId, peerState.FailedAttempts, stateMachine.CurrentState);
            }
            else
            {
                Log.Debug("Failed to connect to {NodeId} (Failed attempts: {Failed})", 
                    nodeId, peerState.FailedAttempts);
            }
        }
        catch (Exception ex)
        {
            // Determine correct failure trigger based on state
            var failTrigger = trigger == ConnectionTrigger.Reconnect 
                ? ConnectionTrigger.ReconnectFailed 
                : ConnectionTrigger.ConnectionFailed;
            // An exception, including the 90s overall cancellation, is booked exactly like a round
            // in which every strategy failed.
            stateMachine.Fire(failTrigger, ex.Message);
            
            peerState.ConnectionMode = ConnectionMode.Failed;
            peerState.FailedAttempts++;
            if (_circuitBreaker.RecordFailure(nodeId))
            {
                Log.Warning(
                    "Peer {NodeId} tripped the probe circuit breaker after {Failures} consecutive round failures — further probes are throttled to one every {Interval}s until it reconnects",
                    nodeId,
                    5,
                    120);
            }
            
            // Update success rate
            UpdateSuccessRate(peerState);

            attempt.Success = false;
            attempt.ErrorMessage = ex.Message;

            if (peerState.FailedAttempts <= MaxFailedAttemptsBeforeBackoff)
            {
                Log.Error(ex, "Error connecting to peer {NodeId} (State: {State}, Failed attempts: {Failed})", 
                    nodeId, stateMachine.CurrentState, peerState.FailedAttempts);
            }
            else if (peerState.FailedAttempts % 100 == 0)
            {
                Log.Warning(ex, "Node {NodeId} still erroring after {Failed} failed attempts: {Error}", 
                    nodeId, peerState.FailedAttempts, ex.Message);
            }
            else
            {
                Log.Debug(ex, "Error connecting to peer {NodeId} (Failed attempts: {Failed})", 
                    nodeId, peerState.FailedAttempts);
            }
        }
        finally
        {
            // Clear active attempt
            attempt.EndTime = DateTime.UtcNow;
            // Freeing the slot here lets the next trigger start a new attempt.
            // CleanupExpiredAttempts drops slots older than 5 minutes as a backstop.
            _activeAttempts.TryRemove(nodeId, out _);
        }
    }

    /// <summary>
    /// Map strategy name to connection mode
    /// </summary>
    private ConnectionMode MapStrategyToConnectionMode(string strategyName)
    {
        // Names are matched exactly. An unrecognised name maps to Unknown, which health checks,
        // retries, upgrades and GetConnectedPeersAsync never pick up.
        return strategyName switch
        {
            "P2P-Direct" => ConnectionMode.Direct,
            "Peer-Relay" => ConnectionMode.PeerRelay,
            "TURN-Relay" => ConnectionMode.TurnRelay,
            "DERP-Relay" => ConnectionMode.Derp,
            "WireGuard-Fallback" => ConnectionMode.Fallback,
            "TCP-Direct" => ConnectionMode.DirectTcp,
            "WS-Relay" => ConnectionMode.WebSocketRelay,
            _ => ConnectionMode.Unknown
        };
    }

    /// <summary>
    /// Strategy timeout for a peer that has repeatedly failed
    /// (circuit-broken backstop probes): DERP-Relay gets 5s, all other
    /// strategies 4s.
    /// </summary>
    private static TimeSpan GetStuckPeerStrategyTimeout(string strategyName)
    {
        return strategyName == "DERP-Relay"
            ? TimeSpan.FromSeconds(5)
            : TimeSpan.FromSeconds(4);
    }

    /// <summary>
    /// Get connection strategy timeout from strategy name
    /// TURN-Relay needs more time since it involves relay negotiation
    /// </summary>
    private static TimeSpan GetStrategyTimeout(string strategyName)
    {
        return strategyName switch
        {
            "P2P-Direct" => TimeSpan.FromSeconds(15),
            "Peer-Relay" => TimeSpan.FromSeconds(15),
            "TURN-Relay" => TimeSpan.FromSeconds(20),
            "DERP-Relay" => TimeSpan.FromSeconds(10),
            "WireGuard-Fallback" => TimeSpan.FromSeconds(15),
            "TCP-Direct" => TimeSpan.FromSeconds(15),
            "WS-Relay" => TimeSpan.FromSeconds(15),
            _ => TimeSpan.FromSeconds(20) // Other strategies
        };
    }
    
    /// <summary>
    /// Update success rate
    /// </summary>
    private void UpdateSuccessRate(PeerConnectionState state)
    {
        // FailedAttempts is reset on every success, so this is successes over successes plus the
        // current failure streak. Example: 5 successes then 2 failures give 5/7 ≈ 71.4%, and the
        // next success brings it to 100%.
        var totalAttempts = state.ConnectionSuccessCount + state.FailedAttempts;
        if (totalAttempts > 0)
        {
            state.P2PSuccessRate = (double)state.ConnectionSuccessCount / totalAttempts * 100.0;
        }
    }
    
    /// <summary>
    /// Clean up expired connection attempts
    /// </summary>
    private void CleanupExpiredAttempts(object? state)
    {
        var expiredKeys = _activeAttempts.Where(x => x.Value.StartTime < DateTime.UtcNow.AddMinutes(-5))
                                       .Select(x => x.Key)
                                       .ToList();

        foreach (var nodeId in expiredKeys)
        {
            _activeAttempts.TryRemove(nodeId, out _);
            Log.Debug("Cleaned up expired connection attempt for {NodeId}", nodeId);
        }
    }

    /// <summary>
    /// Retry failed peer connections with exponential backoff and look for
    /// relayed peers that may be upgraded to a direct path.
    /// </summary>
    private void RetryFailedConnections(object? state)
    {
        if (_disposed) return;

        var now = DateTime.UtcNow;
        
        // Clean up server online status for peers that have been removed from _peerStates
        var orphanedKeys = _serverOnlineMap.Keys
            .Where(k => !_peerStates.ContainsKey(k))
            .ToList();
        // Peers removed from _peerStates would otherwise leave their offline marks behind.
        foreach (var orphanedKey in orphanedKeys)
        {
            _serverOnlineMap.TryRemove(orphanedKey, out _);
        }

        // Clean up expired DERP Gone cooldown entries
        var expiredCooldowns = _derpGoneCooldownExpiry
            .Where(kvp => kvp.Value <= now)
            .Select(kvp => kvp.Key)
            .ToList();
        // Only expired expiry entries are removed. _derpGoneCounts is kept, so the next Gone event
        // for the same key still doubles the cooldown.
        foreach (var key in expiredCooldowns)
        {
            _derpGoneCooldownExpiry.TryRemove(key, out _);
        }

        // Phase 1: Collect failed peers eligible for retry
        var dormantPeers = _peerStates.Values
            .Where(p => p.ConnectionMode == ConnectionMode.Failed &&
                       !_activeAttempts.ContainsKey(p.Peer.NodeId) &&
                       !IsServerOffline(p.Peer.NodeId) &&
                       !IsInDerpGoneCooldown(p.Peer.PublicKey, now))
            .ToList();

        // Phase 2: Search for relayed peers that should try direct P2P upgrade
        var upgradablePeers = _peerStates.Values
            .Where(p => (p.ConnectionMode == ConnectionMode.Derp || p.ConnectionMode == ConnectionMode.DirectTcp || p.ConnectionMode == ConnectionMode.WebSocketRelay) &&
                       p.LastSuccessfulStrategy != "P2P-Direct" &&
                       !_activeAttempts.ContainsKey(p.Peer.NodeId) &&
                       p.LastConnectionAttempt.HasValue &&
                       (DateTime.UtcNow - p.LastConnectionAttempt.Value) > TimeSpan.FromSeconds(DerpUpgradeIntervalSeconds) &&
                       IsUpgradeEligible(p.Peer.NodeId, now) &&
                       !IsServerOffline(p.Peer.NodeId))
            .ToList();

        // Process failed peers
        foreach (var peerState in dormantPeers)
        {
            // A null LastConnectionAttempt (never tried, or cleared by ResetForNetworkChangeAsync)
            // counts as infinitely long ago, so the peer is retried on this tick.
            var timeSinceLastAttempt = peerState.LastConnectionAttempt.HasValue
                ? DateTime.UtcNow - peerState.LastConnectionAttempt.Value
                : TimeSpan.MaxValue;

            // Example: after 2 failures the peer is due 1s after its last attempt. Later failures
            // wait the calculator's value, at most 300s.
            var requiredDelay = CalculateRetryDelay(peerState.FailedAttempts);
            if (timeSinceLastAttempt >= requiredDelay)
            {
                // Logs at Information for the first 10 failures and every 50th failure after that;
                // the retry runs either way.
                if (peerState.FailedAttempts <= MinHealthCheckIntervalSeconds || peerState.FailedAttempts % 50 == 0)
                {
                    Log.Information("Retrying failed connection: {NodeId} (failures: {Failed}, delay: {Delay}s)",
                                   peerState.Peer.NodeId, peerState.FailedAttempts, requiredDelay.TotalSeconds);
                }

                SafeExecuteAsync(() => TryConnectToPeerAsync(peerState.Peer.NodeId),
                                $"Retry-{peerState.Peer.NodeId}");
            }
        }

        // Process relayed peers needing upgrade detection
        foreach (var peerState in upgradablePeers)
        {
            // Upgrade candidates are DERP, TCP or WebSocket peers whose last attempt is over 60s
            // old, that are out of upgrade backoff and not marked offline. A null
            // LastConnectionAttempt keeps a peer out of this list.
            Log.Debug("Attempting to upgrade DERP connection to P2P-Direct: {NodeId}", peerState.Peer.NodeId);
            SafeExecuteAsync(() => TryUpgradeConnectionAsync(peerState.Peer.NodeId),
                            $"Upgrade-{peerState.Peer.NodeId}");
        }
    }
    
    /// <summary>
    /// Reset probe schedule after a network change.
    ///
    /// Key behaviors:
    /// 1. Clears DERP Gone cooldown, upgrade backoff and probe schedule
    /// 2. Resets LastConnectionAttempt for every peer that was attempted - makes them eligible for immediate retry
    /// 3. Does NOT change FailedAttempts - failure history remains for logging, but reconnection is immediate
    /// </summary>
    public async Task ResetForNetworkChangeAsync(string reason)
    {
        ThrowIfDisposed();

        // ---- Phase 1: clear DERP Gone cooldown and probe schedules ----
        int cooldowns = _derpGoneCooldownExpiry.Count;
        _derpGoneCooldownExpiry.Clear();
        _derpGoneCounts.Clear();
        _upgradeBackoff.Clear();
        // Phase 1 runs without the state lock, so cooldowns and backoffs are cleared even when
        // phase 2 is skipped.
        _circuitBreaker.ResetProbeSchedule();

        // ---- Phase 2: reset peer connection attempt timestamps ----
        // Best-effort: skipped if the state lock cannot be acquired within 2 seconds.
        int resetPeers = 0;

        // The wait is bounded at two seconds. If UpdatePeerAsync or RemovePeerAsync holds the lock
        // longer, the timestamps stay as they were.
        if (await _stateSemaphore.WaitAsync(TimeSpan.FromSeconds(2)))
        {
            try
            {
                // A null timestamp makes both UpdatePeerAsync and RetryFailedConnections treat the
                // peer as due at once, whatever its FailedAttempts.
                foreach (var state in _peerStates.Values)
                {
                    // Skip peers that were never attempted (FailedAttempts == 0 and LastConnectionAttempt == null)
                    if (state.FailedAttempts == 0 && state.LastConnectionAttempt == null) continue;

                    // Keep FailedAttempts so failure history remains visible in logs
                    // and exponential backoff is respected for repeated failures.
                    state.LastConnectionAttempt = null;
                    resetPeers++;
                }
            }
            finally
            {
                _stateSemaphore.Release();
            }
        }
        else
        {
            Log.Debug("[NetChange] ResetForNetworkChange skipped peer-state reset (state lock busy): {Reason}", reason);
        }

        if (cooldowns > 0 || resetPeers > 0)
        {
            Log.Information("[NetChange] cleared stale reconnect backoff after network change: peers={Peers}, derpGoneCooldowns={Cooldowns} ({Reason})",
                resetPeers, cooldowns, reason);
        }
    }
    
    /// <summary>
    /// Set DERP Gone cooldown - prevents reconnection to peers marked as "gone" by DERP server
    /// Exponential backoff: 30s -> 60s -> 120s -> 240s -> 300s (max)
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    /// <param name="isRepeat">True if called from HandleDerpGone's repeat branch (InvalidOperationException catch)</param>
    public void SetDerpGoneCooldown(string publicKey, bool isRepeat = false)
    {
        if (string.IsNullOrEmpty(publicKey))
            return;

        // Atomic exponential backoff: increment consecutive count on each Gone event
        // First Gone: 30s, 2nd: 60s, 3rd: 120s, 4th: 240s, 5th+: 300s (max)
        var count = _derpGoneCounts.AddOrUpdate(publicKey, 1, (_, old) => old + 1);
        // The count keeps growing past the cap while the duration stays at 300s. Only
        // ClearDerpGoneCooldown or ResetForNetworkChangeAsync reset the count.
        var cooldownSeconds = (int)Math.Min(MaxDerpGoneCooldownSeconds, InitialDerpGoneCooldownSeconds * Math.Pow(2, count - 1));
        var expiresAt = DateTime.UtcNow.AddSeconds(cooldownSeconds);
        // Overwrites any running cooldown, so every new Gone event restarts the clock from now.
        _derpGoneCooldownExpiry[publicKey] = expiresAt;
        
        Log.Information("DERP Gone cooldown set: {PublicKey} (duration {Seconds}s, consecutive Gone count: {Count})", 
            publicKey, cooldownSeconds, count);
    }
    
    /// <summary>
    /// Clear DERP Gone cooldown - allows reconnection after peer comes back online
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    public void ClearDerpGoneCooldown(string publicKey)
    {
        if (string.IsNullOrEmpty(publicKey))
            return;
        
        var removed = _derpGoneCooldownExpiry.TryRemove(publicKey, out _);
        // The count is reset even when no cooldown was active, so the next Gone event starts again
        // at 30s.
        _derpGoneCounts.TryRemove(publicKey, out _); // Reset exponential backoff counter
        if (removed)
        {
            Log.Information("DERP Gone cooldown cleared: {PublicKey} (peer is back online)", publicKey);
        }
    }
    
    /// <summary>
    /// Check if peer is in DERP Gone cooldown
    /// </summary>
    /// <param name="publicKey">Peer's WireGuard public key</param>
    /// <returns>True if peer is in cooldown and reconnection should be skipped</returns>
    public bool IsInDerpGoneCooldown(string publicKey)
    {
        return IsInDerpGoneCooldown(publicKey, DateTime.UtcNow);
    }

    private bool IsInDerpGoneCooldown(string publicKey, DateTime now)
    {
        // publicKey must not be null, because ConcurrentDictionary rejects null keys.
        if (!_derpGoneCooldownExpiry.TryGetValue(publicKey, out var expiresAt))
            return false;

        // An expired entry that is still stored reads as not in cooldown; RetryFailedConnections
        // removes such entries later.
        return expiresAt > now;
    }

    /// <summary>
    /// Attempt connection upgrade (DERP → P2P-Direct)
    /// </summary>
    private async Task TryUpgradeConnectionAsync(string nodeId)
    {
        if (!_peerStates.TryGetValue(nodeId, out var state)) return;

        // Rechecked here because event handlers call this directly, without the filter that
        // RetryFailedConnections applies.
        if (!IsUpgradeEligible(nodeId, DateTime.UtcNow))
        {
            Log.Debug("Upgrade of {NodeId} skipped: still in failure backoff", nodeId);
            return;
        }

        // Try preferred strategies in order: P2P-Direct → TCP-Direct → WS-Relay
        string[] preferredStrategies = { "P2P-Direct", "TCP-Direct", "WS-Relay" };

        // An exception from one strategy is logged and the next strategy is tried. Only a full
        // pass without success counts toward the backoff.
        foreach (var strategyName in preferredStrategies)
        {
            var strategy = _strategyFactory.GetStrategyByName(strategyName);
            if (strategy == null || !strategy.IsAvailable) continue;

            try
            {
                var result = await strategy.TryConnectAsync(state.Peer);
                if (result.Success)
                {
                    // This path bypasses the state machine and the single-flight slot in
                    // _activeAttempts; it only rewrites the tracking fields.
                    state.ConnectionMode = MapStrategyToConnectionMode(strategy.Name);
                    state.LastSuccessfulStrategy = strategy.Name;
                    state.LastSuccessfulEndpoint = result.Endpoint;
                    // Stamping LastConnectionAttempt restarts the 60s upgrade spacing that
                    // RetryFailedConnections checks.
                    state.LastConnectionAttempt = DateTime.UtcNow;
                    state.LastConnectedAt = DateTime.UtcNow;
                    
                    // Clear backoff on successful upgrade
                    _upgradeBackoff.TryRemove(nodeId, out _);

                    Log.Information("Successfully upgraded {NodeId} to {Strategy} (endpoint: {Endpoint})",
                        nodeId, strategy.Name, result.Endpoint);
                    return; // Upgrade successful, exit
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to upgrade {NodeId} to {Strategy}", nodeId, strategyName);
            }
        }

        // Track upgrade failure with exponential backoff (60s/120s/240s... max 30 min)
        var entry = _upgradeBackoff.AddOrUpdate(nodeId, 
            _ => (1, DateTime.UtcNow.AddSeconds(UpgradeBackoffBaseSeconds)),
            (_, old) => {
                // Example: the first failure waits 60s (count 1), the second 60·2¹ = 120s, then
                // 240s, 480s and 960s. The sixth would be 1920s and is capped to 1800s.
                var delay = Math.Min(UpgradeBackoffBaseSeconds * Math.Pow(2, old.count), UpgradeBackoffMaxSeconds);
                return (old.count + 1, DateTime.UtcNow.AddSeconds(delay));
            }
        );
        
        Log.Information("Upgrade of {NodeId} failed (attempt {Count}), probing again in {Delay}s", 
            nodeId, entry.count, (int)(entry.expiresAt - DateTime.UtcNow).TotalSeconds);
    }

    private bool IsUpgradeEligible(string nodeId, DateTime now)
    {
        return !_upgradeBackoff.TryGetValue(nodeId, out var entry) || entry.expiresAt <= now;
    }

    /// <summary>
    /// Safely execute async task via Timer callback or fire-and-forget scenario (catch unobserved exceptions)
    /// </summary>
    private void SafeExecuteAsync(Func<Task> action, string actionName, bool limitConcurrency = false)
    {
        // Returns at once. Exceptions, including OperationCanceledException, never reach the
        // caller or the timer thread.
        _ = Task.Run(async () =>
        {
            if (limitConcurrency)
            {
                // Limit concurrent executions using semaphore
                if (!await _healthCheckConcurrencySemaphore.WaitAsync(TimeSpan.FromSeconds(5)))
                {
                    // If we can't acquire semaphore within timeout, skip this execution
                    Log.Debug("{ActionName} skipped due to concurrency limit", actionName);
                    // Skipped work is not queued again; the next timer tick or evaluation has to
                    // schedule it.
                    return;
                }

                try
                {
                    await action();
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is expected
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "{ActionName} execution failed", actionName);
                }
                finally
                {
                    _healthCheckConcurrencySemaphore.Release();
                }
            }
            else
            {
                try
                {
                    await action();
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is expected
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "{ActionName} execution failed", actionName);
                }
            }
        });
    }

    /// <summary>
    /// Calculate retry delay
    /// </summary>
    private TimeSpan CalculateRetryDelay(int failedAttempts)
    {
        // First few failures retried quickly
        if (failedAttempts <= MaxFailedAttemptsBeforeBackoff)
        {
            // Failures 0 to 3 wait 1s. From the fourth failure the calculator gets an attempt
            // number starting at 1, a 300000 ms ceiling and no jitter.
            return TimeSpan.FromSeconds(BaseRetryDelaySeconds);
        }

        return LorroNex.Client.Services.Network.ExponentialBackoffCalculator.Calculate(
            failedAttempts - MaxFailedAttemptsBeforeBackoff, 
            baseDelayMs: 1000,           // 1 second
            maxDelayMs: MaxRetryDelaySeconds * 1000,  // 5 minutes
            fallbackMs: 1000,            // Fallback 1 second
            jitterRatio: 0.0);           // No jitter, keep deterministic window
    }

    /// <summary>
    /// Reorder strategies based on peer's dominant transport mode
    /// </summary>
    private List<IConnectionStrategy> ReorderStrategiesByTransportMode(List<IConnectionStrategy> strategies, TransportMode mode)
    {
        // Priority adjustment based on peer's preferred transport mode
        return mode switch
        {
            TransportMode.Kcp => strategies.OrderBy(s => s.Name == "P2P-Direct" ? 0 : 1).ThenBy(s => s.Priority).ToList(),
            TransportMode.DerpRelay => strategies.OrderBy(s => s.Name == "DERP-Relay" ? 0 : 1).ThenBy(s => s.Priority).ToList(),
            _ => strategies.OrderBy(s => s.Priority).ToList() // Default priority order
        };
    }

    /// <summary>
    /// Feed a latency/loss measurement to the orchestrator and, when it
    /// recommends a different transport mode that survives the vote window
    /// and the switch cooldown, start switching the peer to that mode.
    /// </summary>
    private async Task EvaluateAndRecordTransportQualityAsync(string nodeId, double latencyMs, double packetLoss = -1)
    {
        // Without an orchestrator nothing is recommended, so no vote, switch or post-switch
        // verification ever happens.
        if (_orchestrator == null)
            return;

        try
        {
            // No loss figure supplied: use the sliding-window estimate
            if (packetLoss < 0)
                packetLoss = CurrentLossEstimate(nodeId);

            // The failure count goes into the quality record as ConsecutiveFailures. It is 0 for a
            // peer this manager no longer tracks.
            var failures = _peerStates.TryGetValue(nodeId, out var peerState) ? peerState.FailedAttempts : 0;
            var quality = new TransportQuality
            {
                LatencyMs = latencyMs,
                PacketLossRate = packetLoss,
                JitterMs = 0,
                ConsecutiveFailures = failures,
                MeasuredAt = DateTime.UtcNow
            };

            if (_pathSelector != null)
            {
                var strategyName = _peerStates.TryGetValue(nodeId, out var currentState)
                    ? currentState.LastSuccessfulStrategy ?? "Unknown"
                    : "Unknown";
                _pathSelector.RecordConnectionResult(nodeId, strategyName, true, latencyMs, packetLoss, null);
            }

            var recommendedMode = await _orchestrator.EvaluateTransportAsync(quality);
            var currentMode = _peerTransportModes.GetOrAdd(nodeId, _ => TransportMode.Udp);
            var (samples, failed) = GetPingWindowStats(nodeId);

            // Logs at Information whenever another mode is proposed or loss reaches the 10%
            // degraded threshold. Degraded peers stay visible even while no switch is pending.
            if (recommendedMode != currentMode || packetLoss >= DegradedLossThreshold)
            {
                Log.Information(
                    "[Transport] eval peer={NodeId} loss={Loss:P1} ({Failed}/{Samples}) latency={Latency:F0}ms failures={Failures} current={Current} recommended={Recommended}",
                    nodeId, packetLoss, failed, samples, latencyMs, failures, currentMode, recommendedMode);
            }
            else
            {
                Log.Debug(
                    "[Transport] eval peer={NodeId} loss={Loss:P1} ({Failed}/{Samples}) latency={Latency:F0}ms current={Current}",
                    nodeId, packetLoss, failed, samples, latencyMs, currentMode);
            }

            if (recommendedMode == currentMode)
            {
                // Stable: drop pending votes and check a previous switch
                _modeCandidates.TryRemove(nodeId, out _);
                _modeVotes.TryRemove(nodeId, out _);
                VerifyPostSwitchOutcome(nodeId, packetLoss);
                return;
            }

            if (!VoteSatisfied(nodeId, recommendedMode, out var votes, out var spanSeconds))
            {
                Log.Information(
                    "[Transport] Peer {NodeId}: {Mode} pending, votes {Votes}/{Window} over {Span:F0}s (need {NeedVotes} votes and {NeedSec:F0}s)",
                    nodeId, recommendedMode, votes, ModeVoteWindow, spanSeconds, ModeVotesRequired, TransportDwell.TotalSeconds);
                return;
            }

            if (!TryBeginTransportSwitch(nodeId))
            {
                var age = _lastTransportSwitchUtc.TryGetValue(nodeId, out var lastSwitch)
                    ? (int)(DateTime.UtcNow - lastSwitch).TotalSeconds
                    : -1;
                Log.Information("[Transport] Peer {NodeId}: switch to {Mode} deferred by cooldown (last switch {Age}s ago)",
                    nodeId, recommendedMode, age);
                return;
            }

            // DERP status is read before anything is switched, so a later rollback knows whether
            // the peer had been relayed.
            var fromDerp = false;
            if (_peerStates.TryGetValue(nodeId, out var switchingState) && !string.IsNullOrEmpty(switchingState.Peer.PublicKey))
            {
                fromDerp = _networkManager.GetPeerTransportStatus(switchingState.Peer.PublicKey)?.IsDerpConnected ?? false;
            }

            // The intent must be stored before ApplyPeerTransportAsync is queued. That method
            // consumes it to arm verification, and it carries the pre-switch DERP state into the
            // rollback.
            _pendingSwitchIntent[nodeId] = (currentMode, packetLoss, fromDerp);
            // The new mode is recorded before the target strategy is verified.
            // ApplyPeerTransportAsync writes previousMode back when verification fails, is
            // suppressed, or throws.
            UpdatePeerTransportMode(nodeId, recommendedMode);
            // The orchestrator is told before verification. A failed verification reverts only the
            // per-peer mode kept here.
            _orchestrator.ApplyTransportMode(recommendedMode,
                $"peer {nodeId}: loss={packetLoss:P1}, latency={latencyMs:F0}ms, failures={failures}");
            // This shares the three-slot concurrency limit with health-check validation. It is
            // skipped if no slot frees within 5s.
            SafeExecuteAsync(() => ApplyPeerTransportAsync(nodeId, currentMode, recommendedMode),
                $"TransportSwitch-{nodeId}", limitConcurrency: true);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to evaluate transport quality for {NodeId}", nodeId);
        }
    }

    /// <summary>
    /// Post one ping outcome into the peer's sliding window.
    /// Returns the loss fraction (failures / samples) over the window.
    /// </summary>
    private double RecordPingOutcome(string nodeId, bool reachable)
    {
        var queue = _pingOutcomes.GetOrAdd(nodeId, _ => new Queue<bool>());
        // Background pings from several validations can post at once, and Queue<T> is not
        // thread-safe, so access is locked on the queue.
        lock (queue)
        {
            queue.Enqueue(reachable);
            // Only the newest eight outcomes are kept; the ninth outcome drops the oldest.
            while (queue.Count > PingLossWindow)
                queue.Dequeue();

            // With fewer than four samples, loss reads as 0, so one failed ping out of three
            // cannot trip the degraded threshold. Example with a full window: 2 failures among 8
            // give 0.25.
            if (queue.Count < PingLossMinSamples)
                return 0.0; // not enough data yet

            return (double)queue.Count(ok => !ok) / queue.Count;
        }
    }

    private double CurrentLossEstimate(string nodeId)
    {
        if (!_pingOutcomes.TryGetValue(nodeId, out var queue))
            return 0.0;

        lock (queue)
        {
            // Same four-sample rule as RecordPingOutcome, so both report the same figure for the
            // same window.
            if (queue.Count < PingLossMinSamples)
                return 0.0;
            return (double)queue.Count(ok => !ok) / queue.Count;
        }
    }

    /// <summary>
    /// Vote-window satisfied: the same target mode must be voted
    /// ModeVotesRequired times across ModeVoteWindow evaluations AND the votes
    /// must span at least the dwell time. This avoids relying on a strict
    /// consecutive streak that any healthy ping pattern would reset.
    /// </summary>
    private bool VoteSatisfied(string nodeId, TransportMode mode, out int votes, out double spanSeconds)
    {
        var now = DateTime.UtcNow;
        var queue = _modeVotes.GetOrAdd(nodeId, _ => new Queue<(DateTime, TransportMode)>());
        // Evaluations come from detached ping tasks of several health checks, and Queue<T> is not
        // thread-safe. The queue instance itself is the lock.
        lock (queue)
        {
            queue.Enqueue((now, mode));
            while (queue.Count > ModeVoteWindow)
                queue.Dequeue();

            votes = queue.Count(v => v.Item2 == mode);
            // The span runs from the oldest queued vote, whatever mode that vote was for. A single
            // vote has a span of 0.
            spanSeconds = queue.Count > 1
                ? (now - queue.Peek().Item1).TotalSeconds
                : 0.0;

            // Example with evaluations 5s apart: votes at 0s, 5s and 10s give 3 votes but only 10s
            // of span. The vote at 15s makes 4 votes over 15s and confirms.
            if (votes >= ModeVotesRequired &&
                spanSeconds >= TransportDwell.TotalSeconds)
            {
                // Switch confirmed — reset the vote window
                queue.Clear();
                Log.Information(
                    "[Transport] Peer {NodeId}: {Mode} confirmed by vote {Votes}/{Window} over {Span:F0}s",
                    nodeId, mode, votes, ModeVoteWindow, spanSeconds);
                return true;
            }
        }

        return false;
    }

    /// <summary>(samples, failed pings) currently inside the ping window.</summary>
    private (int Total, int Lost) GetPingWindowStats(string nodeId)
    {
        if (!_pingOutcomes.TryGetValue(nodeId, out var queue))
            return (0, 0);

        lock (queue)
            return (queue.Count, queue.Count(ok => !ok));
    }

    /// <summary>
    /// Post-switch verification (bounded single shot): once the window after a
    /// switch elapses, compare adaptive loss against the pre-switch baseline.
    /// No improvement rolls back to the prior mode and doubles the clamped
    /// cooldown. Rollback records the switch time, so it is immune to its own
    /// dwell bypass.
    /// </summary>
    private void VerifyPostSwitchOutcome(string nodeId, double currentLoss)
    {
        // This runs only from the stable branch of the evaluation, where the recommended mode
        // equals the current one. A peer whose evaluations keep proposing another mode keeps its
        // record past the window until one evaluation agrees.
        if (!_pendingSwitchVerification.TryGetValue(nodeId, out var pending))
            return;

        if (DateTime.UtcNow - pending.AppliedUtc < PostSwitchVerifyWindow)
            return; // window not elapsed yet

        // Loss counts as improved if it dropped by 5 points absolutely or by 30% relatively
        var lossImprovedAbsolutely = currentLoss <= pending.LossBefore - 0.05;
        var lossImprovedRelatively = pending.LossBefore > 0 && currentLoss <= pending.LossBefore * 0.7;

        // Example: with a baseline of 0.20 the new mode is kept at 0.15 or less (absolute test;
        // the relative test would need 0.14). With a baseline of 0.05 the relative test decides,
        // at 0.035 or less. Baselines under 0.05 never reach here, because verification is armed
        // only at 5% loss or more.
        if (lossImprovedAbsolutely || lossImprovedRelatively)
        {
            _pendingSwitchVerification.TryRemove(nodeId, out _);
            Log.Information(
                "[Transport] Peer {NodeId}: switch improved loss {Before:P0} -> {Now:P0}, keeping new mode",
                nodeId, pending.LossBefore, currentLoss);
            return;
        }

        _pendingSwitchVerification.TryRemove(nodeId, out _);
        // The first rollback sets the multiplier to 2, and later ones double it up to 4. The next
        // switch then waits 120s, and after that 240s, instead of the base 60s.
        var newMultiplier = _cooldownMultiplier.AddOrUpdate(
            nodeId, 2, (_, v) => Math.Min(v * 2, 4));

        // If the original switch left a DERP-connected peer on UDP,
        // re-open DERP so traffic goes back to the relay path.
        if (pending.FromDerp && pending.From == TransportMode.Udp)
        {
            if (_peerStates.TryGetValue(nodeId, out var derpPeerState)
                && !string.IsNullOrEmpty(derpPeerState.Peer.PublicKey))
            {
                // Write the revert to the actual TransportSelection owner.
                _networkManager.SetPeerTransportMode(
                    derpPeerState.Peer.PublicKey, "derp");
            }

            UpdatePeerTransportMode(nodeId, TransportMode.DerpRelay);
            Log.Warning(
                "[Transport] Peer {NodeId}: no improvement after DERP->TCP escape (loss {Before:P0} -> {Now:P0}), restored DERP relay (next cooldown x{Mult})",
                nodeId, pending.LossBefore, currentLoss, newMultiplier);
        }
        else
        {
            UpdatePeerTransportMode(nodeId, pending.From);
            Log.Warning(
                "[Transport] Peer {NodeId}: no improvement after switch (loss {Before:P0} -> {Now:P0}), rolled back to {Mode} (next cooldown x{Mult})",
                nodeId, pending.LossBefore, currentLoss, pending.From, newMultiplier);
        }
        // Stamping the rollback as a switch starts a new cooldown window. The restored mode cannot
        // be left again until 60s times the new multiplier has passed.
        _lastTransportSwitchUtc[nodeId] = DateTime.UtcNow;
    }

    /// <summary>
    /// Throttle transport switches: at most one per TransportSwitchCooldown per
    /// peer (times the per-peer clamped verify multiplier), regardless of
    /// evaluation frequency — this is what defeats the A/B/A ping-pong cycle.
    /// </summary>
    private bool TryBeginTransportSwitch(string nodeId)
    {
        var now = DateTime.UtcNow;
        var multiplier = _cooldownMultiplier.TryGetValue(nodeId, out var m) ? m : 1;
        // Example: a multiplier of 2 gives a 120s window and 4 gives 240s. A peer never rolled
        // back uses 1, which is 60s.
        var window = TimeSpan.FromTicks(TransportSwitchCooldown.Ticks * multiplier);

        if (_lastTransportSwitchUtc.TryGetValue(nodeId, out var last) && now - last < window)
        {
            Log.Debug("[Transport] Switch for {NodeId} throttled ({Age}s since last switch)",
                nodeId, (int)(now - last).TotalSeconds);
            return false;
        }

        // The time is stamped before the target is verified. A failed, deferred or skipped
        // verification still uses up the cooldown window.
        _lastTransportSwitchUtc[nodeId] = now;
        return true;
    }

    /// <summary>
    /// Move a peer onto the target transport channel. The target strategy is
    /// verified first; failed or unavailable targets keep the previous mode.
    /// </summary>
    private async Task ApplyPeerTransportAsync(
        string nodeId, TransportMode previousMode, TransportMode target)
    {
        // Bail before mutating if the peer disappeared or the manager was disposed
        // while the switch was queued.
        if (_disposed || !_peerStates.TryGetValue(nodeId, out var peerState))
            return;

        // Back off if another connection attempt is already in flight; the next
        // evaluation retries once the attempt settles.
        if (_activeAttempts.ContainsKey(nodeId))
        {
            Log.Information(
                "[Transport] Peer {NodeId}: switch skipped, an attempt is already in flight", nodeId);
            return;
        }

        var publicKey = peerState.Peer.PublicKey;
        var peerTransport = _networkManager.GetPeerTransportStatus(publicKey);
        if (target is TransportMode.Tcp or TransportMode.WebSocket)
        {
            // This branch only logs; a DERP-relayed peer is verified and switched like any other.
            if (peerTransport?.IsDerpConnected == true)
            {
                // Direct is preferred over relay whenever a handshake can succeed.
                Log.Information(
                    "[Transport] Peer {NodeId}: relayed via DERP, attempting upgrade to {Mode} (direct preferred over relay)",
                    nodeId, target);
            }
        }

        var strategyName = target switch
        {
            TransportMode.Tcp => "TCP-Direct",
            TransportMode.WebSocket => "WS-Relay",
            TransportMode.Udp => "P2P-Direct",
            _ => (string?)null // Other modes are handled by their own channels
        };
        if (strategyName is null)
        {
            Log.Debug("[Transport] Peer {NodeId}: {Mode} is handled by its own channel", nodeId, target);
            // DerpRelay and Kcp targets keep the mode already recorded by the caller and arm no
            // verification.
            _pendingSwitchIntent.TryRemove(nodeId, out _);
            return;
        }
        // Looked up among available strategies only, so a registered but unavailable strategy is
        // treated as missing.
        var strategy = _strategyFactory.GetAvailableStrategies()
            .FirstOrDefault(s => s.Name == strategyName);
        if (strategy == null)
        {
            var available = string.Join(",", _strategyFactory.GetAvailableStrategies().Select(x => x.Name));
            Log.Information(
                "[Transport] Peer {NodeId}: strategy {Strategy} unavailable (available: {Available}), keeping current path",
                nodeId, strategyName, available);
            UpdatePeerTransportMode(nodeId, previousMode);
            _pendingSwitchIntent.TryRemove(nodeId, out _);
            return;
        }

        try
        {
            Log.Information("[Transport] Peer {NodeId}: verifying {Strategy} before switching", nodeId, strategyName);
            var result = await strategy.TryConnectAsync(peerState.Peer);

            if (!result.Success)
            {
                // Probe suppression is not a strategy verdict: keep the current
                // channel and let the next evaluation retry.
                if (result.ErrorMessage?.Contains("Probe suppressed", StringComparison.OrdinalIgnoreCase) == true)
                {
                    Log.Information(
                        "[Transport] Peer {NodeId}: {Mode} verification deferred (device probe busy/backoff), will retry on next evaluation",
                        nodeId, target);
                    // A suppressed probe reverts the mode but keeps any dwell candidate, unlike
                    // the verification failure below.
                    UpdatePeerTransportMode(nodeId, previousMode);
                    _pendingSwitchIntent.TryRemove(nodeId, out _);
                    return;
                }

                // A failed verification keeps the previous mode.
                Log.Warning(
                    "[Transport] Peer {NodeId}: {Mode} verification failed ({Reason}), staying on {Previous}",
                    nodeId, target, result.ErrorMessage, previousMode);
                UpdatePeerTransportMode(nodeId, previousMode);
                // A failed/aborted switch must not leave a dwell candidate behind.
                _modeCandidates.TryRemove(nodeId, out _);
                _pendingSwitchIntent.TryRemove(nodeId, out _);
                return;
            }

            // Only a UDP target calls SetPeerTransportMode here.
            if (target == TransportMode.Udp)
            {
                // Switch back to fastest transport — also clear any inherited
                // per-peer mode override.
                _networkManager.SetPeerTransportMode(publicKey, "udp");
            }

            Log.Information("[Transport] Peer {NodeId} switched to {Mode} via {Detail}",
                nodeId, target, result.Endpoint ?? strategyName);

            // Only arm verification for switches made under measurable loss.
            if (_pendingSwitchIntent.TryRemove(nodeId, out var intent)
                && intent.Loss >= 0.05)
            {
                // Arm bounded single-shot verification against the originating mode.
                _pendingSwitchVerification[nodeId] = (intent.From, intent.Loss, DateTime.UtcNow, intent.FromDerp);
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[Transport] Peer {NodeId}: {Mode} switch threw, staying on {Previous}",
                nodeId, target, previousMode);
            // The intent is dropped on every exit, so a stale intent cannot arm verification for a
            // later switch.
            _pendingSwitchIntent.TryRemove(nodeId, out _);
            UpdatePeerTransportMode(nodeId, previousMode);
        }
    }

    /// <summary>
    /// Health check for peer connections and P2P upgrade detection (called by timer)
    /// </summary>
    private void HealthCheckConnections(object? state)
    {
        if (_disposed) return;

        // Start connection validation for all connected peers (non-blocking)
        var allConnections = _peerStates.Values
            .Where(p => p.ConnectionMode == ConnectionMode.Direct ||
                       p.ConnectionMode == ConnectionMode.Derp ||
                       p.ConnectionMode == ConnectionMode.PeerRelay)
            .Where(p => !_activeAttempts.ContainsKey(p.Peer.NodeId))
            .ToList();

        // DirectTcp and WebSocketRelay peers are not in this list; they are neither validated nor
        // counted for the interval.
        int unhealthyConnections = 0;
        int healthyConnections = 0;

        foreach (var peerState in allConnections)
        {
            var peerTransport = _networkManager.GetPeerTransportStatus(peerState.Peer.PublicKey);

            if (peerTransport != null && peerTransport.HasTransport)
            {
                var timeSinceLastActivity = DateTime.UtcNow - peerTransport.LastRxTime;
                // Receive activity within 90s counts as alive and refreshes LastConnectedAt, which
                // keeps needsValidation false below.
                if (timeSinceLastActivity < TimeSpan.FromSeconds(ConnectionStaleThresholdSeconds))
                {
                    // Recent activity counts as a live connection
                    peerState.LastConnectedAt = DateTime.UtcNow;
                    healthyConnections++;
                }
                else
                {
                    unhealthyConnections++;
                }
            }
            else
            {
                // A peer without transport status counts as unhealthy for the adaptive interval.
                unhealthyConnections++;
            }

            // Check if connection is stale
            TimeSpan timeSinceSuccess = peerState.LastConnectedAt.HasValue 
                ? DateTime.UtcNow - peerState.LastConnectedAt.Value 
                : TimeSpan.MaxValue;

            // Check proactive health check threshold - validate connection state
            TimeSpan sinceLastAttempt = peerState.LastConnectionAttempt.HasValue 
                ? DateTime.UtcNow - peerState.LastConnectionAttempt.Value 
                : TimeSpan.MaxValue;

            bool needsValidation = timeSinceSuccess > TimeSpan.FromSeconds(ConnectionStaleThresholdSeconds);
            // Validation does not touch LastConnectionAttempt. Once 45s have passed since the last
            // connect or upgrade, every tick validates the peer, and the three-slot limit in
            // SafeExecuteAsync caps how many validations run at once.
            bool needsProactiveCheck = sinceLastAttempt > TimeSpan.FromSeconds(ProactiveCheckIntervalSeconds);

            if (needsValidation)
            {
                Log.Warning("[HealthCheck] Peer {NodeId} connection stale (idle {IdleTime}s), revalidating", 
                    peerState.Peer.NodeId, (int)timeSinceSuccess.TotalSeconds);
                SafeExecuteAsync(
                    async () => { await ValidateConnectionAsync(peerState.Peer.NodeId); }, 
                    $"HealthCheck-{peerState.Peer.NodeId}", limitConcurrency: true);
            }
            else if (needsProactiveCheck)
            {
                // Proactive connection state validation - detect state inconsistencies
                // Even if data was received recently, periodically validate connection state
                Log.Debug("[HealthCheck] Proactive check for {NodeId} (last attempt {TimeAgo}s ago)", 
                    peerState.Peer.NodeId, (int)sinceLastAttempt.TotalSeconds);
                SafeExecuteAsync(
                    async () => { await ValidateConnectionAsync(peerState.Peer.NodeId); }, 
                    $"Validate-{peerState.Peer.NodeId}", limitConcurrency: true);
            }
        }

        // Adaptive health check interval adjustment (based on connection quality)
        AdjustHealthCheckInterval(healthyConnections, unhealthyConnections);
    }

    /// <summary>
    /// Measure initial RTT for a newly connected peer via ICMP ping
    /// </summary>
    private void MeasureInitialRtt(string nodeId, PeerConnectionState state)
    {
        if (_qualityMonitor == null || string.IsNullOrEmpty(state.Peer.VirtualIp))
            return;

        // Fire-and-forget ping to measure initial RTT without blocking connection
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(500); // Small delay to let connection stabilize
                var rtt = await _networkManager.PingAsync(state.Peer.VirtualIp);
                // Only RTTs from 0 up to 2000 ms are kept; any other result is treated as no
                // answer.
                if (rtt >= 0 && rtt < 2000)
                {
                    _qualityMonitor.RecordRtt(nodeId, TimeSpan.FromMilliseconds(rtt));
                    // Record RTT in SmartPathSelector for better path scoring
                    _pathSelector?.RecordConnectionResult(
                        nodeId,
                        state.LastSuccessfulStrategy ?? "Unknown",
                        true,
                        rtt,
                        0.0,
                        state.LastSuccessfulEndpoint);
                    Log.Debug("[InitialRTT] Peer {NodeId} initial RTT: {Latency}ms", nodeId, rtt);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[InitialRTT] Failed to record initial RTT for peer {NodeId}", nodeId);
            }
        });
    }

    /// <summary>
    /// Adjust health check interval based on current connection quality.
    /// Reduces interval when many unhealthy connections detected (faster recovery),
    /// increases interval when stable (lower CPU usage).
    /// </summary>
    private void AdjustHealthCheckInterval(int healthyCount, int unhealthyCount)
    {
        int totalConnections = healthyCount + unhealthyCount;
        // With no checked peers the method returns before the degraded and vote overrides. The
        // interval and counters stay unchanged.
        if (totalConnections == 0) return;

        // Example: 4 healthy of 5 is 0.8 and counts as healthy, 2 of 5 (0.4) counts as unhealthy,
        // and 3 of 5 resets both counters.
        double healthyRatio = (double)healthyCount / totalConnections;

        // Track consecutive healthy/unhealthy checks to decide interval change
        if (healthyRatio >= 0.8)
        {
            _consecutiveHealthyChecks++;
            _consecutiveUnhealthyChecks = 0;
        }
        else if (healthyRatio < 0.5)
        {
            _consecutiveUnhealthyChecks++;
            _consecutiveHealthyChecks = 0;
        }
        else
        {
            // Reset both counts for regions between 50%-80%
            _consecutiveHealthyChecks = 0;
            _consecutiveUnhealthyChecks = 0;
        }

        // Adjustment logic:
        // - 3+ consecutive unhealthy checks: drop to Min=10s
        // - 5+ consecutive healthy checks: +5s, up to Max=60s
        // - 3+ consecutive healthy checks: +3s, up to Max=60s
        // - 2+ consecutive unhealthy checks: -5s, down to Min=10s
        // - Otherwise drift back towards the default 15s in 2s steps
        var newInterval =
            _consecutiveUnhealthyChecks >= 3
                ? MinHealthCheckIntervalSeconds
                : _consecutiveHealthyChecks >= 5
                    ? Math.Min(_currentHealthCheckIntervalSeconds + 5, MaxHealthCheckIntervalSeconds)
                    : _consecutiveHealthyChecks >= 3
                        ? Math.Min(_currentHealthCheckIntervalSeconds + 3, MaxHealthCheckIntervalSeconds)
                        : _consecutiveUnhealthyChecks >= 2
                            ? Math.Max(_currentHealthCheckIntervalSeconds - 5, MinHealthCheckIntervalSeconds)
                            : _currentHealthCheckIntervalSeconds != HealthCheckIntervalSeconds
                                ? _currentHealthCheckIntervalSeconds > HealthCheckIntervalSeconds
                                    ? Math.Max(_currentHealthCheckIntervalSeconds - 2, HealthCheckIntervalSeconds)
                                    : Math.Min(_currentHealthCheckIntervalSeconds + 2, HealthCheckIntervalSeconds)
                                : _currentHealthCheckIntervalSeconds;

        // Degraded-peer override: while any peer shows sustained ping loss the
        // outage must be detected fast, regardless of the consecutive counters.
        bool anyDegraded = _pingOutcomes.Keys.Any(k => CurrentLossEstimate(k) >= DegradedLossThreshold);
        bool anyVotePending = !_modeVotes.IsEmpty;
        // Example: one lost ping in a full window of eight is 12.5% loss, which forces 5s. Any key
        // in _modeVotes forces it too. This override goes below MinHealthCheckIntervalSeconds
        // (10s).
        if (anyDegraded || anyVotePending)
            newInterval = Math.Min(newInterval, DegradedHealthCheckIntervalSeconds);

        // Example from 15s: healthy ticks 3 and 4 give 18s and 21s, and tick 5 gives 26s. After
        // that each tick adds 5s up to 60s. Change resets both the due time and the period, so the
        // next tick is a full new interval away.
        if (newInterval != _currentHealthCheckIntervalSeconds)
        {
            int oldInterval = _currentHealthCheckIntervalSeconds;
            _currentHealthCheckIntervalSeconds = newInterval;
            _healthCheckTimer.Change(
                TimeSpan.FromSeconds(newInterval),
                TimeSpan.FromSeconds(newInterval));

            Log.Information(
                "Health check interval adjusted: {Old}s -> {New}s (healthy: {Healthy}/{Total}, consecutive_healthy: {ConsecH}, consecutive_unhealthy: {ConsecU})",
                oldInterval, newInterval, healthyCount, totalConnections, _consecutiveHealthyChecks, _consecutiveUnhealthyChecks);
        }
    }

    /// <summary>
    /// Validate connection status. Uses the WireGuard transport status as the source
    /// of truth, and pings the virtual IP to confirm reachability and feed the
    /// transport quality evaluation.
    /// </summary>
    private async Task ValidateConnectionAsync(string nodeId)
    {
        if (!_peerStates.TryGetValue(nodeId, out var state)) return;

        try
        {
            var transportStatus = _networkManager.GetPeerTransportStatus(state.Peer.PublicKey);

            // WireGuard HasTransport is the authoritative connection state.
            if (transportStatus != null && transportStatus.HasTransport)
            {
                // Transport is active - check if handshake is fresh (within 3 minutes)
                var handshakeAge = DateTime.UtcNow - transportStatus.LastHandshake;
                // A handshake under 3 minutes old counts as live; an older one triggers the
                // re-handshake below.
                if (handshakeAge < TimeSpan.FromMinutes(3))
                {
                    Log.Debug("[HealthCheck] Peer {NodeId} WireGuard transport is active (handshake {HandshakeAge}s ago, DERP: {IsDerp})",
                        nodeId, (int)handshakeAge.TotalSeconds, transportStatus.IsDerpConnected);
                    state.LastConnectedAt = DateTime.UtcNow;

                    // Measure RTT to overlay IP when transport is healthy, so we can detect
                    // gradual degradation (e.g. a direct to relay switch).
                    if (!string.IsNullOrEmpty(state.Peer.VirtualIp))
                    {
                        // The ping runs detached, so validation returns at once. Its outcome feeds
                        // the loss window and the transport evaluation later.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                var latency = await _networkManager.PingAsync(state.Peer.VirtualIp);
                                // Same reachability rule as elsewhere: 0 to 1999 ms counts as an
                                // answer.
                                var probeSucceeded = latency >= 0 && latency < 2000;
                                var outcomeLoss = RecordPingOutcome(nodeId, probeSucceeded);
                                if (probeSucceeded)
                                {
                                    _qualityMonitor?.RecordRtt(nodeId, TimeSpan.FromMilliseconds(latency));
                                    Log.Debug("[HealthCheck] Peer {NodeId} RTT measured via ICMP: {Latency}ms (window loss {Loss:P0})",
                                        nodeId, latency, outcomeLoss);
                                    // Evaluate transport quality on every healthy ping
                                    await EvaluateAndRecordTransportQualityAsync(nodeId, latency, outcomeLoss);
                                }
                                else
                                {
                                    // Ping failed or timed out: this feeds the adaptive loss
                                    // estimate but does NOT tear the transport down — ICMP can be
                                    // filtered while the WireGuard channel is healthy.
                                    // When DERP is active, estimate RTT from DERP relay path
                                    if (transportStatus.IsDerpConnected)
                                    {
                                        var estimatedDerpLatency = 50; // DERP path estimate: typically 50ms (client→server)
                                        _qualityMonitor?.RecordRtt(nodeId, TimeSpan.FromMilliseconds(estimatedDerpLatency));
                                        Log.Debug("[HealthCheck] Peer {NodeId} RTT estimated via DERP relay: ~{Latency}ms", nodeId, estimatedDerpLatency);
                                    }
                                    // A failed ping is evaluated with 2000 ms, the bound at which
                                    // a reply stops counting as an answer.
                                    await EvaluateAndRecordTransportQualityAsync(nodeId, 2000, outcomeLoss);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Debug(ex, "[HealthCheck] Failed to record DERP relay RTT for peer {NodeId}", nodeId);
                            }
                        });
                    }

                    return;
                }
                else
                {
                    // Transport is active but handshake is stale - trigger re-handshake
                    Log.Information("[HealthCheck] Peer {NodeId} has transport but handshake is old ({HandshakeAge}s), triggering WireGuard re-handshake", 
                        nodeId, (int)handshakeAge.TotalSeconds);

                    // Trigger a re-handshake by re-adding the peer
                    try
                    {
                        var updatedPeer = state.Peer.Clone();
                        // Clear endpoints to force re-resolution and re-handshake
                        updatedPeer.Endpoints.Clear();
                        // Endpoints are cleared on the clone only; state.Peer keeps its full list.
                        await _networkManager.UpdatePeerAsync(updatedPeer);
                        Log.Information("[HealthCheck] Peer {NodeId} re-handshake triggered successfully", nodeId);
                        // Refreshing LastConnectedAt keeps needsValidation false for the next 90s.
                        state.LastConnectedAt = DateTime.UtcNow;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "[HealthCheck] Peer {NodeId} re-handshake trigger failed, falling back to full reconnect", nodeId);
                        // Fallback to full reconnect
                        state.ConnectionMode = ConnectionMode.Unknown;
                        // Unknown takes the peer out of the health-check set while the reconnect
                        // runs.
                        await TryConnectToPeerAsync(nodeId);
                    }
                    return;
                }
            }

            // No WireGuard transport - check reachability
            var targetIp = state.Peer.VirtualIp;
            var pingTargetFamily = AddressFamily.InterNetwork; // Default to IPv4
            // IPv6 is pinged first only when there is no IPv4 virtual address; otherwise it is the
            // fallback below.
            if (string.IsNullOrEmpty(targetIp) && !string.IsNullOrEmpty(state.Peer.VirtualIpv6))
            {
                targetIp = state.Peer.VirtualIpv6;
                pingTargetFamily = AddressFamily.InterNetworkV6;
            }

            if (!string.IsNullOrEmpty(targetIp))
            {
                var latency = await _networkManager.PingAsync(targetIp);
                if (latency >= 0 && latency < 2000)
                {
                    // Peer is reachable but no WireGuard transport - something is wrong
                    if (transportStatus == null || !transportStatus.HasTransport)
                    {
                        Log.Information("[HealthCheck] Peer {NodeId} is reachable (latency: {Latency}ms) but WireGuard transport is inactive, triggering full reconnect",
                            nodeId, latency);
                        state.ConnectionMode = ConnectionMode.Unknown;
                        await TryConnectToPeerAsync(nodeId);
                        return;
                    }

                    Log.Debug("[HealthCheck] Peer {NodeId} is healthy (latency: {Latency}ms)", nodeId, latency);
                    state.LastConnectedAt = DateTime.UtcNow;
                    state.LastLatencyMs = latency;

                    // Update connection quality metrics with latest RTT
                    _qualityMonitor?.RecordRtt(nodeId, TimeSpan.FromMilliseconds(latency));

                    // Evaluate transport quality on every healthy ping.
                    var outcomeLoss = RecordPingOutcome(nodeId, reachable: true);
                    await EvaluateAndRecordTransportQualityAsync(nodeId, latency, outcomeLoss);
                    return;
                }
                else if (!string.IsNullOrEmpty(state.Peer.VirtualIpv6) && pingTargetFamily == AddressFamily.InterNetwork)
                {
                    // IPv4 failed, try IPv6 as fallback (only when IPv4 was tried)
                    var v6Latency = await _networkManager.PingAsync(state.Peer.VirtualIpv6);
                    if (v6Latency >= 0 && v6Latency < 2000)
                    {
                        if (transportStatus == null || !transportStatus.HasTransport)
                        {
                            Log.Information("[HealthCheck] Peer {NodeId} is reachable via IPv6 (latency: {Latency}ms) but WireGuard transport is inactive, triggering full reconnect",
                                nodeId, v6Latency);
                            state.ConnectionMode = ConnectionMode.Unknown;
                            await TryConnectToPeerAsync(nodeId);
                            return;
                        }

                        Log.Debug("[HealthCheck] Peer {NodeId} is healthy via IPv6 (latency: {Latency}ms)", nodeId, v6Latency);
                        state.LastConnectedAt = DateTime.UtcNow;
                        state.LastLatencyMs = v6Latency;

                        // Record IPv6 connection result to path selector
                        if (_orchestrator != null)
                        {
                            _orchestrator.RecordConnectionResult(
                                nodeId, 
                                AddressFamily.InterNetworkV6, 
                                success: true, 
                                latency: v6Latency,
                                packetLossRate: 0);
                        }

                        // Update connection quality metrics with latest RTT
                        _qualityMonitor?.RecordRtt(nodeId, TimeSpan.FromMilliseconds(v6Latency));

                        // IPv6 path has no ping-loss signal here, so no verification record
                        await EvaluateAndRecordTransportQualityAsync(nodeId, v6Latency);
                        return;
                    }
                }
            }

            // Connection validation failed - trigger reconnect
            Log.Warning("[HealthCheck] Peer {NodeId} validation failed (HasTransport: {HasTransport}, HandshakeAge: {HandshakeAge}s), triggering reconnect",
                nodeId, transportStatus?.HasTransport ?? false, transportStatus != null ? (int)(DateTime.UtcNow - transportStatus.LastHandshake).TotalSeconds : -1);

            // Record failed endpoint so it is penalized on reconnect
            if (_orchestrator != null && !string.IsNullOrEmpty(state.LastSuccessfulEndpoint))
            {
                // Parse endpoint to determine AddressFamily (format: "IP:port")
                var parts = state.LastSuccessfulEndpoint.Split(':');
                if (parts.Length >= 1 && IPAddress.TryParse(parts[0], out var ip))
                {
                    _orchestrator.RecordConnectionResult(
                        nodeId,
                        ip.AddressFamily,
                        success: false,
                        latency: double.MaxValue,
                        packetLossRate: 1.0);
                }
            }

            state.ConnectionMode = ConnectionMode.Unknown;

            // Trigger reconnect via TryConnectToPeerAsync which will handle
            // starting quality monitoring again on success
            _qualityMonitor?.StopMonitoring(nodeId);
            // Monitoring is stopped before reconnecting, and TryConnectToPeerAsync starts it again
            // only on success.
            await TryConnectToPeerAsync(nodeId);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is expected
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[HealthCheck] Validation error for {NodeId}", nodeId);
        }
    }

    /// <summary>
    /// Get peer status
    /// </summary>
    public PeerConnectionState? GetPeerState(string nodeId)
    {
        ThrowIfDisposed();
        _peerStates.TryGetValue(nodeId, out var state);
        return state;
    }
    
    /// <summary>
    /// Get all peer statuses
    /// </summary>
    public List<PeerConnectionState> GetAllPeerStates()
    {
        ThrowIfDisposed();
        return _peerStates.Values.ToList();
    }
    
    /// <summary>
    /// Get P2P statistics
    /// </summary>
    public P2PStatistics GetP2PStatistics()
    {
        ThrowIfDisposed();

        var states = _peerStates.Values.ToList();
        var totalPeers = states.Count;
        var directConnections = states.Count(s => s.ConnectionMode == ConnectionMode.Direct);
        var derpConnections = states.Count(s => s.ConnectionMode == ConnectionMode.Derp);
        var fallbackConnections = states.Count(s => s.ConnectionMode == ConnectionMode.Fallback);
        var failedConnections = states.Count(s => s.ConnectionMode == ConnectionMode.Failed);

        // P2PSuccessRate stays 0 until a peer has had an attempt, so untried peers pull the
        // average down.
        var averageSuccessRate = states.Any() 
            ? states.Average(s => s.P2PSuccessRate) 
            : 0.0;

        return new P2PStatistics
        {
            TotalPeers = totalPeers,
            DirectConnections = directConnections,
            DerpConnections = derpConnections,
            FallbackConnections = fallbackConnections,
            FailedConnections = failedConnections,
            AverageSuccessRate = averageSuccessRate,
            ActiveConnectionAttempts = _activeAttempts.Count
        };
    }

    /// <summary>
    /// Check if disposed
    /// </summary>
    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(PeerConnectionManager));
        }
    }
    
    /// <summary>
    /// Reconnect peer by NodeId (for endpoint reselection)
    /// </summary>
    public async Task ReconnectPeerAsync(string nodeId)
    {
        ThrowIfDisposed();
        
        // Check if peer is tracked
        if (!_peerStates.TryGetValue(nodeId, out var peerState))
        {
            Log.Warning("Cannot reconnect peer {NodeId}: not found in peer states", nodeId);
            return;
        }
        
        // Check if already connecting
        if (_activeAttempts.ContainsKey(nodeId))
        {
            Log.Debug("Connection attempt already in progress for {NodeId}, skipping reconnect", nodeId);
            return;
        }
        
        // Check state machine
        var stateMachine = _stateMachineManager.GetOrCreateStateMachine(nodeId);
        if (!stateMachine.CanFire(ConnectionTrigger.Reconnect))
        {
            Log.Debug("Cannot trigger reconnect for {NodeId} in state {State}", nodeId, stateMachine.CurrentState);
            return;
        }
        
        Log.Information("Reconnecting peer {NodeId} for endpoint reselection (current mode: {Mode})", 
            nodeId, peerState.ConnectionMode);
        
        // Trigger reconnection
        try
        {
            await TryConnectToPeerAsync(nodeId);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to reconnect peer {NodeId}", nodeId);
        }
    }
    
    /// <summary>
    /// Get all connected peers
    /// </summary>
    public Task<List<PeerInfo>> GetConnectedPeersAsync()
    {
        ThrowIfDisposed();
        
        // The stored PeerInfo is modified in place: its NodeId is set to the dictionary key, and
        // callers receive the same instances.
        var connectedPeers = _peerStates
            .Where(x => x.Value.ConnectionMode == ConnectionMode.Direct || 
                        x.Value.ConnectionMode == ConnectionMode.Derp || 
                        x.Value.ConnectionMode == ConnectionMode.PeerRelay)
            .Select(x => 
                {
                    // Ensure peer info has correct node_id
                    x.Value.Peer.NodeId = x.Key;
                    return x.Value.Peer;
                })
            .ToList();
        
        return Task.FromResult(connectedPeers);
    }
    
    /// <summary>
    /// Get peer connection status for API
    /// </summary>
    public Task<PeerStatus> GetPeerStatusAsync(string nodeId)
    {
        ThrowIfDisposed();
        
        var state = GetPeerState(nodeId);
        if (state == null)
        {
            return Task.FromResult(new PeerStatus
            {
                IsConnected = false,
                CanRelay = false,
                ConnectionMode = ConnectionMode.Unknown
            });
        }
        
        var isConnected = state.ConnectionMode == ConnectionMode.Direct || 
                         state.ConnectionMode == ConnectionMode.Derp || 
                         state.ConnectionMode == ConnectionMode.PeerRelay;
        
        // Only a Direct peer can relay; Derp and PeerRelay peers count as connected but not as
        // relays.
        return Task.FromResult(new PeerStatus
        {
            IsConnected = isConnected,
            CanRelay = isConnected && state.ConnectionMode == ConnectionMode.Direct,
            ConnectionMode = state.ConnectionMode,
            LastConnectedAt = state.LastConnectedAt,
            LatencyMs = state.LastLatencyMs
        });
    }
    
    /// <summary>
    /// Get peer statistics for API
    /// </summary>
    public Task<PeerStatistics?> GetPeerStatisticsAsync(string nodeId)
    {
        ThrowIfDisposed();
        
        var state = GetPeerState(nodeId);
        if (state == null)
        {
            return Task.FromResult<PeerStatistics?>(null);
        }
        
        // Calculate statistics from available data
        var stats = new PeerStatistics
        {
            NodeId = nodeId,
            ConnectionQuality = state.P2PSuccessRate,
            TotalConnectionAttempts = state.ConnectionSuccessCount + state.FailedAttempts,
            SuccessfulConnections = state.ConnectionSuccessCount,
            FailedConnections = state.FailedAttempts,
            AverageLatency = state.LastLatencyMs
        };
        
        return Task.FromResult<PeerStatistics?>(stats);
    }
    
    /// <summary>
    /// Request peer relay through a third-party node
    /// </summary>
    public async Task<PeerRelayResult> RequestPeerRelayAsync(string relayNodeId, string targetNodeId, CancellationToken cancellationToken = default)
    {
        ThrowIfDisposed();
        
        // Check if relay node is connected
        if (!_peerStates.TryGetValue(relayNodeId, out var relayState))
        {
            return PeerRelayResult.Failed($"Relay node {relayNodeId} not found");
        }
        
        var relayStatus = await GetPeerStatusAsync(relayNodeId);
        if (!relayStatus.IsConnected)
        {
            return PeerRelayResult.Failed($"Relay node {relayNodeId} is not connected");
        }
        
        if (!relayStatus.CanRelay)
        {
            return PeerRelayResult.Failed($"Relay node {relayNodeId} cannot relay (not directly connected)");
        }
        
        try
        {
            // Verify the relay node by pinging its virtual IP
            if (!string.IsNullOrEmpty(relayState.Peer.VirtualIp))
            {
                // Without a virtual IP the relay is accepted without a ping. targetNodeId appears
                // only in the log line.
                var pingResult = await _networkManager.PingAsync(relayState.Peer.VirtualIp);
                // Any non-negative ping result is accepted here, without the 2000 ms bound the
                // health checks use.
                if (pingResult < 0)
                {
                    return PeerRelayResult.Failed($"Relay node {relayNodeId} is not reachable");
                }
            }
            
            Log.Information("[Peer-Relay] Relay via {RelayNodeId} established for target {TargetNodeId}", 
                relayNodeId, targetNodeId);
            
            // Return connection ID
            return PeerRelayResult.Succeeded($"peer-relay:{relayNodeId}");
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[Peer-Relay] Failed to establish relay via {RelayNodeId}", relayNodeId);
            return PeerRelayResult.Failed(ex.Message);
        }
    }

    /// <summary>
    /// Clean up resources
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
            return;

        // Set first, so timer callbacks and event handlers already running see it and return
        // early.
        _disposed = true;

        try
        {
            // Unsubscribe from orchestrator events
            if (_orchestrator != null)
            {
                _orchestrator.TransportModeChanged -= OnTransportModeChanged;
                _orchestrator.NatTraversalStateChanged -= OnNatTraversalStateChanged;
            }

            // Unsubscribe from quality monitor events
            if (_qualityMonitor != null)
            {
                _qualityMonitor.QualityDegraded -= OnQualityDegraded;
                _qualityMonitor.QualityRecovered -= OnQualityRecovered;
            }

            // Unsubscribe from path selector events
            if (_pathSelector != null)
            {
                _pathSelector.PathSelectionChanged -= OnPathSelectionChanged;
            }

            // Stop timers
            _cleanupTimer?.Dispose();
            _retryTimer?.Dispose();
            _healthCheckTimer?.Dispose();

            // Dispose semaphores
            _stateSemaphore?.Dispose();
            _healthCheckConcurrencySemaphore?.Dispose();

            // Clear active connection attempts
            foreach (var attempt in _activeAttempts.Values)
            {
                attempt.EndTime = DateTime.UtcNow;
                attempt.Success = false;
                attempt.ErrorMessage = "Manager disposed";
            }
            _activeAttempts.Clear();

            Log.Debug("PeerConnectionManager disposed successfully");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error disposing PeerConnectionManager");
        }
    }
}
