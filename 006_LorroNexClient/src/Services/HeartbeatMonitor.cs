/*
 * Tracks when the last heartbeat arrived and turns silence that reaches the timeout into one
 * HeartbeatTimeout event per outage. A ConnectionRestored event follows when the next heartbeat
 * arrives. Callers feed it through RecordHeartbeat, while a thread-pool timer calls CheckHeartbeat
 * every check interval. The timestamp and the notified flag are read and written under a single
 * lock. Both events are raised outside that lock, and exceptions from handlers are logged and
 * swallowed.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 心跳监控器，用于检测连接异常和自动重连
/// </summary>
public class HeartbeatMonitor : IDisposable
{
    private readonly TimeSpan _heartbeatTimeout;
    private readonly TimeSpan _checkInterval;
    private DateTime _lastHeartbeatReceived;
    private readonly System.Threading.Timer _checkTimer;
    private bool _disposed;
    /// <summary>
    /// Set once a timeout has been reported, so later timer ticks in the same outage do not raise
    /// HeartbeatTimeout again. RecordHeartbeat and Reset clear it.
    /// </summary>
    private bool _timeoutNotified;

    /// <summary>
    /// 超时事件处理程序
    /// </summary>
    public event EventHandler? HeartbeatTimeout;

    /// <summary>
    /// 连接恢复事件处理程序
    /// </summary>
    public event EventHandler? ConnectionRestored;

    /// <summary>
    /// 是否已收到心跳
    /// </summary>
    public bool IsAlive
    {
        get
        {
            lock (_lock)
            {
                // The test is strictly less than: with the 30 s default, exactly 30 s of silence
                // already counts as not alive. This matches the >= test used when raising the
                // timeout.
                return DateTime.UtcNow - _lastHeartbeatReceived < _heartbeatTimeout;
            }
        }
    }

    /// <summary>
    /// 最后收到心跳的时间
    /// </summary>
    public DateTime LastHeartbeatReceived
    {
        get
        {
            lock (_lock)
            {
                return _lastHeartbeatReceived;
            }
        }
    }

    /// <summary>
    /// 超时时间
    /// </summary>
    public TimeSpan Timeout => _heartbeatTimeout;

    /// <summary>
    /// Declared after the members that use it, but field initializers run before the constructor
    /// body, so the lock exists before the timer is created.
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// 创建心跳监控器
    /// </summary>
    /// <param name="heartbeatTimeout">心跳超时时间（默认30秒）</param>
    /// <param name="checkInterval">检查间隔（默认5秒）</param>
    public HeartbeatMonitor(TimeSpan? heartbeatTimeout = null, TimeSpan? checkInterval = null)
    {
        _heartbeatTimeout = heartbeatTimeout ?? TimeSpan.FromSeconds(30);
        _checkInterval = checkInterval ?? TimeSpan.FromSeconds(5);
        // The clock starts at construction. With the defaults, the first check runs 5 s later, and
        // a connection that never sends a heartbeat is reported at the first tick at or after 30
        // s.
        _lastHeartbeatReceived = DateTime.UtcNow;
        _checkTimer = new System.Threading.Timer(CheckHeartbeat, null, _checkInterval, _checkInterval);
    }

    /// <summary>
    /// 记录收到心跳
    /// </summary>
    public void RecordHeartbeat()
    {
        var wasDisconnected = false;
        lock (_lock)
        {
            // Restoration is judged by elapsed time rather than by _timeoutNotified.
            // ConnectionRestored can therefore fire even if no timer tick has noticed the timeout
            // yet.
            wasDisconnected = DateTime.UtcNow - _lastHeartbeatReceived >= _heartbeatTimeout;
            _lastHeartbeatReceived = DateTime.UtcNow;
            _timeoutNotified = false; // 重置超时通知
        }

        // 如果之前是断开的，通知连接恢复（在锁外调用，避免死锁）
        if (wasDisconnected)
        {
            Log.Information("Connection restored - heartbeat received after timeout");
            try
            {
                ConnectionRestored?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error in connection restored handler");
            }
        }
    }

    /// <summary>
    /// 重置监控器
    /// </summary>
    public void Reset()
    {
        // Unlike RecordHeartbeat, Reset never raises ConnectionRestored, even when the monitor is
        // already past its timeout.
        lock (_lock)
        {
            _lastHeartbeatReceived = DateTime.UtcNow;
            _timeoutNotified = false;
            Log.Debug("Heartbeat monitor reset");
        }
    }

    /// <summary>
    /// 检查心跳状态
    /// </summary>
    private void CheckHeartbeat(object? state)
    {
        // A tick that starts after Dispose has set the flag returns without raising events.
        if (_disposed)
        {
            return;
        }

        var shouldNotify = false;
        var lastHeartbeat = DateTime.UtcNow;

        lock (_lock)
        {
            lastHeartbeat = _lastHeartbeatReceived;
            var timeSinceLastHeartbeat = DateTime.UtcNow - _lastHeartbeatReceived;

            // Testing and setting _timeoutNotified in one locked step means only one of any
            // overlapping timer callbacks claims the notification.
            if (timeSinceLastHeartbeat >= _heartbeatTimeout && !_timeoutNotified)
            {
                shouldNotify = true;
                _timeoutNotified = true;
            }
        }

        // 在锁外调用事件处理程序，避免死锁
        if (shouldNotify)
        {
            Log.Warning("Heartbeat timeout detected. Last heartbeat: {LastHeartbeat:O}, Timeout: {Timeout}s",
                lastHeartbeat, _heartbeatTimeout.TotalSeconds);
            try
            {
                HeartbeatTimeout?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error in heartbeat timeout handler");
            }
        }
    }

    /// <summary>
    /// 获取当前心跳状态报告
    /// </summary>
    public HeartbeatHealthReport GetHealthReport()
    {
        lock (_lock)
        {
            var timeSinceLastHeartbeat = DateTime.UtcNow - _lastHeartbeatReceived;
            return new HeartbeatHealthReport
            {
                IsAlive = timeSinceLastHeartbeat < _heartbeatTimeout,
                LastHeartbeatReceived = _lastHeartbeatReceived,
                TimeSinceLastHeartbeat = timeSinceLastHeartbeat,
                HeartbeatTimeout = _heartbeatTimeout,
                HealthScore = CalculateHealthScore(timeSinceLastHeartbeat)
            };
        }
    }

    /// <summary>
    /// 计算健康分数 (0-100)
    /// </summary>
    private double CalculateHealthScore(TimeSpan timeSinceLastHeartbeat)
    {
        // The score falls linearly with silence. At 15 s into a 30 s timeout the ratio is 0.5 and
        // the score is 50. At 45 s the raw value of -50 is clamped to 0. It is called under the
        // lock from GetHealthReport.
        var ratio = timeSinceLastHeartbeat.TotalMilliseconds / _heartbeatTimeout.TotalMilliseconds;
        return Math.Max(0, 100 - (ratio * 100));
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // The flag is set before the timer is disposed, so a callback that runs after this point
        // returns early.
        _disposed = true;
        _checkTimer?.Dispose();
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// 心跳健康报告
/// </summary>
public class HeartbeatHealthReport
{
    /// <summary>
    /// 是否存活
    /// </summary>
    public bool IsAlive { get; set; }

    /// <summary>
    /// 最后收到心跳时间
    /// </summary>
    public DateTime LastHeartbeatReceived { get; set; }

    /// <summary>
    /// 距离最后心跳的时间
    /// </summary>
    public TimeSpan TimeSinceLastHeartbeat { get; set; }

    /// <summary>
    /// 心跳超时时间
    /// </summary>
    public TimeSpan HeartbeatTimeout { get; set; }

    /// <summary>
    /// 健康分数 (0-100)
    /// </summary>
    public double HealthScore { get; set; }
}
