namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Per-peer traffic statistics
/// </summary>
public class PeerTrafficStats
{
    /// <summary>
    /// Peer public key (Base64)
    /// </summary>
    public string PeerPublicKey { get; set; } = string.Empty;
    
    /// <summary>
    /// Bytes sent to this peer
    /// </summary>
    public long BytesSent { get; set; }
    
    /// <summary>
    /// Bytes received from this peer
    /// </summary>
    public long BytesReceived { get; set; }
    
    /// <summary>
    /// Packets sent to this peer
    /// </summary>
    public long PacketsSent { get; set; }
    
    /// <summary>
    /// Packets received from this peer
    /// </summary>
    public long PacketsReceived { get; set; }
    
    /// <summary>
    /// Current send rate (bytes per second, last second)
    /// </summary>
    public double CurrentSendRateBps { get; set; }
    
    /// <summary>
    /// Current receive rate (bytes per second, last second)
    /// </summary>
    public double CurrentReceiveRateBps { get; set; }
    
    /// <summary>
    /// Peak send rate (bytes per second)
    /// </summary>
    public double PeakSendRateBps { get; set; }
    
    /// <summary>
    /// Peak receive rate (bytes per second)
    /// </summary>
    public double PeakReceiveRateBps { get; set; }
    
    /// <summary>
    /// First seen timestamp
    /// </summary>
    public DateTime FirstSeen { get; set; }
    
    /// <summary>
    /// Last activity timestamp
    /// </summary>
    public DateTime LastActivity { get; set; }
}
