/*
 * Declares how NAT rules are set up and removed for an exit node. RemoveNatAsync takes no
 * arguments, so the implementation must already know what ConfigureNatAsync set up.
 */
namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

/// <summary>
/// NAT 管理接口：负责配置/移除出口节点的 NAT 转换规则
/// </summary>
public interface IPlatformNat
{
    Task ConfigureNatAsync(
        string virtualIp,
        string interfaceName,
        string physicalInterfaceName,
        CancellationToken ct = default);

    Task RemoveNatAsync(CancellationToken ct = default);
}
