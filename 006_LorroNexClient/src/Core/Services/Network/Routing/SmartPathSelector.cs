using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Serilog;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Network.Strategies;
using LorroNex.Client.Core.Services.NatTraversal;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Smart path selector that replaces the fixed priority loop with data-driven decision making.
/// 
/// Core principles:
/// 1. Every relay path tries to upgrade to direct connection
/// 2. Decisions based on recent path quality metrics (latency, packet loss)
/// 3. Path ranks: Direct P2P > Peer-Relay/TCP-Direct > TURN-Relay/WS-Relay > DERP-Relay
/// 4. Each node maintains independent path state and switching history
/// </summary>
public class SmartPathSelector : IDisposable
{
    private readonly ConnectionStrategyFactory _strategyFactory;
    private readonly IConnectionQualityMonitor? _qualityMonitor;
    private readonly INatTraversalOrchestrator? _orchestrator;
    private readonly IAdaptiveTransport? _adaptiveTransport;
    private readonly ILogger _logger;

    // Per-node path metrics
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<PathType, PathQualityMetrics>> _pathMetrics = new();
    private readonly ConcurrentDictionary<string, string> _currentStrategies = new();
    private readonly ConcurrentDictionary<string, DateTime> _lastSwitchTime = new();
    private readonly ConcurrentDictionary<string, DateTime> _addressFamilyLastSwitch = new();
    private readonly ConcurrentDictionary<string, DateTime> _lastEventTime = new();
    
    // Configuration
    private static readonly TimeSpan MinSwitchInterval = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Separate from MinSwitchInterval: this limits how often an address family switch is suggested
    /// for a node, not how often paths are switched.
    /// </summary>
    private static readonly TimeSpan AddressFamilySwitchMinInterval = TimeSpan.FromMinutes(2);
    // Debounce: minimum time between two PathSelectionChanged events for the same node
    private static readonly TimeSpan EventDebounceInterval = TimeSpan.FromSeconds(15);
    // Memory bounds: metrics not measured in this period are considered stale
    private static readonly TimeSpan MetricsStaleThreshold = TimeSpan.FromMinutes(10);
    // Cleanup interval for stale metrics
    private static readonly TimeSpan MetricsCleanupInterval = TimeSpan.FromMinutes(5);
    /// <summary>
    /// Reaching this count only logs a warning. The downgrade comes from the scoring, which takes
    /// 10 points off per consecutive failure.
    /// </summary>
    private static readonly int MaxConsecutiveFailuresBeforeDowngrade = 3;
    private static readonly int PoorQualityScore = 40;
    private static readonly int FairQualityScore = 60;
    private static readonly int GoodQualityScore = 80;

    // Periodic cleanup timer for stale path metrics
    private readonly Timer _cleanupTimer;
    
    public event EventHandler<PathSelectionResult>? PathSelectionChanged;

    public SmartPathSelector(
        ConnectionStrategyFactory strategyFactory,
        IConnectionQualityMonitor? qualityMonitor = null,
        INatTraversalOrchestrator? orchestrator = null,
        IAdaptiveTransport? adaptiveTransport = null)
    {
        _strategyFactory = strategyFactory ?? throw new ArgumentNullException(nameof(strategyFactory));
        _qualityMonitor = qualityMonitor;
        _orchestrator = orchestrator;
        _adaptiveTransport = adaptiveTransport;
        _logger = Log.ForContext<SmartPathSelector>();

        // Subscribe to quality monitor events
        if (_qualityMonitor != null)
        {
            _qualityMonitor.QualityDegraded += OnQualityDegraded;
            _qualityMonitor.QualityRecovered += OnQualityRecovered;
        }

        // Initialize periodic cleanup timer
        _cleanupTimer = new Timer(_ => CleanupStaleMetrics(), null, MetricsCleanupInterval, MetricsCleanupInterval);
    }

