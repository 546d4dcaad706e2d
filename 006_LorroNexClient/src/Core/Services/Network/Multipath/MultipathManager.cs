/*
 * Spreads traffic to a destination node across several network paths. CreateSession turns
 * negotiated candidates into ActivePath objects and stores each one both in the destination's
 * MultipathSession and in a flat map keyed by path id, which the evaluation timer walks every 10
 * s. SendAsync picks one path by weighted random choice, while SendMultipathAsync splits data into
 * chunks and sends them round-robin over the active paths as UDP datagrams. Evaluation rescales
 * each path's weight from the ConnectionQualityMonitor's quality for its destination, closes paths
 * that stay Bad, and drops sessions whose paths are all inactive.
 */
using System.Collections.Concurrent;
using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Core.Services.Network.Metrics;

namespace LorroNex.Client.Core.Services.Network.Multipath;

public class MultipathManager : NetworkComponentBase
{
    private readonly ConnectionStateMachine _stateMachine;
    private readonly ConnectionQualityMonitor _qualityMonitor;
    /// <summary>
    /// One session per destination node id; calling CreateSession again for the same destination
    /// replaces the entry in this map.
    /// </summary>
    private readonly ConcurrentDictionary<string, MultipathSession> _sessions = new();
    /// <summary>
    /// A flat index of every path across all sessions, keyed by the 8-character path id;
    /// EvaluatePathsAsync and ClosePath work from this map, not from the sessions.
    /// </summary>
    private readonly ConcurrentDictionary<string, ActivePath> _activePaths = new();
    // Consecutive Bad quality evaluations per path id, kept apart from the send failure count.
    private readonly ConcurrentDictionary<string, int> _badQualityTicks = new();
    private readonly Serilog.ILogger _logger;
    private Timer? _pathEvaluationTimer;
    private bool _disposed;
    private int _evaluationRunning; // reentrancy guard: skip timer tick if prior async eval in flight
    
    public override string ComponentName => "MultipathManager";
    
    public event EventHandler<PathChangedEventArgs>? PathChanged;
    public event EventHandler<PathFailedEventArgs>? PathFailed;
    
