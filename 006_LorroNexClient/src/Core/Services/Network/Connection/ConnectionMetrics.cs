/*
 * Keeps a rolling latency window for one node, stores the latest loss and byte figures, and grades
 * the link from them. Update appends the sample, trims the window, recomputes the average, copies
 * the other values and regrades, all under one lock so concurrent Update calls do not interleave.
 */
namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// 连接指标数据。
/// </summary>
public class ConnectionMetrics
{
    /// <summary>
    /// Guards the latency list and every property write made in Update.
    /// </summary>
    private readonly object _lock = new();
    private readonly List<LatencySample> _latencyHistory = new();

    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 当前连接质量评级。
    /// </summary>
    public ConnectionQuality CurrentQuality { get; private set; }

    /// <summary>
    /// 平均延迟。
    /// </summary>
    public TimeSpan AverageLatency { get; private set; }

    /// <summary>
    /// 平均丢包率。
    /// </summary>
    public double AveragePacketLoss { get; private set; }

    /// <summary>
    /// 总发送字节数。
    /// </summary>
    public long TotalBytesSent { get; private set; }

    /// <summary>
    /// 总接收字节数。
    /// </summary>
    public long TotalBytesReceived { get; private set; }

    /// <summary>
    /// 初始化连接指标类的新实例。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    public ConnectionMetrics(string nodeId)
    {
        NodeId = nodeId;
        // A node with no data yet counts as Bad until the first Update regrades it.
        CurrentQuality = ConnectionQuality.Bad;
    }

    /// <summary>
    /// 更新指标数据。
    /// </summary>
    /// <param name="data">新的指标数据。</param>
    public void Update(ConnectionMetricsData data)
    {
        lock (_lock)
        {
            // 更新延迟历史
            _latencyHistory.Add(new LatencySample(data.Latency, data.Timestamp));
            // Keeps only the 100 newest samples by dropping the oldest; the list is never empty at
            // this point, so the division below never divides by zero.
            if (_latencyHistory.Count > 100)
            {
                _latencyHistory.RemoveAt(0);
            }

            // 计算平均延迟
            var totalMilliseconds = _latencyHistory.Sum(s => s.Latency.TotalMilliseconds);
            AverageLatency = TimeSpan.FromMilliseconds(totalMilliseconds / _latencyHistory.Count);

            // 更新丢包率
            AveragePacketLoss = data.PacketLoss;

            // 更新传输统计
            TotalBytesSent = data.BytesSent;
            // Loss and byte counts are overwritten with the incoming values, not summed, so each
            // update must carry totals rather than deltas.
            TotalBytesReceived = data.BytesReceived;

            // 评估连接质量
            CurrentQuality = CalculateQuality(AverageLatency, AveragePacketLoss);
        }
    }

    /// <summary>
    /// 计算连接质量。
    /// </summary>
    private static ConnectionQuality CalculateQuality(TimeSpan latency, double packetLoss)
    {
        var latencyMs = latency.TotalMilliseconds;

        // Tiers are tried from best down and both limits must hold. Example: 30 ms with 0.02 loss
        // fails Good and Fair on loss but passes Poor (30 < 200, 0.02 < 0.05).
        if (latencyMs < 20 && packetLoss == 0)
            return ConnectionQuality.Excellent;
        if (latencyMs < 50 && packetLoss < 0.001)
            return ConnectionQuality.Good;
        if (latencyMs < 100 && packetLoss < 0.01)
            return ConnectionQuality.Fair;
        if (latencyMs < 200 && packetLoss < 0.05)
            return ConnectionQuality.Poor;
        return ConnectionQuality.Bad;
    }

    /// <summary>
    /// 延迟样本记录。
    /// </summary>
    private record LatencySample(TimeSpan Latency, DateTime Timestamp);
}
