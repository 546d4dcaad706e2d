namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// 用于更新 ConnectionMetrics 的输入数据。
/// </summary>
public class ConnectionMetricsData
{
    /// <summary>
    /// 延迟。
    /// </summary>
    public TimeSpan Latency { get; set; }

    /// <summary>
    /// 丢包率。
    /// </summary>
    public double PacketLoss { get; set; }

    /// <summary>
    /// 发送字节数。
    /// </summary>
    public long BytesSent { get; set; }

    /// <summary>
    /// 接收字节数。
    /// </summary>
    public long BytesReceived { get; set; }

    /// <summary>
    /// 时间戳。
    /// </summary>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
}