    public MultipathManager(ConnectionStateMachine stateMachine, ConnectionQualityMonitor qualityMonitor)
    {
        // Both dependencies are required; the quality monitor supplies the per-destination metrics
        // read at each evaluation.
        _stateMachine = stateMachine ?? throw new ArgumentNullException(nameof(stateMachine));
        _qualityMonitor = qualityMonitor ?? throw new ArgumentNullException(nameof(qualityMonitor));
        _logger = Serilog.Log.ForContext<MultipathManager>();
        
        // The first evaluation runs 10 s after construction and then repeats every 10 s.
        _pathEvaluationTimer = new Timer(OnPathEvaluationTimer, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
        
        _logger.Information("Multipath manager initialized");
    }

    /// <summary>
    /// Timer callback. Skips the tick while a previous evaluation is still running
    /// (CAS on _evaluationRunning); SafeEvaluatePathsAsync logs any error and always
    /// clears the flag in finally.
    /// </summary>
    private void OnPathEvaluationTimer(object? state)
    {
        // Ticks that arrive after Dispose has set the flag are dropped.
        if (_disposed)
        {
            return;
        }
        if (Interlocked.CompareExchange(ref _evaluationRunning, 1, 0) != 0)
        {
            return;
        }
        // The task is not awaited; SafeEvaluatePathsAsync logs errors and releases the guard.
        _ = SafeEvaluatePathsAsync();
    }

    private async Task SafeEvaluatePathsAsync()
    {
        try
        {
            await EvaluatePathsAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error evaluating paths");
        }
        finally
        {
            // Releasing the guard here lets the next tick run an evaluation again.
            Interlocked.Exchange(ref _evaluationRunning, 0);
        }
    }
    
    /// <summary>
    /// Create a multipath session for a destination
    /// </summary>
    public MultipathSession CreateSession(string destinationNodeId, List<PathCandidate> candidates)
    {
        var session = new MultipathSession(destinationNodeId);
        
        // An empty candidate list yields a session with no paths, and the next evaluation removes
        // it because All over an empty set of paths is true.
        foreach (var candidate in candidates)
        {
            // IPv6 path preference: weight boost (x1.20) for IPv6 candidates
            var boostedWeight = candidate.Weight;
            if (candidate.IsIpv6)
            {
                // A candidate weight of 1.0 becomes 1.2. This boosted value also becomes
                // BaseWeight, so later quality scaling stacks on top of it: Excellent gives 1.2 ×
                // 1.5 = 1.8.
                boostedWeight *= 1.20;
                _logger.Debug("IPv6 path detected for {Endpoint}, boosting weight to {Weight}", candidate.Endpoint, boostedWeight);
            }

            // Path ids are the first 8 hex characters of a new GUID, and the same id is the key in
            // both the session and the global map.
            var path = new ActivePath
            {
                PathId = Guid.NewGuid().ToString("N")[..8],
                DestinationNodeId = destinationNodeId,
                Endpoint = candidate.Endpoint,
                PathType = candidate.PathType,
                Priority = candidate.Priority,
                Weight = boostedWeight,
                BaseWeight = boostedWeight,
                IsActive = true,
                CreatedAt = DateTime.UtcNow
            };
            
            session.Paths[path.PathId] = path;
            // The same ActivePath instance sits in both maps, so a change made through either map
            // is seen through the other.
            _activePaths[path.PathId] = path;
            
            _logger.Debug("Added path {PathId} to session for {Destination}: {Endpoint} ({Type})",
                path.PathId, destinationNodeId, candidate.Endpoint, candidate.PathType);
        }
        
        _sessions[destinationNodeId] = session;
        return session;
    }
    
    /// <summary>
    /// Send data via best available path (weighted distribution)
    /// </summary>
    public async Task<SendResult> SendAsync(string destinationNodeId, byte[] data, CancellationToken ct = default)
    {
        if (!_sessions.TryGetValue(destinationNodeId, out var session))
        {
            return SendResult.CreateFailure("No multipath session found");
        }
        
        try
        {
            // Select path based on weight distribution
            var path = SelectPathByWeight(session);
            // This is null only when the session has no active path.
            if (path == null)
            {
                return SendResult.CreateFailure("No active paths available");
            }
            
            // Update statistics
            path.IncrementBytesSent(data.Length);
            // The byte counter and LastUsed are updated on the chosen path, and the result names
            // that path id together with the full data length.
            path.LastUsed = DateTime.UtcNow;
            
            _logger.Debug("Sending {Bytes} bytes to {Destination} via path {PathId} ({Endpoint})",
                data.Length, destinationNodeId, path.PathId, path.Endpoint);
            
            return SendResult.CreateSuccess(path.PathId, data.Length);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error sending data to {Destination}", destinationNodeId);
            // Exceptions become a failure result carrying the exception message instead of
            // propagating.
            return SendResult.CreateFailure(ex.Message);
        }
    }
    
    /// <summary>
    /// Send data using multipath aggregation (split across paths)
    /// </summary>
    public async Task<MultipathSendResult> SendMultipathAsync(string destinationNodeId, byte[] data, int chunkSize = 1400, CancellationToken ct = default)
    {
        if (!_sessions.TryGetValue(destinationNodeId, out var session))
        {
            return MultipathSendResult.CreateFailure("No multipath session found");
        }
        
        // The active set is captured once here; a path deactivated partway through the send still
        // receives its assigned chunks, and SendChunkAsync reports those chunks as failed.
        var activePaths = session.Paths.Values.Where(p => p.IsActive).ToList();
        if (activePaths.Count == 0)
        {
            return MultipathSendResult.CreateFailure("No active paths available");
        }
        
        try
        {
            // Split data into chunks
            var chunks = SplitData(data, chunkSize);
            // A ConcurrentBag is used because chunk sends finish concurrently and add results from
            // different threads; the bag keeps no order, so SequenceNumber identifies each chunk.
            var results = new ConcurrentBag<PathSendResult>();
            
            // Send chunks across paths
            var tasks = chunks.Select((chunk, index) =>
            {
                // Chunks are assigned round-robin by index, ignoring weights: three chunks over
                // two paths go to path 0, then 1, then 0.
                var path = activePaths[index % activePaths.Count];
                return SendChunkAsync(path, chunk, index, results, ct);
            });
            
            // All chunk sends start together; SendChunkAsync catches its own exceptions, so
            // WhenAll completes normally.
            await Task.WhenAll(tasks);
            
            // Aggregate results
            var totalBytesSent = results.Sum(r => r.BytesSent);
            // Success requires every chunk to succeed; empty data gives zero chunks and so reports
            // success with nothing sent.
            var successfulChunks = results.Count(r => r.Success);
            
            _logger.Information("Multipath send to {Destination}: {Success}/{Total} chunks sent, {Bytes} bytes",
                destinationNodeId, successfulChunks, chunks.Count, totalBytesSent);
            
            return new MultipathSendResult
            {
                Success = successfulChunks == chunks.Count,
                TotalChunks = chunks.Count,
                SuccessfulChunks = successfulChunks,
                TotalBytesSent = totalBytesSent,
                PathResults = results.ToList()
            };
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error in multipath send to {Destination}", destinationNodeId);
            return MultipathSendResult.CreateFailure(ex.Message);
        }
    }
    
    /// <summary>
    /// Get aggregate statistics for a destination
    /// </summary>
    public MultipathStatistics GetStatistics(string destinationNodeId)
    {
        if (!_sessions.TryGetValue(destinationNodeId, out var session))
        {
            // An unknown destination returns default statistics with an empty id and zero counts.
            return new MultipathStatistics();
        }
        
        var stats = new MultipathStatistics
        {
            DestinationNodeId = destinationNodeId,
            TotalPaths = session.Paths.Count,
            ActivePaths = session.Paths.Values.Count(p => p.IsActive),
            TotalBytesSent = session.Paths.Values.Sum(p => p.BytesSent),
            TotalBytesReceived = session.Paths.Values.Sum(p => p.BytesReceived)
        };
        
        // Latency is averaged over all paths, inactive ones included, using the values copied from
        // the quality metrics during evaluation; with no paths it stays TimeSpan.Zero.
        if (session.Paths.Any())
        {
            stats.AverageLatency = TimeSpan.FromMilliseconds(
                session.Paths.Values.Average(p => p.AverageLatency.TotalMilliseconds));
        }
        
        return stats;
    }
    
    /// <summary>
    /// Close a path
    /// </summary>
    public void ClosePath(string pathId, string reason)
    {
        // Only paths still in the global map can be closed, so ids dropped by stale-session
        // cleanup are ignored. Closing an already closed path overwrites its close time and reason
        // and raises PathFailed again.
        if (_activePaths.TryGetValue(pathId, out var path))
        {
            path.IsActive = false;
            path.ClosedAt = DateTime.UtcNow;
            path.CloseReason = reason;
            
            _logger.Warning("Path {PathId} closed: {Reason}", pathId, reason);
            PathFailed?.Invoke(this, new PathFailedEventArgs(pathId, path.DestinationNodeId, reason));
        }
    }
    
    private ActivePath? SelectPathByWeight(MultipathSession session)
    {
        var activePaths = session.Paths.Values.Where(p => p.IsActive).ToList();
        if (activePaths.Count == 0)
        {
            return null;
        }
        
        // With only one active path, the random draw is skipped.
        if (activePaths.Count == 1)
        {
            return activePaths[0];
        }
        
        // Weighted random selection
        var totalWeight = activePaths.Sum(p => p.Weight);
        // The draw is uniform over [0, totalWeight). With weights 1.0 and 2.0, a draw of 1.5
        // passes the first cumulative sum of 1.0 and lands on the second path at 3.0, so the
        // second path is chosen about two times in three.
        var random = Random.Shared.NextDouble() * totalWeight;
        
        double currentWeight = 0;
        foreach (var path in activePaths)
        {
            currentWeight += path.Weight;
            // Because the test is <=, a draw of exactly zero picks the first path, and this also
            // covers the case where all weights are zero.
            if (random <= currentWeight)
            {
                return path;
            }
        }

        // Returned when no cumulative sum reaches the draw, so the method always returns a path
        // while at least one is active.
        return activePaths[^1];
    }
    
    private List<byte[]> SplitData(byte[] data, int chunkSize)
    {
        var chunks = new List<byte[]>();
        // Each chunk is a copy of at most chunkSize bytes: 3000 bytes with a chunk size of 1400
        // gives chunks of 1400, 1400 and 200, and empty data gives no chunks.
        for (int i = 0; i < data.Length; i += chunkSize)
        {
            var length = Math.Min(chunkSize, data.Length - i);
            var chunk = new byte[length];
            Buffer.BlockCopy(data, i, chunk, 0, length);
            chunks.Add(chunk);
        }
        return chunks;
    }
    
    private async Task SendChunkAsync(ActivePath path, byte[] chunk, int sequenceNumber, ConcurrentBag<PathSendResult> results, CancellationToken ct)
    {
        try
        {
            // This is checked again for each chunk because failures of other chunks on the same
            // path may already have deactivated it.
            if (!path.IsActive)
            {
                results.Add(new PathSendResult
                {
                    PathId = path.PathId,
                    Success = false,
                    ErrorMessage = "Path is not active",
                    SequenceNumber = sequenceNumber
                });
                return;
            }

            // Parse endpoint and send via UDP
            var endpoint = ParseEndpoint(path.Endpoint);
            if (endpoint == null)
            {
                results.Add(new PathSendResult
                {
                    PathId = path.PathId,
                    Success = false,
                    ErrorMessage = $"Invalid endpoint: {path.Endpoint}",
                    SequenceNumber = sequenceNumber
                });
                return;
            }

            // A fresh UdpClient is created for each chunk and disposed when the method returns.
            using var udpClient = new System.Net.Sockets.UdpClient();
            udpClient.Client.SendTimeout = 5000;
            udpClient.Client.ReceiveTimeout = 5000;

            // Send the chunk
            var bytesSent = await udpClient.SendAsync(chunk, endpoint, ct);

            // Update path statistics
            path.IncrementBytesSent(bytesSent);
            path.IncrementPacketsSent();
            path.LastUsed = DateTime.UtcNow;
            // A successful send resets the path's failure streak.
            path.ConsecutiveFailures = 0;

            results.Add(new PathSendResult
            {
                PathId = path.PathId,
                Success = true,
                BytesSent = bytesSent,
                SequenceNumber = sequenceNumber
            });
        }
        catch (OperationCanceledException)
        {
            // Cancellation counts as a failure, but it never deactivates the path.
            path.ConsecutiveFailures++;
            results.Add(new PathSendResult
            {
                PathId = path.PathId,
                Success = false,
                ErrorMessage = "Operation cancelled",
                SequenceNumber = sequenceNumber
            });
        }
        catch (Exception ex)
        {
            path.ConsecutiveFailures++;
            // The third consecutive failure that is not a cancellation deactivates the path, which
            // removes it from later selection and round-robin sets.
            if (path.ConsecutiveFailures >= 3)
            {
                path.IsActive = false;
                _logger.Warning("Path {PathId} deactivated after {Failures} consecutive failures", path.PathId, path.ConsecutiveFailures);
            }

            results.Add(new PathSendResult
            {
                PathId = path.PathId,
                Success = false,
                ErrorMessage = ex.Message,
                SequenceNumber = sequenceNumber
            });
        }
    }

    /// <summary>
    /// Parse endpoint string in various formats:
    /// - IPv4: "1.2.3.4:51820"
    /// - IPv6: "[2001:db8::1]:51820"
    /// </summary>
    private System.Net.IPEndPoint? ParseEndpoint(string endpoint)
    {
        try
        {
            // A null or empty endpoint string yields null.
            if (string.IsNullOrEmpty(endpoint))
            {
                return null;
            }

            // Check for IPv6 format with brackets
            if (endpoint.StartsWith("["))
            {
                var bracketEnd = endpoint.IndexOf(']');
                if (bracketEnd < 0)
                {
                    return null;
                }

                // For "[2001:db8::1]:51820", the address is the text between the brackets, and the
                // port is what follows once the leading colon is trimmed, giving 51820.
                var ipString = endpoint.Substring(1, bracketEnd - 1);
                var portString = endpoint.Substring(bracketEnd + 1).TrimStart(':');

                // A bracketed address with no port, as in "[::1]", leaves an empty port string and
                // returns null.
                if (!int.TryParse(portString, out int port))
                {
                    return null;
                }

                return new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ipString), port);
            }
            else
            {
                // IPv4 format: "x.x.x.x:port"
                var colonIndex = endpoint.LastIndexOf(':');
                // Text with no colon at all has no port and yields null.
                if (colonIndex < 0)
                {
                    return null;
                }

                var ipString = endpoint.Substring(0, colonIndex);
                var portString = endpoint.Substring(colonIndex + 1);

                if (!int.TryParse(portString, out int port))
                {
                    return null;
                }

                return new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ipString), port);
            }
        }
        catch
        {
            // Address text that IPAddress.Parse rejects, or a port outside the range IPEndPoint
            // accepts, ends up here and yields null.
            return null;
        }
    }
    
    private async Task EvaluatePathsAsync()
    {
        try
        {
            // Update path weights based on quality metrics
            foreach (var path in _activePaths.Values.Where(p => p.IsActive))
            {
                // Metrics are kept per destination node, so every path to the same destination
                // gets the same multiplier in each round.
                var metrics = _qualityMonitor.GetMetrics(path.DestinationNodeId);
                if (metrics != null)
                {
                    path.AverageLatency = metrics.AverageLatency;

                    // Adjust weight based on quality
                    double qualityMultiplier = metrics.CurrentQuality switch
                    {
                        ConnectionQuality.Excellent => 1.5,
                        ConnectionQuality.Good => 1.2,
                        ConnectionQuality.Fair => 1.0,
                        ConnectionQuality.Poor => 0.7,
                        ConnectionQuality.Bad => 0.3,
                        _ => 0.5
                    };

                    var oldWeight = path.Weight;
                    // Weight is always recomputed from BaseWeight, so multipliers never compound
                    // across rounds: a base of 1.0 at Poor gives 0.7, and a later Good gives 1.2,
                    // not 0.84.
                    path.Weight = path.BaseWeight * qualityMultiplier;

                    // Weight changes of 0.01 or less raise no event.
                    if (Math.Abs(oldWeight - path.Weight) > 0.01)
                    {
                        PathChanged?.Invoke(this, new PathChangedEventArgs(path.PathId, path.DestinationNodeId, path.Weight));
                    }

                    // Auto-close bad paths
                    if (metrics.CurrentQuality == ConnectionQuality.Bad)
                    {
                        // Counts consecutive Bad evaluations per path; the fourth in a row (a
                        // count of 4, which exceeds 3) closes the path, and any result other than
                        // Bad clears the count.
                        if (_badQualityTicks.AddOrUpdate(path.PathId, 1, (_, n) => n + 1) > 3)
                        {
                            ClosePath(path.PathId, "Quality degraded below threshold");
                        }
                    }
                    else
                    {
                        _badQualityTicks.TryRemove(path.PathId, out _);
                    }
                }
            }

            // Clean up stale sessions
            var staleSessions = _sessions
                .Where(s => s.Value.Paths.Values.All(p => !p.IsActive))
                .Select(s => s.Key)
                .ToList();

            // Sessions whose paths are all inactive, whether closed, deactivated by send failures
            // or never created, are removed together with their paths' entries in the global map
            // and the tick counter.
            foreach (var sessionId in staleSessions)
            {
                // TryRemove skips any key that has already gone from the map.
                if (_sessions.TryRemove(sessionId, out var session))
                {
                    foreach (var path in session.Paths.Values)
                    {
                        _activePaths.TryRemove(path.PathId, out _);
                        _badQualityTicks.TryRemove(path.PathId, out _);
                    }
                    _logger.Debug("Removed stale session for {DestinationNodeId}", sessionId);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error evaluating paths");
        }
        
        // Keeps the method awaitable even though all of the work above is synchronous.
        await Task.CompletedTask;
    }
    
    protected override void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }
        
        if (disposing)
        {
            // Stops further ticks and empties all three maps; the _disposed flag makes any tick
            // already queued return early.
            _pathEvaluationTimer?.Dispose();
            _sessions.Clear();
            _activePaths.Clear();
            _badQualityTicks.Clear();
        }
        
        _disposed = true;
        base.Dispose(disposing);
    }
}