    /// <summary>
    /// Get current path metrics for a node and path type
    /// </summary>
    public PathQualityMetrics? GetPathMetrics(string nodeId, PathType pathType)
    {
        // Returns the live metrics object, not a snapshot, so the caller sees later updates.
        if (_pathMetrics.TryGetValue(nodeId, out var paths) && paths.TryGetValue(pathType, out var metrics))
        {
            return metrics;
        }
        return null;
    }

    /// <summary>
    /// Get all path metrics for a node
    /// </summary>
    public ConcurrentDictionary<PathType, PathQualityMetrics>? GetAllPathMetrics(string nodeId)
    {
        // Returns the live per-node dictionary, so anything a caller adds or changes there takes
        // part in later selection.
        return _pathMetrics.TryGetValue(nodeId, out var paths) ? paths : null;
    }

    /// <summary>
    /// Get the current strategy for a node
    /// </summary>
    public string? GetCurrentStrategy(string nodeId)
    {
        return _currentStrategies.TryGetValue(nodeId, out var strategy) ? strategy : null;
    }

    /// <summary>
    /// Record connection attempt result and update metrics
    /// </summary>
    public void RecordConnectionResult(string nodeId, string strategyName, bool success, double latencyMs = double.MaxValue, double packetLoss = 0, string? endpoint = null)
    {
        // Every unrecognised name maps to PathType.Unknown, so all such names share one metrics
        // entry.
        var pathType = MapStrategyToPathType(strategyName);
        var metrics = GetOrCreateMetrics(nodeId, pathType);
        
        // Overwritten on every result, so for the shared Unknown entry the most recently reported
        // name wins.
        metrics.StrategyName = strategyName;
        
        if (success)
        {
            metrics.RecordSuccess(endpoint);
            // double.MaxValue means "not measured", so the default leaves the latency average
            // unchanged.
            if (latencyMs != double.MaxValue)
            {
                metrics.UpdateLatency(latencyMs);
            }
            // With the default of 0, a success counts as zero loss. Only a negative value skips
            // the loss update.
            if (packetLoss >= 0)
            {
                metrics.UpdatePacketLoss(packetLoss);
            }
            
            // Update current strategy
            _currentStrategies[nodeId] = strategyName;
            // A success makes this the node's current strategy and its only active path, which
            // earns the 15-point active bonus in CalculatePathScore. It does not stamp
            // _lastSwitchTime, so it does not start the switch cooldown.
            metrics.IsActive = true;
            
            // Mark other paths as inactive
            var allPaths = _pathMetrics.GetOrAdd(nodeId, _ => new ConcurrentDictionary<PathType, PathQualityMetrics>());
            foreach (var (type, m) in allPaths)
            {
                if (type != pathType)
                {
                    m.IsActive = false;
                }
            }
        }
        else
        {
            // The quality score below is recomputed after failures too, so each consecutive
            // failure lowers it.
            metrics.RecordFailure();
            
            // If this path has failed too many times, mark it as degraded
            if (metrics.ConsecutiveFailures >= MaxConsecutiveFailuresBeforeDowngrade)
            {
                _logger.Warning("Path {PathType} for {NodeId} has {Failures} consecutive failures, marking as degraded",
                    pathType, nodeId, metrics.ConsecutiveFailures);
            }
        }

        // Update quality score
        metrics.QualityScore = CalculateQualityScore(metrics);
    }

