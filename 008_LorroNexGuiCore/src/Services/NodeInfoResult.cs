namespace LorroNex.Gui.Core.Services;

/// <summary>
/// node info 返回结果，含本机节点的完整身份与网络标识。
/// </summary>
public class NodeInfoResult
{
    /// <summary>节点 ID。</summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>主机名。</summary>
    public string Hostname { get; set; } = string.Empty;

    /// <summary>隧道虚拟 IP 地址（IPv4）。</summary>
    public string VirtualIp { get; set; } = string.Empty;

    /// <summary>注册状态：Pending、Active、Expired 或 Revoked。</summary>
    public string RegistrationStatus { get; set; } = string.Empty;

    /// <summary>节点公钥（Base64 格式）。</summary>
    public string PublicKey { get; set; } = string.Empty;

    /// <summary>服务器 URL。</summary>
    public string ServerUrl { get; set; } = string.Empty;

    /// <summary>所属网络 ID。</summary>
    public string NetworkId { get; set; } = string.Empty;

    /// <summary>虚拟 IPv6 地址（可选）。</summary>
    public string? VirtualIpv6 { get; set; }

    /// <summary>是否已持有节点令牌（可选）。</summary>
    public bool? HasNodeToken { get; set; }

    /// <summary>最后注册状态（可选）。</summary>
    public string? LastRegistrationStatus { get; set; }
}
