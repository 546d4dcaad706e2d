using System.Collections.Concurrent;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Manages key rotation for WireGuard sessions
/// </summary>
public class KeyRotationManager
{
    /// <summary>
    /// Peers are looked up through _comparer rather than by array reference, so the caller need not
    /// pass the same array instance each time.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], KeyRotationState> _peerKeyStates = new(_comparer);
    private Timer? _keyRotationTimer;
    private volatile bool _running = false;
    private readonly object _timerLock = new();
    
    private static readonly ByteArrayComparer _comparer = new();
    private static readonly TimeSpan RekeyAfterTime = TimeSpan.FromMinutes(3);
    private static readonly TimeSpan RekeyAttemptTime = TimeSpan.FromSeconds(WireGuardConstants.REKEY_ATTEMPT_TIME);
    private static readonly TimeSpan RejectAfterTime = TimeSpan.FromMinutes(10);
    private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Event raised when a key rotation is needed for a peer
    /// </summary>
    public event EventHandler<byte[]>? KeyRotationNeeded;

    /// <summary>
    /// Start the key rotation manager
    /// </summary>
    public void Start()
    {
        lock (_timerLock)
        {
            if (_running) return;
            
            _running = true;
            // A due time of zero runs the first check at once, then every 5 seconds.
            _keyRotationTimer = new Timer(CheckKeyRotation, null, TimeSpan.Zero, CheckInterval);
        }
    }

    /// <summary>
    /// Stop the key rotation manager
    /// </summary>
    public void Stop()
    {
        lock (_timerLock)
        {
            if (!_running) return;
            
            _running = false;
            _keyRotationTimer?.Dispose();
            _keyRotationTimer = null;
            // Stopping also drops every peer's state, so peers must be initialized again after a
            // later Start.
            _peerKeyStates.Clear();
        }
    }

    /// <summary>
    /// Initialize key rotation state for a peer
    /// </summary>
    public void InitializePeer(byte[] peerPublicKey, byte[] sendKey, byte[] recvKey)
    {
        // Next's upper bound is exclusive, so the jitter is -15 to +15 seconds. The time rekey
        // then falls between 2:45 and 3:15 after session start, which keeps peers from rekeying in
        // step.
        var jitter = Random.Shared.Next(-15, 16); // ±15 seconds jitter
        // Calling this again for a known peer replaces its whole state, resetting counts and start
        // time. The keys are cloned so that later changes to the caller's arrays do not reach this
        // state.
        _peerKeyStates[peerPublicKey] = new KeyRotationState
        {
            SendKey = (byte[])sendKey.Clone(),
            RecvKey = (byte[])recvKey.Clone(),
            SessionStartTime = DateTime.UtcNow,
            LastSendTime = DateTime.UtcNow,
            LastRecvTime = DateTime.UtcNow,
            SendCount = 0,
            RecvCount = 0,
            NeedsRotation = false,
            RekeyJitter = TimeSpan.FromSeconds(jitter)
        };
    }

    /// <summary>
    /// Record a packet send for key rotation tracking
    /// </summary>
    public void RecordSend(byte[] peerPublicKey)
    {
        if (_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            state.LastSendTime = DateTime.UtcNow;
            // The counts use Interlocked because sends and receives can be recorded from several
            // threads. The timestamps are plain stores.
            Interlocked.Increment(ref state.SendCount);
        }
    }

    /// <summary>
    /// Record a packet receive for key rotation tracking
    /// </summary>
    public void RecordRecv(byte[] peerPublicKey)
    {
        if (_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            state.LastRecvTime = DateTime.UtcNow;
            Interlocked.Increment(ref state.RecvCount);
        }
    }

