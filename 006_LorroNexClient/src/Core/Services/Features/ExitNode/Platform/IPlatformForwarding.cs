namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

/// <summary>
/// IP 转发接口：负责启用/恢复操作系统级 IP 转发
/// </summary>
public interface IPlatformForwarding
{
    /// <summary>
    /// 启用 IP 转发（Linux）/ 配置路由与防火墙（Windows）
    /// </summary>
    Task EnableAsync(
        string physicalInterfaceName,
        CancellationToken ct = default);

    /// <summary>
    /// 恢复 IP 转发到启用前的状态
    /// </summary>
    Task RestoreAsync(CancellationToken ct = default);
}
