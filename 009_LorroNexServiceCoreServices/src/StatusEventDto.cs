/*
 * Status snapshot that NodeStatusBroadcaster builds for pushes and API pulls. State is the
 * aggregated result, and the remaining fields carry the flags and configuration values behind it.
 */
namespace LorroNex.Service.Core.Services;

/// <summary>
/// 状态快照推送的数据传输对象。
/// </summary>
public sealed class StatusEventDto
{
    /// <summary>连接状态：disconnected / disconnecting / connecting / connected / pending / rejected / disabled / deleted</summary>
    public string State { get; set; } = "disconnected";
    /// <summary>
    /// Empty, not null, when the config has no node.
    /// </summary>
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    /// <summary>
    /// Wire string of the node manager's in-memory status, not the status stored in config.
    /// </summary>
    public string RegistrationStatus { get; set; } = string.Empty;
    public string ServerUrl { get; set; } = string.Empty;
    public string InterfaceName { get; set; } = string.Empty;
    public string? WireGuardMode { get; set; }
    public bool IsWireguardUp { get; set; }
    public bool IsStarting { get; set; }
    public bool IsStopping { get; set; }
    public bool IsNodeDisabled { get; set; }
    public bool IsNodeDeleted { get; set; }
    /// <summary>
    /// Set when the snapshot is built and excluded from the change hash.
    /// </summary>
    public DateTime TimestampUtc { get; set; }
    public string OsName { get; set; } = string.Empty;
    public string OsVersion { get; set; } = string.Empty;
    public string Platform { get; set; } = string.Empty;
    public string ClientVersion { get; set; } = string.Empty;

    // 统一:连接起始时间与错误消息
    public string? ErrorMessage { get; set; }
    /// <summary>
    /// Null unless the tunnel is up and its start time is known.
    /// </summary>
    public DateTime? ConnectedSince { get; set; }
}
