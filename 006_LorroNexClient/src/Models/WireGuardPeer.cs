/*
 * Defines a WireGuard peer's configuration and, as a separate type, the runtime statistics
 * reported for each peer.
 */
namespace LorroNex.Client.Models;

public class WireGuardPeer
{
    public string PublicKey { get; set; } = string.Empty;

    public string PresharedKey { get; set; } = string.Empty;

    public string Endpoint { get; set; } = string.Empty;

    public List<string> AllowedIps { get; set; } = new();

    /// <summary>
    /// Keepalive interval in seconds, following WireGuard's convention, 20 by default.
    /// </summary>
    public int PersistentKeepalive { get; set; } = 20;
}

public class WireGuardPeerStats
{
    public string PublicKey { get; set; } = string.Empty;

    public string Endpoint { get; set; } = string.Empty;

    /// <summary>
    /// The byte counters are long, so large transfers do not overflow an int.
    /// </summary>
    public long BytesSent { get; set; }

    public long BytesReceived { get; set; }

    public DateTime LastHandshake { get; set; }
}
