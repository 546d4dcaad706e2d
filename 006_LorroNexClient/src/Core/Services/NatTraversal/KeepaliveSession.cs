using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Session state for NAT keepalive.
/// </summary>
internal class KeepaliveSession : IDisposable
{
    private bool _disposed;

    /// <summary>
    /// Peer identifier.
    /// </summary>
    public string PeerId { get; set; } = string.Empty;
    
    /// <summary>
    /// Primary remote endpoint.
    /// </summary>
    public IPEndPoint RemoteEndpoint { get; set; } = null!;
    
    /// <summary>
    /// Fallback endpoint (alternative path).
    /// </summary>
    public IPEndPoint? FallbackEndpoint { get; set; }
    
    /// <summary>
    /// Keepalive interval.
    /// </summary>
    public TimeSpan Interval { get; set; }
    
    /// <summary>
    /// When last keepalive was sent.
    /// </summary>
    public DateTime LastKeepalive { get; set; }
    
    /// <summary>
    /// When next keepalive should be sent.
    /// </summary>
    public DateTime NextKeepalive { get; set; }
    
    /// <summary>
    /// Number of consecutive send failures.
    /// </summary>
    public int ConsecutiveFailures { get; set; }
    
    /// <summary>
    /// Whether using fallback endpoint.
    /// </summary>
    public bool UsingFallback { get; set; }
    
    /// <summary>
    /// Dispose resources.
    /// </summary>
    public void Dispose()
    {
        // The only state is the flag. Repeated calls return here and release nothing.
        if (_disposed)
        {
            return;
        }
        
        _disposed = true;
    }
}
