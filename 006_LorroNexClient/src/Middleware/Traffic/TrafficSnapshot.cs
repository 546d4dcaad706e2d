namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic snapshot (current state)
/// </summary>
public class TrafficSnapshot
{
    /// <summary>
    /// Snapshot timestamp
    /// </summary>
    public DateTime Timestamp { get; set; }
    
    /// <summary>
    /// Total bytes sent from this client
    /// </summary>
    public long BytesSent { get; set; }
    
    /// <summary>
    /// Total bytes received by this client
    /// </summary>
    public long BytesReceived { get; set; }
    
    /// <summary>
    /// Total packets sent from this client
    /// </summary>
    public long PacketsSent { get; set; }
    
    /// <summary>
    /// Total packets received by this client
    /// </summary>
    public long PacketsReceived { get; set; }
    
    /// <summary>
    /// Current send rate (bytes per second, last second)
    /// </summary>
    public double SendRateBps { get; set; }
    
    /// <summary>
    /// Current receive rate (bytes per second, last second)
    /// </summary>
    public double ReceiveRateBps { get; set; }
    
    /// <summary>
    /// Number of active peers
    /// </summary>
    public int ActivePeerCount { get; set; }
}
