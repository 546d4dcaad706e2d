/*
 * Declares firewall setup for a tunnel interface and its listen port, with optional IPv6 and IPv4
 * CIDRs, plus rule removal, existence checks and NAT CIDR checks.
 */
namespace LorroNex.Client.Services.Platform;

public interface IFirewallService
{
    Task<bool> ConfigureFirewallAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null);
    Task<bool> RemoveFirewallRulesAsync();
    /// <summary>
    /// Checks by listen port alone and returns synchronously.
    /// </summary>
    bool RulesExist(int listenPort);
    /// <summary>
    /// 检查现有防火墙 NAT 规则是否匹配预期 CIDR，避免虚拟网段变更后防火墙规则过期。
    /// </summary>
    bool NatCidrMatches(string cidrV4);

    /// <summary>
    /// 配置与第三方 VPN 方案共存所需的兼容步骤。
    /// </summary>
    Task ConfigureThirdPartyCompatAsync(string interfaceName, string? cidrV6 = null, string? cidrV4 = null, int? listenPort = null);
}
