using System.Collections.Concurrent;
using System.Diagnostics;
using WireGuard.NET.Protocol.Noise;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Tracks at most one pending initiation per peer public key, retrying on a rising schedule and
/// giving up after 90 s.
/// </summary>
public class HandshakeManager : IDisposable
{
    private static readonly ByteArrayComparer _comparer = new();

    // We use millisecond precision to handle sub-second retry intervals
    private static readonly TimeSpan[] RetryIntervals = new[]
    {
        TimeSpan.FromMilliseconds(250), // First retry after 250ms
        TimeSpan.FromMilliseconds(500), // Second retry after 500ms
        TimeSpan.FromSeconds(1),        // Third retry after 1s
        TimeSpan.FromSeconds(2),        // Fourth retry after 2s
        TimeSpan.FromSeconds(5),        // Fifth retry after 5s
    };

    // DERP fallback delay: if we're on UDP and haven't received a handshake response
    // after this long, also emit DerpFallbackNeeded so we establish a DERP session
    private static readonly TimeSpan DerpFallbackDelay = TimeSpan.FromSeconds(5);

    /// <summary>
    /// The comparer makes keys match by content, not by array reference.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], PendingHandshake> _pendingHandshakes = new(_comparer);
    private Timer? _handshakeTimer;
    private volatile bool _running;

    public event EventHandler<(byte[] PeerPublicKey, byte[] InitiationMessage)>? SendHandshakeMessage;
    public event EventHandler<byte[]>? HandshakeTimedOut;
    public event EventHandler<byte[]>? HandshakeRetryNeeded;  // Retry with message that needs to be sent
    public event EventHandler<byte[]>? DerpFallbackNeeded;  // Peer has DERP route, should use it

    // Every 200ms, we check to see whether the time since we sent the last initiation has passed some threshold
    // that requires us to send an initiation again. The threshold grows after each attempt until we hit the
    // maximum attempt rate of once per five seconds, and we give up once the handshake has been pending too long.
    public void Start()
    {
        if (_running)
            return;

        _running = true;
        // The first tick runs immediately, then every 200 ms. A retry can fire up to one tick
        // after its interval elapses.
        _handshakeTimer = new Timer(CheckHandshakes, null, TimeSpan.Zero, TimeSpan.FromMilliseconds(200));
    }

    public void Stop()
    {
        if (!_running)
            return;

        _running = false;

        _handshakeTimer?.Dispose();
        _handshakeTimer = null;

        // Pending states are disposed, and HandshakeTimedOut is not raised for them.
        DisposeAllPendingStates();
        _pendingHandshakes.Clear();
    }

    public void InitiateHandshake(byte[] peerPublicKey, byte[] initiationMessage, NoiseHandshakeState handshakeState, uint localIndex, bool isDerpInitiated = false)
    {
        var pending = new PendingHandshake
        {
            PeerPublicKey = peerPublicKey,
            Message = initiationMessage,
            HandshakeState = handshakeState,
            LocalIndex = localIndex,
            StartTime = DateTime.UtcNow,
            LastSendTime = DateTime.UtcNow,
            RetryCount = 0,
            DerpFallbackFired = isDerpInitiated, // If already DERP-initiated, no need to fire fallback
            IsDerpInitiated = isDerpInitiated
        };

        // Replaces any earlier entry for this peer, restarting the 90 s timeout and the retry
        // count.
        _pendingHandshakes[peerPublicKey] = pending;

        // Send handshake message
        SendHandshakeMessage?.Invoke(this, (peerPublicKey, initiationMessage));
    }

    public void UpdateHandshakeMessage(byte[] peerPublicKey, byte[] newMessage, NoiseHandshakeState newState, uint localIndex)
    {
        // StartTime and RetryCount are kept. With nothing pending, newState is not stored and
        // stays with the caller.
        if (_pendingHandshakes.TryGetValue(peerPublicKey, out var pending))
        {
            pending.HandshakeState.Dispose();
            pending.Message = newMessage;
            pending.HandshakeState = newState;
            pending.LocalIndex = localIndex;
        }
    }

    public bool HandleResponse(byte[] peerPublicKey, out NoiseHandshakeState? handshakeState, out uint localIndex)
    {
        // The state is handed to the caller undisposed; ClearHandshake disposes instead.
        if (_pendingHandshakes.TryRemove(peerPublicKey, out var pending))
        {
            handshakeState = pending.HandshakeState;
            localIndex = pending.LocalIndex;
            return true;
        }

        handshakeState = null;
        localIndex = 0;
        return false;
    }

    public bool IsHandshakePending(byte[] peerPublicKey)
    {
        return _pendingHandshakes.ContainsKey(peerPublicKey);
    }

    public bool IsPendingDerpInitiated(byte[] peerPublicKey)
    {
        return _pendingHandshakes.TryGetValue(peerPublicKey, out var pending) && pending.IsDerpInitiated;
    }

