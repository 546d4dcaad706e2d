/*
 * Settings holder for NAT traversal: STUN, TURN and custom DERP server lists, a listen port range
 * whose two ends both default to 0, and hard-NAT prediction settings that default to on, 64
 * sockets and at most 8 reported.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// NAT 穿透配置（config.yaml 的 nat_traversal 节）。
/// </summary>
public class NatTraversalConfig
{
    /// <summary>STUN 服务器，形如 stun://host:port。</summary>
    public List<string> StunServers { get; set; } = new();
    public List<TurnServerConfig> TurnServers { get; set; } = new();
    public List<CustomDerpServerConfig> CustomDerpServers { get; set; } = new();
    public int ListenPortRangeStart { get; set; }
    public int ListenPortRangeEnd { get; set; }
    /// <summary>对端为硬 NAT 时启用生日攻击式端口预测。</summary>
    public bool HardNatPortPredictionEnabled { get; set; } = true;
    public int HardNatPredictionSocketCount { get; set; } = 64;
    public int HardNatPredictionMaxReported { get; set; } = 8;
}