    /// <summary>
    /// Evaluate all available paths and select the best one for a node
    /// 
    /// Decision logic:
    /// - Paths are ranked by a combined score of quality, latency, loss, success rate and activity
    /// - If the best path is an upgrade over the current one and the cooldown allows, switch
    /// - If the best path is not an upgrade, switch only if the current path is poor (score &lt; PoorQualityScore)
    /// - While the switch cooldown is active, stay on the current path
    /// </summary>
    public PathSelectionResult SelectBestPath(string nodeId, string? currentStrategy = null)
    {
        var result = new PathSelectionResult
        {
            NodeId = nodeId,
            CurrentStrategy = currentStrategy ?? GetCurrentStrategy(nodeId)
        };

        if (!_pathMetrics.TryGetValue(nodeId, out var nodePaths) || nodePaths.IsEmpty)
        {
            // No path metrics yet - return first available strategy
            var defaultStrategy = GetDefaultStrategy();
            // If the factory offers no strategies, the name "P2P-Direct" is used instead.
            result.SelectedPath = MapStrategyToPathType(defaultStrategy?.Name ?? "P2P-Direct");
            result.StrategyName = defaultStrategy?.Name ?? "P2P-Direct";
            result.QualityScore = 0;
            result.Reason = "No path metrics available, using default strategy";
            // With no current strategy this reports ShouldSwitch as true. The main branch below
            // never switches without a current strategy.
            result.ShouldSwitch = result.CurrentStrategy != result.StrategyName;
            result.SuggestedStrategy = result.StrategyName;
            return result;
        }

        // Calculate scores for all paths
        var scoredPaths = nodePaths.Values
            .Where(p => !p.IsStale || p.IsActive) // Skip stale non-active paths
            .Select(p => new { Metrics = p, Score = CalculatePathScore(p) })
            .OrderByDescending(x => x.Score)
            .ToList();

        // Active paths get past the staleness filter, so this list is empty only when every path
        // is both stale and inactive.
        if (scoredPaths.Count == 0)
        {
            // All paths are stale - return default
            var defaultStrategy = GetDefaultStrategy();
            result.SelectedPath = MapStrategyToPathType(defaultStrategy?.Name ?? "P2P-Direct");
            result.StrategyName = defaultStrategy?.Name ?? "P2P-Direct";
            result.QualityScore = 0;
            result.Reason = "All path metrics stale, using default strategy";
            result.ShouldSwitch = result.CurrentStrategy != result.StrategyName;
            result.SuggestedStrategy = result.StrategyName;
            return result;
        }

        // Select the best path
        var bestPath = scoredPaths.First();
        // OrderByDescending is stable, so tied scores keep the dictionary's enumeration order.
        result.SelectedPath = bestPath.Metrics.PathType;
        result.StrategyName = bestPath.Metrics.StrategyName;
        // This reports the stored 0-100 quality score, while ranking used CalculatePathScore; the
        // two are on different scales.
        result.QualityScore = bestPath.Metrics.QualityScore;
        result.SuggestedStrategy = bestPath.Metrics.StrategyName;

        // Determine if we should switch
        var currentPathType = MapStrategyToPathType(result.CurrentStrategy ?? "");
        
        // No switch happens when there is no current strategy, or when the best path's strategy
        // name equals the current one.
        if (result.CurrentStrategy != null && result.CurrentStrategy != result.StrategyName)
        {
            var canSwitch = CanSwitchPath(nodeId);
            // Ranks are compared strictly, so equal ranks such as PeerRelay and DirectTcp never
            // count as an upgrade. An unrecognised current strategy ranks 0, so any known path is
            // an upgrade from it.
            var isUpgrade = IsPathUpgrade(currentPathType, bestPath.Metrics.PathType);
            
            if (canSwitch && isUpgrade)
            {
                result.ShouldSwitch = true;
                result.Reason = $"Better path available: {bestPath.Metrics.PathType} (score: {bestPath.Score:F1}) vs current {currentPathType}";
            }
            else if (canSwitch && !isUpgrade)
            {
                // Best option is not an upgrade - switch only if the current path quality has degraded badly
                var currentMetrics = nodePaths.TryGetValue(currentPathType, out var curr) ? curr : null;
                if (currentMetrics != null && currentMetrics.QualityScore < PoorQualityScore)
                {
                    // Current path is poor, switch to better quality path
                    result.ShouldSwitch = true;
                    result.Reason = $"Current path {currentPathType} quality poor (score: {currentMetrics.QualityScore}), switching to {bestPath.Metrics.PathType}";
                }
                else
                {
                    result.ShouldSwitch = false;
                    result.Reason = $"Alternative path {bestPath.Metrics.PathType} is not an upgrade, keeping current {currentPathType}";
                }
            }
            else
            {
                // The cooldown takes precedence over quality: even a poor path is kept until
                // MinSwitchInterval has passed since MarkPathSwitched.
                result.ShouldSwitch = false;
                result.Reason = $"Switch cooldown active for {nodeId}, cannot switch now";
            }
        }
        else
        {
            result.ShouldSwitch = false;
            result.Reason = result.CurrentStrategy == result.StrategyName 
                ? "Already on best path" 
                : "No current strategy";
        }

        return result;
    }

