using WireGuard.NET;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using WireGuard.NET.Crypto;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Represents a WireGuard peer with transport support
/// </summary>
public class WireGuardPeer : IDisposable
{
    private ulong _rxBytes;
    private ulong _txBytes;
    private byte[]? _lastInitiationTimestamp;

    private WireGuardTransport? _transport;
    private readonly object _lock = new();
    private bool _isDerpConnected;
    private bool _isTcpConnected;
    private bool _isWebSocketConnected;

    /// <summary>
    /// Decrypted plaintext packets buffered while waiting for a handshake to
    /// complete. <see cref="Protocol.AllowedIPsFilter"/> source-validation is
    /// applied by the caller at drain time.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentQueue<byte[]> _pendingPackets
        = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();
    private int _pendingPacketCount;

    private const int MaxPendingPackets = 256;

    public byte[] PublicKey { get; }
    public byte[]? PresharedKey { get; set; }
    public IPEndPoint? Endpoint { get; set; }
    public int PersistentKeepalive { get; set; }
    public DateTime LastHandshake { get; set; }
    public DateTime LastRxTime { get; set; }
    public DateTime LastTxTime { get; set; }
    public ulong RxBytes
    {
        get => Interlocked.Read(ref _rxBytes);
        set => Interlocked.Exchange(ref _rxBytes, value);
    }
    public ulong TxBytes
    {
        get => Interlocked.Read(ref _txBytes);
        set => Interlocked.Exchange(ref _txBytes, value);
    }

    /// <summary>
    /// Local session index (assigned by us during handshake)
    /// </summary>
    public uint LocalIndex { get; set; }

    /// <summary>
    /// Remote session index (assigned by peer during handshake)
    /// </summary>
    public uint RemoteIndex { get; set; }

    /// <summary>
    /// Whether the peer handshake is complete
    /// </summary>
    public bool IsEstablished { get; set; }

    /// <summary>
    /// The last known UDP endpoint for this peer.
    /// </summary>
    public IPEndPoint? LastKnownUdpEndpoint { get; set; }

    // ---------------------------------------------------------------
    // Initiation replay protection
    // Tracks the highest TAI64N timestamp ever processed for this peer
    // to prevent replay of old handshake initiations.
    // ---------------------------------------------------------------

    /// <summary>
    /// Updates the last seen initiation timestamp only if the new one is strictly greater (monotonic).
    /// Returns true if accepted (fresh), false if it's old / replay.
    /// </summary>
    public bool TryUpdateLastInitiationTimestamp(ReadOnlySpan<byte> tai64n)
    {
        if (tai64n.Length != 12)
            return false;

        lock (_lock)
        {
            // Equal timestamps are rejected as well as older ones. Until the first acceptance the
            // field is null, so the first 12-byte value is always accepted.
            if (_lastInitiationTimestamp is not null
                && tai64n.SequenceCompareTo(_lastInitiationTimestamp) <= 0)
            {
                return false;
            }
            // Copied because the span's memory belongs to the caller.
            _lastInitiationTimestamp = tai64n.ToArray();
            return true;
        }
    }

    /// <summary>
    /// Per-peer AllowedIPs filter used to validate inner packet sources.
    /// </summary>
    public AllowedIPsFilter AllowedIPs { get; } = new();

    /// <summary>
    /// Previous transports kept briefly for in-flight data messages.
    /// Each entry is (transport, expiry). Entries past their expiry are pruned.
    /// </summary>
    private readonly System.Collections.Generic.List<(WireGuardTransport transport, DateTime retiredAt)> _retiredTransports = new();
    private const int MaxRetiredTransports = 2;

    /// <summary>How long a retired transport stays available for decryption before being pruned.</summary>
    private static readonly TimeSpan PreviousTransportTtl = TimeSpan.FromSeconds(30);

    private bool _disposed;

    public WireGuardPeer(byte[] publicKey)
    {
        if (publicKey.Length != 32)
            throw new ArgumentException("PublicKey must be 32 bytes", nameof(publicKey));
        PublicKey = publicKey.Clone() as byte[] ?? throw new InvalidOperationException("Key clone failed");
    }

