/*
 * Keeps one connection state machine per node id in a concurrent dictionary. Each machine is
 * created on first request and disposed when it is removed or when the manager is disposed.
 * Machines that implement IDisposable are disposed; any others are simply dropped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// 连接状态机管理器
/// 每个目标节点对应一个状态机实例
/// </summary>
public class ConnectionStateMachineManager : IConnectionStateMachineManager, IDisposable
{
    private readonly ConcurrentDictionary<string, IConnectionStateMachine> _stateMachines = new();
    private readonly ILogger _logger = Log.ForContext<ConnectionStateMachineManager>();
    private bool _disposed;

    public IConnectionStateMachine GetOrCreateStateMachine(string nodeId)
    {
        // Under a race the factory can run more than once, but only one instance is stored and
        // returned to every caller.
        return _stateMachines.GetOrAdd(nodeId, id => new PeerConnectionStateMachine(id));
    }

    public IConnectionStateMachine? GetStateMachine(string nodeId)
    {
        _stateMachines.TryGetValue(nodeId, out var machine);
        return machine;
    }

    public void RemoveStateMachine(string nodeId)
    {
        if (_stateMachines.TryRemove(nodeId, out var machine))
        {
            (machine as IDisposable)?.Dispose();
            _logger.Debug("Removed state machine for node {NodeId}", nodeId);
        }
    }

    public IEnumerable<IConnectionStateMachine> GetAllStateMachines()
    {
        return _stateMachines.Values;
    }

    public void Dispose()
    {
        // Makes repeated Dispose calls do nothing. The other methods do not check this flag.
        if (_disposed) return;
        _disposed = true;

        foreach (var machine in _stateMachines.Values)
        {
            (machine as IDisposable)?.Dispose();
        }
        _stateMachines.Clear();
    }
}