    /// <summary>
    /// Get list of strategies ordered by preference based on current metrics
    /// Unlike the old priority-based approach, this prioritizes recent performance
    /// </summary>
    public IEnumerable<IConnectionStrategy> GetOrderedStrategies(string nodeId)
    {
        // The suggestion is used whatever ShouldSwitch or the cooldown says; here it only reorders
        // the list.
        var selection = SelectBestPath(nodeId);
        
        // Get all strategies
        var allStrategies = _strategyFactory.GetAvailableStrategies().ToList();
        
        // If we have a suggestion, prioritize that strategy
        if (selection.SuggestedStrategy != null)
        {
            var preferred = allStrategies.FirstOrDefault(s => s.Name == selection.SuggestedStrategy);
            if (preferred != null)
            {
                // Put preferred strategy first, then rest in priority order
                var ordered = new List<IConnectionStrategy> { preferred };
                // The remaining strategies keep the factory's order.
                ordered.AddRange(allStrategies.Where(s => s.Name != preferred.Name));
                return ordered;
            }
        }
        
        // Default priority order
        return allStrategies;
    }

    /// <summary>
    /// Update path state after a switch
    /// </summary>
    public void MarkPathSwitched(string nodeId, string newStrategy)
    {
        _currentStrategies[nodeId] = newStrategy;
        // This is the only place that stamps _lastSwitchTime, so callers must call it after a
        // switch for the cooldown to apply.
        _lastSwitchTime[nodeId] = DateTime.UtcNow;
        
        // Mark only the new path as active
        var pathType = MapStrategyToPathType(newStrategy);
        if (_pathMetrics.TryGetValue(nodeId, out var paths))
        {
            foreach (var (type, metrics) in paths)
            {
                metrics.IsActive = type == pathType;
            }
        }
        
        _logger.Information("Path switched for {NodeId}: -> {Strategy} ({PathType})", 
            nodeId, newStrategy, pathType);
        
        // Log the recommended transport mode for the new path
        ApplyTransportModeForPath(pathType);
    }

    /// <summary>
    /// Determine the recommended transport mode for a given path type and log it.
    /// DERP relay paths map to the DerpRelay transport mode. No global transport switch is applied.
    /// </summary>
    private void ApplyTransportModeForPath(PathType pathType)
    {
        // Only logs a recommendation. Without an adaptive transport, nothing is logged.
        if (_adaptiveTransport == null) return;
        
        TransportMode targetMode = pathType switch
        {
            PathType.DirectP2P => TransportMode.Udp,
            PathType.PeerRelay => TransportMode.Udp,  // peer relay uses WireGuard network
            PathType.TurnRelay => TransportMode.Udp,   // TURN relay uses WireGuard network
            PathType.DerpRelay => TransportMode.DerpRelay, // CRITICAL: Only for DERP relay
            PathType.DirectTcp => TransportMode.Tcp,
            PathType.WebSocketRelay => TransportMode.WebSocket,
            _ => TransportMode.Udp
        };
        
        _logger.Debug("Path {PathType} recommends transport mode {Mode} (applied per-node, no global switch)", 
            pathType, targetMode);
    }

    /// <summary>
    /// Clear path metrics for a node (e.g., when peer is removed)
    /// </summary>
    public void RemovePeer(string nodeId)
    {
        // Clears every per-node map, the same set that CleanupStaleMetrics removes.
        _pathMetrics.TryRemove(nodeId, out _);
        _currentStrategies.TryRemove(nodeId, out _);
        _lastSwitchTime.TryRemove(nodeId, out _);
        _addressFamilyLastSwitch.TryRemove(nodeId, out _);
        _lastEventTime.TryRemove(nodeId, out _);
    }

