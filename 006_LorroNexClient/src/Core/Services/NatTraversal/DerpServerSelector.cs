using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Sockets;
using Serilog;
using LorroNex.Client.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Implementation of DERP server selection and load balancing
/// </summary>
public class DerpServerSelector : IDerpServerSelector
{
    private readonly ConcurrentDictionary<string, ServerMetricsRecord> _metrics = new();
    private readonly ConcurrentDictionary<string, ServerLoadInfo> _loadInfo = new();
    private readonly object _selectionLock = new();

    private volatile DerpServerInfo? _bestServer;
    /// <summary>
    /// This list is replaced as a whole on each selection and never changed in place.
    /// </summary>
    private volatile List<DerpServerInfo>? _knownServers;

    private string? _localRegion;

    public event EventHandler<DerpServerSwitchEventArgs>? ServerSwitched;

    // Constants
    private static readonly TimeSpan MetricsExpiry = TimeSpan.FromMinutes(30);
    private static readonly TimeSpan ProbeTimeout = TimeSpan.FromSeconds(5);

    // Scoring weights (weighted scoring strategy)
    private const double LatencyWeight = 0.35;
    private const double LoadWeight = 0.25;
    private const double RegionWeight = 0.15;
    private const double ReliabilityWeight = 0.15;
    private const double ServerScoreWeight = 0.10;

    // Thresholds
    private const double HighLatencyThreshold = 200; // ms
    private const double CriticalLoadThreshold = 90; // %
    private const double SwitchImprovementThreshold = 10; // Minimum score improvement to switch
    private static readonly int MaxMetricsRecords = 100;

    public DerpServerSelector()
    {
        _localRegion = DetectLocalRegion();
    }

