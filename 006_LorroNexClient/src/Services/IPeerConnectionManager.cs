/*
 * Declares the per-peer connection contract, keyed by node ID: peers come in as coordination
 * PeerInfo, can be queried for state, status and traffic statistics, and can be reconnected,
 * removed or relayed.
 */
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>对等节点连接管理器接口</summary>
public interface IPeerConnectionManager
{
    /// <summary>添加或更新对等节点连接</summary>
    Task UpdatePeerAsync(PeerInfo peer);

    /// <summary>移除对等节点连接</summary>
    Task RemovePeerAsync(string nodeId);

    /// <summary>获取对等节点连接状态</summary>
    PeerConnectionState GetPeerState(string nodeId);

    /// <summary>获取所有对等节点状态</summary>
    List<PeerConnectionState> GetAllPeerStates();

    /// <summary>获取已连接的对等节点列表</summary>
    Task<List<PeerInfo>> GetConnectedPeersAsync();

    /// <summary>获取对等节点状态</summary>
    Task<PeerStatus> GetPeerStatusAsync(string nodeId);

    /// <summary>获取对等节点流量统计</summary>
    Task<PeerStatistics> GetPeerStatisticsAsync(string nodeId);

    /// <summary>强制重连对等节点</summary>
    Task ReconnectPeerAsync(string nodeId);

    /// <summary>
    /// Asks the node named by relayNodeId to relay traffic toward targetNodeId, and reports the
    /// outcome as a PeerRelayResult.
    /// </summary>
    Task<PeerRelayResult> RequestPeerRelayAsync(
        string relayNodeId,
        string targetNodeId,
        CancellationToken cancellationToken = default);
}