    private PathQualityMetrics GetOrCreateMetrics(string nodeId, PathType pathType)
    {
        // Both levels use GetOrAdd, so concurrent callers for the same node and type end up
        // sharing one metrics object, though a factory lambda may run more than once.
        return _pathMetrics
            .GetOrAdd(nodeId, _ => new ConcurrentDictionary<PathType, PathQualityMetrics>())
            .GetOrAdd(pathType, _ => new PathQualityMetrics { NodeId = nodeId, PathType = pathType });
    }

    private int CalculateQualityScore(PathQualityMetrics metrics)
    {
        // Example: DirectP2P at 150 ms (-10), 2% loss (-5), 60 ms jitter (-8), type bonus +20 and
        // success rate 0.95 (+5) gives 102, clamped to 100. DerpRelay at 600 ms (-30), 12% loss
        // (-25), two failures (-20) and success rate 0.4 (-10) gives 15.
        int score = 100;
        
        // Latency penalty
        if (metrics.EwmaLatencyMs < double.MaxValue)
        {
            if (metrics.EwmaLatencyMs > 500)
                score -= 30;
            else if (metrics.EwmaLatencyMs > 200)
                score -= 20;
            else if (metrics.EwmaLatencyMs > 100)
                score -= 10;
            else if (metrics.EwmaLatencyMs > 50)
                score -= 5;
        }
        
        // Packet loss penalty (more aggressive)
        if (metrics.EwmaPacketLoss >= 0)
        {
            if (metrics.EwmaPacketLoss > 0.10) // >10%
                score -= 25;
            else if (metrics.EwmaPacketLoss > 0.05) // >5%
                score -= 15;
            else if (metrics.EwmaPacketLoss > 0.01) // >1%
                score -= 5;
        }
        
        // Jitter penalty
        if (metrics.JitterMs > 100) // >100ms jitter
            score -= 15;
        else if (metrics.JitterMs > 50)
            score -= 8;
        
        // Path type bonus/penalty
        var typeBonus = metrics.PathType switch
        {
            PathType.DirectP2P => 20,
            PathType.PeerRelay => 10,
            PathType.TurnRelay => 5,
            PathType.DerpRelay => 0,
            _ => 0
        };
        // DirectTcp and WebSocketRelay fall to the default arm and get no bonus, although
        // GetPathRank puts them above DERP.
        score += typeBonus;
        
        // Failure penalty
        if (metrics.ConsecutiveFailures > 0)
        {
            // Not capped here; the final clamp keeps the result at 0 or above.
            score -= metrics.ConsecutiveFailures * 10;
        }
        
        // Success rate bonus
        if (metrics.SuccessRate > 0.9)
            score += 5;
        else if (metrics.SuccessRate < 0.5)
            score -= 10;
        
        return Math.Max(0, Math.Min(100, score));
    }

    /// <summary>
    /// Not limited to 0-100: the terms can reach 40+20+15+15+10+15 = 115. Example: base 80, 100 ms
    /// latency (term 90), 2% loss (term 80), success rate 0.9, fresh and active gives
    /// 32+18+12+13.5+10+15 = 100.5.
    /// </summary>
    private double CalculatePathScore(PathQualityMetrics metrics)
    {
        // Normalized score for comparison (0-100)
        var baseScore = CalculateQualityScore(metrics);
        
        // Additional context-aware factors
        var latencyPenalty = metrics.EwmaLatencyMs < double.MaxValue 
            ? Math.Max(0, 100 - (metrics.EwmaLatencyMs / 10)) 
            : 0;
        
        // Loss of 10% or more zeroes this term. Latency of 1000 ms or more, or unmeasured latency,
        // zeroes the latency term.
        var lossPenalty = metrics.EwmaPacketLoss >= 0 
            ? Math.Max(0, 100 * (1 - metrics.EwmaPacketLoss * 10)) 
            : 0;
        
        // Weight different factors
        return (baseScore * 0.4) + (latencyPenalty * 0.2) + (lossPenalty * 0.15) + 
               (metrics.SuccessRate * 100 * 0.15) + (metrics.IsStale ? 0 : 10) + 
               (metrics.IsActive ? 15 : 0);
    }