    /// <summary>
    /// Select the best DERP server based on combined score.
    /// Priority: relay anchor (if healthy + low load) > weighted score.
    /// </summary>
    public async Task<DerpServerInfo?> SelectBestServerAsync(
        IEnumerable<DerpServerInfo> servers,
        CancellationToken cancellationToken = default)
    {
        // The input is materialized once because it is filtered several times below.
        var serverList = servers.ToList();

        // Filter healthy servers
        var healthyServers = serverList.Where(s => s.IsHealthy && !s.IsFull()).ToList();

        // Fallbacks widen step by step: first healthy servers that are full, then every server
        // regardless of health.
        if (healthyServers.Count == 0)
        {
            // Fallback: use healthy servers even if full
            healthyServers = serverList.Where(s => s.IsHealthy).ToList();
        }

        if (healthyServers.Count == 0)
        {
            // Ultimate fallback: use all servers
            healthyServers = serverList.ToList();
        }

        if (healthyServers.Count == 0)
        {
            Log.Warning("No DERP servers available for selection");
            return null;
        }

        // Store known servers for round-robin
        var healthy = serverList.Where(s => s.IsHealthy).ToList();
        // This pool keeps healthy servers even when full, or every server when none is healthy.
        // Round-robin and switch checks filter it again themselves.
        _knownServers = healthy.Count > 0 ? healthy : serverList;

        // Single server - return immediately
        if (healthyServers.Count == 1)
        {
            var server = healthyServers[0];
            UpdateBestServer(server, "Only server available");
            return server;
        }

        // Prefer relay anchor server (admin-marked low-latency server) even with slightly higher latency
        var anchor = healthyServers.FirstOrDefault(s =>
            s.IsRelayAnchor && !s.IsFull() && s.LoadRatio < 0.8);

        // Quick probe: test TCP connectivity
        var probeTasks = healthyServers.Select(server => ProbeServerAsync(server, cancellationToken)).ToList();
        // Probes run before the anchor is returned so every candidate still gets a fresh latency
        // sample and Latency value. The anchor was picked before probing, so a failed probe does
        // not stop it from being returned.
        await Task.WhenAll(probeTasks);

        if (anchor != null)
        {
            UpdateBestServer(anchor, $"Relay anchor");
            Log.Information("DERP server selection: relay anchor {AnchorId} preferred (latency={LatencyMs}ms)",
                anchor.Id, anchor.Latency);
            return anchor;
        }

        // Score all healthy servers
        var scored = healthyServers
            .Select(CalculateWeightedScore)
            .OrderByDescending(s => s.WeightedScore)
            .ToList();

        // When the fastest server's RTT is clearly good (<=150ms), exclude all servers slower
        // than max(150ms, 2x the fastest). Load/region/reliability factors would otherwise pull
        // traffic to distant DERPs and cause hole-punching to fail and fall back to a distant
        // DERP as a permanent relay. Ordering among the good ones remains load-aware inside
        // the low-latency band. If nothing is slow enough to exclude, behaviour is unchanged.
        var topResult = scored
            .Where(x => x.MeasuredLatencyMs > 0 && x.MeasuredLatencyMs < int.MaxValue)
            .OrderBy(x => x.MeasuredLatencyMs)
            .FirstOrDefault();
        // Servers with latency 0 or int.MaxValue never count as the fastest. With a fastest of
        // 40ms the ceiling is max(150, 80) = 150ms; with 120ms it is 240ms.
        if (topResult != null && topResult.MeasuredLatencyMs <= 150)
        {
            var latencyCeiling = Math.Max(150, topResult.MeasuredLatencyMs * 2);
            var filtered = scored.Where(x => x.MeasuredLatencyMs <= latencyCeiling).ToList();
            // The fastest server is always inside the ceiling, so filtered is never empty. The
            // count check only skips the swap and log when nothing was excluded.
            if (filtered.Count > 0 && filtered.Count < scored.Count)
            {
                Log.Information(
                    "DERP selection: excluded {Count} slow server(s) over {Ceiling}ms (fastest {Fastest}ms)",
                    scored.Count - filtered.Count, latencyCeiling, topResult.MeasuredLatencyMs);
                scored = filtered;
            }
        }

        // Random selection among top candidates with tied scores
        const double tieEpsilon = 1e-9;
        // Scores within 1e-9 of the top count as tied, and one is picked at random. This spreads
        // clients across equally good servers instead of always taking the first.
        var topCandidates = scored
            .Where(s => scored[0].WeightedScore - s.WeightedScore <= tieEpsilon)
            .ToList();
        var chosen = topCandidates.Count > 1
            ? topCandidates[Random.Shared.Next(topCandidates.Count)]
            : scored[0];

        Log.Information("DERP server selection results: {Results}",
            string.Join(", ", scored.Select(s => $"[{s.ServerId}: score={s.WeightedScore:F1} latency={s.LatencyScore:F0} load={s.LoadScore:F0} region={s.RegionScore:F0} reliability={s.ReliabilityScore:F0}]")));

        var result = healthyServers.First(s => s.Id == chosen.ServerId);
        UpdateBestServer(result, $"Score={chosen.WeightedScore:F1}");
        return result;
    }

