/*
 * Holds one peer's link figures from pings and data transfers, keeping the last 20 latency samples
 * and the last 20 ping outcomes in two separate windows. Each record method appends under one lock
 * and recomputes the average latency and the loss rate; grade and uptime are refreshed only when
 * UpdateQuality is called, so CurrentQuality lags until then.
 */
using System.Net;
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// 对等节点质量指标。
/// </summary>
public class PeerQualityMetrics
{
    private readonly object _lock = new();
    private readonly Queue<LatencySample> _latencyHistory = new();
    /// <summary>
    /// Outcome of each of the last 20 pings, true for a reply; transfers never add here, so the
    /// loss rate reflects pings only.
    /// </summary>
    private readonly Queue<bool> _pingResults = new();
    private const int MaxSamples = 20; // 保留最近 20 个样本

    /// <summary>
    /// 节点 ID。
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 虚拟 IP。
    /// </summary>
    public IPAddress VirtualIp { get; }

    /// <summary>
    /// 端点地址。
    /// </summary>
    public string? Endpoint { get; set; }

    /// <summary>
    /// 当前质量评级。
    /// </summary>
    public ConnectionQuality CurrentQuality { get; private set; }

    /// <summary>
    /// 平均延迟。
    /// </summary>
    public TimeSpan AverageLatency { get; private set; }

    /// <summary>
    /// 最小延迟。
    /// </summary>
    public TimeSpan MinLatency { get; private set; } = TimeSpan.MaxValue;

    /// <summary>
    /// 最大延迟。
    /// </summary>
    public TimeSpan MaxLatency { get; private set; }

    /// <summary>
    /// 丢包率。
    /// </summary>
    public double PacketLossRate { get; private set; }

    /// <summary>
    /// 总发送字节数。
    /// </summary>
    public long TotalBytesSent { get; private set; }

    /// <summary>
    /// 总接收字节数。
    /// </summary>
    public long TotalBytesReceived { get; private set; }

    /// <summary>
    /// 连接时长。
    /// </summary>
    public TimeSpan ConnectionUptime { get; private set; }

    /// <summary>
    /// 最后活跃时间。
    /// </summary>
    public DateTime LastSeen { get; private set; }

    /// <summary>
    /// 连接开始时间。
    /// </summary>
    public DateTime ConnectedSince { get; }

    /// <summary>
    /// 初始化 PeerQualityMetrics 类的新实例。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="virtualIp">虚拟 IP。</param>
    /// <param name="endpoint">端点地址。</param>
    public PeerQualityMetrics(string nodeId, IPAddress virtualIp, string? endpoint)
    {
        NodeId = nodeId;
        VirtualIp = virtualIp;
        Endpoint = endpoint;
        ConnectedSince = DateTime.UtcNow;
        // Starts Bad; UpdateQuality before any sample sees 0 ms and 0 loss and grades Excellent.
        CurrentQuality = ConnectionQuality.Bad;
    }

    /// <summary>
    /// 记录 Ping 成功。
    /// </summary>
    /// <param name="latency">延迟时间。</param>
    public void RecordPingSuccess(TimeSpan latency)
    {
        lock (_lock)
        {
            _latencyHistory.Enqueue(new LatencySample(latency, DateTime.UtcNow));
            // Drops the oldest sample so the window holds at most 20; pings and transfers share
            // this latency window.
            if (_latencyHistory.Count > MaxSamples)
            {
                _latencyHistory.Dequeue();
            }

            _pingResults.Enqueue(true);
            if (_pingResults.Count > MaxSamples)
            {
                _pingResults.Dequeue();
            }

            // 更新统计
            if (latency < MinLatency) MinLatency = latency;
            // Min and max take only ping latencies and cover every ping since construction, not
            // just the window; MinLatency starts at TimeSpan.MaxValue so the first ping always
            // sets it.
            if (latency > MaxLatency) MaxLatency = latency;

            LastSeen = DateTime.UtcNow;
            CalculateMetrics();
        }
    }

    /// <summary>
    /// 记录 Ping 失败。
    /// </summary>
    public void RecordPingFailure()
    {
        lock (_lock)
        {
            // A failure adds no latency sample, so it raises the loss rate but leaves the average
            // latency as it was.
            _pingResults.Enqueue(false);
            if (_pingResults.Count > MaxSamples)
            {
                _pingResults.Dequeue();
            }

            CalculateMetrics();
        }
    }

    /// <summary>
    /// 记录数据传输。
    /// </summary>
    /// <param name="bytesSent">发送字节数。</param>
    /// <param name="bytesReceived">接收字节数。</param>
    /// <param name="latency">延迟时间。</param>
    public void RecordTransfer(long bytesSent, long bytesReceived, TimeSpan latency)
    {
        lock (_lock)
        {
            // Byte counts are added to running totals, so each call passes the bytes of one
            // transfer only.
            TotalBytesSent += bytesSent;
            TotalBytesReceived += bytesReceived;

            _latencyHistory.Enqueue(new LatencySample(latency, DateTime.UtcNow));
            if (_latencyHistory.Count > MaxSamples)
            {
                _latencyHistory.Dequeue();
            }

            LastSeen = DateTime.UtcNow;
            CalculateMetrics();
        }
    }

    /// <summary>
    /// 更新质量评级。
    /// </summary>
    public void UpdateQuality()
    {
        lock (_lock)
        {
            // Grades from the current window averages with the same tiers as ConnectionMetrics; 1
            // failure in 20 pings gives 0.05 loss, which misses Poor's limit of under 0.05 and
            // grades Bad at any latency.
            CurrentQuality = CalculateQualityGrade(AverageLatency, PacketLossRate);
            // Uptime is refreshed only here, measured from construction.
            ConnectionUptime = DateTime.UtcNow - ConnectedSince;
        }
    }

    /// <summary>
    /// 计算指标。
    /// </summary>
    private void CalculateMetrics()
    {
        // 计算平均延迟
        if (_latencyHistory.Count > 0)
        {
            // Runs inside the caller's lock; each figure is recomputed only when its window is
            // non-empty, so an empty window leaves the previous value, zero at start.
            var totalMs = _latencyHistory.Sum(s => s.Latency.TotalMilliseconds);
            AverageLatency = TimeSpan.FromMilliseconds(totalMs / _latencyHistory.Count);
        }

        // 计算丢包率
        if (_pingResults.Count > 0)
        {
            var failures = _pingResults.Count(r => !r);
            // Loss is failures over the pings in the window: 3 failures in 20 gives 0.15.
            PacketLossRate = (double)failures / _pingResults.Count;
        }
    }

    /// <summary>
    /// 根据延迟和丢包率计算质量评级。
    /// </summary>
    private static ConnectionQuality CalculateQualityGrade(TimeSpan latency, double packetLoss)
    {
        double latencyMs = latency.TotalMilliseconds;

        // Tiers are tried best first and need both limits; loss must be exactly zero for
        // Excellent.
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