    private bool CanSwitchPath(string nodeId)
    {
        if (!_lastSwitchTime.TryGetValue(nodeId, out var lastSwitch))
            return true;
        
        // The comparison is strict, so a switch exactly 30 seconds later is still blocked.
        return DateTime.UtcNow - lastSwitch > MinSwitchInterval;
    }

    private bool IsPathUpgrade(PathType current, PathType candidate)
    {
        // Path hierarchy: Direct > Peer-Relay/TCP > TURN/WS-Relay > DERP-Relay
        var currentRank = GetPathRank(current);
        var candidateRank = GetPathRank(candidate);
        
        return candidateRank > currentRank;
    }

    /// <summary>
    /// Unknown ranks 0, below every known path.
    /// </summary>
    private int GetPathRank(PathType pathType)
    {
        return pathType switch
        {
            PathType.DirectP2P => 4,
            PathType.PeerRelay => 3,
            PathType.DirectTcp => 3,
            PathType.TurnRelay => 2,
            PathType.WebSocketRelay => 2,
            PathType.DerpRelay => 1,
            _ => 0
        };
    }

    private IConnectionStrategy? GetDefaultStrategy()
    {
        // The factory's order decides the default. Returns null when the factory offers no
        // strategies.
        return _strategyFactory.GetAvailableStrategies().FirstOrDefault();
    }

    private PathType MapStrategyToPathType(string strategyName)
    {
        // Names must match exactly, including case.
        return strategyName switch
        {
            "P2P-Direct" => PathType.DirectP2P,
            "Peer-Relay" => PathType.PeerRelay,
            "DERP-Relay" => PathType.DerpRelay,
            "TURN-Relay" => PathType.TurnRelay,
            "TCP-Direct" => PathType.DirectTcp,
            "WS-Relay" => PathType.WebSocketRelay,
            _ => PathType.Unknown
        };
    }

    private void OnQualityDegraded(object? sender, ConnectionQualityDegradedEventArgs e)
    {
        // Nodes without a current strategy are ignored, and no metrics entry is created for them.
        var currentStrategy = GetCurrentStrategy(e.NodeId);
        if (currentStrategy == null)
            return;

        var pathType = MapStrategyToPathType(currentStrategy);
        var metrics = GetOrCreateMetrics(e.NodeId, pathType);
        
        metrics.StrategyName = currentStrategy;
        
        // Update metrics from quality monitor
        if (e.Metrics != null)
        {
            // When e.Metrics is null, the score is recomputed from the existing averages only.
            metrics.UpdateLatency(e.Metrics.Rtt.TotalMilliseconds);
            metrics.UpdatePacketLoss(e.Metrics.PacketLossRate);
            metrics.JitterMs = e.Metrics.Jitter.TotalMilliseconds;
        }

        // Recalculate score
        metrics.QualityScore = CalculateQualityScore(metrics);

        // Evaluate state transition based on current state
        if (metrics.QualityScore < FairQualityScore && pathType != PathType.Unknown)
        {
            // For both poor and fair quality, check event debounce to prevent oscillation
            var now = DateTime.UtcNow;
            // The debounce is checked before the address family suggestion, so a debounced event
            // has no further effect.
            var lastEvent = _lastEventTime.GetValueOrDefault(e.NodeId, DateTime.MinValue);
            
            if (now - lastEvent < EventDebounceInterval)
            {
                _logger.Debug("Path selection event debounced for {NodeId}, last event {Elapsed:F0}s ago", 
                    e.NodeId, (now - lastEvent).TotalSeconds);
                return;
            }
            
            if (metrics.QualityScore < PoorQualityScore)
            {
                _logger.Warning("Quality severely degraded for {NodeId} on {PathType} (score: {Score}), evaluating path switch",
                    e.NodeId, pathType, metrics.QualityScore);
            }
            else
            {
                _logger.Information("Quality fair for {NodeId} on {PathType} (score: {Score}), evaluating path optimization",
                    e.NodeId, pathType, metrics.QualityScore);
            }

            // Suggest address family switch for paths with poor/fair quality
            SuggestAddressFamilySwitch(e.NodeId, e.Metrics);

            // Evaluate if we should switch paths (including cooldown check via CanSwitchPath)
            var selection = SelectBestPath(e.NodeId, currentStrategy);
            if (selection.ShouldSwitch)
            {
                // The debounce timestamp is set only when an event is raised, so degraded reports
                // that lead to no switch do not delay the next one.
                _lastEventTime[e.NodeId] = now;
                PathSelectionChanged?.Invoke(this, selection);
            }
        }
        else if (metrics.QualityScore < PoorQualityScore)
        {
            // Poor quality - same event debounce applies to prevent oscillation
            var now = DateTime.UtcNow;
            // Reached only when the path type is Unknown, because every score below
            // PoorQualityScore is also below FairQualityScore.
            var lastEvent = _lastEventTime.GetValueOrDefault(e.NodeId, DateTime.MinValue);
            if (now - lastEvent < EventDebounceInterval)
                return;
            
            _logger.Warning("Quality severely degraded for {NodeId} on {PathType} (score: {Score}), evaluating path switch",
                e.NodeId, pathType, metrics.QualityScore);

            // Suggest address family switch for poor quality
            SuggestAddressFamilySwitch(e.NodeId, e.Metrics);

            var selection = SelectBestPath(e.NodeId, currentStrategy);
            if (selection.ShouldSwitch)
            {
                _lastEventTime[e.NodeId] = now;
                PathSelectionChanged?.Invoke(this, selection);
            }
        }
    }

