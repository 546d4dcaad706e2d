using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// 协调服务客户端工厂接口
/// </summary>
public interface ICoordinationClientFactory
{
    /// <summary>创建协调服务客户端</summary>
    Task<ICoordinationClient> CreateClientAsync(
        string serverUrl,
        CancellationToken cancellationToken = default);

    /// <summary>创建客户端并建立连接</summary>
    Task<ICoordinationClient> CreateAndConnectAsync(
        string serverUrl,
        CancellationToken cancellationToken = default);

    /// <summary>创建客户端并按控制面候选自动连接首个可用入口。</summary>
    Task<ICoordinationClient> CreateAndConnectWithFailoverAsync(
        CancellationToken cancellationToken = default);

    /// <summary>创建客户端并优先尝试指定控制面候选。</summary>
    Task<ICoordinationClient> CreateAndConnectWithFailoverAsync(
        string? preferredUrl,
        CancellationToken cancellationToken = default);
}