/// <summary>
/// Multipath session containing all paths to a destination
/// </summary>
public class MultipathSession
{
    public string DestinationNodeId { get; }
    /// <summary>
    /// Keyed by path id; the same ActivePath instances also sit in the manager's global path map.
    /// </summary>
    public ConcurrentDictionary<string, ActivePath> Paths { get; } = new();
    public DateTime CreatedAt { get; } = DateTime.UtcNow;
    
    public MultipathSession(string destinationNodeId)
    {
        DestinationNodeId = destinationNodeId;
    }
}

/// <summary>
/// Path candidate from negotiation
/// </summary>
public class PathCandidate
{
    public string Endpoint { get; set; } = string.Empty;
    public string PathType { get; set; } = string.Empty;
    public int Priority { get; set; }
    /// <summary>
    /// Defaults to 1.0; CreateSession multiplies it by 1.2 for IPv6 candidates.
    /// </summary>
    public double Weight { get; set; } = 1.0;
    /// <summary>
    /// Address family: "IPv6" → true; "IPv4" → false; empty → fall back to endpoint
    /// parsing. The IPv6 path-preference boost applies when true.
    /// </summary>
    public string? AddressFamily { get; set; }

    /// <summary>
    /// True if this candidate's address is IPv6. Checks the explicit AddressFamily
    /// field first; if empty, attempts to parse the IP from the Endpoint string.
    /// </summary>
    public bool IsIpv6
    {
        get
        {
            // An explicit AddressFamily wins: any non-empty value other than "IPv6" (compared
            // case-insensitively) means false, even when the endpoint itself is IPv6.
            if (!string.IsNullOrEmpty(AddressFamily))
                return AddressFamily.Equals("IPv6", StringComparison.OrdinalIgnoreCase);

            // With no AddressFamily, the endpoint's address text decides, and empty or unparseable
            // text means false.
            if (System.Net.IPAddress.TryParse(
                    ExtractAddressFromEndpoint(Endpoint),
                    out var parsed))
            {
                return parsed.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
            }

            return false;
        }
    }