    /// <summary>
    /// Suggests switching address family for a peer with poor/fair quality.
    /// Records the current address family as failed so the other family is tried next.
    /// </summary>
    private void SuggestAddressFamilySwitch(string nodeId, ConnectionQualityMetrics? metrics)
    {
        if (_orchestrator == null) return;

        var selector = _orchestrator.GetAddressFamilySelector();
        if (selector == null) return;

        var now = DateTime.UtcNow;
        var lastSwitch = _addressFamilyLastSwitch.GetValueOrDefault(nodeId, DateTime.MinValue);
        
        if (now - lastSwitch < AddressFamilySwitchMinInterval)
        {
            _logger.Debug("Address family switch cooldown active for {NodeId}, skipping suggestion", nodeId);
            return;
        }

        // Get packet loss from metrics
        var packetLoss = metrics?.PacketLossRate ?? 0.5;

        // Record the current family as failed to trigger switch on next attempt
        var currentFamily = selector.GetCurrentFamily(nodeId);
        if (currentFamily == AddressFamily.InterNetwork)
        {
            // Current is IPv4, suggest switch to IPv6
            selector.RecordConnectionResult(nodeId, AddressFamily.InterNetwork, false, double.MaxValue, packetLoss);
            _logger.Debug("Suggesting IPv4->IPv6 switch for {NodeId} due to poor quality (loss={Loss:P1})", nodeId, packetLoss);
        }
        else if (currentFamily == AddressFamily.InterNetworkV6)
        {
            // Current is IPv6, suggest switch to IPv4
            selector.RecordConnectionResult(nodeId, AddressFamily.InterNetworkV6, false, double.MaxValue, packetLoss);
            _logger.Debug("Suggesting IPv6->IPv4 switch for {NodeId} due to poor quality (loss={Loss:P1})", nodeId, packetLoss);
        }

        // Stamped even when the current family is neither IPv4 nor IPv6 and nothing was recorded,
        // so the cooldown still starts.
        _addressFamilyLastSwitch[nodeId] = now;
    }

