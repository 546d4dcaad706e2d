/*
 * Holds the virtual network section of the config together with static CIDR helpers that derive
 * routing prefixes and in-network host addresses. ParseCidr is the shared entry point: it fills in
 * a default or fallback prefix and clears host bits through Mask. The routing helpers format its
 * result, and HostAddress adds an offset to its network address.
 */
using System.Net;
using System.Net.Sockets;
using YamlDotNet.Serialization;

namespace LorroNex.Client.Models.Config;

/// <summary>
/// 虚拟网络配置（config.yaml 的 network 节）。地址与网段由注册响应写入。
/// </summary>
public class NetworkConfig
{
    public string NetworkId { get; set; } = string.Empty;
    public string NetworkName { get; set; } = string.Empty;
    /// <summary>最近一次注册使用的网络码（或网络 ID），用于自动重新注册。</summary>
    public string LastNetworkCode { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string Cidr { get; set; } = string.Empty;
    public string CidrV6 { get; set; } = string.Empty;
    public string SubnetCidr { get; set; } = string.Empty;
    public string AssignedIp { get; set; } = string.Empty;
    public string InterfaceName { get; set; } = "lorronex";
    public int Mtu { get; set; } = 1420;
    public int ListenPort { get; set; } = 51820;
    public List<string> DnsServers { get; set; } = new();
    public List<RouteConfig> Routes { get; set; } = new();
    public MagicDnsConfig MagicDns { get; set; } = new();
    public ExitNodeConfig ExitNode { get; set; } = new();
    public SubnetRouterConfig SubnetRouter { get; set; } = new();
    /// <summary>只走中继（DERP），不尝试直连。</summary>
    public bool RelayOnly { get; set; }
    public bool BlockOutsideAccess { get; set; }
    public string PublicEndpoint { get; set; } = string.Empty;
    public bool Ipv6Enabled { get; set; }

    /// <summary>WireGuard 模式："userspace" 或 "kernel"（UnifiedConfigValidator 校验）。</summary>
    [YamlMember(Alias = "wireguard_mode")]
    public string WireGuardModeString { get; set; } = "userspace";

    /// <summary>未配置网段时使用的虚拟网段（CGNAT 100.64.0.0/10）。</summary>
    public const string DefaultCidr = "100.64.0.0/10";

    /// <summary>
    /// 解析 "地址/前缀" 并返回网络地址（主机位清零）与前缀长度。空值按 DefaultCidr；
    /// 没有或无效的前缀：IPv4 取 24，IPv6 取 64。地址无法解析时返回 (0.0.0.0, 0)。
    /// </summary>
    public static (IPAddress NetworkAddress, int PrefixLength) ParseCidr(string? cidr)
    {
        // Null, empty or whitespace input falls back to DefaultCidr, so GetGatewayIp(null) gives
        // 100.64.0.1.
        if (string.IsNullOrWhiteSpace(cidr))
            cidr = DefaultCidr;

        // Splits at the first slash only; text after a second slash stays in the prefix part,
        // fails int parsing and so takes the default.
        var parts = cidr.Trim().Split('/', 2);
        if (!IPAddress.TryParse(parts[0], out var ip))
            return (IPAddress.Any, 0);

        var max = ip.AddressFamily == AddressFamily.InterNetworkV6 ? 128 : 32;
        var prefix = parts.Length == 2 && int.TryParse(parts[1], out var p) && p >= 0 && p <= max
            ? p
            : (max == 128 ? 64 : 24);
        return (Mask(ip, prefix), prefix);
    }

    /// <summary>路由用的 IPv4 网段："网络地址/前缀"，如 100.64.0.5/10 → 100.64.0.0/10。</summary>
    public static string GetRoutingCidrForNetwork(string? cidr)
    {
        var (network, prefix) = ParseCidr(cidr);
        return $"{network}/{prefix}";
    }

    /// <summary>路由用的 IPv6 网段："网络地址/前缀"（空值得到空字符串）。</summary>
    public static string GetRoutingCidrV6ForNetwork(string? cidrV6)
    {
        // IPv6 differs from the IPv4 helper here: empty input gives an empty string instead of the
        // default network.
        if (string.IsNullOrWhiteSpace(cidrV6))
            return string.Empty;
        var (network, prefix) = ParseCidr(cidrV6);
        return $"{network}/{prefix}";
    }

    /// <summary>网段内的网关地址：网络地址 + 1。</summary>
    public static string GetGatewayIp(string? cidr) => HostAddress(cidr, 1);

    /// <summary>网段内的 DNS 地址：网络地址 + 2。</summary>
    public static string GetDnsIp(string? cidr) => HostAddress(cidr, 2);

    private static string HostAddress(string? cidr, int offset)
    {
        var (network, _) = ParseCidr(cidr);
        var bytes = network.GetAddressBytes();
        for (int i = bytes.Length - 1, carry = offset; i >= 0 && carry > 0; i--)
        {
            var sum = bytes[i] + carry;
            bytes[i] = (byte)(sum & 0xFF);
            carry = sum >> 8;
        }
        return new IPAddress(bytes).ToString();
    }

    private static IPAddress Mask(IPAddress ip, int prefix)
    {
        var bytes = ip.GetAddressBytes();
        for (int i = 0; i < bytes.Length; i++)
        {
            var bits = Math.Clamp(prefix - i * 8, 0, 8);
            bytes[i] &= (byte)(0xFF << (8 - bits));
        }
        return new IPAddress(bytes);
    }
}
