/*
 * Per-server DERP scoring data: a weighted score and its latency, load, region and reliability
 * parts, measured latency, and success and failure counts with their last timestamps.
 */
namespace LorroNex.Client.Models;

public class DerpServerMetrics
{
    public string ServerId { get; set; } = string.Empty;

    public double WeightedScore { get; set; }

    public double LatencyScore { get; set; }

    public double LoadScore { get; set; }

    public double RegionScore { get; set; }

    public double ReliabilityScore { get; set; }

    public int MeasuredLatencyMs { get; set; }

    public DateTime LastMeasured { get; set; }

    public int SuccessCount { get; set; }

    public int FailureCount { get; set; }

    /// <summary>
    /// With no recorded attempts the rate is 1.0 instead of dividing by zero; for example 3
    /// successes and 1 failure give 3 / 4 = 0.75.
    /// </summary>
    public double SuccessRate => SuccessCount + FailureCount > 0
        ? (double)SuccessCount / (SuccessCount + FailureCount)
        : 1.0;

    public DateTime? LastSuccessAt { get; set; }

    public DateTime? LastFailureAt { get; set; }
}