    private void OnQualityRecovered(object? sender, ConnectionQualityRecoveredEventArgs e)
    {
        // Quality recovered - update metrics
        var currentStrategy = GetCurrentStrategy(e.NodeId);
        if (currentStrategy == null)
            return;

        var pathType = MapStrategyToPathType(currentStrategy);
        var metrics = GetOrCreateMetrics(e.NodeId, pathType);
        
        metrics.StrategyName = currentStrategy;
        
        if (e.Metrics != null)
        {
            metrics.UpdateLatency(e.Metrics.Rtt.TotalMilliseconds);
            metrics.UpdatePacketLoss(e.Metrics.PacketLossRate);
            metrics.JitterMs = e.Metrics.Jitter.TotalMilliseconds;
        }

        metrics.QualityScore = CalculateQualityScore(metrics);

        // Recovery raises only upgrades, and only from a path scoring at least GoodQualityScore.
        // Switches away from a poor path are left to the degraded handler.
        if (pathType != PathType.Unknown && metrics.QualityScore >= GoodQualityScore)
        {
            // Quality is good - check whether an upgrade to a better path is available
            var now = DateTime.UtcNow;
            var lastEvent = _lastEventTime.GetValueOrDefault(e.NodeId, DateTime.MinValue);
            if (now - lastEvent < EventDebounceInterval)
            {
                _logger.Debug("Path selection event debounced for {NodeId} recovery, last event {Elapsed:F0}s ago",
                    e.NodeId, (now - lastEvent).TotalSeconds);
                return;
            }

            var selection = SelectBestPath(e.NodeId, currentStrategy);
            if (selection.ShouldSwitch && IsPathUpgrade(pathType, selection.SelectedPath))
            {
                _logger.Information("Quality recovered for {NodeId}, suggesting upgrade from {Current} to {Suggested}",
                    e.NodeId, currentStrategy, selection.SuggestedStrategy);
                _lastEventTime[e.NodeId] = now;
                PathSelectionChanged?.Invoke(this, selection);
            }
        }
    }

    /// <summary>
    /// Cleanup stale path metrics that haven't been updated in MetricsStaleThreshold
    /// and don't belong to the currently active path for a node.
    /// </summary>
    private void CleanupStaleMetrics()
    {
        var now = DateTime.UtcNow;
        var nodesToCheck = new List<string>();

        foreach (var kvp in _pathMetrics)
        {
            var nodeId = kvp.Key;
            var nodePaths = kvp.Value;

            // Check if all paths for this node are stale
            bool allStale = true;
            // A node is kept while any of its paths is fresh or active. The age check runs only
            // when none is.
            foreach (var pathKvp in nodePaths)
            {
                if (!pathKvp.Value.IsStale || pathKvp.Value.IsActive)
                {
                    allStale = false;
                    break;
                }
            }

            if (allStale)
            {
                // Check if any path metrics are older than threshold (entire node is stale)
                var anyRecent = nodePaths.Values.Any(p => now - p.LastMeasuredAt <= MetricsStaleThreshold);
                if (!anyRecent)
                {
                    nodesToCheck.Add(nodeId);
                }
            }
        }

        // Candidates are collected first and removed after enumeration.
        foreach (var nodeId in nodesToCheck)
        {
            if (_pathMetrics.TryRemove(nodeId, out var removed))
            {
                // Also clean up associated state
                _currentStrategies.TryRemove(nodeId, out _);
                _lastSwitchTime.TryRemove(nodeId, out _);
                _addressFamilyLastSwitch.TryRemove(nodeId, out _);
                _lastEventTime.TryRemove(nodeId, out _);

                _logger.Debug("Cleaned up stale path metrics for node {NodeId}", nodeId);
            }
        }

        if (nodesToCheck.Count > 0)
        {
            _logger.Debug("Path metrics cleanup: removed {Count} stale nodes, {Remaining} active nodes",
                nodesToCheck.Count, _pathMetrics.Count);
        }
    }

    public void Dispose()
    {
        // The timer is disposed first so no new cleanup starts, though a callback that is already
        // running may still finish.
        _cleanupTimer.Dispose();
        
        if (_qualityMonitor != null)
        {
            // Unsubscribing drops the monitor's reference to this instance.
            _qualityMonitor.QualityDegraded -= OnQualityDegraded;
            _qualityMonitor.QualityRecovered -= OnQualityRecovered;
        }
    }
}
