/*
 * Defines three independent sets of constants: lowercase protocol message type names, default port
 * numbers per service, and lowercase service names.
 */
namespace LorroNex.Shared.Models.Protocol;

/// <summary>
/// 协议消息类型常量
/// </summary>
public static class MessageTypes
{
    public const string Register = "register";
    public const string Heartbeat = "heartbeat";
    public const string PeerDiscovery = "peer_discovery";
    public const string NatTraversal = "nat_traversal";
    public const string DataChannel = "data_channel";
    public const string Control = "control";
    public const string Error = "error";
    public const string Ack = "ack";
}

/// <summary>
/// 默认端口号
/// </summary>
public static class DefaultPorts
{
    /// <summary>
    /// STUN over UDP and over TCP can both use 53478 because UDP and TCP ports are separate number
    /// spaces.
    /// </summary>
    public const int StunUdp = 53478;
    public const int StunTcp = 53478;
    /// <summary>
    /// 443 is the standard HTTPS port, so DERP WebSocket traffic runs on the usual TLS port.
    /// </summary>
    public const int DerpWebSocket = 443;
    public const int DerpHttp = 8080;
    public const int CoordinationGrpc = 50051;
    /// <summary>
    /// 51820 matches WireGuard's usual default listen port.
    /// </summary>
    public const int WireGuard = 51820;
}

/// <summary>
/// 服务名称常量
/// </summary>
public static class ServiceNames
{
    public const string Stun = "stun";
    public const string Derp = "derp";
    public const string Coordination = "coordination";
    public const string P2P = "p2p";
}
