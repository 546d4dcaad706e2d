using System.Net;
using LorroNex.Client.Models;

namespace LorroNex.Client.Services;

/// <summary>
///     TURN客户端接口 (RFC 5766)
///     用于通过TURN服务器中继UDP数据包
/// </summary>
public interface ITurnClient : IAsyncDisposable
{
    // ========== 事件 ==========

    /// <summary>数据接收事件</summary>
    event EventHandler<TurnDataReceivedEventArgs>? DataReceived;

    // ========== TURN操作 ==========

    /// <summary>
    ///     执行TURN Allocate请求
    ///     在TURN服务器上分配中继地址
    /// </summary>
    /// <param name="serverEndpoint">TURN服务器端点</param>
    /// <param name="username">TURN用户名</param>
    /// <param name="password">TURN密码</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>分配结果</returns>
    Task<TurnAllocation> AllocateAsync(IPEndPoint serverEndpoint, string username, string password,
        CancellationToken cancellationToken = default);

    /// <summary>
    ///     刷新TURN Allocation
    ///     在Allocation过期前发送
    /// </summary>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>刷新是否成功</returns>
    Task<bool> RefreshAsync(CancellationToken cancellationToken = default);

    /// <summary>
    ///     通过TURN服务器发送数据到对等端
    /// </summary>
    /// <param name="data">要发送的数据</param>
    /// <param name="peerEndpoint">目标对等端点</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>发送的字节数</returns>
    Task<int> SendToAsync(byte[] data, IPEndPoint peerEndpoint, CancellationToken cancellationToken = default);

    /// <summary>
    ///     创建对等端权限
    ///     允许从指定对等端接收数据
    /// </summary>
    /// <param name="peerEndpoint">对等端点</param>
    /// <param name="cancellationToken">取消令牌</param>
    /// <returns>权限创建是否成功</returns>
    Task<bool> CreatePermissionAsync(IPEndPoint peerEndpoint, CancellationToken cancellationToken = default);

    /// <summary>
    ///     获取当前Allocation
    /// </summary>
    /// <returns>Allocation信息</returns>
    TurnAllocation GetAllocation();

    /// <summary>
    ///     是否已分配
    /// </summary>
    bool IsAllocated { get; }

    /// <summary>
    ///     Allocation剩余时间
    /// </summary>
    TimeSpan? TimeToExpiry { get; }
}
