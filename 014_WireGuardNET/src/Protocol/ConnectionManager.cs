using System.Collections.Concurrent;
using System.Net;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Manages WireGuard peer connections, endpoint roaming, and connection state.
/// Handles dynamic endpoint updates for peers that change their IP address.
/// </summary>
public class ConnectionManager
{
    private readonly ConcurrentDictionary<byte[], WireGuardPeer> _peers;
    private System.Threading.Timer? _connectionTimer;
    private volatile bool _running;

    /// <summary>
    /// Checks run every 15 s, so a silent established peer is reset after between 150 s and roughly
    /// 165 s of silence.
    /// </summary>
    private static readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(150);
    private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(15);

    /// <summary>
    /// Raised when a peer should be reset due to timeout (no packets received for 150s).
    /// The handshake manager listens to this to trigger immediate re-handshake
    /// instead of waiting for the next timer interval.
    /// </summary>
    public event EventHandler<byte[]>? PeerTimedOut;

    /// <summary>
    /// Raised when a peer's endpoint has been updated for roaming support.
    /// </summary>
    public event EventHandler<(byte[] peerPublicKey, IPEndPoint newEndpoint)>? EndpointUpdated;

    /// <summary>
    /// Initializes a new instance of the ConnectionManager.
    /// </summary>
    /// <param name="peers">Dictionary of configured peers by public key.</param>
    public ConnectionManager(ConcurrentDictionary<byte[], WireGuardPeer> peers)
    {
        _peers = peers ?? throw new ArgumentNullException(nameof(peers));
    }

    /// <summary>
    /// Starts the connection monitoring.
    /// </summary>
    public void Start()
    {
        if (_running)
            return;

        // Set before the timer is created, because the first callback fires immediately and
        // returns early while _running is false.
        _running = true;

        // Start connection timeout checker
        _connectionTimer = new System.Threading.Timer(
            CheckConnections,
            null,
            TimeSpan.Zero,
            CheckInterval
        );
    }

    /// <summary>
    /// Stops the connection monitoring.
    /// </summary>
    public void Stop()
    {
        if (!_running)
            return;

        _running = false;

        // A callback already queued when the timer is disposed sees _running as false and does
        // nothing.
        _connectionTimer?.Dispose();
        _connectionTimer = null;
    }

    /// <summary>
    /// Updates the endpoint for a roaming peer.
    /// </summary>
    public void UpdateEndpoint(byte[] peerPublicKey, IPEndPoint newEndpoint)
    {
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            var oldEndpoint = peer.Endpoint;

            // Only update if endpoint actually changed
            if (!Equals(oldEndpoint, newEndpoint))
            {
                // IPEndPoint equality compares address and port. A null old endpoint counts as a
                // change. The event fires only on a real change, and unknown keys are ignored.
                peer.Endpoint = newEndpoint;
                EndpointUpdated?.Invoke(this, (peerPublicKey, newEndpoint));
            }
        }
    }

    /// <summary>
    /// Records that a packet was received from a peer.
    /// </summary>
    public void RecordActivity(byte[] peerPublicKey)
    {
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            // Update activity timestamp
            peer.LastRxTime = DateTime.UtcNow;
        }
    }

    /// <summary>
    /// Checks if a peer is active (has recent communication).
    /// </summary>
    public bool IsPeerActive(byte[] peerPublicKey)
    {
        // A reset peer has LastRxTime = MinValue, so it reports inactive until a packet is
        // recorded.
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            // Peer is active if we've received packets recently
            return DateTime.UtcNow - peer.LastRxTime < ConnectionTimeout;
        }

        return false;
    }

    /// <summary>
    /// Gets the time since last activity for a peer.
    /// </summary>
    public TimeSpan GetTimeSinceLastActivity(byte[] peerPublicKey)
    {
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            return DateTime.UtcNow - peer.LastRxTime;
        }

        // Unknown peers report the largest possible gap, so they compare as inactive.
        return TimeSpan.MaxValue;
    }

    /// <summary>
    /// Gets all peers that have gone inactive.
    /// </summary>
    public List<byte[]> GetInactivePeers()
    {
        var inactivePeers = new List<byte[]>();

        foreach (var kvp in _peers)
        {
            // Unlike the timer check, this also includes peers that were never established.
            if (!IsPeerActive(kvp.Key))
            {
                inactivePeers.Add(kvp.Key);
            }
        }

        return inactivePeers;
    }

    /// <summary>
    /// Resets a peer for renegotiation.
    /// </summary>
    public void ResetPeer(byte[] peerPublicKey)
    {
        // Unknown keys are a no-op. Clearing IsEstablished keeps CheckConnections from reporting
        // this peer again until a new handshake sets it.
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            // Reset transport
            peer.ResetTransport();

            // Mark as not established
            peer.IsEstablished = false;

            // Reset timing
            peer.LastHandshake = DateTime.MinValue;
            peer.LastRxTime = DateTime.MinValue;
            peer.LastTxTime = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Periodically checks for connection timeouts and cleans up stale connections.
    /// </summary>
    private void CheckConnections(object? state)
    {
        // Ticks still running or queued after Stop return without resetting anyone.
        if (!_running)
            return;

        List<byte[]>? timedOutPeers = null;
        var now = DateTime.UtcNow;

        // Find peers that have timed out (no packets for 150 seconds).
        // They are collected first and reset after the scan, and PeerTimedOut is
        // fired for each so the handshake manager can trigger immediate re-handshake.
        foreach (var kvp in _peers)
        {
            var peer = kvp.Value;
            var timeSinceActivity = now - peer.LastRxTime;

            // Only established peers time out. Peers still waiting for a handshake are left alone
            // even though their LastRxTime is old.
            if (peer.IsEstablished && timeSinceActivity > ConnectionTimeout)
            {
                timedOutPeers ??= new List<byte[]>();
                timedOutPeers.Add(kvp.Key);
            }
        }

        // Reset and signal each timed-out peer
        if (timedOutPeers != null)
        {
            // Resets and event handlers run only after the scan is complete, so changes a handler
            // makes to peers cannot alter which peers this tick selected.
            foreach (var peerKey in timedOutPeers)
            {
                ResetPeer(peerKey);
                PeerTimedOut?.Invoke(this, peerKey);
            }
        }
    }
}
