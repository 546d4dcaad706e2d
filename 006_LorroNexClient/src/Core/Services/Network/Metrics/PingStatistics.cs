/*
 * Counts ping successes and failures over the object's whole life and averages latency over only
 * the last 100 successes, all under one lock.
 */
namespace LorroNex.Client.Core.Services.Network.Metrics;

/// <summary>
/// Ping 统计数据。
/// </summary>
public class PingStatistics
{
    private readonly object _lock = new();
    private readonly List<TimeSpan> _latencies = new();

    /// <summary>
    /// 成功次数。
    /// </summary>
    public int SuccessCount { get; private set; }

    /// <summary>
    /// 失败次数。
    /// </summary>
    public int FailureCount { get; private set; }

    /// <summary>
    /// 平均延迟。
    /// </summary>
    public TimeSpan AverageLatency { get; private set; }

    /// <summary>
    /// 记录成功。
    /// </summary>
    /// <param name="latency">延迟时间。</param>
    public void RecordSuccess(TimeSpan latency)
    {
        lock (_lock)
        {
            SuccessCount++;
            _latencies.Add(latency);

            // Drops the oldest latency beyond 100, so the average follows recent pings while
            // SuccessCount keeps growing.
            if (_latencies.Count > 100)
                _latencies.RemoveAt(0);

            AverageLatency = TimeSpan.FromMilliseconds(_latencies.Average(l => l.TotalMilliseconds));
        }
    }

    /// <summary>
    /// 记录失败。
    /// </summary>
    public void RecordFailure()
    {
        lock (_lock)
        {
            // Failures add no latency, so AverageLatency is unchanged.
            FailureCount++;
        }
    }

    /// <summary>
    /// 获取成功率。
    /// </summary>
    public double GetSuccessRate()
    {
        lock (_lock)
        {
            int total = SuccessCount + FailureCount;
            // Rate over all recorded pings, 0 when there are none: 3 successes and 1 failure give
            // 0.75.
            return total > 0 ? (double)SuccessCount / total : 0;
        }
    }
}
