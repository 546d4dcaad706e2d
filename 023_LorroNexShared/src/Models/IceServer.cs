namespace LorroNex.Shared.Models;

/// <summary>
/// ICE服务器配置
/// </summary>
public class IceServer
{
    /// <summary>
    /// 服务器URL（支持stun:和turn:协议）
    /// </summary>
    public string Url { get; set; } = string.Empty;

    /// <summary>
    /// 用户名（用于TURN服务器认证）
    /// </summary>
    public string? Username { get; set; }

    /// <summary>
    /// 密码（用于TURN服务器认证）
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// 凭证（兼容别名，用于某些API）- 等同于Password
    /// </summary>
    public string? Credential { get => Password; set => Password = value; }
}

/// <summary>
/// 终端信息（用于P2P连接）
/// </summary>
public class EndpointInfo
{
    /// <summary>
    /// IP地址
    /// </summary>
    public string Address { get; set; } = string.Empty;

    /// <summary>
    /// 端口号
    /// </summary>
    public int Port { get; set; }

    /// <summary>
    /// 协议类型
    /// </summary>
    public string Type { get; set; } = "udp";

    /// <summary>
    /// 最后更新时间
    /// </summary>
    public DateTime LastSeen { get; set; }
}
