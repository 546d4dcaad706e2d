/*
 * Declares setup and teardown of exit routes, plus a pair of calls that raise and then restore the
 * default interface metric.
 */
namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

/// <summary>
/// 路由表管理接口：负责添加/移除出口路由规则
/// </summary>
public interface IPlatformRouter
{
    Task ConfigureExitRoutesAsync(
        string virtualIp,
        string interfaceName,
        int? physicalInterfaceIndex,
        string physicalInterfaceName,
        CancellationToken ct = default);

    Task RemoveExitRoutesAsync(CancellationToken ct = default);

    /// <summary>
    /// Takes either a Windows interface index or a Unix interface name and returns an int. The
    /// matching restore call takes no arguments.
    /// </summary>
    Task<int> BoostDefaultInterfaceMetricAsync(
        int? windowsInterfaceIndex,
        string unixInterfaceName);

    Task RestoreDefaultInterfaceMetricAsync();
}
