/*
 * Tracks one peer node's connection lifecycle as a fixed state machine. Fire takes a trigger and
 * checks it against the triggers allowed in the current state. It then maps the state and trigger
 * to a new state and records the previous state and the change time, all under a lock.
 * GetValidTriggers decides whether a trigger is allowed and GetNewState decides where it leads, so
 * the two tables must stay in step. Endpoint and connection type are plain values kept apart from
 * the transition logic.
 */
using Serilog;
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Services;

/// <summary>
/// 对端连接状态机实现
/// </summary>
public class PeerConnectionStateMachine : IConnectionStateMachine, IDisposable
{
    private readonly Serilog.ILogger _logger;

    /// <summary>
    /// 节点ID
    /// </summary>
    public string NodeId { get; }

    /// <summary>
    /// 当前状态
    /// </summary>
    public ConnectionState CurrentState { get; private set; }

    /// <summary>
    /// 前一个状态
    /// </summary>
    public ConnectionState PreviousState { get; private set; }

    /// <summary>
    /// 最后状态变更时间
    /// </summary>
    public DateTime LastStateChange { get; private set; }

    /// <summary>
    /// 当前连接端点
    /// </summary>
    public string? CurrentEndpoint { get; set; }

    /// <summary>
    /// 连接类型
    /// </summary>
    public string? ConnectionType { get; set; }

    /// <summary>
    /// Serialises Fire so that the check, the state update and the timestamp happen as one step per
    /// trigger.
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// Every machine starts in Disconnected, with PreviousState also Disconnected, so the first
    /// accepted trigger is Connect.
    /// </summary>
    public PeerConnectionStateMachine(string nodeId)
    {
        NodeId = nodeId;
        CurrentState = ConnectionState.Disconnected;
        PreviousState = ConnectionState.Disconnected;
        LastStateChange = DateTime.UtcNow;
        _logger = Log.ForContext<PeerConnectionStateMachine>();
    }

    /// <summary>
    /// 检查状态转换是否有效
    /// </summary>
    public bool CanFire(ConnectionTrigger trigger)
    {
        // True only if the trigger is in the list for CurrentState. For example, Reconnecting
        // accepts only ReconnectSuccess and ReconnectFailed, so Disconnect there returns false.
        return GetValidTriggers().Contains(trigger);
    }

    /// <summary>
    /// 触发状态转换
    /// </summary>
    public bool Fire(ConnectionTrigger trigger, string? reason = null)
    {
        lock (_lock)
        {
            // A disallowed trigger is logged as a warning and leaves all state unchanged,
            // returning false rather than throwing.
            if (!CanFire(trigger))
            {
                _logger.Warning("Cannot fire trigger {Trigger} from state {State} for node {NodeId}",
                    trigger, CurrentState, NodeId);
                return false;
            }

            var newState = GetNewState(trigger);
            // With the tables as they stand, every allowed trigger leads to a different state.
            // This returns false only if GetNewState falls to its default arm.
            if (newState == CurrentState)
            {
                return false;
            }

            // The old state is saved before it is overwritten. For Connected plus QualityDegraded,
            // PreviousState becomes Connected and CurrentState becomes Degraded, and the log below
            // prints that pair as old and new.
            PreviousState = CurrentState;
            CurrentState = newState;
            LastStateChange = DateTime.UtcNow;

            _logger.Information("Node {NodeId} state changed: {OldState} -> {NewState} ({Trigger}, {Reason})",
                NodeId, PreviousState, CurrentState, trigger, reason ?? "N/A");

            return true;
        }
    }

    /// <summary>
    /// 更新端点信息
    /// </summary>
    public void UpdateEndpoint(string endpoint)
    {
        // Leaves the connection state unchanged; it only stores the endpoint and logs it at debug
        // level.
        CurrentEndpoint = endpoint;
        _logger.Debug("Updated endpoint for node {NodeId} to {Endpoint}", NodeId, endpoint);
    }

