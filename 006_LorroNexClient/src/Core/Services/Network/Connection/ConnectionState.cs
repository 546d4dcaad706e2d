namespace LorroNex.Client.Core.Services.Network.Connection;

/// <summary>
/// Connection state for a peer connection
/// </summary>
public enum ConnectionState
{
    /// <summary>
    /// No connection, idle state
    /// </summary>
    Disconnected,

    /// <summary>
    /// Searching for the peer
    /// </summary>
    Discovering,

    /// <summary>
    /// Attempting to establish connection
    /// </summary>
    Connecting,

    /// <summary>
    /// Exchanging handshake messages
    /// </summary>
    Handshaking,

    /// <summary>
    /// Connection is established and healthy
    /// </summary>
    Connected,

    /// <summary>
    /// Connection is degraded (high latency, packet loss)
    /// </summary>
    Degraded,

    /// <summary>
    /// Reconnecting after a failure
    /// </summary>
    Reconnecting,

    /// <summary>
    /// Connection failed after maximum retries
    /// </summary>
    Failed
}