    /// <summary>
    /// Select DERP server for round-robin (relay anchor if available, otherwise weighted random among the top-scored healthy servers)
    /// </summary>
    public DerpServerInfo? SelectForRoundRobin()
    {
        if (_knownServers == null || _knownServers.Count == 0)
            return null;

        var healthyServers = _knownServers.Where(s => s.IsHealthy && !s.IsFull()).ToList();
        if (healthyServers.Count == 0)
        {
            healthyServers = _knownServers.Where(s => s.IsHealthy).ToList();
        }

        if (healthyServers.Count == 0)
            return null;

        if (healthyServers.Count == 1)
            return healthyServers[0];

        // Prefer relay anchor server when it has capacity
        var anchor = healthyServers.FirstOrDefault(s =>
            s.IsRelayAnchor && !s.IsFull() && s.LoadRatio < 0.8);
        if (anchor != null)
            return anchor;

        var scored = healthyServers
            .Select(CalculateWeightedScore)
            .Where(s => s.WeightedScore > 0)
            .OrderByDescending(s => s.WeightedScore)
            .Take(Math.Min(3, healthyServers.Count))
            .ToList();

        if (scored.Count == 0)
            return healthyServers[0];

        // The pick chance is proportional to score. Scores 80, 60 and 40 give about 44%, 33% and
        // 22%.
        var totalScore = scored.Sum(s => s.WeightedScore);
        var random = Random.Shared.NextDouble() * totalScore;
        double cumulative = 0;

        foreach (var s in scored)
        {
            cumulative += s.WeightedScore;
            if (random <= cumulative)
            {
                return healthyServers.First(sv => sv.Id == s.ServerId);
            }
        }

        // This covers a draw that lands just above the summed total through floating-point
        // rounding.
        return healthyServers.First(sv => sv.Id == scored[0].ServerId);
    }

    /// <summary>
    /// Record connection result for a DERP server
    /// </summary>
    public void RecordConnectionResult(string serverId, bool success, TimeSpan? latency = null)
    {
        var record = _metrics.GetOrAdd(serverId, _ => new ServerMetricsRecord());
        record.Record(success, latency);
    }

    /// <summary>
    /// Record latency measurement for a server
    /// </summary>
    public void RecordLatency(string serverId, TimeSpan latency, bool success)
    {
        var record = _metrics.GetOrAdd(serverId, _ => new ServerMetricsRecord());
        record.Record(success, latency);
    }

    /// <summary>
    /// Get the best known server
    /// </summary>
    public DerpServerInfo? GetBestServer()
    {
        if (_bestServer != null)
            return _bestServer;

        // If no best server selected yet, return first known server
        if (_knownServers != null && _knownServers.Count > 0)
            return _knownServers[0];

        return null;
    }

    /// <summary>
    /// Get all server metrics
    /// </summary>
    public IReadOnlyList<DerpServerMetrics> GetAllMetrics()
    {
        // Average latency is clamped before the cast, so a server with no successful measurement
        // reports int.MaxValue. The weighted score is left at 0 here.
        return _metrics.Select(kvp =>
        {
            var record = kvp.Value;
            return new DerpServerMetrics
            {
                ServerId = kvp.Key,
                WeightedScore = 0, // Computed on demand
                SuccessCount = record.SuccessCount,
                FailureCount = record.FailureCount,
                LastSuccessAt = record.LastSuccessAt,
                LastFailureAt = record.LastFailureAt,
                MeasuredLatencyMs = (int)Math.Min(record.GetAverageLatencyMs(), int.MaxValue)
            };
        }).ToList();
    }

    /// <summary>
    /// Update server load information
    /// </summary>
    public void UpdateServerLoad(string serverId, int currentConnections, int maxConnections)
    {
        var loadInfo = _loadInfo.GetOrAdd(serverId, _ => new ServerLoadInfo());
        loadInfo.CurrentConnections = currentConnections;
        loadInfo.MaxConnections = maxConnections;
        loadInfo.UpdatedAt = DateTime.UtcNow;
    }

    /// <summary>
    /// Reset metrics (for testing or after network changes)
    /// </summary>
    public void ResetMetrics()
    {
        var count = _metrics.Count;
        _metrics.Clear();
        lock (_selectionLock)
        {
            // With the best cleared, the next UpdateBestServer sees no previous server and raises
            // no ServerSwitched event. Load info is kept as well.
            _bestServer = null;
            // Keep _knownServers so a current pool remains available.
        }
        if (count > 0)
            Log.Information("DERP selector metrics reset ({Count} servers), stale measurements from previous network discarded", count);
    }