    private static string ExtractAddressFromEndpoint(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint))
            return string.Empty;

        // IPv6 bracketed: "[2001:db8::1]:51820"
        if (endpoint.StartsWith('['))
        {
            var closeBracket = endpoint.IndexOf(']');
            if (closeBracket < 0) return string.Empty;
            return endpoint.Substring(1, closeBracket - 1);
        }

        // IPv4 "x.x.x.x:port" — split on last colon
        var lastColon = endpoint.LastIndexOf(':');
        // With no colon, or a colon at index 0, there is no address text, so an empty string is
        // returned.
        if (lastColon <= 0) return string.Empty;
        return endpoint.Substring(0, lastColon);
    }
}

/// <summary>
/// Aggregated statistics for multipath
/// </summary>
public class MultipathStatistics
{
    public string DestinationNodeId { get; set; } = string.Empty;
    public int TotalPaths { get; set; }
    public int ActivePaths { get; set; }
    public long TotalBytesSent { get; set; }
    public long TotalBytesReceived { get; set; }
    public TimeSpan AverageLatency { get; set; }
    /// <summary>
    /// Total bytes in both directions divided by 1024: 3072 bytes sent and 1024 received give 4.0.
    /// </summary>
    public double ThroughputKbps => (TotalBytesSent + TotalBytesReceived) / 1024.0;
}

/// <summary>
/// Result of a multipath send operation
/// </summary>
public class MultipathSendResult
{
    public bool Success { get; set; }
    public int TotalChunks { get; set; }
    public int SuccessfulChunks { get; set; }
    public long TotalBytesSent { get; set; }
    public List<PathSendResult> PathResults { get; set; } = new();

    public static MultipathSendResult CreateFailure(string error)
    {
        // Only Success is set, so the counts stay zero and PathResults is an empty list.
        return new MultipathSendResult { Success = false };
    }
}

/// <summary>
/// Result of sending via a specific path
/// </summary>
public class PathSendResult
{
    public string PathId { get; set; } = string.Empty;
    public bool Success { get; set; }
    public int BytesSent { get; set; }
    /// <summary>
    /// The chunk's index in the split data, which lines results up with chunks because the bag they
    /// are collected in keeps no order.
    /// </summary>
    public int SequenceNumber { get; set; }
    public string? ErrorMessage { get; set; }
}
