namespace LorroNex.Client.Models;

public class ServerHealthInfo
{
    /// <summary>
    /// volatile makes each read see the latest write across threads. A read-then-write sequence is
    /// still not atomic. _latencyMs has no such guarantee, since int? cannot be volatile.
    /// </summary>
    private volatile bool _isHealthy;

    private int? _latencyMs;

    public string Url { get; set; } = string.Empty;

    public int Priority { get; set; }

    public string Region { get; set; } = string.Empty;

    /// <summary>
    /// Thread-safe health status for multi-mode server selection.
    /// Uses volatile field to prevent race conditions when health monitoring
    /// updates status while routing is reading it.
    /// </summary>
    public bool IsHealthy
    {
        get => _isHealthy;
        set => _isHealthy = value;
    }

    public DateTime? LastCheck { get; set; }

    /// <summary>
    /// Latency tracking for performance-based server selection.
    /// Lower latency servers are preferred when multiple are healthy.
    /// </summary>
    public int? LatencyMs
    {
        get => _latencyMs;
        set => _latencyMs = value;
    }
}
