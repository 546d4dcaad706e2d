using System.Collections.Concurrent;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Measured quality metrics of a path.
/// Tracks latency, bandwidth, packet loss, and reliability.
/// </summary>
public class PathQualityMetrics
{
    public string NodeId { get; set; } = string.Empty;
    public string StrategyName { get; set; } = string.Empty;
    public PathType PathType { get; set; }
    
    // Latency metrics (in milliseconds)
    public double LatencyMs { get; set; } = double.MaxValue;
    /// <summary>
    /// MaxValue marks an unmeasured path. UpdateLatency treats the same sentinel on EwmaLatencyMs
    /// as "seed from the first sample".
    /// </summary>
    public double JitterMs { get; set; } = double.MaxValue;
    
    // Bandwidth metrics (in bytes per second)
    public double BandwidthBytesPerSec { get; set; }
    
    // Reliability metrics
    public double PacketLossRate { get; set; } = 1.0;
    /// <summary>
    /// Until a loss sample arrives, PacketLossRate stays at 1.0, meaning full loss is assumed.
    /// </summary>
    public int SuccessCount { get; set; }
    public int FailureCount { get; set; }
    /// <summary>
    /// 0 when nothing has been attempted. Example: 3 successes and 1 failure give 0.75.
    /// </summary>
    public double SuccessRate => SuccessCount + FailureCount > 0
        ? (double)SuccessCount / (SuccessCount + FailureCount)
        : 0;
    
    // EWMA (Exponential Weighted Moving Average) for smoothing
    public double EwmaLatencyMs { get; set; } = double.MaxValue;
    /// <summary>
    /// The first UpdatePacketLoss call replaces the -1 sentinel with the raw sample.
    /// </summary>
    public double EwmaPacketLoss { get; set; } = -1; // -1 = not initialized, 0-1 range
    
    // Timestamps
    public DateTime LastMeasuredAt { get; set; } = DateTime.MinValue;
    /// <summary>
    /// MinValue means never. IsStale stays true until the first UpdateLatency, the only method that
    /// sets LastMeasuredAt.
    /// </summary>
    public DateTime LastSuccessAt { get; set; } = DateTime.MinValue;
    public DateTime LastAttemptAt { get; set; } = DateTime.MinValue;
    
    // Consecutive failures (for exponential backoff)
    public int ConsecutiveFailures { get; set; }
    
    // Is this path currently active? (being used for routing)
    public bool IsActive { get; set; }
    
    // Connected endpoint (for tunnel tracking)
    public string? Endpoint { get; set; }
    
    // Quality score (0-100, higher = better)
    public int QualityScore { get; set; }
    
    public bool IsStale => DateTime.UtcNow - LastMeasuredAt > TimeSpan.FromMinutes(5);
    
    public static readonly double LatencyEwmaAlpha = 0.2; // 20% weight for new measurement
    public static readonly double PacketLossEwmaAlpha = 0.1; // 10% weight
    
    public void UpdateLatency(double latencyMs)
    {
        if (EwmaLatencyMs == double.MaxValue)
        {
            EwmaLatencyMs = latencyMs;
        }
        else
        {
            // Example: an average of 100 and a new sample of 50 give 0.2 * 50 + 0.8 * 100 = 90.
            EwmaLatencyMs = LatencyEwmaAlpha * latencyMs + (1 - LatencyEwmaAlpha) * EwmaLatencyMs;
        }
        
        LatencyMs = latencyMs;
        LastMeasuredAt = DateTime.UtcNow;
    }
    
    public void UpdatePacketLoss(double lossRate)
    {
        if (EwmaPacketLoss < 0)
        {
            EwmaPacketLoss = lossRate;
        }
        else
        {
            // Example: an average of 0.1 and a new sample of 0.5 give 0.1 * 0.5 + 0.9 * 0.1 =
            // 0.14.
            EwmaPacketLoss = PacketLossEwmaAlpha * lossRate + (1 - PacketLossEwmaAlpha) * EwmaPacketLoss;
        }
        
        PacketLossRate = lossRate;
    }
    
    public void RecordSuccess(string? endpoint = null)
    {
        SuccessCount++;
        // Any success ends the failure streak.
        ConsecutiveFailures = 0;
        LastSuccessAt = DateTime.UtcNow;
        LastAttemptAt = DateTime.UtcNow;
        
        // A null endpoint keeps the previously recorded one.
        if (endpoint != null)
        {
            Endpoint = endpoint;
        }
    }
    
    /// <summary>
    /// LastSuccessAt and Endpoint are left untouched, so they still describe the last good attempt.
    /// </summary>
    public void RecordFailure()
    {
        FailureCount++;
        ConsecutiveFailures++;
        LastAttemptAt = DateTime.UtcNow;
    }
}

/// <summary>
/// Result of path selection decision
/// </summary>
public class PathSelectionResult
{
    public string NodeId { get; set; } = string.Empty;
    public string StrategyName { get; set; } = string.Empty;
    public PathType SelectedPath { get; set; }
    public string Reason { get; set; } = string.Empty;
    public int QualityScore { get; set; }
    public bool ShouldSwitch { get; set; }
    public string? CurrentStrategy { get; set; }
    public string? SuggestedStrategy { get; set; }
}
