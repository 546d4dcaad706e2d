using System;
using System.Threading;
using System.Threading.Tasks;
using LorroNex.Shared.Models;

namespace LorroNex.Shared.Services;

/// <summary>
/// STUN客户端接口
/// 查询公网IP地址和端口，检测NAT类型
/// </summary>
public interface IStunClient
{
    /// <summary>
    /// 通过STUN服务器查询公网IP地址和端口
    /// </summary>
    /// <param name="serverHost">STUN服务器地址</param>
    /// <param name="serverPort">STUN服务器端口</param>
    /// <param name="timeout">查询超时时间</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>查询结果</returns>
    Task<StunQueryResult> QueryPublicIpAsync(string serverHost, int serverPort,
        TimeSpan? timeout = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// 通过STUN服务器查询公网IP地址和端口（使用IP地址）
    /// </summary>
    /// <param name="serverIp">STUN服务器IP地址</param>
    /// <param name="serverPort">STUN服务器端口</param>
    /// <param name="timeout">查询超时时间</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>查询结果</returns>
    Task<StunQueryResult> QueryPublicIpAsync(System.Net.IPAddress serverIp, int serverPort,
        TimeSpan? timeout = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// 检测NAT类型
    /// </summary>
    /// <param name="serverHost">STUN服务器地址</param>
    /// <param name="serverPort">STUN服务器端口</param>
    /// <param name="timeout">检测超时时间</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>NAT检测结果</returns>
    Task<StunQueryResult> DetectNatTypeAsync(string serverHost, int serverPort,
        TimeSpan? timeout = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// 检测NAT类型（使用IP地址）
    /// </summary>
    /// <param name="serverIp">STUN服务器IP地址</param>
    /// <param name="serverPort">STUN服务器端口</param>
    /// <param name="timeout">检测超时时间</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>NAT检测结果</returns>
    Task<StunQueryResult> DetectNatTypeAsync(System.Net.IPAddress serverIp, int serverPort,
        TimeSpan? timeout = null, CancellationToken cancellationToken = default);
}
