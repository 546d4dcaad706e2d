/*
 * Settings holder for MagicDNS: an on switch, suffix and domain, the DNS server address, a record
 * TTL defaulting to 60 seconds, and a passthrough host list.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// MagicDNS 配置（network.magic_dns），由注册/心跳响应的 MagicDnsConfig 更新。
/// </summary>
public class MagicDnsConfig
{
    public bool Enabled { get; set; }
    public string Suffix { get; set; } = string.Empty;
    public string Domain { get; set; } = string.Empty;
    public string DnsServerIp { get; set; } = string.Empty;
    public int TtlSeconds { get; set; } = 60;
    public List<string> PassthroughHosts { get; set; } = new();
}
