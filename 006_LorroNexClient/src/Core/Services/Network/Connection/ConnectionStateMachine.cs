/*
 * Tracks a connection state and a quality record per node and allows only listed state moves.
 * Callers drive moves with TransitionTo and feed measurements with UpdateMetrics; a change of
 * grade can push a node between Connected and Degraded through the same TransitionTo path. A timer
 * scans all nodes every five seconds, retrying Failed ones after growing delays and failing
 * Connecting ones stuck over 30 seconds. Each node's state object is locked while it changes, and
 * StateChanged and ConnectionFailed are raised inside that lock. Dispose stops the timer and
 * empties both maps.
 */
using System.Collections.Concurrent;
using Serilog;

namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// 连接状态机。
/// </summary>
public class ConnectionStateMachine : NetworkComponentBase
{
    /// <summary>
    /// Per-node state objects, created on first use by GetOrCreateState or TransitionTo; each
    /// object also serves as the lock for its own fields.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerConnectionState> _states = new();
    /// <summary>
    /// Per-node metrics, created on the first UpdateMetrics call for that node; a node can have
    /// state without metrics and the reverse.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConnectionMetrics> _metrics = new();
    private System.Threading.Timer? _healthCheckTimer;
    private readonly ILogger _logger;
    private bool _disposed;
    /// <summary>
    /// Zero when no health check is running and one while one is; set and cleared with Interlocked
    /// so timer ticks never overlap.
    /// </summary>
    private int _healthCheckRunning;

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override string ComponentName => "ConnectionStateMachine";

    /// <summary>
    /// 状态变化事件。
    /// </summary>
    public event EventHandler<StateChangedEventArgs>? StateChanged;

    /// <summary>
    /// 连接质量变化事件。
    /// </summary>
    public event EventHandler<QualityChangedEventArgs>? QualityChanged;

    /// <summary>
    /// 连接失败事件。
    /// </summary>
    public event EventHandler<ConnectionFailedEventArgs>? ConnectionFailed;

