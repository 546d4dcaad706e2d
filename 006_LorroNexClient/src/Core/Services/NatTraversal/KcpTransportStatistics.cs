using System.Net;
using System.Net.Sockets;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Statistics for the KCP transport.
/// </summary>
public class KcpTransportStatistics
{
    /// <summary>
    /// Number of packets sent.
    /// </summary>
    public long PacketsSent { get; set; }
    
    /// <summary>
    /// Number of packets received.
    /// </summary>
    public long PacketsReceived { get; set; }
    
    /// <summary>
    /// Number of bytes sent.
    /// </summary>
    public long BytesSent { get; set; }
    
    /// <summary>
    /// Number of bytes received.
    /// </summary>
    public long BytesReceived { get; set; }
    
    /// <summary>
    /// Number of packets considered lost.
    /// </summary>
    public long PacketsLost { get; set; }
    
    /// <summary>
    /// Number of retransmissions.
    /// </summary>
    public long Retransmits { get; set; }
    
    /// <summary>
    /// Current congestion window.
    /// </summary>
    public int CongestionWindow { get; set; }
    
    /// <summary>
    /// Estimated round-trip time in milliseconds.
    /// </summary>
    public double EstimatedRttMs { get; set; }
}

/// <summary>
/// Event args for keepalive failure.
/// </summary>
public class KeepaliveFailedEventArgs : EventArgs
{
    /// <summary>
    /// Peer ID.
    /// </summary>
    public string PeerId { get; set; } = string.Empty;
    
    /// <summary>
    /// Last known endpoint.
    /// </summary>
    public IPEndPoint? RemoteEndpoint { get; set; }
    
    /// <summary>
    /// Number of consecutive failures.
    /// </summary>
    public int ConsecutiveFailures { get; set; }
    
    /// <summary>
    /// Address family used.
    /// </summary>
    public AddressFamily AddressFamily { get; set; }
}
