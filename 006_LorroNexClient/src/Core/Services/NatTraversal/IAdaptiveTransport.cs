using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Transport mode types
/// </summary>
public enum TransportMode
{
    /// <summary>
    /// Direct UDP connection (best case: P2P or NAT hole punching)
    /// </summary>
    Udp,

    /// <summary>
    /// KCP reliable transport (when UDP has too much packet loss)
    /// </summary>
    Kcp,

    /// <summary>
    /// DERP relay (fallback when direct connection fails)
    /// </summary>
    DerpRelay,

    /// <summary>
    /// TCP transport (when UDP is blocked)
    /// </summary>
    Tcp,

    /// <summary>
    /// WebSocket transport (last resort before disconnection)
    /// </summary>
    WebSocket
}

/// <summary>
/// Quality levels
/// </summary>
public enum QualityLevel
{
    /// <summary>
    /// Declared best to worst, so the value rises as quality falls: Excellent is 0 and Critical is
    /// 4.
    /// </summary>
    Excellent,
    Good,
    Fair,
    Poor,
    /// <summary>
    /// Casting between quality enums by value misaligns. (int)QualityLevel.Good is 1, which is
    /// Services.ConnectionQuality.Excellent, and Network.Connection.ConnectionQuality ends with
    /// Bad, not Critical.
    /// </summary>
    Critical
}