    public void ClearHandshake(byte[] peerPublicKey)
    {
        if (_pendingHandshakes.TryRemove(peerPublicKey, out var pending))
        {
            pending.HandshakeState.Dispose();
        }
    }

    public byte[]? GetPendingMessage(byte[] peerPublicKey)
    {
        return _pendingHandshakes.TryGetValue(peerPublicKey, out var pending) ? pending.Message : null;
    }

    public uint? GetPendingLocalIndex(byte[] peerPublicKey)
    {
        return _pendingHandshakes.TryGetValue(peerPublicKey, out var pending) ? pending.LocalIndex : null;
    }

    public int GetRetryCount(byte[] peerPublicKey)
    {
        return _pendingHandshakes.TryGetValue(peerPublicKey, out var pending) ? pending.RetryCount : 0;
    }

    public void ClearAllHandshakes()
    {
        DisposeAllPendingStates();
        _pendingHandshakes.Clear();
    }

    private void DisposeAllPendingStates()
    {
        foreach (var kvp in _pendingHandshakes)
        {
            kvp.Value.HandshakeState?.Dispose();
        }
    }

    public void Dispose()
    {
        Stop();
    }

    private void CheckHandshakes(object? state)
    {
        try
        {
            // Runs on a thread-pool timer, where an unhandled exception would end the process. A
            // throwing handler skips the rest of that tick's events.
            CheckHandshakesCore();
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"[HandshakeManager] Unhandled exception in CheckHandshakes timer: {ex}");
        }
    }

    private void CheckHandshakesCore()
    {
        List<byte[]>? retryNeeded = null;
        List<byte[]>? timedOut = null;
        List<byte[]>? derpFallbackNeeded = null;

        // A tick already queued can still run after Stop.
        if (!_running)
            return;

        var now = DateTime.UtcNow;

        foreach (var kvp in _pendingHandshakes)
        {
            var peerPublicKey = kvp.Key;
            var pending = kvp.Value;

            var timeSinceLastSend = now - pending.LastSendTime;
            var timeSinceStart = now - pending.StartTime;

            // Check for timeout (90 seconds total)
            if (timeSinceStart > TimeSpan.FromSeconds(WireGuardConstants.REKEY_ATTEMPT_TIME))
            {
                if (timedOut == null)
                    timedOut = new List<byte[]>();
                timedOut.Add(peerPublicKey);
                // Removing while enumerating is permitted by ConcurrentDictionary.
                if (_pendingHandshakes.TryRemove(peerPublicKey, out var removedState))
                    removedState.HandshakeState.Dispose();
                continue;
            }

            // DERP fallback: after DerpFallbackDelay, if we haven't received a response,
            // also try establishing a DERP session so we have a fallback path ready
            if (!pending.DerpFallbackFired && timeSinceStart >= DerpFallbackDelay && !pending.IsDerpInitiated)
            {
                pending.DerpFallbackFired = true;
                derpFallbackNeeded ??= new List<byte[]>();
                derpFallbackNeeded.Add(peerPublicKey);
            }

            // Check if we need to retry
            if (timeSinceLastSend >= RetryIntervals[Math.Min(pending.RetryCount, RetryIntervals.Length - 1)])
            {
                pending.RetryCount++;
                // Stamped here, before the handler resends, so a slow handler does not cause a
                // double retry.
                pending.LastSendTime = now;

                if (retryNeeded == null)
                    retryNeeded = new List<byte[]>();
                retryNeeded.Add(peerPublicKey);
            }
        }

        // Fire DERP fallback events
        if (derpFallbackNeeded != null)
        {
            foreach (var peerPublicKey in derpFallbackNeeded)
            {
                DerpFallbackNeeded?.Invoke(this, peerPublicKey);
            }
        }

        // Fire retry events
        if (retryNeeded != null)
        {
            foreach (var peerPublicKey in retryNeeded)
            {
                // This will be handled by the protocol handler to re-encrypt and resend
                HandshakeRetryNeeded?.Invoke(this, peerPublicKey);
            }
        }

        // Fire timeout events
        if (timedOut != null)
        {
            foreach (var peerPublicKey in timedOut)
            {
                HandshakeTimedOut?.Invoke(this, peerPublicKey);
            }
        }
    }

    private class PendingHandshake
    {
        public byte[] PeerPublicKey { get; set; } = Array.Empty<byte>();
        public byte[] Message { get; set; } = Array.Empty<byte>();
        /// <summary>
        /// InitiateHandshake always sets this.
        /// </summary>
        public NoiseHandshakeState HandshakeState { get; set; } = null!;
        public DateTime StartTime { get; set; }
        public DateTime LastSendTime { get; set; }
        public int RetryCount { get; set; }
        public uint LocalIndex { get; set; }
        public bool DerpFallbackFired { get; set; }
        public bool IsDerpInitiated { get; set; }
    }
}