    /// <summary>
    /// Check if should switch to a different server
    /// </summary>
    public bool ShouldSwitchServer(DerpServerInfo currentServer, out DerpServerInfo? betterServer)
    {
        betterServer = null;

        if (_knownServers == null || _knownServers.Count == 0)
            return false;

        // Get current server's metrics
        var currentMetrics = _metrics.TryGetValue(currentServer.Id, out var metrics) ? metrics : null;
        // Without any recorded history for the current server, no switch is ever suggested.
        if (currentMetrics == null)
            return false;

        // Find candidate servers
        var candidates = _knownServers
            .Where(s => s.IsHealthy && !s.IsFull() && s.Id != currentServer.Id)
            .ToList();

        if (candidates.Count == 0)
            return false;

        // Calculate current server score
        var currentScore = CalculateWeightedScore(currentServer);

        // Switching conditions:
        // 1. High latency
        // 2. High packet loss
        // 3. High load

        bool shouldConsiderSwitch =
            currentMetrics.GetAverageLatencyMs() > HighLatencyThreshold ||
            (currentMetrics.FailureCount > 3 && currentMetrics.GetSuccessRate() < 0.7);

        // Check load conditions
        var loadInfo = _loadInfo.TryGetValue(currentServer.Id, out var load) ? load : null;
        bool highLoad = loadInfo != null && loadInfo.GetUsagePercent() > CriticalLoadThreshold;

        if (!shouldConsiderSwitch && !highLoad)
            return false;

        // Find better candidates
        var betterCandidates = candidates
            .Select(CalculateWeightedScore)
            .Where(s => s.WeightedScore > currentScore.WeightedScore + SwitchImprovementThreshold)
            .OrderByDescending(s => s.WeightedScore)
            .ToList();

        if (betterCandidates.Count == 0)
            return false;

        var bestCandidate = betterCandidates[0];
        betterServer = _knownServers.First(s => s.Id == bestCandidate.ServerId);

        // The reason follows the same order as the conditions above, so latency wins when several
        // apply.
        var reason = currentMetrics.GetAverageLatencyMs() > HighLatencyThreshold ? "high latency" :
                    (currentMetrics.FailureCount > 3 && currentMetrics.GetSuccessRate() < 0.7) ? "high packet loss" : "high load";

        Log.Information("DERP server switch recommended: {CurrentId} -> {BetterId} (reason: {Reason}, current score: {CurrentScore:F1}, better score: {BetterScore:F1})",
            currentServer.Id, betterServer.Id, reason, currentScore.WeightedScore, bestCandidate.WeightedScore);

        return true;
    }

    // Private methods

    private void UpdateBestServer(DerpServerInfo newBest, string reason)
    {
        lock (_selectionLock)
        {
            var oldBest = _bestServer;
            _bestServer = newBest;

            // If best server changed, fire event
            if (oldBest != null && oldBest.Id != newBest.Id)
            {
                Log.Information("DERP best server changed: {OldId} -> {NewId} ({Reason})",
                    oldBest.Id, newBest.Id, reason);

                ServerSwitched?.Invoke(this, new DerpServerSwitchEventArgs
                {
                    OldServerId = oldBest.Id,
                    NewServerId = newBest.Id,
                    Reason = reason
                });
            }
        }
    }

