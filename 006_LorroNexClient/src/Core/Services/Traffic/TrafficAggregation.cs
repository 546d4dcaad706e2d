/*
 * Carries the result of a bucketed traffic query. It keeps the requested window and interval, plus
 * an ordered list of buckets. Each bucket holds byte and packet deltas, average and peak rates,
 * and a sample count.
 */
namespace LorroNex.Client.Core.Services.Traffic;

/// <summary>流量聚合结果（按时间桶分组）</summary>
public class TrafficAggregation
{
    public DateTime Since { get; set; }
    public DateTime Until { get; set; }
    public TrafficAggregationInterval Interval { get; set; }
    public List<TrafficBucket> Buckets { get; set; } = new();
}

/// <summary>单个时间桶内的流量统计</summary>
public class TrafficBucket
{
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
    public long PacketsSent { get; set; }
    public long PacketsReceived { get; set; }
    public double AvgSendRateBps { get; set; }
    public double AvgReceiveRateBps { get; set; }
    public double PeakSendRateBps { get; set; }
    public double PeakReceiveRateBps { get; set; }
    /// <summary>
    /// Number of stored rows that fell inside this bucket. It is at least 1, because only buckets
    /// that contain rows are produced.
    /// </summary>
    public int SampleCount { get; set; }
}
