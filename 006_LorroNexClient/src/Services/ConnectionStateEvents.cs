/*
 * Declares a per-node connection state machine and a manager that keeps one machine per node id.
 */
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Services;

/// <summary>
/// 连接状态机接口（旧版兼容层 — 内部实际由成熟 LorroNex.Client.Core.Services.Network.Connection.ConnectionStateMachine
/// + NodeConnectionContext 统一驱动，避免每节点双状态机之间不一致）
/// </summary>
public interface IConnectionStateMachine
{
    string NodeId { get; }
    ConnectionState CurrentState { get; }
    ConnectionState PreviousState { get; }
    DateTime LastStateChange { get; }
    /// <summary>
    /// CurrentEndpoint has a public setter as well as UpdateEndpoint, so the endpoint can be
    /// changed in two ways.
    /// </summary>
    string? CurrentEndpoint { get; set; }

    bool CanFire(ConnectionTrigger trigger);
    /// <summary>
    /// Fire returns a bool, and CanFire lets a caller check a trigger before firing it.
    /// </summary>
    bool Fire(ConnectionTrigger trigger, string? reason = null);

    void UpdateEndpoint(string endpoint);
}

/// <summary>
/// 连接状态机管理器
/// </summary>
public interface IConnectionStateMachineManager
{
    IConnectionStateMachine GetOrCreateStateMachine(string nodeId);
    /// <summary>
    /// GetStateMachine may return null, while GetOrCreateStateMachine's result is non-nullable.
    /// </summary>
    IConnectionStateMachine? GetStateMachine(string nodeId);
    void RemoveStateMachine(string nodeId);
    IEnumerable<IConnectionStateMachine> GetAllStateMachines();
}