    /// <summary>
    /// Install a fresh transport with the given send/recv keys.
    /// If a transport already exists, it is kept in the retired list so
    /// in-flight data packets encrypted with the old keys can still be decrypted.
    /// </summary>
    public void SetTransport(byte[] sendKey, byte[] recvKey, bool isDerpConnected = false)
    {
        // Important: call WireGuardTransport *methods*/ctor while holding the peer lock,
        // to avoid races with ResetTransport()/Dispose() and to ensure index/key swap is atomic.
        lock (_lock)
        {
            if (_transport is not null)
            {
                // Retired rather than disposed so packets already in flight under the old keys can
                // still be decrypted.
                RetireCurrentTransport();
            }

            _transport = new WireGuardTransport(sendKey, recvKey);
            _isDerpConnected = isDerpConnected;
        }
    }

    private void RetireCurrentTransport()
    {
        if (_transport is null) return;
        // Add to retirement list with expiry time
        PruneRetiredTransports();
        // Newest goes first, at index 0. The second tuple element holds the expiry (now + 30 s),
        // not the retirement time.
        _retiredTransports.Insert(0, (_transport, DateTime.UtcNow + PreviousTransportTtl));
        // Trim excess entries beyond capacity (dispose the evicted ones)
        while (_retiredTransports.Count > MaxRetiredTransports)
        {
            // Beyond two entries the oldest, at the end, is removed and disposed. A third rotation
            // within 30 s therefore drops the first retired transport early.
            var last = _retiredTransports[^1];
            _retiredTransports.RemoveAt(_retiredTransports.Count - 1);
            last.transport.Dispose();
        }
    }

    /// <summary>Remove retired transports past their expiry.</summary>
    private void PruneRetiredTransports()
    {
        var now = DateTime.UtcNow;
        // Walks backwards so RemoveAt doesn't shift entries not yet visited. Both shown callers
        // hold _lock.
        for (int i = _retiredTransports.Count - 1; i >= 0; i--)
        {
            if (now > _retiredTransports[i].retiredAt)
            {
                _retiredTransports[i].transport.Dispose();
                _retiredTransports.RemoveAt(i);
            }
        }
    }

    /// <summary>True when a transport has been configured.</summary>
    public bool HasTransport => _transport is not null;

    /// <summary>Last received nonce from this peer (replay window diagnostics).</summary>
    public ulong LastReceivedCounter => _transport?.LastReceivedCounter ?? 0;

    /// <summary>Reset the replay window of the current transport.</summary>
    public void ResetReplayWindow()
    {
        lock (_lock)
        {
            if (_transport is null) return;
            _transport.ResetReplayWindow();
        }
    }

    /// <summary>Add a decrypted plaintext packet to be processed once the handshake completes.</summary>
    public bool TryEnqueuePendingPacket(byte[] packet)
    {
        // Bound queue size to avoid unbounded growth if handshake never completes.
        if (System.Threading.Interlocked.Increment(ref _pendingPacketCount) > MaxPendingPackets)
        {
            // Incrementing before enqueueing reserves the slot, so concurrent callers can't push
            // the count past 256. A refused packet gives its slot back.
            System.Threading.Interlocked.Decrement(ref _pendingPacketCount);
            return false; // caller should drop plaintext
        }

        _pendingPackets.Enqueue(packet);
        return true;
    }

    /// <summary>Drain pending plaintext packets after handshake completes. Caller is responsible
    /// for AllowedIPs source validation and routing.</summary>
    public List<byte[]> DrainPendingPackets()
    {
        var drained = new List<byte[]>();
        while (_pendingPackets.TryDequeue(out var packet))
        {
            drained.Add(packet);
        }
        // Reset counter (safe because we've drained the queue)
        Interlocked.Exchange(ref _pendingPacketCount, 0);
        return drained;
    }

