namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic summary statistics
/// 流量汇总统计
/// </summary>
public class TrafficSummary
{
    /// <summary>
    /// Total bytes sent
    /// 总发送字节数
    /// </summary>
    public long TotalBytesSent { get; set; }

    /// <summary>
    /// Total bytes received
    /// 总接收字节数
    /// </summary>
    public long TotalBytesReceived { get; set; }

    /// <summary>
    /// Total packets sent
    /// 总发送数据包数
    /// </summary>
    public long TotalPacketsSent { get; set; }

    /// <summary>
    /// Total packets received
    /// 总接收数据包数
    /// </summary>
    public long TotalPacketsReceived { get; set; }

    /// <summary>
    /// Total send rate (Bits/s)
    /// 总发送速率(Bits/s)
    /// </summary>
    public double CurrentTotalSendRateBps { get; set; }

    /// <summary>
    /// Total receive rate (Bits/s)
    /// 总接收速率(Bits/s)
    /// </summary>
    public double CurrentTotalReceiveRateBps { get; set; }

    /// <summary>
    /// Active peer count
    /// 活跃对等端数量
    /// </summary>
    public int ActivePeerCount { get; set; }

    /// <summary>
    /// Total peer count
    /// 总对等端数量
    /// </summary>
    public int TotalPeerCount { get; set; }

    /// <summary>
    /// Statistics start time
    /// 统计开始时间
    /// </summary>
    public DateTime StartTime { get; set; }

    /// <summary>
    /// Latest statistics time
    /// 最新统计时间
    /// </summary>
    public DateTime SnapshotTime { get; set; }
}