    /// <summary>
    /// 初始化 ConnectionStateMachine 类的新实例。
    /// </summary>
    public ConnectionStateMachine()
    {
        _logger = Log.ForContext<ConnectionStateMachine>();
        // First tick fires five seconds after construction and then every five seconds, on a
        // thread-pool thread.
        _healthCheckTimer = new System.Threading.Timer(OnHealthCheckTimer, null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
    }

    /// <summary>
    /// 处理健康检查定时器回调。
    /// </summary>
    /// <param name="state">定时器状态。</param>
    private void OnHealthCheckTimer(object? state)
    {
        // A tick already queued when Dispose runs can still arrive, so it returns here.
        if (_disposed) return;

        // 使用 Interlocked 防止健康检查重叠执行
        if (Interlocked.CompareExchange(ref _healthCheckRunning, 1, 0) != 0)
            return; // 上一次检查仍在运行，跳过

        // The task is not awaited, so the tick returns at once; the flag taken above is released
        // in the finally of SafeRunHealthCheckAsync, which lets a later tick run.
        SafeRunHealthCheckAsync();
    }

    /// <summary>
    /// 安全执行健康检查。
    /// </summary>
    private async Task SafeRunHealthCheckAsync() {
        try
        {
            await RunHealthCheckAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error during health check");
        }
        finally
        {
            // Clearing the flag even after an exception keeps one failed check from blocking every
            // later one.
            Interlocked.Exchange(ref _healthCheckRunning, 0);
        }
    }

    /// <summary>
    /// 获取或创建节点连接状态。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <returns>节点的连接状态实例。</returns>
    public PeerConnectionState GetOrCreateState(string nodeId)
    {
        // The factory may run more than once under contention, but GetOrAdd hands every caller the
        // one stored instance, so all callers lock the same object.
        return _states.GetOrAdd(nodeId, _ => new PeerConnectionState(nodeId));
    }

    /// <summary>
    /// 获取节点当前状态。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <returns>当前连接状态。</returns>
    public ConnectionState GetState(string nodeId)
    {
        // Unknown nodes read as Disconnected without being added to the map.
        return _states.TryGetValue(nodeId, out var state) ? state.CurrentState : ConnectionState.Disconnected;
    }

    /// <summary>
    /// 获取节点当前质量。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <returns>当前连接质量。</returns>
    public ConnectionQuality GetQuality(string nodeId)
    {
        // Nodes with no metrics yet read as Bad, matching the starting grade of ConnectionMetrics.
        return _metrics.TryGetValue(nodeId, out var metrics) ? metrics.CurrentQuality : ConnectionQuality.Bad;
    }

    /// <summary>
    /// 请求状态转换。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="newState">新的目标状态。</param>
    /// <param name="reason">变更原因说明。</param>
    /// <returns>是否转换成功。</returns>
    public bool TransitionTo(string nodeId, ConnectionState newState, string? reason = null)
    {
        // Creates the node on demand, so a first move for an unseen node is checked against
        // whatever state a new PeerConnectionState starts in.
        var state = GetOrCreateState(nodeId);

        // Locking the node's own state object serialises moves for one node while other nodes
        // change in parallel; check and write both happen under it, so two callers cannot both
        // move away from the same old state.
        lock (state)
        {
            var oldState = state.CurrentState;

            // 验证状态转换是否合法
            if (!IsValidTransition(oldState, newState))
            {
                _logger.Warning(
                    "Invalid state transition from {OldState} to {NewState} for node {NodeId}",
                    oldState, newState, nodeId
                );
                // A rejected move changes nothing and raises no events; the caller sees only false
                // and a warning.
                return false;
            }

            // 执行转换
            state.PreviousState = oldState;
            state.CurrentState = newState;
            state.LastStateChange = DateTime.UtcNow;
            state.StateChangeReason = reason;

            // 更新连接统计
            if (oldState == ConnectionState.Connected)
            {
                // Leaving Connected, including to Degraded, adds the finished session to the
                // total; only moves out of Connected add time, so time spent Degraded is not
                // counted.
                state.TotalConnectedTime = state.TotalConnectedTime + (DateTime.UtcNow - state.ConnectedSince);
            }

            if (newState == ConnectionState.Connected)
            {
                // Entering Connected starts a new session clock and resets the failure counter
                // that the retry backoff reads.
                state.ConnectedSince = DateTime.UtcNow;
                state.ConnectionAttempts = 0;
                state.LastSuccessfulConnection = DateTime.UtcNow;
            }

            if (newState == ConnectionState.Failed)
            {
                // Each move into Failed counts one more attempt; the count is passed in
                // ConnectionFailed and sets the retry delay and the five-attempt limit in
                // RunHealthCheckAsync.
                state.ConnectionAttempts++;
                state.LastFailedConnection = DateTime.UtcNow;
            }

            // Handlers run while this node's lock is held; the lock is reentrant, so a handler may
            // call TransitionTo for the same node on the same thread.
            _logger.Information(
                "Node {NodeId} state changed: {OldState} -> {NewState} ({Reason})",
                nodeId, oldState, newState, reason ?? "N/A"
            );

            // 触发事件
            StateChanged?.Invoke(this, new StateChangedEventArgs(nodeId, oldState, newState, reason));

            if (newState == ConnectionState.Failed)
            {
                ConnectionFailed?.Invoke(this, new ConnectionFailedEventArgs(nodeId, state.ConnectionAttempts, reason!));
            }

            return true;
        }
    }

    /// <summary>
    /// 更新连接质量指标。
    /// </summary>
    /// <param name="nodeId">节点 ID。</param>
    /// <param name="data">新的指标数据。</param>
    public void UpdateMetrics(string nodeId, ConnectionMetricsData data)
    {
        // Creates metrics on the first report, so the old grade read next is Bad for a new node.
        var metrics = _metrics.GetOrAdd(nodeId, _ => new ConnectionMetrics(nodeId));

        var oldQuality = metrics.CurrentQuality;
        // Update regrades with this sample; only a change of grade, not every sample, raises
        // QualityChanged and may move the state.
        metrics.Update(data);

        // 如果质量发生变化，触发事件
        if (metrics.CurrentQuality != oldQuality)
        {
            _logger.Information(
                "Node {NodeId} quality changed: {OldQuality} -> {NewQuality} (Latency: {Latency}ms, Loss: {Loss}%)",
                nodeId, oldQuality, metrics.CurrentQuality, data.Latency.TotalMilliseconds, data.PacketLoss * 100
            );

            // The event carries this sample's latency and loss, not the window average that
            // produced the grade.
            QualityChanged?.Invoke(this, new QualityChangedEventArgs(
                nodeId, oldQuality, metrics.CurrentQuality, data.Latency, data.PacketLoss));

            // 根据质量调整状态
            AdjustStateBasedOnQuality(nodeId, metrics.CurrentQuality);
        }
    }

    /// <summary>
    /// 获取所有活跃连接。
    /// </summary>
    public IEnumerable<PeerConnectionState> GetActiveConnections()
    {
        // Degraded nodes count as active; the query is lazy and reads the live map each time it is
        // enumerated.
        return _states.Values
            .Where(s => s.CurrentState == ConnectionState.Connected ||
                       s.CurrentState == ConnectionState.Degraded);
    }

    /// <summary>
    /// 获取统计信息。
    /// </summary>
    public ConnectionStatistics GetStatistics()
    {
        // Copies the values once so every count below works over the same set of node objects.
        var states = _states.Values.ToList();

        // AverageLatency averages each node's own window average in milliseconds over nodes that
        // have metrics, and is 0 when none do; TotalConnectedTime sums finished sessions in hours,
        // so a session still open is left out.
        return new ConnectionStatistics
        {
            TotalNodes = states.Count,
            ConnectedCount = states.Count(s => s.CurrentState == ConnectionState.Connected),
            DegradedCount = states.Count(s => s.CurrentState == ConnectionState.Degraded),
            ConnectingCount = states.Count(s => s.CurrentState == ConnectionState.Connecting),
            FailedCount = states.Count(s => s.CurrentState == ConnectionState.Failed),
            DisconnectedCount = states.Count(s => s.CurrentState == ConnectionState.Disconnected),
            AverageLatency = states
                .Where(s => _metrics.ContainsKey(s.NodeId))
                .Select(s => _metrics[s.NodeId].AverageLatency)
                .DefaultIfEmpty(TimeSpan.Zero)
                .Average(t => t.TotalMilliseconds),
            TotalConnectedTime = states
                .Sum(s => s.TotalConnectedTime.TotalHours)
        };
    }

    /// <summary>
    /// 验证状态转换是否合法。
    /// </summary>
    private bool IsValidTransition(ConnectionState from, ConnectionState to)
    {
        // Maps each state to its allowed next states; Disconnected, for example, can only go to
        // Discovering or Connecting, and Connected can never go straight to Failed.
        var validTransitions = new Dictionary<ConnectionState, ConnectionState[]>
        {
            [ConnectionState.Disconnected] = new[] { ConnectionState.Discovering, ConnectionState.Connecting },
            [ConnectionState.Discovering] = new[] { ConnectionState.Connecting, ConnectionState.Failed, ConnectionState.Disconnected },
            [ConnectionState.Connecting] = new[] { ConnectionState.Handshaking, ConnectionState.Failed, ConnectionState.Reconnecting },
            [ConnectionState.Handshaking] = new[] { ConnectionState.Connected, ConnectionState.Failed, ConnectionState.Reconnecting },
            [ConnectionState.Connected] = new[] { ConnectionState.Degraded, ConnectionState.Reconnecting, ConnectionState.Disconnected },
            [ConnectionState.Degraded] = new[] { ConnectionState.Connected, ConnectionState.Reconnecting, ConnectionState.Disconnected },
            [ConnectionState.Reconnecting] = new[] { ConnectionState.Connecting, ConnectionState.Handshaking, ConnectionState.Failed },
            [ConnectionState.Failed] = new[] { ConnectionState.Disconnected, ConnectionState.Reconnecting }
        };

        // A from-state missing from the table allows no move.
        return validTransitions.TryGetValue(from, out var allowedTargets) &&
               allowedTargets.Contains(to);
    }

    /// <summary>
    /// 根据质量调整状态。
    /// </summary>
    private void AdjustStateBasedOnQuality(string nodeId, ConnectionQuality quality)
    {
        // The state may change before TransitionTo takes the lock; TransitionTo validates again
        // and returns false if the move is no longer allowed.
        var currentState = GetState(nodeId);

        // Fair has no case, so a Degraded node stays Degraded until the grade reaches Good or
        // better and a Connected node stays Connected; Bad and Poor demote only from Connected.
        switch (quality)
        {
            case ConnectionQuality.Bad:
                if (currentState == ConnectionState.Connected)
                {
                    TransitionTo(nodeId, ConnectionState.Degraded, "Connection quality degraded");
                }
                break;
            case ConnectionQuality.Poor:
                if (currentState == ConnectionState.Connected)
                {
                    TransitionTo(nodeId, ConnectionState.Degraded, "High latency detected");
                }
                break;
            case ConnectionQuality.Excellent or ConnectionQuality.Good:
                if (currentState == ConnectionState.Degraded)
                {
                    TransitionTo(nodeId, ConnectionState.Connected, "Connection quality recovered");
                }
                break;
        }
    }

    /// <summary>
    /// 执行健康检查。
    /// </summary>
    private async Task RunHealthCheckAsync()
    {
        try
        {
            // Iterates a copy of the values so nodes added or removed during the scan do not
            // change it.
            foreach (var state in _states.Values.ToList())
            {
                // 检查 disposed 标志，避免在 Dispose 之后继续操作
                if (_disposed) return;

                int attempts;
                DateTime lastFailedConnection;
                ConnectionState currentState;
                DateTime lastStateChange;
                // Reads the four fields together under the node lock so the checks below see one
                // consistent view; the moves themselves run outside it.
                lock (state)
                {
                    currentState = state.CurrentState;
                    attempts = state.ConnectionAttempts;
                    lastFailedConnection = state.LastFailedConnection;
                    lastStateChange = state.LastStateChange;
                }

                // 检查是否需要重连（使用指数退避）
                if (currentState == ConnectionState.Failed &&
                    attempts < 5 &&
                    DateTime.UtcNow - lastFailedConnection > TimeSpan.FromSeconds(Math.Min(10 * Math.Pow(2, attempts - 1), 300)))
                {
                    // Waits 10 × 2^(attempts−1) seconds after the last failure, capped at 300: 10
                    // s after the first failure, then 20, 40 and 80; at five attempts retries stop
                    // and the node stays Failed.
                    TransitionTo(state.NodeId, ConnectionState.Reconnecting, "Auto retry triggered");
                }

                // 检查超时
                if (currentState == ConnectionState.Connecting &&
                    DateTime.UtcNow - lastStateChange > TimeSpan.FromSeconds(30))
                {
                    // A node left in Connecting for more than 30 seconds since its last change is
                    // failed, which counts an attempt and starts the backoff above on a later
                    // tick.
                    TransitionTo(state.NodeId, ConnectionState.Failed, "Connection timeout");
                }
            }
        }
        catch (Exception ex)
        {
            // The first exception ends the scan, so the remaining nodes wait for the next tick.
            _logger.Error(ex, "Error during health check");
        }
        await Task.CompletedTask;
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        if (disposing)
        {
            // 释放托管资源
            _healthCheckTimer?.Dispose();
            _healthCheckTimer = null;
            // After the maps are cleared, GetState reports Disconnected and GetQuality reports Bad
            // for every node.
            _states.Clear();
            _metrics.Clear();
        }

        // 调用基类 Dispose
        _disposed = true;
        base.Dispose(disposing);
    }
}

/// <summary>
/// 连接统计。
/// </summary>
public class ConnectionStatistics
{
    /// <summary>
    /// 总节点数。
    /// </summary>
    public int TotalNodes { get; set; }

    /// <summary>
    /// 已连接节点数。
    /// </summary>
    public int ConnectedCount { get; set; }

    /// <summary>
    /// 降级节点数。
    /// </summary>
    public int DegradedCount { get; set; }

    /// <summary>
    /// 正在连接的节点数。
    /// </summary>
    public int ConnectingCount { get; set; }

    /// <summary>
    /// 失败的节点数。
    /// </summary>
    public int FailedCount { get; set; }

    /// <summary>
    /// 已断开的节点数。
    /// </summary>
    public int DisconnectedCount { get; set; }

    /// <summary>
    /// 平均延迟（毫秒）。
    /// </summary>
    public double AverageLatency { get; set; }

    /// <summary>
    /// 总连接时间（小时）。
    /// </summary>
    public double TotalConnectedTime { get; set; }

    /// <summary>
    /// 已连接和降级的节点占比。
    /// </summary>
    public double ConnectedPercentage => TotalNodes > 0
        ? (double)(ConnectedCount + DegradedCount) / TotalNodes * 100
        : 0;
}