    /// <summary>Number of pending plaintext packets awaiting handshake completion.</summary>
    public int PendingPacketCount => Volatile.Read(ref _pendingPacketCount);

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed) return;
        if (disposing)
        {
            lock (_lock)
            {
                _transport?.Dispose();
                foreach (var (t, _) in _retiredTransports) t.Dispose();
                _retiredTransports.Clear();
            }
        }
        _disposed = true;
    }

    /// <summary>
    /// Whether this peer's endpoint is reachable via DERP relay.
    /// </summary>
    public bool IsDerpConnected
    {
        get => Volatile.Read(ref _isDerpConnected);
        set => Volatile.Write(ref _isDerpConnected, value);
    }

    /// <summary>
    /// Whether this peer's endpoint is reachable via TCP.
    /// </summary>
    public bool IsTcpConnected
    {
        get => Volatile.Read(ref _isTcpConnected);
        set => Volatile.Write(ref _isTcpConnected, value);
    }

    /// <summary>
    /// Whether this peer's endpoint is reachable via WebSocket.
    /// </summary>
    public bool IsWebSocketConnected
    {
        get => Volatile.Read(ref _isWebSocketConnected);
        set => Volatile.Write(ref _isWebSocketConnected, value);
    }

    /// <summary>
    /// Encrypt a packet using the transport keys
    /// </summary>
    public byte[] EncryptPacket(byte[] plaintextPacket, uint localIndex)
    {
        WireGuardTransport transport;
        lock (_lock)
        {
            // The transport is read and used under the lock, so ResetTransport or Dispose cannot
            // zero its keys while it encrypts the packet.
            transport = _transport ?? throw new InvalidOperationException("Transport not initialized");

            // Counts the plaintext length, before encryption.
            Interlocked.Add(ref _txBytes, (ulong)plaintextPacket.Length);
            LastTxTime = DateTime.UtcNow;
            return transport.EncryptPacket(plaintextPacket, localIndex);
        }
    }

    /// <summary>
    /// Decrypt a packet using the transport keys
    /// </summary>
    public byte[] DecryptPacket(byte[] encryptedPacket, out uint remoteIndex)
    {
        WireGuardTransport transport;
        lock (_lock)
        {
            transport = _transport ?? throw new InvalidOperationException("Transport not initialized");

            // Counts the encrypted length before decryption, so packets that fail to decrypt are
            // counted too.
            Interlocked.Add(ref _rxBytes, (ulong)encryptedPacket.Length);
            LastRxTime = DateTime.UtcNow;
            return transport.DecryptPacket(encryptedPacket, out remoteIndex);
        }
    }

    /// <summary>
    /// Try to decrypt a data-message using each recently-retired transport in turn.
    /// Used to recover in-flight data packets sent under the prior session.
    /// </summary>
    public byte[]? TryDecryptWithPreviousTransport(byte[] encryptedPacket, out uint remoteIndex)
    {
        remoteIndex = 0;
        // Snapshot retired transports and decrypt under the lock, so SetTransport, ResetTransport
        // or Dispose cannot zero a transport's keys while it decrypts.
        List<(WireGuardTransport transport, DateTime expiry)> retiredSnapshot;
        lock (_lock)
        {
            PruneRetiredTransports();
            if (_retiredTransports.Count == 0) return null;
            // The newest retired transport is tried first.
            retiredSnapshot = new List<(WireGuardTransport, DateTime)>(_retiredTransports);
            foreach (var (t, _) in retiredSnapshot)
            {
                try
                {
                    // Any exception moves on to the next transport. If all fail, the method returns
                    // null with remoteIndex 0. On success the plaintext length is counted.
                    var plain = t.DecryptPacket(encryptedPacket, out remoteIndex);
                    Interlocked.Add(ref _rxBytes, (ulong)plain.Length);
                    LastRxTime = DateTime.UtcNow;
                    return plain;
                }
                catch
                {
                    // Try next retired transport.
                    continue;
                }
            }
        }
        remoteIndex = 0;
        return null;
    }

    /// <summary>
    /// Reset transport (for new handshake)
    /// </summary>
    public void ResetTransport()
    {
        lock (_lock)
        {
            // Unlike SetTransport, this disposes the current transport and all retired ones.
            // Packets in flight under old keys can no longer be decrypted.
            _transport?.Dispose();
            foreach (var (t, _) in _retiredTransports) t.Dispose();
            _retiredTransports.Clear();
            _transport = null;
        }
    }
}