    /// <summary>
    /// Lists the allowed triggers for each state. Disconnected accepts only Connect, Failed accepts
    /// Reconnect or Disconnect, and any state not listed accepts nothing.
    /// </summary>
    private IEnumerable<ConnectionTrigger> GetValidTriggers()
    {
        return CurrentState switch
        {
            ConnectionState.Disconnected => new[] { ConnectionTrigger.Connect },
            ConnectionState.Connecting => new[]
            {
                ConnectionTrigger.HandshakeComplete,
                ConnectionTrigger.ConnectionFailed,
                ConnectionTrigger.Reconnect
            },
            ConnectionState.Handshaking => new[]
            {
                ConnectionTrigger.ConnectionSuccess,
                ConnectionTrigger.ConnectionFailed,
                ConnectionTrigger.Reconnect
            },
            ConnectionState.Connected => new[]
            {
                ConnectionTrigger.Disconnect,
                ConnectionTrigger.QualityDegraded,
                ConnectionTrigger.Reconnect
            },
            ConnectionState.Degraded => new[]
            {
                ConnectionTrigger.QualityRecovered,
                ConnectionTrigger.Disconnect,
                ConnectionTrigger.Reconnect
            },
            ConnectionState.Reconnecting => new[]
            {
                ConnectionTrigger.ReconnectSuccess,
                ConnectionTrigger.ReconnectFailed
            },
            ConnectionState.Failed => new[]
            {
                ConnectionTrigger.Reconnect,
                ConnectionTrigger.Disconnect
            },
            _ => Array.Empty<ConnectionTrigger>()
        };
    }

    /// <summary>
    /// Maps each allowed (state, trigger) pair to its target. Reconnect from Connecting,
    /// Handshaking, Connected, Degraded or Failed always goes to Reconnecting. Any other pair
    /// returns CurrentState unchanged.
    /// </summary>
    private ConnectionState GetNewState(ConnectionTrigger trigger)
    {
        return (CurrentState, trigger) switch
        {
            (ConnectionState.Disconnected, ConnectionTrigger.Connect) => ConnectionState.Connecting,
            (ConnectionState.Connecting, ConnectionTrigger.HandshakeComplete) => ConnectionState.Handshaking,
            (ConnectionState.Connecting, ConnectionTrigger.ConnectionFailed) => ConnectionState.Failed,
            (ConnectionState.Connecting, ConnectionTrigger.Reconnect) => ConnectionState.Reconnecting,
            (ConnectionState.Handshaking, ConnectionTrigger.ConnectionSuccess) => ConnectionState.Connected,
            (ConnectionState.Handshaking, ConnectionTrigger.ConnectionFailed) => ConnectionState.Failed,
            (ConnectionState.Handshaking, ConnectionTrigger.Reconnect) => ConnectionState.Reconnecting,
            (ConnectionState.Connected, ConnectionTrigger.QualityDegraded) => ConnectionState.Degraded,
            (ConnectionState.Connected, ConnectionTrigger.Disconnect) => ConnectionState.Disconnected,
            (ConnectionState.Connected, ConnectionTrigger.Reconnect) => ConnectionState.Reconnecting,
            (ConnectionState.Degraded, ConnectionTrigger.QualityRecovered) => ConnectionState.Connected,
            (ConnectionState.Degraded, ConnectionTrigger.Disconnect) => ConnectionState.Disconnected,
            (ConnectionState.Degraded, ConnectionTrigger.Reconnect) => ConnectionState.Reconnecting,
            (ConnectionState.Reconnecting, ConnectionTrigger.ReconnectSuccess) => ConnectionState.Connected,
            (ConnectionState.Reconnecting, ConnectionTrigger.ReconnectFailed) => ConnectionState.Failed,
            (ConnectionState.Failed, ConnectionTrigger.Reconnect) => ConnectionState.Reconnecting,
            (ConnectionState.Failed, ConnectionTrigger.Disconnect) => ConnectionState.Disconnected,
            _ => CurrentState
        };
    }

    /// <summary>
    /// Releases nothing, since the instance holds only a lock object, a logger and plain values.
    /// </summary>
    public void Dispose()
    {
    }
}
