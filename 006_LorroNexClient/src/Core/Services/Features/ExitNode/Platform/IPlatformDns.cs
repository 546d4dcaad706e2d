/*
 * Declares how an exit node applies a list of DNS servers and later restores the earlier DNS
 * setup.
 */
namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

/// <summary>
/// DNS 管理接口：负责配置/恢复出口节点的 DNS 转发
/// </summary>
public interface IPlatformDns
{
    Task ConfigureDnsAsync(
        IReadOnlyList<string> dnsServers,
        CancellationToken ct = default);

    Task RestoreDnsAsync(CancellationToken ct = default);
}
