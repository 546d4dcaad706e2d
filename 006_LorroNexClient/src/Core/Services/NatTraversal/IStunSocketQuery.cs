using System.Net;
using System.Net.Sockets;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// 通过指定 UDP socket 执行 STUN 查询（用于端口预测等需要自定义绑定端口/地址的场景）
/// </summary>
public interface IStunSocketQuery
{
    /// <summary>
    /// 通过给定 socket 向 STUN 服务器发送 Binding Request 并返回观察到的外部端点
    /// </summary>
    /// <param name="socket">已绑定的 UDP socket（需确保无其他接收循环占用）</param>
    /// <param name="stunServer">STUN 服务器端点</param>
    /// <param name="timeout">单次发送超时</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>NAT 映射后的外部端点，超时返回 null</returns>
    Task<IPEndPoint?> QueryExternalEndpointAsync(
        Socket socket,
        IPEndPoint stunServer,
        TimeSpan timeout,
        CancellationToken cancellationToken = default);
}