    private async Task ProbeServerAsync(DerpServerInfo server, CancellationToken cancellationToken)
    {
        // The catch covers every exception, including caller cancellation and the 5s timeout, so
        // Task.WhenAll never throws and each failure is recorded as a probe failure. ConnectAsync
        // with a host name includes name resolution in the measured time.
        try
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            cts.CancelAfter(ProbeTimeout);

            var sw = Stopwatch.StartNew();
            using var tcpClient = new TcpClient();

            await tcpClient.ConnectAsync(server.Hostname, server.EffectiveDerpPort, cts.Token);

            sw.Stop();
            var latency = sw.Elapsed;

            RecordLatency(server.Id, latency, true);
            server.Latency = (int)latency.TotalMilliseconds;

            Log.Debug("DERP server {Id} probe: {LatencyMs}ms", server.Id, latency.TotalMilliseconds);
        }
        catch (Exception ex)
        {
            // TimeSpan.MaxValue reaches UpdateEwmaLocked as a non-null failure, which takes the
            // penalty branch. Setting Latency to int.MaxValue zeroes this server's weighted score.
            RecordLatency(server.Id, TimeSpan.MaxValue, false);
            server.Latency = int.MaxValue;

            Log.Debug(ex, "DERP server {Id} probe failed", server.Id);
        }
    }

    /// <summary>
    /// Calculate weighted score for a server
    /// </summary>
    private DerpServerMetrics CalculateWeightedScore(DerpServerInfo server)
    {
        var metrics = new DerpServerMetrics { ServerId = server.Id, LastMeasured = DateTime.UtcNow };

        // Latency score (lower latency = higher score)
        var latency = server.Latency;
        // A finite EWMA overrides the probed Latency. The 150ms default applies only when there is
        // no record at all and no positive Latency.
        if (_metrics.TryGetValue(server.Id, out var record))
        {
            var avgLatency = record.GetAverageLatencyMs();
            if (avgLatency < int.MaxValue)
                latency = (int)avgLatency;
        }
        else if (latency <= 0)
        {
            // No measurement available: use conservative default (150ms = score 55)
            latency = 150;
        }

        metrics.LatencyScore = latency switch
        {
            < 20 => 100,    // Excellent: < 20ms
            < 50 => 90,     // Very good: 20-50ms
            < 100 => 75,    // Good: 50-100ms
            < 200 => 55,    // Average: 100-200ms
            < 500 => 35,    // Slow: 200-500ms
            < 1000 => 15,   // Very slow: 500-1000ms
            _ => 0          // Unusable: > 1000ms
        };
        metrics.MeasuredLatencyMs = latency;

        // Load score (lower load = higher score)
        var usage = server.GetUsagePercent();
        // A pushed load update takes precedence over the usage reported on the server info.
        if (_loadInfo.TryGetValue(server.Id, out var loadInfo))
        {
            usage = loadInfo.GetUsagePercent();
        }

        metrics.LoadScore = usage switch
        {
            < 30 => 100,
            < 50 => 85,
            < 70 => 65,
            < 85 => 40,
            < 95 => 20,
            _ => 0
        };

        // Region score
        metrics.RegionScore = CalculateRegionScore(server.Region);

        // Reliability score
        var reliabilityScore = 80.0; // Default
        if (_metrics.TryGetValue(server.Id, out var recordForReliability))
        {
            var successRate = recordForReliability.GetSuccessRate();
            reliabilityScore = successRate switch
            {
                > 0.99 => 100,
                > 0.95 => 85,
                > 0.90 => 65,
                > 0.80 => 40,
                > 0.50 => 20,
                _ => 0
            };

            metrics.SuccessCount = recordForReliability.SuccessCount;
            metrics.FailureCount = recordForReliability.FailureCount;
            metrics.LastSuccessAt = recordForReliability.LastSuccessAt;
            metrics.LastFailureAt = recordForReliability.LastFailureAt;
        }
        metrics.ReliabilityScore = reliabilityScore;

        // Server score from API
        var apiScore = Math.Min(server.Score, 1000) / 10.0; // Convert 0-1000 to 0-100

        // Calculate weighted score
        metrics.WeightedScore =
            metrics.LatencyScore * LatencyWeight +
            metrics.LoadScore * LoadWeight +
            metrics.RegionScore * RegionWeight +
            metrics.ReliabilityScore * ReliabilityWeight +
            apiScore * ServerScoreWeight;

        // Penalize unhealthy servers
        if (server.Latency == int.MaxValue || !server.IsHealthy)
        {
            metrics.WeightedScore = 0;
        }

        return metrics;
    }

    /// <summary>
    /// Calculate region score based on relative distance
    /// </summary>
    private double CalculateRegionScore(string? serverRegion)
    {
        // A missing region on either side gives a neutral 50, between nearby (70) and
        // cross-continent (30).
        if (string.IsNullOrEmpty(serverRegion) || string.IsNullOrEmpty(_localRegion))
            return 50.0; // Unknown region, neutral score

        // Same region: highest score
        if (serverRegion.Equals(_localRegion, StringComparison.OrdinalIgnoreCase))
        {
            return 100.0;
        }

        // Nearby region: check if same continent
        if (IsNearbyRegion(serverRegion, _localRegion))
        {
            return 70.0;
        }

        // Cross-continent: lowest score
        return 30.0;
    }

    private static bool IsNearbyRegion(string regionA, string regionB)
    {
        // Simple continent mapping
        var continents = new[]
        {
            new[] { "cn", "jp", "kr", "sg", "hk", "tw" },          // Asia
            new[] { "us-east", "us-west", "ca-east", "ca-west" }, // North America
            new[] { "eu-west", "eu-central", "eu-north" },        // Europe
            new[] { "au", "nz", "sg" }                             // Oceania
        };

        // "sg" appears in both the Asia and Oceania groups, so it counts as near both "cn" and
        // "au". Matching ignores case but requires exact names.
        return continents.Any(group =>
            group.Contains(regionA.ToLowerInvariant()) &&
            group.Contains(regionB.ToLowerInvariant()));
    }

    private static string? DetectLocalRegion()
    {
        // Try to detect local region from system timezone
        try
        {
            var tz = TimeZoneInfo.Local;
            var tzId = tz.Id;

            // Map common timezones to regions
            if (tzId.Contains("Shanghai") || tzId.Contains("Beijing") || tzId.Contains("Chongqing") ||
                tzId.Contains("Hong_Kong") || tzId.Contains("Taipei"))
                return "cn";

            if (tzId.Contains("Tokyo"))
                return "jp";

            if (tzId.Contains("Seoul"))
                return "kr";

            if (tzId.Contains("Singapore"))
                return "sg";

            if (tzId.Contains("London") || tzId.Contains("Paris") || tzId.Contains("Berlin") ||
                tzId.Contains("Amsterdam"))
                return "eu-west";

            if (tzId.Contains("New_York") || tzId.Contains("Eastern") || tzId.Contains("Chicago") ||
                tzId.Contains("Central"))
                return "us-east";

            if (tzId.Contains("Los_Angeles") || tzId.Contains("Pacific") || tzId.Contains("Denver"))
                return "us-west";

            if (tzId.Contains("Sydney") || tzId.Contains("Melbourne"))
                return "au";
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[DerpSelector] Error detecting timezone region");
        }

        return null; // Unknown
    }

    /// <summary>
    /// Server metrics tracking record using Exponential Weighted Moving Average (EWMA)
    /// with half-life decay. Recent measurements have stronger influence than old ones.
    /// This prevents a single historical spike/congestion from permanently penalizing
    /// a server, while still responding quickly to genuine degradation.
    /// </summary>
    private class ServerMetricsRecord
    {
        // EWMA parameters
        private const double EwmaHalfLifeSeconds = 180.0; // 3 minute half-life
        private const double FailurePenaltyFactor = 1.5; // Failure adds 50% penalty to EWMA
        private const double FailurePenaltyCeiling = 60000.0; // Cap at 60s

        private readonly List<(bool Success, double LatencyMs, DateTime Timestamp)> _records = new();
        private readonly object _lock = new();
        private double? _ewmaLatencyMs;
        private DateTime _lastEwmaUpdate = DateTime.MinValue;

        public int SuccessCount { get; private set; }
        public int FailureCount { get; private set; }
        public DateTime? LastSuccessAt { get; private set; }
        public DateTime? LastFailureAt { get; private set; }

        public void Record(bool success, TimeSpan? latency = null)
        {
            lock (_lock)
            {
                // A missing latency is stored as 0 on success and as double.MaxValue on failure.
                // Only the failure case feeds the EWMA; a success without latency leaves it
                // unchanged.
                var latencyMs = latency?.TotalMilliseconds ?? (success ? 0 : double.MaxValue);
                _records.Add((success, latencyMs, DateTime.UtcNow));

                // Clean up old records (keep MaxMetricsRecords for diagnostic purposes)
                var cutoff = DateTime.UtcNow - MetricsExpiry;
                // Entries older than 30 minutes are dropped first, then the oldest are removed
                // until at most 100 remain. Success and failure counts are not reduced by this
                // trimming.
                _records.RemoveAll(r => r.Timestamp < cutoff);
                while (_records.Count > MaxMetricsRecords)
                {
                    _records.RemoveAt(0);
                }

                // Update stats
                if (success)
                {
                    SuccessCount++;
                    LastSuccessAt = DateTime.UtcNow;
                }
                else
                {
                    FailureCount++;
                    LastFailureAt = DateTime.UtcNow;
                }

                // Update EWMA
                if (latency != null)
                {
                    UpdateEwmaLocked(success, latency.Value.TotalMilliseconds);
                }
                else if (!success)
                {
                    UpdateEwmaLocked(false, double.MaxValue);
                }
            }
        }

        /// <summary>
        /// EWMA update with half-life decay.
        /// For successful measurements: blend new latency with exponential decay weighting.
        /// For failures: apply penalty factor directly (no latency measurement).
        /// </summary>
        private void UpdateEwmaLocked(bool success, double latencyMs)
        {
            var now = DateTime.UtcNow;

            // Before the first value exists, failures leave the EWMA null, so GetAverageLatencyMs
            // reports double.MaxValue until a success seeds it.
            if (_ewmaLatencyMs.HasValue && _lastEwmaUpdate != DateTime.MinValue)
            {
                var dt = (now - _lastEwmaUpdate).TotalSeconds;
                // Decay factor: newer data gets higher weight
                // alpha approaches 1 for recent data, 0 for old data
                var alpha = 1.0 - Math.Pow(2.0, -dt / EwmaHalfLifeSeconds);
                // Ensure new measurement has some weight even after long gaps
                alpha = Math.Clamp(alpha, 0.05, 1.0);

                if (success && latencyMs < double.MaxValue)
                {
                    _ewmaLatencyMs = alpha * latencyMs + (1.0 - alpha) * _ewmaLatencyMs.Value;
                }
                else
                {
                    // Failure: apply penalty multiplier (capped to prevent unbounded accumulation)
                    _ewmaLatencyMs = Math.Min(_ewmaLatencyMs.Value * FailurePenaltyFactor, FailurePenaltyCeiling);
                }
            }
            else
            {
                _ewmaLatencyMs = success && latencyMs < double.MaxValue ? latencyMs : null;
            }

            _lastEwmaUpdate = now;
        }

        public double GetAverageLatencyMs()
        {
            lock (_lock)
            {
                return _ewmaLatencyMs ?? double.MaxValue;
            }
        }

        public double GetSuccessRate()
        {
            lock (_lock)
            {
                // When all records have expired, the rate is 1.0, giving reliability 100, while a
                // server with no record at all gets the default of 80.
                if (_records.Count == 0)
                    return 1.0; // Unknown servers get benefit of the doubt

                return _records.Count(r => r.Success) / (double)_records.Count;
            }
        }
    }

    /// <summary>
    /// Server load tracking
    /// </summary>
    private class ServerLoadInfo
    {
        public int CurrentConnections { get; set; }
        public int MaxConnections { get; set; }
        public DateTime UpdatedAt { get; set; }

        public double GetUsagePercent()
        {
            // A non-positive maximum is treated as 0% usage, which gives the best load score. For
            // example, 45 of 50 connections is 90%.
            if (MaxConnections <= 0)
                return 0;
            return (CurrentConnections / (double)MaxConnections) * 100;
        }
    }
}