    /// <summary>
    /// Check if keys need rotation for a peer
    /// </summary>
    public bool ShouldInitiateRekey(byte[] peerPublicKey)
    {
        // An unknown peer never asks for a rekey, while ShouldReject refuses it.
        if (!_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            return false;
        }

        // Check if explicitly marked for rotation
        if (state.NeedsRotation)
        {
            return true;
        }

        // Check time-based rotation (with jitter)
        var rekeyTimeWithJitter = RekeyAfterTime + state.RekeyJitter;
        // The age is measured from session start, not from the last packet.
        if (DateTime.UtcNow - state.SessionStartTime >= rekeyTimeWithJitter)
        {
            return true;
        }

        // Check packet count-based rotation (WireGuard limit: 2^60 packets)
        const ulong PACKET_LIMIT = 1UL << 60;
        // 2^60 is 1,152,921,504,606,846,976 packets in either direction.
        if (state.SendCountUlong >= PACKET_LIMIT || state.RecvCountUlong >= PACKET_LIMIT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Check if we should reject a packet due to expired keys
    /// </summary>
    public bool ShouldReject(byte[] peerPublicKey)
    {
        if (!_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            return true;
        }

        // Reject if key-rotation window is exceeded
        if (DateTime.UtcNow - state.SessionStartTime >= RejectAfterTime)
        {
            // The 10 minute reject age takes no jitter, unlike the rekey age.
            return true;
        }

        // Reject if nonce counter has reached REJECT_AFTER_MESSAGES
        const ulong REJECT_MESSAGES = 0xFFFFFFFFFFFFFFF0;
        if (state.SendCountUlong >= REJECT_MESSAGES || state.RecvCountUlong >= REJECT_MESSAGES)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mark a peer for key rotation
    /// </summary>
    public void MarkForRotation(byte[] peerPublicKey)
    {
        if (_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            state.NeedsRotation = true;
        }
    }

    /// <summary>
    /// Update keys for a peer after successful rotation
    /// </summary>
    public void RotateKeys(byte[] peerPublicKey, byte[] newSendKey, byte[] newRecvKey)
    {
        if (_peerKeyStates.TryGetValue(peerPublicKey, out var state))
        {
            state.SendKey = (byte[])newSendKey.Clone();
            state.RecvKey = (byte[])newRecvKey.Clone();
            state.SessionStartTime = DateTime.UtcNow;
            // Only keys, start time, counts and the flag are reset. Last send and receive times
            // and the jitter carry over.
            Interlocked.Exchange(ref state.SendCount, 0);
            Interlocked.Exchange(ref state.RecvCount, 0);
            state.NeedsRotation = false;
        }
    }

    /// <summary>
    /// Remove a peer from rotation management
    /// </summary>
    public void ClearPeer(byte[] peerPublicKey)
    {
        _peerKeyStates.TryRemove(peerPublicKey, out _);
    }

    /// <summary>
    /// Clear all peer rotation states
    /// </summary>
    public void ClearAllPeers()
    {
        _peerKeyStates.Clear();
    }

    /// <summary>
    /// Get state for a peer for debugging
    /// </summary>
    public KeyRotationState? GetPeerState(byte[] peerPublicKey)
    {
        return _peerKeyStates.TryGetValue(peerPublicKey, out var state) ? new KeyRotationState
        {
            SendKey = (byte[])state.SendKey.Clone(),
            RecvKey = (byte[])state.RecvKey.Clone(),
            SessionStartTime = state.SessionStartTime,
            LastSendTime = state.LastSendTime,
            LastRecvTime = state.LastRecvTime,
            SendCount = Interlocked.Read(ref state.SendCount),
            RecvCount = Interlocked.Read(ref state.RecvCount),
            NeedsRotation = state.NeedsRotation
        } : null;
    }

    private void CheckKeyRotation(object? state)
    {
        // A callback already queued can still run after Stop, and this returns early.
        if (!_running) return;

        // Peers are collected first and the event is raised after the scan. The list is allocated
        // only when some peer needs rotation.
        List<byte[]>? peersNeedingRotation = null;
        var now = DateTime.UtcNow;
        
        foreach (var kvp in _peerKeyStates)
        {
            var keyState = kvp.Value;
            var rekeyTime = RekeyAfterTime + keyState.RekeyJitter;
            // Despite the name, this is the age since session start, the same rule
            // ShouldInitiateRekey uses.
            var sinceLastUse = now - keyState.SessionStartTime;

            // Check if rotation is needed
            const ulong PACKET_LIMIT = 1UL << 60;
            bool needsRotation = keyState.NeedsRotation ||
                               sinceLastUse >= rekeyTime ||
                               keyState.SendCountUlong >= PACKET_LIMIT ||
                               keyState.RecvCountUlong >= PACKET_LIMIT;

            if (needsRotation)
            {
                peersNeedingRotation ??= new();
                peersNeedingRotation.Add(kvp.Key);
            }
        }

        // Notify about peers needing rotation
        if (peersNeedingRotation != null)
        {
            foreach (var peerKey in peersNeedingRotation)
            {
                try
                {
                    // A peer is reported again every 5 seconds until RotateKeys clears its flag
                    // and resets its start time and counts, so handlers must tolerate repeats.
                    KeyRotationNeeded?.Invoke(this, peerKey);
                }
                catch (Exception)
                {
                    // Ignore event handler exceptions to prevent timer failure
                }
            }
        }
    }

    public class KeyRotationState
    {
        public byte[] SendKey { get; set; } = [];
        public byte[] RecvKey { get; set; } = [];
        public DateTime SessionStartTime { get; set; }
        public DateTime LastSendTime { get; set; }
        public DateTime LastRecvTime { get; set; }
        /// <summary>
        /// These are fields, not properties, so Interlocked can take them by ref.
        /// </summary>
        public long SendCount;
        public long RecvCount;
        public bool NeedsRotation { get; set; }
        public TimeSpan RekeyJitter { get; set; } = TimeSpan.Zero;
        
        /// <summary>
        /// The counts are read as unsigned so they compare directly against the ulong limits.
        /// </summary>
        public ulong SendCountUlong => (ulong)Interlocked.Read(ref SendCount);
        public ulong RecvCountUlong => (ulong)Interlocked.Read(ref RecvCount);
    }
}
