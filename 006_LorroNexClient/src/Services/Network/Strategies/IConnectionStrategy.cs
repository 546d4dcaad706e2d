using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>P2P 连接策略接口</summary>
public interface IConnectionStrategy
{
    /// <summary>策略名称</summary>
    string Name { get; }

    /// <summary>策略优先级</summary>
    int Priority { get; }

    /// <summary>是否可用</summary>
    bool IsAvailable { get; }

    /// <summary>尝试建立连接</summary>
    Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default);
}
