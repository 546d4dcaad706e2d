namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Type of network path
/// </summary>
public enum PathType
{
    /// <summary>
    /// Direct P2P connection
    /// </summary>
    DirectP2P,

    /// <summary>
    /// Relayed through another P2P peer
    /// </summary>
    PeerRelay,

    /// <summary>
    /// Relayed through DERP
    /// </summary>
    DerpRelay,

    /// <summary>
    /// Relayed through TURN
    /// </summary>
    TurnRelay,

    /// <summary>
    /// Direct TCP connection
    /// </summary>
    DirectTcp,

    /// <summary>
    /// WebSocket relayed
    /// </summary>
    WebSocketRelay,

    /// <summary>
    /// Unknown or not established
    /// </summary>
    Unknown
}
