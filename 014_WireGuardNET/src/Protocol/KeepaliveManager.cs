/*
 * Checks every second which peers need a keepalive and raises SendKeepalive for each of them. Each
 * peer's state is keyed by public key and holds its interval in seconds, its last data send and
 * its last keepalive. Callers report traffic through PacketSent and session changes through
 * SessionEstablished and SessionReset. Peers with an interval of zero or less never get
 * keepalives. Events are raised after the scan, and after each one the peer's keepalive time is
 * stamped.
 */
using System.Collections.Concurrent;
using System.Diagnostics;

namespace WireGuard.NET.Protocol;

public class KeepaliveManager
{
    private static readonly ByteArrayComparer _comparer = new();

    /// <summary>
    /// Keyed by public-key arrays through _comparer.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], KeepaliveState> _peerKeepalives = new(_comparer);
    private Timer? _keepaliveTimer;
    /// <summary>
    /// volatile so the timer callback sees the flag Stop clears; a tick that has already passed its
    /// check may still finish after Stop.
    /// </summary>
    private volatile bool _running;

    public event EventHandler<byte[]>? SendKeepalive;

    public void Start()
    {
        if (_running)
            return;

        _running = true;
        // The first check runs one second after Start, then every second.
        _keepaliveTimer = new Timer(CheckKeepalives, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
    }

    public void Stop()
    {
        if (!_running)
            return;

        _running = false;

        _keepaliveTimer?.Dispose();
        _keepaliveTimer = null;
    }

    public void AddPeer(byte[] publicKey, int persistentKeepalive = 0)
    {
        // Replaces any existing state for the key, so the peer is reset to not established with
        // all times at MinValue.
        _peerKeepalives[publicKey] = new KeepaliveState
        {
            PersistentKeepalive = persistentKeepalive,
            LastPacketSent = DateTime.MinValue, // Never sent a packet
            LastPacketReceived = DateTime.MinValue,
            LastKeepaliveSent = DateTime.MinValue,
            SessionEstablished = false // Start with session not established
        };
    }

    public void RemovePeer(byte[] publicKey)
    {
        _peerKeepalives.TryRemove(publicKey, out _);
    }

    public void PacketReceived(byte[] publicKey)
    {
        // Keys that were never added are ignored here and in the other update methods.
        if (_peerKeepalives.TryGetValue(publicKey, out var state))
        {
            state.LastPacketReceived = DateTime.UtcNow;
        }
    }

    public void PacketSent(byte[] publicKey)
    {
        if (_peerKeepalives.TryGetValue(publicKey, out var state))
        {
            state.LastPacketSent = DateTime.UtcNow;
        }
    }

    public void SessionEstablished(byte[] publicKey)
    {
        if (_peerKeepalives.TryGetValue(publicKey, out var state))
        {
            state.SessionEstablished = true;
            // Without this baseline, the MinValue times would make the next tick send at once;
            // with it, the first keepalive waits one full interval.
            state.LastPacketSent = DateTime.UtcNow; // Set baseline for keepalive timing
        }
    }

    public void SessionReset(byte[] publicKey)
    {
        if (_peerKeepalives.TryGetValue(publicKey, out var state))
        {
            // The times are kept, so the peer falls under the pre-session rule, timed from its
            // last send.
            state.SessionEstablished = false;
        }
    }

    private void CheckKeepalives(object? state)
    {
        try
        {
            CheckKeepalivesCore();
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"[KeepaliveManager] Unhandled exception in CheckKeepalives timer: {ex}");
        }
    }

    private void CheckKeepalivesCore()
    {
        List<byte[]>? keepalivesNeeded = null;

        if (!_running)
            return;

        var now = DateTime.UtcNow;

        foreach (var kvp in _peerKeepalives)
        {
            var publicKey = kvp.Key;
            var keepaliveState = kvp.Value;

            if (keepaliveState.PersistentKeepalive > 0)
            {
                // Only send when session is established, persistent keepalive is configured,
                // and the tunnel has been idle for the keepalive interval
                if (keepaliveState.SessionEstablished)
                {
                    // Idle time runs from the later of the last data send and the last keepalive.
                    // Example: with interval 25, last data at 10:00:00 and last keepalive at
                    // 09:59:50, the tick at 10:00:25 sends one.
                    var lastActivity = keepaliveState.LastPacketSent > keepaliveState.LastKeepaliveSent
                        ? keepaliveState.LastPacketSent
                        : keepaliveState.LastKeepaliveSent;

                    // MinValue means nothing was ever sent, so a keepalive is queued right away.
                    if (lastActivity == DateTime.MinValue || (now - lastActivity).TotalSeconds >= keepaliveState.PersistentKeepalive)
                    {
                        // Queue keepalive to be sent after iteration
                        keepalivesNeeded ??= new List<byte[]>();
                        keepalivesNeeded.Add(publicKey);
                    }
                    // Established peers skip the pre-session rule below.
                    continue;
                }

                // Before session is established (during/after handshake), 
                // retry keepalive if we haven't sent anything recently
                var lastActivityOrKeepalive = keepaliveState.LastPacketSent > keepaliveState.LastKeepaliveSent
                    ? keepaliveState.LastPacketSent
                    : keepaliveState.LastKeepaliveSent;

                // Send keepalive if it's been at least 2x keepalive interval since last activity
                // This gives time for the handshake response to arrive before retrying
                var retryInterval = keepaliveState.PersistentKeepalive * 2;
                // Before a session, the wait is twice the interval, so 25 gives 50 seconds. A peer
                // just added, with both times at MinValue, is queued on the first tick.
                if (lastActivityOrKeepalive == DateTime.MinValue ||
                    (now - lastActivityOrKeepalive).TotalSeconds >= retryInterval)
                {
                    keepalivesNeeded ??= new List<byte[]>();
                    keepalivesNeeded.Add(publicKey);
                }
            }
        }

        // Send keepalives after iterating over the peers
        if (keepalivesNeeded != null)
        {
            // Raised after the scan, outside the enumeration, so handlers may change the
            // dictionary.
            foreach (var publicKey in keepalivesNeeded)
            {
                try
                {
                    SendKeepalive?.Invoke(this, publicKey);
                }
                catch (Exception ex)
                {
                    // Logs at most the first four key bytes as hex, and a failing handler does not
                    // stop the rest.
                    Debug.WriteLine($"[KeepaliveManager] Exception in SendKeepalive handler for peer {Convert.ToHexString(publicKey.AsSpan(0, Math.Min(4, publicKey.Length)))}: {ex.Message}");
                }

                // Track when we sent the keepalive to prevent immediate retransmission
                if (_peerKeepalives.TryGetValue(publicKey, out var keepaliveState))
                {
                    // Stamped after the handler returns, even if it threw; a peer removed in the
                    // meantime is skipped.
                    keepaliveState.LastKeepaliveSent = DateTime.UtcNow;
                }
            }
        }
    }

    private class KeepaliveState
    {
        /// <summary>
        /// Interval in seconds, compared against TotalSeconds of idle time.
        /// </summary>
        public int PersistentKeepalive { get; set; }
        public DateTime LastPacketReceived { get; set; }
        public DateTime LastPacketSent { get; set; }
        public DateTime LastKeepaliveSent { get; set; }
        public bool SessionEstablished { get; set; }
    }
}
