/*
 * Runs a WireGuard endpoint in user space. Packets read from a TUN device are matched to a peer by
 * AllowedIPs, encrypted, and queued on a send channel; a single send loop writes them to UDP or
 * hands them to the DERP, TCP or WebSocket relays through events. Datagrams from the UDP socket,
 * and packets injected from relays, flow through their own channels into initiation, response,
 * data and cookie processing. Handshake state is tracked by local sender index in _indexToPeer,
 * with a per-peer reverse set in _peerToIndices, and completed handshakes install transport keys
 * on the WireGuardPeer and notify the keepalive, key-rotation and connection managers. Timers reap
 * stale mappings, log drop counters and probe DERP-connected peers for a direct path, while
 * per-peer backoff dictionaries limit retries; StartAsync wires and starts everything, and Stop
 * reverses it.
 */
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Channels;
using WireGuard.NET.Compression;
using WireGuard.NET.Keys;
using WireGuard.NET.Protocol;
using WireGuard.NET.Protocol.Noise;
using WireGuard.NET.Tun;

namespace WireGuard.NET;

/// <summary>
/// Immutable per-peer snapshot built by GetStatus. PublicKey is the Base64 form of the peer key,
/// and Endpoint is the current send endpoint's string form, or null when the peer has none.
/// </summary>
public record PeerStatus
{
    public string PublicKey { get; init; } = null!;
    public string? Endpoint { get; init; }
    public DateTime LastHandshake { get; init; }
    /// <summary>
    /// RxBytes and TxBytes are cast to long from the peer's own counters when GetStatus builds the
    /// snapshot.
    /// </summary>
    public long RxBytes { get; init; }
    public long TxBytes { get; init; }
    /// <summary>
    /// Copies the peer's IsDerpConnected flag, which means outbound data prefers the relay rather
    /// than direct UDP.
    /// </summary>
    public bool IsDerpConnected { get; init; }
}

/// <summary>
/// Snapshot returned by GetStatus: the running flag, the local public key in Base64, the configured
/// listen port, and one PeerStatus for each peer present in the table at the moment of the call.
/// </summary>
public record DeviceStatus
{
    public bool IsRunning { get; init; }
    public string PublicKey { get; init; } = null!;
    public int ListenPort { get; init; }
    public List<PeerStatus> Peers { get; init; } = new();
}

/// <summary>
/// Owns the main UDP socket (plus an optional dedicated send socket), the peer table, the index
/// maps and every background loop and timer. It is IDisposable because it holds sockets, timers,
/// handshake state and key material.
/// </summary>
public class WireGuardDevice : IDisposable
{
    /// <summary>
    /// Supplies the peers and TUN addresses read on each StartAsync. UpdateIPv6Address writes a new
    /// IPv6 address back into it, so a later TUN restart reapplies the updated address.
    /// </summary>
    private readonly WireGuardConfig _config;
    /// <summary>
    /// Built from the 32-byte private key checked in the constructor. Its public key seeds the
    /// cookie protector, validates MAC1 on incoming initiations, and takes part in the
    /// simultaneous-initiation tie-break.
    /// </summary>
    private readonly KeyPair _keyPair;
    /// <summary>
    /// Creates initiations and responses and reads incoming ones with the local private key. Its
    /// debug messages are forwarded to Log with a "[Handshake]" prefix.
    /// </summary>
    private readonly WireGuardHandshake _wireGuardHandshake;
    /// <summary>
    /// Tracks at most one pending initiation per peer (message, state, local index, and whether it
    /// went via DERP). Its events for send, retry, timeout and DERP fallback are subscribed in
    /// StartAsync and removed in Stop.
    /// </summary>
    private readonly HandshakeManager _handshakeManager;
    /// <summary>
    /// Receives the same _peers dictionary instance, so peers added or removed later are visible to
    /// it. It raises PeerTimedOut, which is handled by OnPeerTimedOut.
    /// </summary>
    private readonly ConnectionManager _connectionManager;
    /// <summary>
    /// Main socket bound to ListenPort. It serves the receive loop, handshakes, STUN probes and
    /// direct data sends, and is closed and nulled by Stop.
    /// </summary>
    private UdpClient? _udpClient;
    /// <summary>
    /// Created only by SetUdpOutboundInterface when a local IPv4 address is given. It is used only
    /// for encrypted data sends in SendEncryptedPacketDirect and SendUdpPacketAsync, and never for
    /// receiving.
    /// </summary>
    private UdpClient? _sendUdpClient;
    /// <summary>
    /// True only while the dedicated send socket was bound successfully; cleared when that socket
    /// is closed or its creation fails.
    /// </summary>
    private bool _useSendUdpClient;
    
    /// <summary>
    /// Optional callback invoked for each UDP Socket before we bind/send on it
    /// on Android. This lets the embedding app call android.net.VpnService.protect()
    /// so that our UDP flows bypass the VPN TUN (preventing routing loops when
    /// AllowedIPs covers the peer's own endpoint).
    /// </summary>
    public Action<Socket>? UdpSocketProtector { get; set; }

    /// <summary>
    /// Backing field for StunPublicEndpoint. It is written with Volatile.Write by the UDP process
    /// loop and read with Volatile.Read from other threads.
    /// </summary>
    private IPEndPoint? _stunPublicEndpoint;
    /// <summary>
    /// Public UDP endpoint discovered via STUN on the SAME socket WireGuard uses to
    /// send/receive encrypted packets. This guarantees that the (publicIP:port) mapping
    /// observed by the STUN server matches the mapping peers will see on our data packets,
    /// enabling reliable UDP hole punching. Null until the first STUN probe succeeds.
    /// </summary>
    public IPEndPoint? StunPublicEndpoint => Volatile.Read(ref _stunPublicEndpoint);
    /// <summary>
    /// Raised from HandleStunResponse when an accepted STUN mapping differs from the previous one.
    /// Exceptions thrown by handlers are caught and ignored.
    /// </summary>
    public event EventHandler<IPEndPoint?>? StunPublicEndpointChanged;
    /// <summary>
    /// Compared case-insensitively with the server of each accepted response, to decide whether the
    /// source-switch grace period applies.
    /// </summary>
    private string? _stunPublicEndpointSource; // "host:port" of STUN server that set the mapping
    /// <summary>
    /// Starts at DateTime.MinValue, so the first response finds the grace period long expired and
    /// is accepted from any server.
    /// </summary>
    private DateTime _stunPublicEndpointAt = DateTime.MinValue;
    /// <summary>
    /// Handle of the loop started by StartStunProbeLoop. It is not added to _runningTasks, so the
    /// loop ends through the cancellation token rather than through Stop's task wait.
    /// </summary>
    private Task? _stunProbeTask;
    /// <summary>
    /// Also serves as its own lock. SetStunServers replaces the contents, and StartStunProbeLoop
    /// copies them once per start, so changes take effect on the next StartAsync.
    /// </summary>
    private readonly List<string> _stunServers = new();
    /// <summary>
    /// Outstanding STUN requests, keyed by the transaction ID in hex, with their send time and
    /// "host:port" server string. Matching responses remove their entry, and entries older than 5 s
    /// are purged before each new request.
    /// </summary>
    private readonly ConcurrentDictionary<string, (DateTime SentAt, string Server)> _stunPending = new(StringComparer.Ordinal);

    /// <summary>
    /// True when the IPv6 dual-stack bind succeeded. It switches on the IPv4-mapped conversions
    /// done by NormalizeSendEndpoint and NormalizeReceiveEndpoint.
    /// </summary>
    private bool _isDualMode;
    private ITunDevice? _tunDevice;
    private readonly KeepaliveManager _keepaliveManager;
    private readonly KeyRotationManager _keyRotationManager;
    /// <summary>
    /// Initialized with the local public key. It records the MAC1 of each handshake sent over UDP,
    /// supplies stored cookies per endpoint, and processes incoming cookie replies.
    /// </summary>
    private readonly CookieProtector _cookieProtector;
    /// <summary>
    /// The same instance is handed to the handshake object as its peer rate limiter. Its cleanup is
    /// started and stopped together with the device.
    /// </summary>
    private readonly RateLimiter _rateLimiter;
    /// <summary>
    /// Created fresh by each StartAsync and passed to every loop; Stop cancels it, waits for the
    /// loops, then disposes it.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    private bool _disposed;
    /// <summary>
    /// Set true by StartAsync before any peer, timer or loop is started, and cleared first thing in
    /// Stop. The probing, injection and AddPeer paths check it.
    /// </summary>
    private bool _running;
    /// <summary>
    /// True only while Stop is tearing down. SendKeepalivePacket, ProbeDirectPath, TryProbeEndpoint
    /// and the inject methods refuse work during that time.
    /// </summary>
    private bool _stopping;
    /// <summary>
    /// Forwarded to TunDeviceFactory by CreateTunDevice.
    /// </summary>
    private readonly bool _useMockTunDevice;
    /// <summary>
    /// When set, decrypted IPv4 packets from a peer that are addressed outside the tunnel's own
    /// ranges are not written to the TUN device (see IsExitNodeTraffic).
    /// </summary>
    private bool _exitNodeMode;
    /// <summary>
    /// Reports whether SetUdpOutboundInterface managed to pin outbound UDP, either with a dedicated
    /// socket or with IP_UNICAST_IF.
    /// </summary>
    private bool _udpOutboundBound;
    /// <summary>
    /// Raw socket option number, cast to SocketOptionName in SetUdpOutboundInterface and
    /// ClearUdpOutboundInterface.
    /// </summary>
    private const int IP_UNICAST_IF = 31;

    /// <summary>
    /// Raised with a peer key and a complete WireGuard message for the embedder to relay.
    /// Throughout the class, whether any handler is attached is also the test for "DERP is
    /// available".
    /// </summary>
    public event EventHandler<(byte[] PeerPublicKey, byte[] Packet)>? SendPacketViaDerp;
    /// <summary>
    /// Used for handshakes and data only when the peer's IsTcpConnected flag is set and a handler
    /// is attached.
    /// </summary>
    public event EventHandler<(byte[] PeerPublicKey, byte[] Packet)>? SendPacketViaTcp;
    /// <summary>
    /// Used only when the peer's IsWebSocketConnected flag is set and a handler is attached; it is
    /// tried after DERP and TCP.
    /// </summary>
    public event EventHandler<(byte[] PeerPublicKey, byte[] Packet)>? SendPacketViaWebSocket;
    /// <summary>
    /// Levels used by this class are "DBG", "INF", "WRN" and "ERR".
    /// </summary>
    public event EventHandler<(string Level, string Message)>? OnLog;

    /// <summary>
    /// Called for each TUN packet after the multicast check. Returning false drops the packet
    /// before any peer lookup.
    /// </summary>
    public Func<byte[], bool>? OutboundPacketFilter { get; set; }
    /// <summary>
    /// Called with the peer key and the decrypted IP packet after OnPacketReceivedWithPeer has
    /// fired. Returning false ends processing, so neither the TUN write nor OnPacketReceived
    /// happens.
    /// </summary>
    public Func<byte[], byte[], bool>? InboundPacketFilter { get; set; }
    /// <summary>
    /// Defaults to a new PacketCompressor set in the constructor. Compression is applied only when
    /// IsEnabled is true, but decompression of received payloads is attempted whenever the property
    /// is non-null.
    /// </summary>
    public IPacketCompressor? PacketCompressor { get; set; }
    /// <summary>
    /// Gates the per-packet debug logs on the DERP injection and processing paths.
    /// </summary>
    public bool IsDebugEnabled { get; set; }

    /// <summary>
    /// How long a sending peer may go without receiving anything, and without a new handshake,
    /// before SendEncryptedPacketDirect treats the link as dead.
    /// </summary>
    public TimeSpan UdpDeadLinkTimeout { get; set; } = TimeSpan.FromSeconds(30);
    /// <summary>
    /// How long a never-answered peer is sent to before SendEncryptedPacketDirect switches it to
    /// the DERP relay.
    /// </summary>
    public TimeSpan UnconfirmedHandshakeFallbackDelay { get; set; } = TimeSpan.FromSeconds(8);

    /// <summary>
    /// Configure STUN/discovery servers for the device-owned UDP socket discovery loop.
    /// Accepts "host:port" entries (e.g. "stun.l.google.com:19302").
    /// </summary>
    public void SetStunServers(IEnumerable<string>? servers)
    {
        // Locks the list itself, the same lock StartStunProbeLoop takes to copy it.
        lock (_stunServers)
        {
            // Clears before adding, so a null or empty argument leaves no servers, and the next
            // start then runs no STUN loop.
            _stunServers.Clear();
            if (servers is not null)
            {
                foreach (var s in servers)
                {
                    // Blank entries are skipped before trimming, so they never reach the colon
                    // check.
                    if (string.IsNullOrWhiteSpace(s)) continue;
                    var normalized = s.Trim();
                    // Entries must contain a colon, and duplicates are rejected after trimming
                    // with exact, case-sensitive matching; for example " a:1 " and "a:1" end up as
                    // a single entry.
                    if (normalized.Contains(':') && !_stunServers.Contains(normalized))
                        _stunServers.Add(normalized);
                }
            }
        }
    }

    /// <summary>
    /// Holds packets between TunReadLoopAsync (the only writer) and TunProcessLoopAsync (the only
    /// reader). When the channel is full, DropOldest discards the oldest queued packet and the
    /// write still succeeds, so TryWrite fails only once the channel has been completed.
    /// </summary>
    private static Channel<byte[]> CreateTunPacketChannel()
    {
        return Channel.CreateBounded<byte[]>(new BoundedChannelOptions(16384)
        {
            SingleReader = true,
            SingleWriter = true,
            FullMode = BoundedChannelFullMode.DropOldest
        });
    }

    /// <summary>
    /// Holds datagrams and their normalized source endpoints between UdpReceiveLoopAsync and
    /// UdpProcessLoopAsync. It has the same 16384 capacity and drop-oldest behaviour as the TUN
    /// channel.
    /// </summary>
    private static Channel<(byte[] Packet, IPEndPoint RemoteEndPoint)> CreateUdpPacketChannel()
    {
        return Channel.CreateBounded<(byte[] Packet, IPEndPoint RemoteEndPoint)>(new BoundedChannelOptions(16384)
        {
            SingleReader = true,
            SingleWriter = true,
            FullMode = BoundedChannelFullMode.DropOldest
        });
    }

    private void Log(string level, string message)
    {
        // Does nothing when no handler is attached; handlers run on whichever thread is logging.
        OnLog?.Invoke(this, (level, message));
    }

    /// <summary>
    /// Per-key log limiter. It returns true on a key's first use, and again once 30 s have passed
    /// since the last logged call. Within the window it returns false and bumps the stored
    /// suppressed count. Because the values are captured in locals set by the AddOrUpdate
    /// delegates, which may rerun under contention, the results reflect the delegate's last run.
    /// </summary>
    private bool ShouldLogThrottled(string key, out int suppressed)
    {
        var now = DateTime.UtcNow;
        var log = true;
        var suppressedLocal = 0;
        _logThrottle.AddOrUpdate(key,
            _ => (now, 0),
            (_, prev) =>
            {
                // Inside the window, the original LastLog time is kept, so the window is measured
                // from the last logged call and not from the latest suppressed one.
                if (now - prev.LastLog < LogThrottleWindow)
                {
                    log = false;
                    suppressedLocal = prev.SuppressedCount + 1;
                    return (prev.LastLog, suppressedLocal);
                }
                return (now, 0);
            });
        suppressed = suppressedLocal;
        // Once more than 256 distinct keys have built up, the whole map is cleared, so every key
        // logs again on its next call.
        if (_logThrottle.Count > LogThrottleMapMax)
            _logThrottle.Clear();
        return log;
    }

    private IPEndPoint? NormalizeSendEndpoint(IPEndPoint? endpoint)
    {
        if (!_isDualMode || endpoint == null)
            return endpoint;
        var address = endpoint.Address;
        if (address.AddressFamily == AddressFamily.InterNetwork)
            return new IPEndPoint(address.IsIPv4MappedToIPv6 ? address : address.MapToIPv6(), endpoint.Port);
        return endpoint;
    }

    /// <summary>
    /// Reverses the dual-mode mapping on received sources, turning [::ffff:a.b.c.d]:p back into
    /// a.b.c.d:p. Sources then compare equal to IPv4 peer endpoints and to the endpoint-keyed
    /// failure dictionaries.
    /// </summary>
    private IPEndPoint? NormalizeReceiveEndpoint(IPEndPoint? endpoint)
    {
        if (!_isDualMode || endpoint == null)
            return endpoint;
        var address = endpoint.Address;
        if (address.AddressFamily == AddressFamily.InterNetworkV6 && address.IsIPv4MappedToIPv6)
            return new IPEndPoint(address.MapToIPv4(), endpoint.Port);
        return endpoint;
    }

    /// <summary>
    /// Describes one local sender index. It holds the pending Noise state until the response is
    /// processed, and is marked IsCompleted once transport keys exist. Updates are made with `with`
    /// copies, which keep the original CreatedAt and ExpiresAt.
    /// </summary>
    private record PeerSessionInfo
    {
        public byte[] PeerPublicKey { get; init; } = Array.Empty<byte>();
        /// <summary>
        /// Owned by the mapping. It is disposed through DisposeSessionHandshakeState whenever the
        /// mapping is removed, and set to null once the response has consumed it.
        /// </summary>
        public NoiseHandshakeState? HandshakeState { get; init; }
        public uint LocalIndex { get; init; }
        /// <summary>
        /// The peer's sender index, learned from its initiation or its response; 0 while the
        /// mapping is pending.
        /// </summary>
        public uint PeerIndex { get; init; }
        public bool IsCompleted { get; init; }
        public DateTime CreatedAt { get; init; } = DateTime.UtcNow;
        /// <summary>
        /// Fixed when the record is first built, and preserved by `with`, so a completed session
        /// counts as expired 30 s after its mapping was created, not 30 s after completion.
        /// </summary>
        public DateTime ExpiresAt { get; init; } = DateTime.UtcNow.AddSeconds(30);
    }

    /// <summary>
    /// Fixed-window failure counter for one remote endpoint. It reports blocked once 5 failures
    /// fall within 2 minutes of the window's first failure. It is used both for initiation failures
    /// (_udpAuthFailures) and for data-decrypt failures (_dataDecryptFailures).
    /// </summary>
    private class UdpAuthFailureTracker
    {
        public int FailureCount = 0;
        public DateTime FirstFailureTime = DateTime.UtcNow;
        public DateTime LastFailureTime = DateTime.UtcNow;

        /// <summary>
        /// Example: failures at 0, 10, 20, 30 and 40 s block the endpoint until 120 s after the
        /// first failure. After that IsBlocked turns false, even though the count stays at 5, until
        /// RecordFailure starts a new window.
        /// </summary>
        public bool IsBlocked =>
            FailureCount >= MaxUdpAuthFailures && (DateTime.UtcNow - FirstFailureTime) < UdpAuthFailureWindow;

        /// <summary>
        /// A failure more than 2 minutes after the window's first failure restarts the window at a
        /// count of 0 before counting itself, so the count becomes 1.
        /// </summary>
        public void RecordFailure()
        {
            if ((DateTime.UtcNow - FirstFailureTime) > UdpAuthFailureWindow)
            {
                FailureCount = 0;
                FirstFailureTime = DateTime.UtcNow;
            }
            FailureCount++;
            // LastFailureTime drives the cleanup in CleanupIndexMappings and CleanUdpAuthFailures,
            // which drop a tracker 2 minutes after its latest failure.
            LastFailureTime = DateTime.UtcNow;
        }

        public void Reset()
        {
            FailureCount = 0;
        }
    }

    /// <summary>
    /// Shared by every peer-keyed dictionary, so byte[] keys compare by content and not by
    /// reference.
    /// </summary>
    private static readonly ByteArrayComparer _comparer = new ByteArrayComparer();
    /// <summary>
    /// A STUN mapping from a different server replaces the current one only once the current one is
    /// older than this.
    /// </summary>
    private static readonly TimeSpan StunEndpointSourceGrace = TimeSpan.FromMinutes(5);
    private const int MaxUdpAuthFailures = 5;
    private static readonly TimeSpan UdpAuthFailureWindow = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Size at which ShouldLogThrottled clears all throttle keys.
    /// </summary>
    private const int LogThrottleMapMax = 256;
    private static readonly TimeSpan LogThrottleWindow = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Drives CleanupIndexMappings every 2 minutes; it is created in StartAsync and disposed in
    /// Stop.
    /// </summary>
    private Timer? _indexCleanupTimer;
    private static readonly TimeSpan IndexCleanupInterval = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Age after which PurgeStalePendingIndexMappings drops a peer's uncompleted mappings.
    /// </summary>
    private static readonly TimeSpan PendingMappingStaleTimeout = TimeSpan.FromSeconds(15);
    /// <summary>
    /// Bounds the number of one-minute cutoff steps taken by the over-limit pass in
    /// CleanupIndexMappings.
    /// </summary>
    private const int MaxIndexMappingsPerPeer = 10;
    /// <summary>
    /// When _indexToPeer grows beyond this, CleanupIndexMappings removes the excess plus 100 more
    /// entries, oldest first.
    /// </summary>
    private const int MaxTotalIndexMappings = 5000;
    /// <summary>
    /// The live peer table, shared with ConnectionManager. StartAsync and AddPeer overwrite entries
    /// by key, and RemovePeer and Dispose remove them.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], WireGuardPeer> _peers = new(_comparer);
    /// <summary>
    /// Forward map from our local sender index to its session info. Incoming responses, data and
    /// cookie replies look up their receiver index here.
    /// </summary>
    private readonly ConcurrentDictionary<uint, PeerSessionInfo> _indexToPeer = new();
    /// <summary>
    /// Limits the unknown-receiver-index log in ProcessResponseAsync to one every 10 s.
    /// </summary>
    private DateTime _lastDuplicateResponseLog = DateTime.MinValue;
    /// <summary>
    /// Drop and failure counters are incremented with Interlocked from the loops and read by
    /// LogStats every 30 s; none of them is ever reset.
    /// </summary>
    private long _tunPacketCount;
    private long _tunMulticastDropped;
    private long _tunExitPacketCount;
    private long _tunDropCount;
    private long _udpDropCount;
    private long _tunWriteFailCount;
    private long _encryptFailCount;
    private long _noTransportDropCount;
    private long _sendDropCount;
    /// <summary>
    /// Counts responses with an unknown receiver index since the last such log; it is reset to 0
    /// when that log is written.
    /// </summary>
    private int _duplicateResponseCount;
    private DateTime _lastNoSessionLog = DateTime.MinValue;
    /// <summary>
    /// Counts undecryptable data packets since the last no-session log, which is written at most
    /// once every 30 s.
    /// </summary>
    private int _noSessionCount;
    /// <summary>
    /// Fires LogStats every 30 s, first 30 s after start.
    /// </summary>
    private Timer? _statsTimer;
    /// <summary>
    /// Fires ProbeDirectPath every 15 s, first 15 s after start.
    /// </summary>
    private Timer? _directPathProbeTimer;
    private static readonly TimeSpan DirectPathProbeInterval = TimeSpan.FromSeconds(15);
    /// <summary>
    /// Minimum spacing between two probes of the same peer, in both ProbeDirectPath and the
    /// _lastDirectProbeTime bookkeeping.
    /// </summary>
    private static readonly TimeSpan DirectPathProbePeerThrottle = TimeSpan.FromSeconds(30);
    /// <summary>
    /// A DERP-connected peer whose last handshake is younger than this is not probed.
    /// ProcessResponseAsync also uses it to treat a DERP-delivered response as a late probe
    /// response.
    /// </summary>
    private static readonly TimeSpan DirectPathProbeSessionHealthyAge = TimeSpan.FromSeconds(150);
    /// <summary>
    /// The nth consecutive non-LAN probe failure uses entry n-1, capped at the last entry. For
    /// example, the third failure backs off 2 minutes, and the seventh and every later failure back
    /// off 30 minutes.
    /// </summary>
    private static readonly TimeSpan[] ProbeBackoffLadder =
    {
        TimeSpan.FromSeconds(30),
        TimeSpan.FromMinutes(1),
        TimeSpan.FromMinutes(2),
        TimeSpan.FromMinutes(5),
        TimeSpan.FromMinutes(15),
        TimeSpan.FromMinutes(30)
    };
    /// <summary>
    /// Set by MarkDerpSticky whenever a peer falls back to DERP. IsProbeAllowed refuses probes
    /// until it passes, and MarkDirectPathHealthy does not clear it.
    /// </summary>
    private static readonly TimeSpan DerpStickyCooldown = TimeSpan.FromMinutes(5);
    /// <summary>
    /// Lifetime of the validation window opened when a probe handshake completes over UDP; it also
    /// sets the in-flight horizon reported by GetDirectPathSuppression.
    /// </summary>
    private static readonly TimeSpan ProbeValidationWindow = TimeSpan.FromSeconds(30);

    // Peer-keyed dictionaries use ByteArrayComparer so byte[] keys compare by content.
    private readonly ConcurrentDictionary<byte[], DateTime> _lastRehandshakeTime = new(_comparer);
    // Peers for which we have sent data but never received ANY response (handshake or
    // data) since. Tracks the time of the FIRST unconfirmed send, used to force a DERP
    // fallback + new handshake when the peer is unreachable at its current endpoint.
    private readonly ConcurrentDictionary<byte[], DateTime> _firstUnconfirmedSendTime = new(_comparer);
    /// <summary>
    /// Loops started by StartAsync; each is removed by its own continuation when it finishes.
    /// Guarded by _taskLock, so Stop can copy the list while tasks are completing.
    /// </summary>
    private readonly List<Task> _runningTasks = new();
    private readonly object _taskLock = new();
    /// <summary>
    /// Counts failed UDP initiations that carried a valid MAC1, per source endpoint. While an
    /// endpoint is blocked, ProcessUdpPacketAsync drops its initiations unless they have the exact
    /// length and a valid MAC1.
    /// </summary>
    private readonly ConcurrentDictionary<IPEndPoint, UdpAuthFailureTracker> _udpAuthFailures = new();
    // Recreated on every StartAsync; the loops receive the channel instance they work on.
    private Channel<byte[]> _tunPacketChannel = CreateTunPacketChannel();
    /// <summary>
    /// Replaced on each StartAsync together with the TUN channel; the loops hold the instance they
    /// were started with.
    /// </summary>
    private Channel<(byte[] Packet, IPEndPoint RemoteEndPoint)> _udpPacketChannel = CreateUdpPacketChannel();
    /// <summary>
    /// Encrypted packets waiting for SendLoopAsync. Several threads write to it (TUN processing,
    /// flushes, keepalives, injections), but only one reads. When it is full, the most recently
    /// queued item is discarded to make room and the write succeeds. The channel is never
    /// completed, so it survives restarts.
    /// </summary>
    private readonly Channel<(byte[] EncryptedPacket, WireGuardPeer Peer)> _sendChannel =
        Channel.CreateBounded<(byte[] EncryptedPacket, WireGuardPeer Peer)>(new BoundedChannelOptions(16384)
        {
            SingleReader = true,
            SingleWriter = false,
            FullMode = BoundedChannelFullMode.DropNewest
        });
    /// <summary>
    /// Relay-delivered packets from InjectPacketFromDerp, TCP and WebSocket, read only by
    /// DerpProcessLoopAsync. Same drop-newest behaviour as the send channel, with half its
    /// capacity.
    /// </summary>
    private readonly Channel<(byte[] PeerPublicKey, byte[] Packet)> _derpPacketChannel =
        Channel.CreateBounded<(byte[] PeerPublicKey, byte[] Packet)>(new BoundedChannelOptions(8192)
        {
            SingleReader = true,
            SingleWriter = false,
            FullMode = BoundedChannelFullMode.DropNewest
        });
    /// <summary>
    /// Reverse map from a peer to its local indices. HashSet is not thread-safe, so every read or
    /// write locks the set instance itself.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], HashSet<uint>> _peerToIndices = new(_comparer);
    /// <summary>
    /// Per-key state for ShouldLogThrottled: the last logged time and the number of calls
    /// suppressed since then.
    /// </summary>
    private readonly ConcurrentDictionary<string, (DateTime LastLog, int SuppressedCount)> _logThrottle = new();

    /// <summary>
    /// Limits the "no transport, packet buffered" warning in SendOrEnqueueEncryptedPacket to one
    /// per 10 s across all peers.
    /// </summary>
    private DateTime _lastNoTransportLog = DateTime.MinValue;
    private readonly TimeSpan _noTransportLogInterval = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Limits the "no peer found" warning in ProcessTunPacket to one per 5 s.
    /// </summary>
    private DateTime _lastTunPacketLog = DateTime.MinValue;
    private readonly TimeSpan _tunPacketLogInterval = TimeSpan.FromSeconds(5);

    // Hysteresis state for direct-path probing. Without it, a peer that never responds
    // at its direct endpoint would be probed every cycle forever. Now: only one probe per
    // peer per 30 s, backoff on consecutive failures, and a sticky-DERP cooldown.
    // Cleared per peer by ClearProbeState() and for all peers by ResetDirectPathProbeStates().
    private readonly ConcurrentDictionary<byte[], DateTime> _lastDirectProbeTime = new(_comparer);
    /// <summary>
    /// Consecutive non-LAN probe failures per peer. It picks the ladder step in MarkProbeFailed,
    /// and is cleared by MarkDirectPathHealthy, ClearProbeState and ResetDirectPathProbeStates.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], int> _probeFailureCount = new(_comparer);
    /// <summary>
    /// Time before which IsProbeAllowed refuses probes after a failure.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], DateTime> _probeBackoffUntil = new(_comparer);
    private readonly ConcurrentDictionary<byte[], DateTime> _derpStickyUntil = new(_comparer);
    // Tracks peers with a direct-path probe (re)handshake currently in-flight, so
    // we can distinguish "probe response arrived" (success) from "regular
    // handshake response arrived" (no signal either way).
    private readonly ConcurrentDictionary<byte[], DateTime> _probeInFlight = new(_comparer);
    // After a probe handshake completes, we open a short validation window during
    // which data ARRIVING via UDP from this peer counts as evidence the probe
    // succeeded.
    private readonly ConcurrentDictionary<byte[], DateTime> _probeValidationUntil = new(_comparer);
    // Track per-peer handshake failures (timeouts). Used with the backoff table
    // below to avoid spamming handshake initiations when the peer is unreachable.
    private readonly ConcurrentDictionary<byte[], int> _handshakeFailureCount = new(_comparer);
    /// <summary>
    /// While a peer's failure count is above 0, InitiateHandshakeWithPeer refuses to start
    /// handshakes until this time. Both entries are removed on any completed handshake.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], DateTime> _handshakeNextAllowedAt = new(_comparer);
    // LAN-exempt probes: set per-peer when the probe bypasses hysteresis (LAN shortcut).
    // Failures of LAN probes do NOT bump backoff counters.
    private readonly ConcurrentDictionary<byte[], bool> _probeIsLan = new(_comparer);
    // Per-remote data-decrypt failures; after repeated failures from the same endpoint
    // its data traffic is skipped for a window.
    private readonly ConcurrentDictionary<IPEndPoint, UdpAuthFailureTracker> _dataDecryptFailures = new();
    // Responses to recent initiations, keyed by peer, re-sent when the same initiation
    // (same timestamp) is retried.
    private readonly ConcurrentDictionary<string, (byte[] InitTimestamp, byte[] ResponsePacket, DateTime LastSent)> _handshakeResponseCache = new();

    /// <summary>
    /// Validates the key before building anything, then creates the protocol components.
    /// Key-rotation and peer-timeout handlers are subscribed here for the object's lifetime; the
    /// other manager events are attached per start.
    /// </summary>
    public WireGuardDevice(WireGuardConfig config, bool useMockTunDevice = false)
    {
        _config = config;

        // Rejects a null key or any length other than 32 bytes; no component has been created yet
        // when this throws.
        if (config.PrivateKey == null || config.PrivateKey.Length != 32)
            throw new ArgumentException("Private key must be 32 bytes", nameof(config.PrivateKey));

        _keyPair = new KeyPair(config.PrivateKey);
        _wireGuardHandshake = new WireGuardHandshake(_keyPair.PrivateKey);
        _wireGuardHandshake.OnDebugLog += (_, msg) => Log("DBG", "[Handshake] " + msg);
        _rateLimiter = new RateLimiter();
        _wireGuardHandshake.PeerRateLimiter = _rateLimiter;
        _handshakeManager = new HandshakeManager();
        // Receives the live peer dictionary rather than a copy.
        _connectionManager = new ConnectionManager(_peers);
        _keepaliveManager = new KeepaliveManager();
        _keyRotationManager = new KeyRotationManager();
        _cookieProtector = new CookieProtector();
        _useMockTunDevice = useMockTunDevice;
        // Enabled by default; the embedder may replace the compressor or set it to null.
        PacketCompressor = new PacketCompressor();

        _cookieProtector.Initialize(_keyPair.PublicKey);

        // Unlike the handshake manager's events, these two subscriptions are not removed by Stop.
        _keyRotationManager.KeyRotationNeeded += OnKeyRotationNeeded;
        _connectionManager.PeerTimedOut += OnPeerTimedOut;
    }

    /// <summary>
    /// Null until SetTunDevice or CreateTunDevice has supplied a device.
    /// </summary>
    public string? TunInterfaceName => _tunDevice?.Name;

    /// <summary>
    /// Must be called before StartAsync for the TUN read and process loops to start; without a
    /// device only the UDP, DERP and send loops run.
    /// </summary>
    public void SetTunDevice(ITunDevice tunDevice)
    {
        _tunDevice = tunDevice;
    }

    /// <summary>
    /// Builds the platform TUN device (or a mock) with the configured MTU, replacing any earlier
    /// reference without stopping it.
    /// </summary>
    public void CreateTunDevice(string tunDeviceName = "WireGuard.NET")
    {
        _tunDevice = TunDeviceFactory.Create(tunDeviceName, _useMockTunDevice, _config.Mtu);
    }

    /// <summary>
    /// Synchronous despite the Task return. It binds the socket, builds peers from the config,
    /// starts managers, timers and initial handshakes, brings up the TUN device, then starts the
    /// loops. A call while already running is a no-op.
    /// </summary>
    public Task StartAsync()
    {
        if (_running)
            return Task.CompletedTask;

        // Closes sockets left over from before this start, such as a dedicated send socket created
        // by SetUdpOutboundInterface, so the bind to ListenPort starts clean.
        if (_udpClient != null || _sendUdpClient != null)
        {
            Log("WRN", "StartAsync: previous UDP socket still bound, closing before re-bind");
            try { _udpClient?.Close(); } catch { }
            _udpClient = null;
            try { _sendUdpClient?.Close(); } catch { }
            _sendUdpClient = null;
            _useSendUdpClient = false;
        }

        // A dual-stack socket answering on [::] accepts both IPv4 and IPv6 handshake
        // traffic. We try the dual-stack bind first and fall back to IPv4-only.
        Log("INF", $"StartAsync: binding UDP to port {_config.ListenPort}");

        // Dual-stack first; DualMode has to be set before Bind for the [::] socket to also accept
        // IPv4.
        try
        {
            _udpClient = new UdpClient(AddressFamily.InterNetworkV6);
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
            _udpClient.Client.DualMode = true;
            _udpClient.Client.Bind(new IPEndPoint(IPAddress.IPv6Any, _config.ListenPort));
            _isDualMode = true;
            Log("INF", "StartAsync: dual-stack UDP (IPv6+DualMode) bound");
        }
        catch (Exception dualEx)
        {
            Log("WRN", $"Dual-mode UDP bind failed ({dualEx.Message}), falling back to IPv4-only");
            // The half-built IPv6 client is disposed before the IPv4-only socket replaces it. With
            // _isDualMode false, endpoints are then passed through unchanged.
            _udpClient?.Dispose();
            _udpClient = new UdpClient();
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
            _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, _config.ListenPort));
            _isDualMode = false;
        }

        // Kernel UDP socket buffers: explicitly size these, since the default overflows
        // under receive bursts and silently drops datagrams.
        // Best-effort: OS may clamp. Try desired, then progressively smaller fallbacks.
        foreach (var (desiredRecv, desiredSend) in new[]
        {
            (8 * 1024 * 1024, 2 * 1024 * 1024),
            (2 * 1024 * 1024, 1024 * 1024),
            (256 * 1024,      256 * 1024)
        })
        {
            // The first buffer pair the OS accepts without a SocketException wins. For example, if
            // 8 MB is refused, 2 MB and 1 MB are tried, then 256 KB each. If all three fail, the
            // defaults remain.
            try
            {
                _udpClient.Client.ReceiveBufferSize = desiredRecv;
                _udpClient.Client.SendBufferSize = desiredSend;
            }
            catch (SocketException)
            {
                continue;
            }
            break;
        }

        // Runs the embedder's protect callback before any send on the socket; see
        // TryProtectUdpSocket for the null cases.
        TryProtectUdpSocket(_udpClient);
        TryProtectUdpSocket(_sendUdpClient);

        Log("INF", "StartAsync: UDP bound, configuring peers");
        _cancellationTokenSource = new CancellationTokenSource();
        // Starts STUN probing on the freshly bound socket; the loop only runs when servers were
        // configured beforehand.
        StartStunProbeLoop(_cancellationTokenSource.Token);

        // Fresh channels each start, so loops from an earlier run, which hold their own channel,
        // cannot take this run's packets.
        var tunChannel = CreateTunPacketChannel();
        var udpChannel = CreateUdpPacketChannel();
        _tunPacketChannel = tunChannel;
        _udpPacketChannel = udpChannel;

        // Set before peers, timers and handshakes, so AddPeer, the probes and the inject methods
        // accept work from here on.
        _running = true;
        _stopping = false;

        // Rebuilds peers from the config, overwriting any existing entry with the same key with a
        // new peer that has no session. Peers added with AddPeer and absent from the config are
        // kept.
        foreach (var peerConfig in _config.Peers)
        {
            var peer = new WireGuardPeer(peerConfig.PublicKey)
            {
                PresharedKey = peerConfig.PresharedKey,
                Endpoint = peerConfig.Endpoint,
                PersistentKeepalive = peerConfig.PersistentKeepalive
            };

            foreach (var allowedIp in peerConfig.AllowedIPs)
                peer.AllowedIPs.AddAllowedIP(allowedIp.Address, allowedIp.PrefixLength);

            _peers[peerConfig.PublicKey] = peer;
            // The keepalive manager learns each peer's persistent-keepalive setting here.
            _keepaliveManager.AddPeer(peerConfig.PublicKey, peerConfig.PersistentKeepalive);
        }
        Log("INF", $"StartAsync: peers configured ({_config.Peers.Count}), starting managers");

        // Attached per start and detached in Stop, so a restart does not double-subscribe.
        _keepaliveManager.SendKeepalive += OnSendKeepalive;
        _keepaliveManager.Start();

        _handshakeManager.SendHandshakeMessage += OnSendHandshakeMessage;
        _handshakeManager.HandshakeTimedOut += OnHandshakeTimedOut;
        _handshakeManager.HandshakeRetryNeeded += OnHandshakeRetryNeeded;
        _handshakeManager.DerpFallbackNeeded += OnDerpFallbackNeeded;
        _handshakeManager.Start();

        _keyRotationManager.Start();
        _connectionManager.Start();
        _cookieProtector.StartCleanup();
        _rateLimiter.StartCleanup();

        // Periodic timers start only after the managers are running; Stop disposes all three.
        _indexCleanupTimer = new Timer(CleanupIndexMappings, null, IndexCleanupInterval, IndexCleanupInterval);
        _statsTimer = new Timer(LogStats, null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
        // Direct-path (hole punch) prober: every 15s, for each peer that is still
        // DERP-connected, send a handshake init to its direct endpoint.
        _directPathProbeTimer = new Timer(ProbeDirectPath, null, DirectPathProbeInterval, DirectPathProbeInterval);

        // Peers with an endpoint get a UDP initiation; peers without one get a DERP initiation
        // only if a relay handler is attached. Any other peer waits until traffic or a keepalive
        // needs it.
        Log("INF", $"StartAsync: initiating handshakes with {_config.Peers.Count} peers");
        foreach (var peerConfig in _config.Peers)
        {
            if (peerConfig.Endpoint != null)
            {
                InitiateHandshakeWithPeer(peerConfig.PublicKey, peerConfig.Endpoint);
            }
            else if (SendPacketViaDerp != null)
            {
                InitiateHandshakeWithPeer(peerConfig.PublicKey, null);
            }
        }

        // Addresses are applied only after the device has started; the TUN loops are started only
        // when a device exists.
        if (_tunDevice != null)
        {
            Log("INF", "StartAsync: starting TUN device");
            _tunDevice.Start();
            Log("INF", "StartAsync: TUN device started, setting addresses");
            if (_config.Address != null)
            {
                _tunDevice.SetAddress(_config.Address.ToString(), _config.AddressPrefixLength);
                Log("INF", $"StartAsync: IPv4 address set to {_config.Address}/{_config.AddressPrefixLength}");
            }
            if (_config.AddressV6 != null)
            {
                _tunDevice.SetAddressIPv6(_config.AddressV6.ToString(), _config.AddressV6PrefixLength);
                Log("INF", $"StartAsync: IPv6 address set to {_config.AddressV6}/{_config.AddressV6PrefixLength}");
            }
            // Each loop receives this run's channel, so the read loop's completion ends exactly
            // this process loop.
            TrackBackgroundTask(TunReadLoopAsync(tunChannel, _cancellationTokenSource.Token));
            TrackBackgroundTask(TunProcessLoopAsync(tunChannel, _cancellationTokenSource.Token));
            Log("INF", "StartAsync: TUN read/process loops tracked");
        }

        // These four loops run whether or not a TUN device exists.
        TrackBackgroundTask(UdpReceiveLoopAsync(udpChannel, _cancellationTokenSource.Token));
        TrackBackgroundTask(UdpProcessLoopAsync(udpChannel, _cancellationTokenSource.Token));
        TrackBackgroundTask(DerpProcessLoopAsync(_cancellationTokenSource.Token));
        TrackBackgroundTask(SendLoopAsync(_cancellationTokenSource.Token));
        Log("INF", "StartAsync: UDP receive/process/send loops tracked, returning");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Records the task so Stop can wait for it. The continuation removes it once it finishes,
    /// running inline, and it runs at once if the task has already completed.
    /// </summary>
    private void TrackBackgroundTask(Task task)
    {
        lock (_taskLock)
        {
            _runningTasks.Add(task);
        }
        _ = task.ContinueWith(t =>
        {
            lock (_taskLock)
            {
                _runningTasks.Remove(t);
            }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }

    /// <summary>
    /// Writes the forward entry first, then records the index in the peer's set under that set's
    /// lock; GetOrAdd creates the set on the peer's first mapping.
    /// </summary>
    private void AddIndexMapping(uint index, PeerSessionInfo info)
    {
        _indexToPeer[index] = info;
        var indices = _peerToIndices.GetOrAdd(info.PeerPublicKey, _ => new HashSet<uint>());
        lock (indices)
        {
            indices.Add(index);
        }
    }

    /// <summary>
    /// Tolerates a null mapping and a null state, since completed mappings carry no handshake
    /// state.
    /// </summary>
    private static void DisposeSessionHandshakeState(PeerSessionInfo? info)
    {
        info?.HandshakeState?.Dispose();
    }

    /// <summary>
    /// Removes this peer's uncompleted mappings older than 15 s and disposes their state. Completed
    /// mappings are left alone. ProcessDataAsync calls it before requesting a rehandshake.
    /// </summary>
    private void PurgeStalePendingIndexMappings(byte[] peerPublicKey, DateTime now)
    {
        foreach (var kvp in _indexToPeer)
        {
            var info = kvp.Value;
            if (info.IsCompleted) continue;
            if (now - info.CreatedAt <= PendingMappingStaleTimeout) continue;
            if (!_comparer.Equals(info.PeerPublicKey, peerPublicKey)) continue;
            // TryRemove decides ownership: only the caller that actually removed the entry
            // disposes its state, so concurrent cleanups never dispose twice.
            if (_indexToPeer.TryRemove(kvp.Key, out var removed))
            {
                DisposeSessionHandshakeState(removed);
                if (_peerToIndices.TryGetValue(peerPublicKey, out var indices))
                {
                    lock (indices) { indices.Remove(kvp.Key); }
                }
                const string level = "DBG";
                Log(level, $"Purged stale pending index mapping {kvp.Key} for peer {BitConverter.ToString(peerPublicKey)[..20]}... (age {(int)(now - info.CreatedAt).TotalSeconds}s)");
            }
        }
    }

    /// <summary>
    /// Starts a handshake for a known peer. A null endpoint means via DERP. The attempt is skipped
    /// while handshake backoff is active, or when a pending handshake already uses the same
    /// transport. Old mappings are pruned, the new index is registered, and the initiation is
    /// handed to the handshake manager. Any exception is swallowed, so callers never see a failure.
    /// </summary>
    private void InitiateHandshakeWithPeer(byte[] peerPublicKey, IPEndPoint? endpoint)
    {
        try
        {
            if (!_peers.TryGetValue(peerPublicKey, out var peer))
                return;

            // Backoff on repeated handshake timeouts: after consecutive failures we stop
            // re-sending initiations until _handshakeNextAllowedAt. The counter resets on
            // any successful handshake completion.
            if (_handshakeFailureCount.TryGetValue(peerPublicKey, out var failures) && failures > 0)
            {
                // Example: after a third timeout, RegisterHandshakeFailure sets the next allowed
                // time 2 minutes ahead, and every call before then returns here without sending.
                if (_handshakeNextAllowedAt.TryGetValue(peerPublicKey, out var nextAllowed) &&
                    DateTime.UtcNow < nextAllowed)
                {
                    const string level = "DBG";
                    Log(level, $"Handshake backoff active for peer {BitConverter.ToString(peerPublicKey)[..20]}... (failures={failures}, retry in {(nextAllowed - DateTime.UtcNow).TotalSeconds:F0}s)");
                    return;
                }
            }

            // The transport is decided only by whether an endpoint was given, not by the peer's
            // DERP flag.
            bool usingDerp = endpoint is null;

            // A pending handshake on the same transport is left for the manager to retry. One on
            // the other transport is cleared, so a DERP request can replace a stuck UDP attempt
            // and the other way round.
            if (_handshakeManager.IsHandshakePending(peerPublicKey))
            {
                var wasDerp = _handshakeManager.IsPendingDerpInitiated(peerPublicKey);
                if (wasDerp == usingDerp) return;
                _handshakeManager.ClearHandshake(peerPublicKey);
            }

            // Cookies are stored per endpoint, so one is looked up only for a UDP target; relay
            // initiations carry none.
            var (initiationMessage, handshakeState, localIndex) =
                _wireGuardHandshake.CreateInitiation(peer.PublicKey, peer.PresharedKey, endpoint != null ? _cookieProtector.GetCookieForEndpoint(endpoint) : null);
            // A non-null target becomes the peer's send endpoint before the initiation is queued,
            // so SendHandshakeToPeerAsync sends it there.
            if (endpoint != null)
                peer.Endpoint = endpoint;

            // Prunes the peer's expired or old pending indices before registering the new one,
            // which keeps the per-peer set small across retries.
            RemoveOldHandshakeIndexMappings(peerPublicKey, localIndex);
            AddIndexMapping(localIndex, new PeerSessionInfo
            {
                PeerPublicKey = peerPublicKey,
                HandshakeState = handshakeState,
                LocalIndex = localIndex
            });

            // The manager stores the message, state, index and transport as the peer's pending
            // handshake; GetPendingMessage, GetPendingLocalIndex and IsPendingDerpInitiated read
            // them back later.
            _handshakeManager.InitiateHandshake(peerPublicKey, initiationMessage, handshakeState, localIndex, usingDerp);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Under the peer's set lock, it removes every index except newIndex whose forward entry is
    /// missing, completed and past ExpiresAt, or pending and older than 30 s. Younger pending and
    /// unexpired completed mappings survive.
    /// </summary>
    private void RemoveOldHandshakeIndexMappings(byte[] peerPublicKey, uint newIndex)
    {
        var now = DateTime.UtcNow;
        if (_peerToIndices.TryGetValue(peerPublicKey, out var indices))
        {
            lock (indices)
            {
                var toRemove = new List<uint>();
                foreach (var index in indices)
                {
                    if (index == newIndex) continue;
                    if (_indexToPeer.TryGetValue(index, out var info))
                    {
                        if (info.IsCompleted)
                        {
                            if (info.ExpiresAt < now)
                                toRemove.Add(index);
                        }
                        else if ((now - info.CreatedAt) > TimeSpan.FromSeconds(30))
                        {
                            // Only collapse mappings that are either completed-and-expired
                            // or older than 30 s; younger pending mappings are still
                            // plausibly in flight.
                            toRemove.Add(index);
                        }
                    }
                    else
                    {
                        // An index still in the set but with no forward entry is dropped from the
                        // set.
                        toRemove.Add(index);
                    }
                }
                foreach (var idx in toRemove)
                {
                    if (_indexToPeer.TryRemove(idx, out var removed))
                        DisposeSessionHandshakeState(removed);
                    indices.Remove(idx);
                }
            }
        }
    }

    // Collapse *other* index mappings for this peer once a new session is established.
    // Completed sessions are only dropped once expired, pending ones once older than 15 s,
    // and the peer's current in-flight handshake is never dropped.
    private void CollapseStaleSessions(byte[] peerPublicKey, uint keepIndex)
    {
        // Nothing to collapse when the peer has no reverse set.
        if (!_peerToIndices.TryGetValue(peerPublicKey, out var indices))
            return;
        var now = DateTime.UtcNow;
        var toRemove = new List<uint>();
        int retainedCount = 0;
        // The scan only decides; removals happen after the lock is released, and then re-take the
        // lock for each index.
        lock (indices)
        {
            foreach (var idx in indices)
            {
                if (idx == keepIndex) continue;
                if (!_indexToPeer.TryGetValue(idx, out var info)) continue;
                if (info.IsCompleted)
                {
                    // An established prior session stays routable until its ExpiresAt has
                    // passed, so packets still carrying its index can be decrypted.
                    if (info.ExpiresAt < now)
                        toRemove.Add(idx);
                    else
                        retainedCount++;
                }
                else
                {
                    // A pending entry whose LocalIndex is the peer's current in-flight
                    // handshake must never be reaped.
                    var currentPending = _handshakeManager.GetPendingLocalIndex(peerPublicKey);
                    // The pending-index lookup repeats for each uncompleted entry. A match with
                    // the manager's in-flight index is kept whatever its age; other pending
                    // entries go once they are older than 15 s.
                    if (currentPending.HasValue && currentPending.Value == idx)
                    {
                        retainedCount++;
                    }
                    else
                    {
                        if ((now - info.CreatedAt) > TimeSpan.FromSeconds(15))
                            toRemove.Add(idx);
                    }
                }
            }
        }
        foreach (var idx in toRemove)
        {
            // TryRemove guards against another cleanup having removed the same index in the
            // meantime, so the state is disposed once.
            if (_indexToPeer.TryRemove(idx, out var removed))
            {
                DisposeSessionHandshakeState(removed);
                lock (indices)
                {
                    indices.Remove(idx);
                }
                // Collapsing a pending entry is logged as a warning; collapsing a completed one is
                // debug level.
                Log(removed.IsCompleted ? "DBG" : "WRN",
                    $"[VM-SESSION-COLLAPSE] collapsed stale session idx={idx} (completed={removed.IsCompleted}) keeping idx={keepIndex}");
            }
        }
        if (retainedCount > 0)
        {
            Log("DBG", $"[VM-SESSION-RETAIN] kept {retainedCount} recent session(s) for peer {BitConverter.ToString(peerPublicKey)[..20]}... within 30s grace (avoid dropping in-flight packets)");
        }
    }

    /// <summary>
    /// Drops every mapping of the peer and disposes their state. With no reverse set, it falls back
    /// to a full scan of _indexToPeer by key, which catches mappings whose set is already gone.
    /// </summary>
    private void RemoveOldIndexMappings(byte[] peerPublicKey)
    {
        if (_peerToIndices.TryRemove(peerPublicKey, out var indices))
        {
            lock (indices)
            {
                foreach (var idx in indices)
                {
                    if (_indexToPeer.TryRemove(idx, out var removed))
                        DisposeSessionHandshakeState(removed);
                }
            }
            return;
        }

        foreach (var idx in _indexToPeer.Where(kvp => _comparer.Equals(kvp.Value.PeerPublicKey, peerPublicKey)).Select(kvp => kvp.Key).ToList())
        {
            if (_indexToPeer.TryRemove(idx, out var removed))
                DisposeSessionHandshakeState(removed);
        }
    }

    /// <summary>
    /// Timer callback. It logs cumulative counters only when at least one drop or failure counter
    /// is nonzero, so a clean link produces no stats line.
    /// </summary>
    private void LogStats(object? state)
    {
        var tunDrop = Interlocked.Read(ref _tunDropCount);
        var udpDrop = Interlocked.Read(ref _udpDropCount);
        var tunWriteFail = Interlocked.Read(ref _tunWriteFailCount);
        var encryptFail = Interlocked.Read(ref _encryptFailCount);
        var noTransport = Interlocked.Read(ref _noTransportDropCount);
        var sendDrop = Interlocked.Read(ref _sendDropCount);
        var tunPackets = Interlocked.Read(ref _tunPacketCount);

        if (tunDrop > 0 || udpDrop > 0 || tunWriteFail > 0 || encryptFail > 0 || noTransport > 0 || sendDrop > 0)
        {
            Log("INF", $"[Stats] tunPkts={tunPackets} tunDrop={tunDrop} udpDrop={udpDrop} tunWriteFail={tunWriteFail} encryptFail={encryptFail} noTransportDrop={noTransport} sendDrop={sendDrop}");
        }
    }

    /// <summary>
    /// Every 2 minutes it removes expired completed mappings and pending ones older than 5 minutes,
    /// enforces the 5000-entry limit, and prunes the per-peer and per-endpoint bookkeeping
    /// dictionaries.
    /// </summary>
    private void CleanupIndexMappings(object? state)
    {
        var now = DateTime.UtcNow;
        var expired = now - TimeSpan.FromMinutes(5);
        var toRemove = new List<uint>();

        foreach (var kvp in _indexToPeer)
        {
            if (kvp.Value.IsCompleted)
            {
                // A completed mapping survives while it is the peer's live session, meaning the
                // peer has transport, is established and uses this LocalIndex; otherwise it goes
                // once ExpiresAt has passed.
                if (!_peers.TryGetValue(kvp.Value.PeerPublicKey, out var peer) ||
                    !(peer.HasTransport && peer.IsEstablished && peer.LocalIndex == kvp.Value.LocalIndex))
                {
                    if (kvp.Value.ExpiresAt < now)
                        toRemove.Add(kvp.Key);
                }
            }
            else if (kvp.Value.CreatedAt < expired)
            {
                toRemove.Add(kvp.Key);
            }
        }

        foreach (var idx in toRemove)
        {
            if (_indexToPeer.TryRemove(idx, out var removed))
            {
                if (_peerToIndices.TryGetValue(removed.PeerPublicKey, out var indices))
                {
                    lock (indices)
                    {
                        indices.Remove(idx);
                    }
                }
                DisposeSessionHandshakeState(removed);
            }
        }

        // Example: 5200 entries give 300 to remove. Step 0 takes entries created within 1 minute
        // of the oldest one, and each further step widens the cutoff by another minute, for at
        // most 10 steps or until 300 are collected.
        if (_indexToPeer.Count > MaxTotalIndexMappings)
        {
            var excessCount = _indexToPeer.Count - MaxTotalIndexMappings + 100;
            var toRemoveExcess = new List<uint>();

            var oldestEntireScanMin = DateTime.MaxValue;
            foreach (var kvp in _indexToPeer)
            {
                // The oldest CreatedAt anchors the cutoffs, so removal goes by age and not by
                // peer.
                if (kvp.Value.CreatedAt < oldestEntireScanMin) oldestEntireScanMin = kvp.Value.CreatedAt;
            }
            for (var minStep = 0; minStep < MaxIndexMappingsPerPeer && toRemoveExcess.Count < excessCount; minStep++)
            {
                var cutoff = oldestEntireScanMin.AddMinutes(minStep + 1);
                foreach (var kvp in _indexToPeer)
                {
                    if (kvp.Value.CreatedAt <= cutoff && !toRemoveExcess.Contains(kvp.Key))
                    {
                        toRemoveExcess.Add(kvp.Key);
                        if (toRemoveExcess.Count >= excessCount)
                            break;
                    }
                }
            }
            foreach (var idx in toRemoveExcess)
            {
                if (_indexToPeer.TryRemove(idx, out var removed))
                {
                    if (_peerToIndices.TryGetValue(removed.PeerPublicKey, out var indices))
                    {
                        lock (indices)
                        {
                            indices.Remove(idx);
                        }
                    }
                    DisposeSessionHandshakeState(removed);
                }
            }
        }

        // Reap stale per-peer transient state so long-running devices don't
        // accumulate unbounded entries. Entries whose last activity is >10 minutes
        // old are safe to drop.
        foreach (var key in _lastRehandshakeTime.Where(kvp => now - kvp.Value > TimeSpan.FromMinutes(10)).Select(kvp => kvp.Key).ToList())
            _lastRehandshakeTime.TryRemove(key, out _);
        // Unconfirmed-send timestamps older than 10 minutes are forgotten; a peer that later sends
        // again starts a fresh 8-second wait.
        foreach (var key in _firstUnconfirmedSendTime.Where(kvp => now - kvp.Value > TimeSpan.FromMinutes(10)).Select(kvp => kvp.Key).ToList())
            _firstUnconfirmedSendTime.TryRemove(key, out _);
        // Failure trackers go 2 minutes after their latest failure, the same horizon as the block
        // window.
        foreach (var key in _udpAuthFailures.Where(kvp => DateTime.UtcNow - kvp.Value.LastFailureTime > UdpAuthFailureWindow).Select(kvp => kvp.Key).ToList())
            _udpAuthFailures.TryRemove(key, out _);
        foreach (var key in _dataDecryptFailures.Where(kvp => DateTime.UtcNow - kvp.Value.LastFailureTime > UdpAuthFailureWindow).Select(kvp => kvp.Key).ToList())
            _dataDecryptFailures.TryRemove(key, out _);
        // Probe timestamps older than 10 minutes are pruned; any stored time is far past the
        // 30-second throttle by then.
        foreach (var key in _lastDirectProbeTime.Where(kvp => now - kvp.Value > TimeSpan.FromMinutes(10)).Select(kvp => kvp.Key).ToList())
            _lastDirectProbeTime.TryRemove(key, out _);
    }

    /// <summary>
    /// Retry handler. It resends the manager's stored message when there is one. Otherwise it
    /// builds a fresh initiation for the peer's current endpoint, swaps the index mapping, and
    /// updates the manager before sending.
    /// </summary>
    private void OnHandshakeRetryNeeded(object? sender, byte[] peerPublicKey)
    {
        if (!_peers.TryGetValue(peerPublicKey, out var peer))
            return;

        try
        {
            var pendingMessage = _handshakeManager.GetPendingMessage(peerPublicKey);
            if (pendingMessage is not null)
            {
                // Fire-and-forget; SafeExecuteAsync keeps a send exception from surfacing as an
                // unobserved task fault.
                _ = SafeExecuteAsync(() => SendHandshakeToPeerAsync(peerPublicKey, pendingMessage), "HandshakeRetry");
            }
            else
            {
                var (initiationMessage, handshakeState, localIndex) =
                    _wireGuardHandshake.CreateInitiation(peer.PublicKey, peer.PresharedKey, peer.Endpoint != null ? _cookieProtector.GetCookieForEndpoint(peer.Endpoint) : null);
                RemoveOldHandshakeIndexMappings(peerPublicKey, localIndex);
                AddIndexMapping(localIndex, new PeerSessionInfo
                {
                    PeerPublicKey = peerPublicKey,
                    HandshakeState = handshakeState,
                    LocalIndex = localIndex
                });
                // The manager must know the new index and state before the send, so a response to
                // this initiation is matched to the state that can read it.
                _handshakeManager.UpdateHandshakeMessage(peerPublicKey, initiationMessage, handshakeState, localIndex);
                _ = SafeExecuteAsync(() => SendHandshakeToPeerAsync(peerPublicKey, initiationMessage), "HandshakeRetry");
            }
        }
        catch (Exception)
        {
        }
    }

    private void OnSendHandshakeMessage(object? sender, (byte[] PeerPublicKey, byte[] Message) args)
    {
        // Bridges the manager's synchronous event to the send routine without blocking the
        // manager's thread.
        _ = SafeExecuteAsync(() => SendHandshakeToPeerAsync(args.PeerPublicKey, args.Message), "SendHandshakeMessage");
    }

    /// <summary>
    /// Picks one path for a handshake message. Direct UDP comes first unless the pending handshake
    /// was started via DERP; then come DERP, TCP and WebSocket according to the peer's flags; then
    /// UDP; then unflagged DERP. A failed UDP send falls back to DERP.
    /// </summary>
    private async Task SendHandshakeToPeerAsync(byte[] peerPublicKey, byte[] message)
    {
        if (!_peers.TryGetValue(peerPublicKey, out var peer))
            return;

        // If this was initiated via DERP, prefer DERP for handshake replies too.
        bool derpInitiated = _handshakeManager.IsHandshakePending(peerPublicKey)
            ? _handshakeManager.IsPendingDerpInitiated(peerPublicKey)
            : false;
        if (!derpInitiated && peer.Endpoint != null && !peer.Endpoint.Address.Equals(IPAddress.Any) && _udpClient != null)
        {
            try
            {
                _udpClient.Client.SendTo(message, SocketFlags.None, NormalizeSendEndpoint(peer.Endpoint));
                // Records the MAC1 of what was sent, so a cookie reply from this endpoint can
                // later be checked against it.
                _cookieProtector.TrackSentMac1(peer.Endpoint, message);
            }
            catch (Exception ex)
            {
                Log("WRN", $"Failed to send handshake via UDP to {peer.Endpoint}: {ex.Message}, falling back to DERP");
                SendPacketViaDerp?.Invoke(this, (peerPublicKey, message));
            }
        }
        else if (peer.IsDerpConnected && SendPacketViaDerp != null)
        {
            SendPacketViaDerp?.Invoke(this, (peerPublicKey, message));
        }
        else if (peer.IsTcpConnected && SendPacketViaTcp != null)
        {
            SendPacketViaTcp?.Invoke(this, (peerPublicKey, message));
        }
        else if (peer.IsWebSocketConnected && SendPacketViaWebSocket != null)
        {
            SendPacketViaWebSocket?.Invoke(this, (peerPublicKey, message));
        }
        else if (peer.Endpoint != null && !peer.Endpoint.Address.Equals(IPAddress.Any) && _udpClient != null)
        {
            try
            {
                _udpClient.Client.SendTo(message, SocketFlags.None, NormalizeSendEndpoint(peer.Endpoint));
                _cookieProtector.TrackSentMac1(peer.Endpoint, message);
            }
            catch (Exception ex)
            {
                Log("WRN", $"Failed to send handshake via UDP to {peer.Endpoint}: {ex.Message}, falling back to DERP");
                SendPacketViaDerp?.Invoke(this, (peerPublicKey, message));
            }
        }
        else if (SendPacketViaDerp != null)
        {
            SendPacketViaDerp?.Invoke(this, (peerPublicKey, message));
        }
        else
        {
            Log("WRN", $"Cannot send handshake: no UDP endpoint and no DERP (endpoint={peer.Endpoint}, SendPacketViaDerp={SendPacketViaDerp != null})");
        }
    }

    // Resends our pending initiation on the same channel the peer's own initiation
    // arrived on (DERP or the UDP source endpoint).
    private void ResendPendingHandshakeViaArrivalChannel(byte[] peerPublicKey, IPEndPoint arrivalEndPoint)
    {
        // All exceptions, including handler exceptions from the relay event, are swallowed,
        // because this runs inside initiation processing.
        try
        {
            var pendingMessage = _handshakeManager.GetPendingMessage(peerPublicKey);
            if (pendingMessage is null) return;

            if (IsDerpEndpoint(arrivalEndPoint))
            {
                SendPacketViaDerp?.Invoke(this, (peerPublicKey, pendingMessage));
                Log("INF", $"ProcessInitiation: resent pending initiation via arrival channel DERP for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                return;
            }

            if (_udpClient != null)
            {
                try
                {
                    // The peer's configured endpoint is not changed here; only this one message
                    // goes to the arrival address.
                    _udpClient.Client.SendTo(pendingMessage, SocketFlags.None, NormalizeSendEndpoint(arrivalEndPoint));
                    _cookieProtector.TrackSentMac1(arrivalEndPoint, pendingMessage);
                    Log("INF", $"ProcessInitiation: resent pending initiation via arrival channel UDP {arrivalEndPoint} for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                    return;
                }
                catch (Exception ex)
                {
                    Log("WRN", $"ProcessInitiation: failed to resend pending initiation via UDP to {arrivalEndPoint}: {ex.Message}, falling back to DERP");
                    SendPacketViaDerp?.Invoke(this, (peerPublicKey, pendingMessage));
                    return;
                }
            }
            // No UDP client - last-resort DERP
            SendPacketViaDerp?.Invoke(this, (peerPublicKey, pendingMessage));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Forwards the stored initiation over the relay without touching the peer's flags or the
    /// pending state. It is a no-op without a relay handler or a pending message.
    /// </summary>
    private void OnDerpFallbackNeeded(object? sender, byte[] peerPublicKey)
    {
        if (SendPacketViaDerp == null) return;

        var pendingMessage = _handshakeManager.GetPendingMessage(peerPublicKey);
        if (pendingMessage != null)
        {
            SendPacketViaDerp.Invoke(this, (peerPublicKey, pendingMessage));
        }
    }
    
    private void OnHandshakeTimedOut(object? sender, byte[] peerPublicKey)
    {
        // Register the failure BEFORE anything else so the backoff counter always
        // advances on a timeout.
        RegisterHandshakeFailure(peerPublicKey);
        // A timeout during a probe counts as a probe failure, which advances the probe backoff
        // ladder unless it was a LAN probe.
        if (_probeInFlight.ContainsKey(peerPublicKey))
        {
            MarkProbeFailed(peerPublicKey, "handshake timed out");
        }

        // Removes every uncompleted mapping of the peer, not only the one that timed out, and
        // disposes its state.
        foreach (var kvp in _indexToPeer)
        {
            var info = kvp.Value;
            if (!info.IsCompleted && _comparer.Equals(info.PeerPublicKey, peerPublicKey))
            {
                if (_indexToPeer.TryRemove(kvp.Key, out var removed))
                {
                    DisposeSessionHandshakeState(removed);
                    if (_peerToIndices.TryGetValue(peerPublicKey, out var indices))
                    {
                        lock (indices)
                        {
                            indices.Remove(kvp.Key);
                        }
                    }
                    // The throttle key is per peer, so a peer that keeps timing out logs at most
                    // once every 30 s.
                    if (ShouldLogThrottled($"handshake-timeout:{Convert.ToHexString(peerPublicKey)}", out var suppressed))
                    {
                        Log("INF", $"Handshake timed out for peer {BitConverter.ToString(peerPublicKey)[..20]}..., removed stale pending index mapping {kvp.Key}{(suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty)}");
                    }
                }
            }
        }

        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            // If this peer has a direct endpoint and DERP is available, switch to DERP
            // and remember the endpoint; the direct-path prober will try it again later.
            if (peer.Endpoint != null && !peer.Endpoint.Address.Equals(System.Net.IPAddress.Any) && SendPacketViaDerp != null)
            {
                // The endpoint is moved to LastKnownUdpEndpoint, so later handshakes and data use
                // the relay while ProbeDirectPath can still target the old address.
                Log("WRN", $"UDP handshake timed out, switching to DERP for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                peer.LastKnownUdpEndpoint = peer.Endpoint;
                peer.Endpoint = null;
                peer.IsDerpConnected = true;
                // Starts the 5-minute cooldown, during which direct-path probes are refused.
                MarkDerpSticky(peerPublicKey);
            }
            else if (SendPacketViaDerp != null)
            {
                // No usable direct endpoint, but a relay exists: the peer is simply marked
                // relay-connected.
                peer.IsDerpConnected = true;
                MarkDerpSticky(peerPublicKey);
            }
        }
    }

    // Direct-path hole punching: periodically send a fresh initiation to the direct
    // endpoint of each DERP-connected peer. A probe is skipped while the session is
    // healthy, while a handshake is pending, while probe hysteresis (in-flight probe,
    // failure backoff, DERP-sticky cooldown) applies, or within 30 s of the last probe.
    private void ProbeDirectPath(object? state)
    {
        // Timer callback; it does nothing while stopped or stopping. Each peer is handled in its
        // own try, so one failure does not skip the rest.
        if (!_running || _stopping) return;

        foreach (var peerKvp in _peers)
        {
            try
            {
                var peer = peerKvp.Value;
                if (!peer.IsDerpConnected)
                    continue;

                // Validation window already open: don't send another probe; the window
                // expiry counts as a failure.
                if (_probeValidationUntil.TryGetValue(peerKvp.Key, out var vuntil))
                {
                    // While a validation window is open, no new probe is sent; once it has expired
                    // without direct data, the probe is recorded as failed and probing resumes on
                    // a later cycle.
                    if (DateTime.UtcNow >= vuntil)
                        MarkProbeFailed(peerKvp.Key, "no direct data within validation window");
                    continue;
                }

                // A peer with a handshake younger than 150 s is left alone, so probing does not
                // disturb a fresh relay session.
                if (peer.IsEstablished && (DateTime.UtcNow - peer.LastHandshake) < DirectPathProbeSessionHealthyAge)
                    continue; // session is healthy - don't re-handshake

                // Uses the current endpoint, or else the one saved when the peer fell back to
                // DERP.
                var target = peer.Endpoint ?? peer.LastKnownUdpEndpoint;
                if (target == null || target.Address.Equals(IPAddress.Any))
                    continue;
                if (_handshakeManager.IsHandshakePending(peerKvp.Key))
                    continue;

                if (!IsProbeAllowed(peerKvp.Key))
                    continue;
                if (_lastDirectProbeTime.TryGetValue(peerKvp.Key, out var lastProbe) &&
                    (DateTime.UtcNow - lastProbe) < DirectPathProbePeerThrottle)
                    continue;

                // The probe time and in-flight mark are recorded before the initiation, so
                // SendEncryptedPacketDirect stops sending data over UDP to this peer until the
                // probe resolves.
                _lastDirectProbeTime[peerKvp.Key] = DateTime.UtcNow;
                MarkProbeStarted(peerKvp.Key);
                Log("DBG", $"ProbeDirectPath: probing direct UDP path for DERP-connected peer {BitConverter.ToString(peerKvp.Key)[..20]}... (endpoint={target})");
                InitiateHandshakeWithPeer(peerKvp.Key, target);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Starts a rekey on the peer's current path, via DERP when relay-connected and otherwise at
    /// its endpoint. It is skipped while any handshake is already pending.
    /// </summary>
    private void OnKeyRotationNeeded(object? sender, byte[] peerPublicKey)
    {
        if (_handshakeManager.IsHandshakePending(peerPublicKey))
            return;

        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            if (peer.IsDerpConnected && SendPacketViaDerp != null)
            {
                InitiateHandshakeWithPeer(peerPublicKey, null);
            }
            else
            {
                InitiateHandshakeWithPeer(peerPublicKey, peer.Endpoint);
            }
        }
    }

    /// <summary>
    /// Handler for the connection manager's timeout. It clears the transport, the keepalive state
    /// and all index mappings, then starts a new handshake.
    /// </summary>
    private void OnPeerTimedOut(object? sender, byte[] peerPublicKey)
    {
        if (_peers.TryGetValue(peerPublicKey, out var peer))
        {
            peer.ResetTransport();
            _keepaliveManager.SessionReset(peerPublicKey);
            RemoveOldIndexMappings(peerPublicKey);

            // With both an endpoint and a relay, the peer is marked relay-connected, so data goes
            // via DERP, but the initiation itself still targets the endpoint over UDP.
            if (peer.Endpoint != null && SendPacketViaDerp != null)
            {
                peer.IsDerpConnected = true;
                InitiateHandshakeWithPeer(peerPublicKey, peer.Endpoint);
            }
            else if (peer.Endpoint != null)
            {
                InitiateHandshakeWithPeer(peerPublicKey, peer.Endpoint);
            }
            else if (SendPacketViaDerp != null)
            {
                peer.IsDerpConnected = true;
                InitiateHandshakeWithPeer(peerPublicKey, null);
            }
        }
    }

    private void OnSendKeepalive(object? sender, byte[] publicKey)
    {
        // The lambda runs synchronously; the wrapper only ensures that any exception is swallowed.
        _ = SafeExecuteAsync(() =>
        {
            SendKeepalivePacket(publicKey);
            return Task.CompletedTask;
        }, "SendKeepalive");
    }

    /// <summary>
    /// Drains the packets buffered while the peer had no keys and sends each through
    /// SendOrEnqueueEncryptedPacket. It runs right after a session is established, so they are
    /// encrypted with the new keys. A failure on one packet does not stop the others.
    /// </summary>
    private void FlushPendingPackets(WireGuardPeer peer)
    {
        var packets = peer.DrainPendingPackets();
        if (packets.Count == 0) return;

        Log("INF", $"Flushing {packets.Count} pending packets for peer {BitConverter.ToString(peer.PublicKey)[..20]}...");
        foreach (var packet in packets)
        {
            try
            {
                SendOrEnqueueEncryptedPacket(packet, peer);
            }
            catch
            {
            }
        }
    }

    private void SendKeepalivePacket(byte[] publicKey)
    {
        // Never emit new traffic once the device is being stopped: keepalive callbacks
        // already queued on the thread pool could otherwise send on a closed socket.
        if (_stopping) return;
        // Unknown peers, for example ones removed while the callback was queued, are ignored.
        if (!_peers.TryGetValue(publicKey, out var peer))
            return;

        if (peer.HasTransport)
        {
            // A keepalive is an encrypted empty payload.
            var empty = Array.Empty<byte>();
            // The receiver recognises the zero-length decrypted payload as a keepalive:
            // ProcessDataAsync writes nothing to the TUN device for it.
            SendOrEnqueueEncryptedPacket(empty, peer);
        }
        else if (peer.IsDerpConnected && SendPacketViaDerp != null)
        {
            // Without keys, a keepalive request turns into a handshake, via DERP if
            // relay-connected, otherwise at the endpoint, otherwise via an unflagged relay.
            InitiateHandshakeWithPeer(publicKey, null);
        }
        else if (peer.Endpoint != null)
        {
            InitiateHandshakeWithPeer(publicKey, peer.Endpoint);
        }
        else if (SendPacketViaDerp != null)
        {
            InitiateHandshakeWithPeer(publicKey, null);
        }
    }

    /// <summary>
    /// Wrapper for fire-and-forget work. It awaits the action and swallows every exception, so
    /// callers can discard the task safely.
    /// </summary>
    private async Task SafeExecuteAsync(Func<Task> action, string actionName)
    {
        try
        {
            await action();
        }
        catch (Exception)
        {
        }
    }

    private async Task TunReadLoopAsync(Channel<byte[]> channel, CancellationToken cancellationToken)
    {
        // Yields so that StartAsync's call returns before the first blocking read.
        await Task.Yield();
        Log("INF", "TUN read loop started");
        var consecutiveErrors = 0;
        var lastErrorLogTime = DateTime.MinValue;

        while (!cancellationToken.IsCancellationRequested && _tunDevice is not null)
        {
            try
            {
                var packet = await _tunDevice.ReadPacketAsync(cancellationToken).ConfigureAwait(false);

                // Non-blocking hand-off to the process loop; with drop-oldest the write fails only
                // after the channel has been completed.
                if (!channel.Writer.TryWrite(packet))
                    Interlocked.Increment(ref _tunDropCount);
                consecutiveErrors = 0;
            }
            catch (TunDeviceStoppedException)
            {
                // A stopped adapter is handed to TryRestartTunDeviceAsync; if the restart fails,
                // the loop ends.
                Log("WRN", $"TUN device stopped unexpectedly (adapter may have been disabled), attempting to restart...");
                
                if (!await TryRestartTunDeviceAsync())
                    break;
                
                continue;
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (Exception ex)
            {
                // Counts consecutive errors; any successful read resets the count to 0.
                consecutiveErrors++;
                // Logs the first three errors of a streak, then at most one every 30 s.
                if (consecutiveErrors <= 3 || (DateTime.UtcNow - lastErrorLogTime) > TimeSpan.FromSeconds(30))
                {
                    Log("ERR", $"Error reading from TUN: {ex.GetType().Name}: {ex.Message}");
                    lastErrorLogTime = DateTime.UtcNow;
                }
                
                // Back off on repeated errors but cancel on shutdown
                if (consecutiveErrors > 10)
                {
                    // From the 11th consecutive error, each error waits 1 s, since 11 × 100 ms
                    // already exceeds the 1000 ms cap.
                    await Task.Delay(Math.Min(1000, consecutiveErrors * 100), cancellationToken).ConfigureAwait(false);
                }
                
                // After 100 consecutive errors the device is restarted, and the streak starts
                // again from 0 if that succeeds.
                if (consecutiveErrors > 100)
                {
                    Log("WRN", $"TUN device has too many consecutive errors, attempting to restart...");
                    
                    if (!await TryRestartTunDeviceAsync())
                        break;
                    
                    consecutiveErrors = 0;
                    continue;
                }
            }
        }
        // Completing the writer lets TunProcessLoopAsync finish its ReadAllAsync once the queue
        // has been drained.
        channel.Writer.TryComplete();
        Log("DBG", "TUN read loop exited");
    }

    /// <summary>
    /// Single reader of the TUN channel. Per-packet exceptions are swallowed. Cancellation makes
    /// ReadAllAsync throw, which ends the task as canceled; Stop's wait absorbs the resulting
    /// AggregateException.
    /// </summary>
    private async Task TunProcessLoopAsync(Channel<byte[]> channel, CancellationToken cancellationToken)
    {
        await Task.Yield();
        Log("INF", "TUN process loop started");
        await foreach (var packet in channel.Reader.ReadAllAsync(cancellationToken))
        {
            try
            {
                ProcessTunPacket(packet);
            }
            catch (Exception)
            {
            }
        }
        Log("DBG", "TUN process loop exited");
    }
    
    /// <summary>
    /// Restarts one of three known device types, with up to 5 attempts 3 s apart. After a restart
    /// it reapplies the configured addresses and raises OnTunDeviceRestarted. It returns false for
    /// other device types, after 5 failures, or when cancelled during a delay.
    /// </summary>
    private async Task<bool> TryRestartTunDeviceAsync()
    {
        var cancellationToken = _cancellationTokenSource?.Token ?? CancellationToken.None;
        
        // Wintun reports failure by returning false as well as by throwing; either case counts as
        // a failed attempt.
        if (_tunDevice is WindowsWintunDevice wintunDevice)
        {
            for (int attempt = 1; attempt <= 5; attempt++)
            {
                Log("DBG", $"Attempting to restart TUN device (attempt {attempt}/5)...");
                
                try
                {
                    if (wintunDevice.RestartSession())
                    {
                        Log("DBG", $"TUN device restarted successfully, re-applying address...");
                        
                        if (_config.Address != null)
                        {
                            wintunDevice.SetAddress(_config.Address.ToString(), _config.AddressPrefixLength);
                        }
                        if (_config.AddressV6 != null)
                        {
                            wintunDevice.SetAddressIPv6(_config.AddressV6.ToString(), _config.AddressV6PrefixLength);
                        }
                        
                        OnTunDeviceRestarted?.Invoke(this, EventArgs.Empty);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Log("WRN", $"TUN restart attempt {attempt} failed: {ex.Message}");
                }
                
                try
                {
                    await Task.Delay(3000, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }
            
            Log("ERR", "Failed to restart TUN device after 5 attempts");
            return false;
        }
        else if (_tunDevice is LinuxTunDevice linuxTunDevice)
        {
            for (int attempt = 1; attempt <= 5; attempt++)
            {
                Log("DBG", $"Attempting to restart Linux TUN device (attempt {attempt}/5)...");
                
                try
                {
                    // Linux and macOS devices are restarted by a full Stop and Start of the same
                    // object.
                    linuxTunDevice.Stop();
                    linuxTunDevice.Start();
                    Log("DBG", $"Linux TUN device restarted successfully, re-applying address...");
                    
                    if (_config.Address != null)
                    {
                        linuxTunDevice.SetAddress(_config.Address.ToString(), _config.AddressPrefixLength);
                    }
                    if (_config.AddressV6 != null)
                    {
                        linuxTunDevice.SetAddressIPv6(_config.AddressV6.ToString(), _config.AddressV6PrefixLength);
                    }
                    
                    OnTunDeviceRestarted?.Invoke(this, EventArgs.Empty);
                    return true;
                }
                catch (Exception ex)
                {
                    Log("WRN", $"Linux TUN restart attempt {attempt} failed: {ex.Message}");
                }
                
                try
                {
                    await Task.Delay(3000, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }
            
            Log("ERR", "Failed to restart Linux TUN device after 5 attempts");
            return false;
        }
        else if (_tunDevice is MacOSUtunDevice macOSUtunDevice)
        {
            for (int attempt = 1; attempt <= 5; attempt++)
            {
                try
                {
                    Log("INF", $"Attempting to restart macOS utun device (attempt {attempt}/5)...");
                    macOSUtunDevice.Stop();
                    macOSUtunDevice.Start();
                    Log("DBG", $"macOS utun device restarted successfully, re-applying address...");

                    if (_config.Address != null)
                    {
                        macOSUtunDevice.SetAddress(_config.Address.ToString(), _config.AddressPrefixLength);
                    }
                    if (_config.AddressV6 != null)
                    {
                        macOSUtunDevice.SetAddressIPv6(_config.AddressV6.ToString(), _config.AddressV6PrefixLength);
                    }

                    OnTunDeviceRestarted?.Invoke(this, EventArgs.Empty);
                    return true;
                }
                catch (Exception ex)
                {
                    Log("WRN", $"macOS utun restart attempt {attempt} failed: {ex.Message}");
                }

                try
                {
                    await Task.Delay(3000, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            }

            Log("ERR", "Failed to restart macOS utun device after 5 attempts");
            return false;
        }
        else
        {
            Log("WRN", $"TUN device type does not support restart");
            return false;
        }
    }

    /// <summary>
    /// Raised after a successful restart, from the TUN read loop's thread.
    /// </summary>
    public event EventHandler? OnTunDeviceRestarted;

    // A replay-rejected counter that is below the window's last counter and still within
    // the first few counters indicates the peer restarted its send counter; in that case
    // the packet is dropped and a fresh handshake resynchronises the session.
    public static bool IsReplayRestartSignature(ulong counter, ulong windowLast) =>
        counter < windowLast && counter <= ReplayRecoverStartCounter;
    /// <summary>
    /// Example for IsReplayRestartSignature: windowLast = 5000 with counter = 3 returns true;
    /// counter = 4000 is below the window but above 32, so it returns false; counter = 10 with
    /// windowLast = 8 is not below, so it returns false.
    /// </summary>
    private const ulong ReplayRecoverStartCounter = 32;

    // Clears the handshake backoff for all peers, e.g. after a network change.
    public void ResetHandshakeBackoff()
    {
        // Clears the backoff for all peers at once and logs only when some peer was actually
        // backed off.
        var cleared = _handshakeFailureCount.Count;
        _handshakeFailureCount.Clear();
        _handshakeNextAllowedAt.Clear();
        if (cleared > 0)
        {
            Log("INF", $"[VM-NETCHANGE] cleared handshake backoff for {cleared} peer(s) (network changed)");
        }
    }

    /// <summary>
    /// Example: the first timeout gives no delay, the second 30 s, the third 2 minutes, the fourth
    /// 5 minutes, and the fifth and every later one 15 minutes.
    /// </summary>
    private static TimeSpan GetHandshakeBackoff(int consecutiveFailures) =>
        consecutiveFailures switch
        {
            <= 1 => TimeSpan.Zero,
            2 => TimeSpan.FromSeconds(30),
            3 => TimeSpan.FromMinutes(2),
            4 => TimeSpan.FromMinutes(5),
            _ => TimeSpan.FromMinutes(15)
        };

    /// <summary>
    /// Increments the peer's failure count atomically and, from the second failure on, sets the
    /// next allowed time to now plus the matching delay.
    /// </summary>
    private void RegisterHandshakeFailure(byte[] peerPublicKey)
    {
        var newCount = _handshakeFailureCount.AddOrUpdate(peerPublicKey, 1, (_, v) => v + 1);
        var backoff = GetHandshakeBackoff(newCount);
        if (backoff > TimeSpan.Zero)
        {
            _handshakeNextAllowedAt[peerPublicKey] = DateTime.UtcNow + backoff;
            Log("DBG", $"Handshake failure #{newCount} for peer {BitConverter.ToString(peerPublicKey)[..20]}..., next attempt in {backoff.TotalSeconds:F0}s");
        }
    }

    /// <summary>
    /// Called on each completed handshake. It removes both backoff entries and logs a recovery only
    /// after more than 2 failures.
    /// </summary>
    private void ResetHandshakeBackoff(byte[] peerPublicKey)
    {
        if (_handshakeFailureCount.TryRemove(peerPublicKey, out var previousFailures) && previousFailures > 2)
        {
            Log("INF", $"Handshake recovered for peer {BitConverter.ToString(peerPublicKey)[..20]}... after {previousFailures} consecutive failures");
        }
        _handshakeNextAllowedAt.TryRemove(peerPublicKey, out _);
    }

    // ---------------------------------------------------------------
    // Direct-path probe hysteresis
    //
    // Tracks consecutive probe failures, gates re-probing with a backoff
    // ladder and keeps a sticky-DERP cooldown so we stop spamming handshake
    // initiations at a peer that isn't reachable at its current endpoint.
    // ---------------------------------------------------------------

    private void MarkProbeStarted(byte[] peerPublicKey, bool isLanProbe = false)
    {
        // Opening a new probe closes any validation window left from an earlier probe.
        _probeInFlight[peerPublicKey] = DateTime.UtcNow;
        _probeValidationUntil.TryRemove(peerPublicKey, out _);
        if (isLanProbe)
        {
            _probeIsLan[peerPublicKey] = true;
        }
        else
        {
            _probeIsLan.TryRemove(peerPublicKey, out _);
        }
    }

    private void MarkProbeHandshakeCompleted(byte[] peerPublicKey)
    {
        // The LAN exemption only applies during the in-flight handshake, not during
        // the subsequent validation window.
        _probeIsLan.TryRemove(peerPublicKey, out _);
        // Only a probe that was actually in flight opens a validation window; ordinary handshakes
        // pass through unchanged.
        if (_probeInFlight.TryRemove(peerPublicKey, out _))
        {
            // Open a short window during which data arriving via the direct path
            // counts as confirmation of the probe.
            _probeValidationUntil[peerPublicKey] = DateTime.UtcNow + ProbeValidationWindow;
            Log("DBG", $"Direct-path probe handshake completed for peer {BitConverter.ToString(peerPublicKey)[..20]}..., validating direct data within {ProbeValidationWindow.TotalSeconds:F0}s");
        }
    }

    /// <summary>
    /// Ends the probe: it clears the in-flight and validation state and, for non-LAN probes,
    /// advances the failure ladder and sets the backoff deadline.
    /// </summary>
    private void MarkProbeFailed(byte[] peerPublicKey, string reason)
    {
        _probeInFlight.TryRemove(peerPublicKey, out _);
        _probeValidationUntil.TryRemove(peerPublicKey, out _);
        var wasLan = _probeIsLan.TryRemove(peerPublicKey, out var isLan) && isLan;
        // LAN-shortcut probe failures are not counted toward the backoff ladder.
        if (wasLan)
        {
            Log("DBG", $"Direct-path LAN probe failed for peer {BitConverter.ToString(peerPublicKey)[..20]}... ({reason}) - not counted toward backoff");
            return;
        }
        var consecutive = _probeFailureCount.AddOrUpdate(peerPublicKey, 1, (_, c) => c + 1);
        // Example: the first failure indexes entry 0 (30 s); the tenth indexes min(9, 5) = 5 (30
        // minutes).
        var backoff = ProbeBackoffLadder[Math.Min(consecutive - 1, ProbeBackoffLadder.Length - 1)];
        _probeBackoffUntil[peerPublicKey] = DateTime.UtcNow + backoff;
        Log("INF", $"Direct-path probe FAILED for peer {BitConverter.ToString(peerPublicKey)[..20]}... ({reason}), consecutive failures={consecutive}, backing off {backoff.TotalSeconds:F0}s");
    }

    /// <summary>
    /// Called when traffic proves the direct path. It clears the validation window, failure count
    /// and backoff, but leaves the DERP-sticky cooldown in place.
    /// </summary>
    private void MarkDirectPathHealthy(byte[] peerPublicKey)
    {
        var wasValidating = _probeValidationUntil.TryRemove(peerPublicKey, out _);
        var hadFailures = _probeFailureCount.TryRemove(peerPublicKey, out _);
        _probeBackoffUntil.TryRemove(peerPublicKey, out _);
        // Logs only when validation was open and failures had been counted, so routine direct
        // traffic stays quiet.
        if (wasValidating && hadFailures)
            Log("INF", $"Direct-path probe VALIDATED for peer {BitConverter.ToString(peerPublicKey)[..20]}... (direct data received), backoff cleared");
    }

    private void MarkDerpSticky(byte[] peerPublicKey)
    {
        // Each call restarts the full 5-minute cooldown from now.
        _derpStickyUntil[peerPublicKey] = DateTime.UtcNow + DerpStickyCooldown;
    }

    /// <summary>
    /// Refuses a probe while one is in flight, during failure backoff, or during the DERP-sticky
    /// cooldown. Expired deadlines stay in the dictionaries but no longer block anything.
    /// </summary>
    private bool IsProbeAllowed(byte[] peerPublicKey)
    {
        if (_probeInFlight.ContainsKey(peerPublicKey)) return false;
        if (_probeBackoffUntil.TryGetValue(peerPublicKey, out var until) && DateTime.UtcNow < until) return false;
        if (_derpStickyUntil.TryGetValue(peerPublicKey, out var stickyUntil) && DateTime.UtcNow < stickyUntil) return false;
        return true;
    }

    /// <summary>
    /// Drops all probe hysteresis for one peer; RemovePeer uses it.
    /// </summary>
    private void ClearProbeState(byte[] peerPublicKey)
    {
        _probeInFlight.TryRemove(peerPublicKey, out _);
        _probeIsLan.TryRemove(peerPublicKey, out _);
        _probeValidationUntil.TryRemove(peerPublicKey, out _);
        _probeFailureCount.TryRemove(peerPublicKey, out _);
        _probeBackoffUntil.TryRemove(peerPublicKey, out _);
        _derpStickyUntil.TryRemove(peerPublicKey, out _);
    }

    /// <summary>
    /// Reset all direct-path probe hysteresis state. Intended for when the device's
    /// network identity may have just changed (STUN endpoint, adapter / route / IP
    /// events): previously learned dead paths are stale, so the next ProbeDirectPath
    /// cycle may probe again immediately.
    /// </summary>
    public void ResetDirectPathProbeStates()
    {
        // Counts only backoff and sticky entries for the log. In-flight and LAN flags are not
        // cleared, so a probe already running still resolves normally.
        var hadSuppressions = _probeBackoffUntil.Count + _derpStickyUntil.Count;
        _probeBackoffUntil.Clear();
        _derpStickyUntil.Clear();
        _probeFailureCount.Clear();
        _probeValidationUntil.Clear();
        _lastDirectProbeTime.Clear(); // let the next ProbeDirectPath cycle fire immediately
        if (hadSuppressions > 0)
            Log("INF", $"Direct-path probe hysteresis reset for all peers ({hadSuppressions} suppressions cleared): network change invalidates previous path assumptions, re-probing immediately");
    }

    /// <summary>
    /// Sends a handshake initiation to <paramref name="candidate"/> for <paramref name="peerPublicKey"/>,
    /// subject to probe hysteresis unless <paramref name="bypassHysteresis"/> is set (LAN probes).
    /// Returns whether a probe was sent.
    /// </summary>
    public bool TryProbeEndpoint(byte[] peerPublicKey, IPEndPoint candidate, bool bypassHysteresis = false)
    {
        // Refuses when the device is not running, the candidate is null, the peer is unknown, or a
        // handshake is already pending.
        if (!_running || _stopping || candidate is null) return false;
        if (!_peers.TryGetValue(peerPublicKey, out var peer)) return false;
        if (_handshakeManager.IsHandshakePending(peerPublicKey)) return false;
        if (!bypassHysteresis)
        {
            // Without a bypass, a peer whose keys are less than 20 s old is not probed, and normal
            // hysteresis applies. With a bypass, only a probe already in flight blocks the
            // request.
            if (peer.HasTransport && (DateTime.UtcNow - peer.LastHandshake) < TimeSpan.FromSeconds(20)) return false;
            if (!IsProbeAllowed(peerPublicKey)) return false;
        }
        else if (_probeInFlight.ContainsKey(peerPublicKey))
        {
            return false;
        }
        // Saves the candidate so later ProbeDirectPath cycles can retry it.
        peer.LastKnownUdpEndpoint = candidate;
        _lastDirectProbeTime[peerPublicKey] = DateTime.UtcNow;
        MarkProbeStarted(peerPublicKey, bypassHysteresis);
        Log("DBG", $"Probe (no hijack) for peer {BitConverter.ToString(peerPublicKey)[..20]}... candidate={candidate}, data path unchanged, lanExempt={bypassHysteresis}");
        InitiateHandshakeWithPeer(peerPublicKey, candidate);
        return true;
    }

    /// <summary>
    /// Returns how much longer direct-path probing for this peer stays suppressed
    /// (probe in flight, validation window open or failure backoff), or
    /// <see cref="TimeSpan.Zero"/> if none of these is active.
    /// </summary>
    public TimeSpan GetDirectPathSuppression(byte[] peerPublicKey)
    {
        // Returns the longest of three remaining times. Example: a probe started 12 s ago with a
        // backoff ending in 50 s gives 50 s; without the backoff it gives 18 s, which is 30 minus
        // 12. The DERP-sticky cooldown is not considered.
        var now = DateTime.UtcNow;
        var remaining = TimeSpan.Zero;
        void Consider(TimeSpan candidate)
        {
            if (candidate > remaining) remaining = candidate;
        }
        if (_probeInFlight.TryGetValue(peerPublicKey, out var inFlightAt))
        {
            var elapsedInFlight = now - inFlightAt;
            Consider(TimeSpan.FromSeconds(Math.Max(0, ProbeValidationWindow.TotalSeconds - elapsedInFlight.TotalSeconds)));
        }
        if (_probeValidationUntil.TryGetValue(peerPublicKey, out var validationUntil) && validationUntil > now)
            Consider(validationUntil - now);
        if (_probeBackoffUntil.TryGetValue(peerPublicKey, out var backoffUntil) && backoffUntil > now)
            Consider(backoffUntil - now);
        return remaining;
    }

    private static bool IsMulticastOrBroadcast(byte[] packet)
    {
        var version = (packet[0] >> 4) & 0x0F;
        if (version == 4)
        {
            if (packet.Length < 20) return false;
            var firstOctet = packet[16];
            if (firstOctet >= 224 && firstOctet <= 239)
                return true;
            if (packet[16] == 255 && packet[17] == 255 && packet[18] == 255 && packet[19] == 255)
                return true;
            return false;
        }
        if (version == 6)
        {
            if (packet.Length < 40) return false;
            return packet[24] == 255;
        }
        return false;
    }

    private void ProcessTunPacket(byte[] packet)
    {
        // Anything shorter than a minimal IPv4 header is dropped silently.
        if (packet.Length < 20) return;

        if (IsMulticastOrBroadcast(packet))
        {
            // Counted but not included in the LogStats output.
            Interlocked.Increment(ref _tunMulticastDropped);
            return;
        }

        if (OutboundPacketFilter != null && !OutboundPacketFilter(packet))
            return;

        WireGuardPeer? matchedPeer = null;
        WireGuardPeer? defaultRoutePeer = null;
        var matchedPrefixLength = -1;

        // Longest-prefix match across all peers. A default-route match is remembered separately
        // and used only when no more specific prefix matched; among several default routes, the
        // first one enumerated wins.
        foreach (var kvp in _peers)
        {
            var peer = kvp.Value;
            var matchResult = peer.AllowedIPs.MatchPacket(packet);
            
            if (!matchResult.IsMatch)
                continue;
            
            if (matchResult.IsDefaultRoute)
            {
                defaultRoutePeer ??= peer;
            }
            else if (matchResult.PrefixLength > matchedPrefixLength)
            {
                matchedPrefixLength = matchResult.PrefixLength;
                matchedPeer = peer;
            }
            else if (matchResult.PrefixLength == matchedPrefixLength)
            {
                // Tie-break when multiple peers advertise the same prefix: prefer the
                // peer with an established transport, then the most recently
                // handshaken peer.
                var current = matchedPeer!;
                // Example of the tie-break: if both peers match /24 and only the new one has an
                // established transport, the new one wins; if both or neither do, the one with the
                // later LastHandshake wins.
                var currEstab = current.HasTransport && current.IsEstablished;
                var newEstab = peer.HasTransport && peer.IsEstablished;
                if (newEstab != currEstab ? newEstab : peer.LastHandshake > current.LastHandshake)
                {
                    matchedPeer = peer;
                }
            }
        }

        var selectedPeer = matchedPeer ?? defaultRoutePeer;

        if (selectedPeer != null)
        {
            Interlocked.Increment(ref _tunPacketCount);
            // Counts packets that leave through a default route only; like the multicast counter,
            // it is not logged by LogStats.
            if (selectedPeer == defaultRoutePeer && matchedPeer == null)
                Interlocked.Increment(ref _tunExitPacketCount);
            SendOrEnqueueEncryptedPacket(packet, selectedPeer);
        }
        else
        {
            // Unroutable packets are dropped, with a warning at most every 5 s that describes the
            // destination.
            var now = DateTime.UtcNow;
            if ((now - _lastTunPacketLog) > _tunPacketLogInterval)
            {
                var pktVersion = (packet[0] >> 4) & 0x0F;
                var dstStr = DescribePacketDestination(packet, pktVersion);
                Log("WRN", $"No peer found for TUN packet v{pktVersion} len={packet.Length}, dst={dstStr}, peers count={_peers.Count}");
                _lastTunPacketLog = now;
            }
        }
    }

    /// <summary>
    /// Entry point for outbound IP packets. Without keys it starts a handshake and buffers the
    /// packet. With keys past their reject threshold it rekeys and buffers. Near the rekey
    /// threshold it starts a handshake but still sends. Otherwise it compresses, encrypts and
    /// queues the packet for the send loop.
    /// </summary>
    private void SendOrEnqueueEncryptedPacket(byte[] packet, WireGuardPeer peer)
    {
        if (!peer.HasTransport)
        {
            // The first two branches both target the endpoint over UDP; with no endpoint, a relay
            // initiation is used instead.
            if (!_handshakeManager.IsHandshakePending(peer.PublicKey))
            {
                if (peer.Endpoint != null && SendPacketViaDerp != null)
                {
                    InitiateHandshakeWithPeer(peer.PublicKey, peer.Endpoint);
                }
                else if (peer.Endpoint != null)
                {
                    InitiateHandshakeWithPeer(peer.PublicKey, peer.Endpoint);
                }
                else if (SendPacketViaDerp != null)
                {
                    InitiateHandshakeWithPeer(peer.PublicKey, null);
                }
            }

            // The peer's own pending queue holds the packet until FlushPendingPackets runs after
            // the handshake; when that queue refuses it, the packet is counted as a no-transport
            // drop.
            if (peer.TryEnqueuePendingPacket(packet))
            {
                var now = DateTime.UtcNow;
                if ((now - _lastNoTransportLog) > _noTransportLogInterval)
                {
                    Log("WRN", $"SendEncrypted: no transport for peer {BitConverter.ToString(peer.PublicKey)[..20]}..., packet buffered ({peer.PendingPacketCount}), handshake initiated");
                    _lastNoTransportLog = now;
                }
                return;
            }

            Interlocked.Increment(ref _noTransportDropCount);
            return;
        }

        // Keys past their usable life must not encrypt anything more, so the packet is buffered
        // for the next session rather than sent.
        if (_keyRotationManager.ShouldReject(peer.PublicKey))
        {
            _keyRotationManager.MarkForRotation(peer.PublicKey);
            if (!_handshakeManager.IsHandshakePending(peer.PublicKey))
                InitiateHandshakeWithPeer(peer.PublicKey, peer.Endpoint);
            if (peer.TryEnqueuePendingPacket(packet))
                return;
            Interlocked.Increment(ref _noTransportDropCount);
            return;
        }

        if (_keyRotationManager.ShouldInitiateRekey(peer.PublicKey))
        {
            InitiateHandshakeWithPeer(peer.PublicKey, peer.Endpoint);
            // If we started a rekey and there is no transport to send this packet over yet,
            // buffer it. If we already had a live transport, fall through.
            if (_handshakeManager.IsHandshakePending(peer.PublicKey) && !peer.HasTransport)
            {
                // A live transport makes this test false, so with existing keys the packet falls
                // through and is sent with the current keys while the rekey runs.
                if (peer.TryEnqueuePendingPacket(packet))
                    return;
            }
        }

        var packetToEncrypt = packet;
        if (PacketCompressor != null && PacketCompressor.IsEnabled)
        {
            // A null result means the packet is sent uncompressed.
            var compressed = PacketCompressor.Compress(packet);
            if (compressed != null)
                packetToEncrypt = compressed;
        }

        byte[] encrypted;
        try
        {
            // The header carries the peer's sender index (RemoteIndex), which is the receiver
            // index the peer looks up.
            encrypted = peer.EncryptPacket(packetToEncrypt, peer.RemoteIndex);
        }
        catch (Exception)
        {
            Interlocked.Increment(ref _encryptFailCount);
            return;
        }
        // Counts this send toward the key-rotation thresholds only once encryption has succeeded.
        _keyRotationManager.RecordSend(peer.PublicKey);

        if (!_sendChannel.Writer.TryWrite((encrypted, peer)))
            Interlocked.Increment(ref _sendDropCount);
    }

    /// <summary>
    /// Single reader of relay-delivered packets for the whole device lifetime; that channel is
    /// never completed, so the loop ends only through cancellation. Per-packet exceptions are
    /// swallowed.
    /// </summary>
    private async Task DerpProcessLoopAsync(CancellationToken cancellationToken)
    {
        await Task.Yield();
        await foreach (var (peerPublicKey, packet) in _derpPacketChannel.Reader.ReadAllAsync(cancellationToken))
        {
            try
            {
                await ProcessDerpPacketAsync(peerPublicKey, packet).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Single reader of the send channel. It waits for one item, drains up to 64 without waiting,
    /// then sends each one separately. A failure on one packet does not affect the rest of the
    /// batch.
    /// </summary>
    private async Task SendLoopAsync(CancellationToken cancellationToken)
    {
        await Task.Yield();
        const int maxBatchSize = 64;
        var batch = new List<(byte[] EncryptedPacket, WireGuardPeer Peer)>(maxBatchSize);

        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                batch.Clear();

                // The synchronous TryRead avoids an async wait when items are already queued.
                if (!_sendChannel.Reader.TryRead(out var firstItem))
                {
                    try
                    {
                        firstItem = await _sendChannel.Reader.ReadAsync(cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                    catch (ChannelClosedException)
                    {
                        break;
                    }
                }

                batch.Add(firstItem);

                // Drain everything else that's already queued, up to the batch cap.
                while (batch.Count < maxBatchSize && _sendChannel.Reader.TryRead(out var next))
                {
                    batch.Add(next);
                }

                for (var i = 0; i < batch.Count; i++)
                {
                    try
                    {
                        SendEncryptedPacketDirect(batch[i].EncryptedPacket, batch[i].Peer);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (ChannelClosedException)
            {
                break;
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Chooses the path for one encrypted packet and, before sending, runs two liveness checks:
    /// dead-link detection on established sessions, and a DERP fallback for peers that have never
    /// answered.
    /// </summary>
    private void SendEncryptedPacketDirect(byte[] encrypted, WireGuardPeer peer)
    {
        var now = DateTime.UtcNow;

        // Transport dead-link detection + automatic re-keying: when we keep sending
        // but nothing has been received for UdpDeadLinkTimeout, re-initiate a
        // handshake (at most once per 30 s per peer) and fall back to DERP if available.
        var lastTx = peer.LastTxTime;
        // Timestamps are read once, so both checks see the same values; the Tx time is from before
        // this packet.
        var lastRx = peer.LastRxTime;
        var lastHs = peer.LastHandshake;
        var deadLinkTimeout = UdpDeadLinkTimeout;
        // Recent activity means at least one send in the last 10 s; a peer that never sent has a
        // Tx time of DateTime.MinValue and does not count as active.
        var recentlyActive = lastTx != DateTime.MinValue && (now - lastTx) < TimeSpan.FromSeconds(10);
        // Example with the default 30 s: last receive 45 s ago and last handshake 40 s ago means
        // dead; a handshake 20 s ago means not dead, even with nothing received.
        var isDeadLink =
            (lastRx == DateTime.MinValue || (now - lastRx) > deadLinkTimeout)
            && (lastHs == DateTime.MinValue || (now - lastHs) > deadLinkTimeout);

        if (peer.IsEstablished && recentlyActive && isDeadLink)
        {
            // Avoid re-handshaking more than once every 30 s for the same dead link.
            var stateKey = peer.PublicKey!;
            // Shares the 30-second gate with the other rehandshake paths through
            // _lastRehandshakeTime.
            var alreadyRekeying = _lastRehandshakeTime.TryGetValue(stateKey, out var lastRekeyAt)
                && (now - lastRekeyAt) < TimeSpan.FromSeconds(30);
            if (!alreadyRekeying)
            {
                _lastRehandshakeTime[stateKey] = now;
                // Fall back to DERP only if a DERP relay is available; otherwise just
                // rekey over whatever endpoint we have.
                if (!peer.IsDerpConnected && SendPacketViaDerp != null)
                {
                    // The relay flag takes effect on this same packet, because the path choice
                    // below runs after this point.
                    peer.IsDerpConnected = true;
                    MarkDerpSticky(peer.PublicKey);
                    Log("WRN", $"Transport dead-link detected for peer {BitConverter.ToString(peer.PublicKey)[..20]}... (no packets received for {(now - lastRx).TotalSeconds:F0}s while actively sending) - switching to DERP and re-initiating handshake");
                }
                else
                {
                    Log("WRN", $"Transport dead-link detected for peer {BitConverter.ToString(peer.PublicKey)[..20]}... (no packets received for {(now - lastRx).TotalSeconds:F0}s while actively sending) - re-initiating handshake");
                }
                // Targets the peer's current endpoint, so the initiation still goes over UDP
                // unless that endpoint is null.
                InitiateHandshakeWithPeer(peer.PublicKey, peer.Endpoint);
            }
        }

        // Never-handshaken peer: if we keep sending but never got any response, after
        // UnconfirmedHandshakeFallbackDelay switch to the DERP relay and initiate a
        // DERP handshake.
        if (peer.LastHandshake != DateTime.MinValue || peer.LastRxTime != DateTime.MinValue)
        {
            // Peer has answered at least once - clear the pending timestamp
            _firstUnconfirmedSendTime.TryRemove(peer.PublicKey, out _);
        }
        else if (!peer.IsEstablished && !peer.IsDerpConnected && recentlyActive && SendPacketViaDerp != null)
        {
            // GetOrAdd keeps the time of the first unconfirmed send; later sends do not move it.
            var firstSendAt = _firstUnconfirmedSendTime.GetOrAdd(peer.PublicKey, now);
            var elapsed = now - firstSendAt;
            // Example: with the default 8 s, a peer first sent to at t = 0 that has still not
            // answered is switched to DERP on the first send at or after t = 8 s.
            if (elapsed >= UnconfirmedHandshakeFallbackDelay)
            {
                var stateKey = peer.PublicKey!;
                var alreadyRekeying = _lastRehandshakeTime.TryGetValue(stateKey, out var lastRekeyAt)
                    && (now - lastRekeyAt) < TimeSpan.FromSeconds(30);
                if (!alreadyRekeying)
                {
                    _lastRehandshakeTime[stateKey] = now;
                    // The old endpoint is kept for ProbeDirectPath and cleared as the send
                    // endpoint, so the DERP initiation and later data avoid UDP.
                    peer.LastKnownUdpEndpoint = peer.Endpoint;
                    peer.Endpoint = null;
                    peer.IsDerpConnected = true;
                    MarkDerpSticky(peer.PublicKey);
                    Log("WRN", $"No handshake response for {elapsed.TotalSeconds:F0}s since first send (peer never handshook) - switching to DERP relay and initiating DERP handshake");
                    InitiateHandshakeWithPeer(peer.PublicKey, null);
                }
            }
        }

        // Use DERP first - UDP hole punching may fail due to firewall/NAT
        if (peer.IsDerpConnected && SendPacketViaDerp != null)
        {
            // Relay first whenever the peer is relay-connected; every path notifies the keepalive
            // manager of the send.
            SendPacketViaDerp?.Invoke(this, (peer.PublicKey, encrypted));
            _keepaliveManager.PacketSent(peer.PublicKey);
        }
        else if (peer.IsTcpConnected && SendPacketViaTcp != null)
        {
            SendPacketViaTcp?.Invoke(this, (peer.PublicKey, encrypted));
            _keepaliveManager.PacketSent(peer.PublicKey);
        }
        else if (peer.IsWebSocketConnected && SendPacketViaWebSocket != null)
        {
            SendPacketViaWebSocket?.Invoke(this, (peer.PublicKey, encrypted));
            _keepaliveManager.PacketSent(peer.PublicKey);
        }
        else if (peer.Endpoint != null && !peer.Endpoint.Address.Equals(IPAddress.Any) && _udpClient != null
            // While a direct-path probe handshake is in flight for this peer, do NOT
            // send transport data over UDP; hold until the probe completes or fails.
            && !_probeInFlight.ContainsKey(peer.PublicKey))
        {
            try
            {
                // The dedicated socket is IPv4-only, so the endpoint goes to it unnormalized; the
                // main socket gets the dual-mode mapped form.
                var useDedicatedSend = _useSendUdpClient && _sendUdpClient is not null;
                var actualSocket = useDedicatedSend ? _sendUdpClient : _udpClient;
                var normalized = useDedicatedSend ? peer.Endpoint : NormalizeSendEndpoint(peer.Endpoint);
                if (actualSocket is null || normalized is null)
                    return;

                actualSocket.Client.SendTo(encrypted, normalized);
                _keepaliveManager.PacketSent(peer.PublicKey);
            }
            catch (Exception)
            {
                // A failed UDP send marks the peer relay-connected. That stays until
                // ProcessDataAsync receives data from it over UDP.
                peer.IsDerpConnected = true;
                if (SendPacketViaDerp != null)
                {
                    SendPacketViaDerp?.Invoke(this, (peer.PublicKey, encrypted));
                    _keepaliveManager.PacketSent(peer.PublicKey);
                }
            }
        }
        else if (SendPacketViaDerp != null)
        {
            // Final fallback when there is no usable endpoint, or while a direct-path probe is in
            // flight.
            SendPacketViaDerp?.Invoke(this, (peer.PublicKey, encrypted));
            _keepaliveManager.PacketSent(peer.PublicKey);
        }
    }

    /// <summary>
    /// Receives datagrams on the main socket and queues them with their normalized source. It ends
    /// on cancellation, disposal or an aborted socket; any other error waits 1 s before the next
    /// receive.
    /// </summary>
    private async Task UdpReceiveLoopAsync(Channel<(byte[], IPEndPoint)> channel, CancellationToken cancellationToken)
    {
        await Task.Yield();
        while (!cancellationToken.IsCancellationRequested && _udpClient != null)
        {
            try
            {
                var result = await _udpClient.ReceiveAsync(cancellationToken).ConfigureAwait(false);
                var remoteEp = NormalizeReceiveEndpoint(result.RemoteEndPoint);

                // The source is non-null after a successful receive; a write fails only once the
                // channel has been completed.
                if (!channel.Writer.TryWrite((result.Buffer, remoteEp!)))
                    Interlocked.Increment(ref _udpDropCount);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.OperationAborted)
            {
                break;
            }
            catch (Exception)
            {
                try
                {
                    // Pauses after unexpected receive errors, so a repeating socket error does not
                    // spin the loop.
                    await Task.Delay(1000, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
        // Completing the writer lets UdpProcessLoopAsync end after draining.
        channel.Writer.TryComplete();
    }

    /// <summary>
    /// Single reader of the UDP channel; it processes packets one at a time, so handshake
    /// processing for UDP is serialized.
    /// </summary>
    private async Task UdpProcessLoopAsync(Channel<(byte[], IPEndPoint)> channel, CancellationToken cancellationToken)
    {
        await Task.Yield();
        await foreach (var (packet, remoteEndPoint) in channel.Reader.ReadAllAsync(cancellationToken))
        {
            try
            {
                await ProcessUdpPacketAsync(packet, remoteEndPoint).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }
    }

    private async Task ProcessUdpPacketAsync(byte[] packet, IPEndPoint remoteEndPoint)
    {
        // Four bytes are the minimum needed to read the message type.
        if (packet.Length < 4) return;

        // STUN Binding Responses arrive on the same UDP socket we use for WireGuard,
        // so we multiplex: a response to one of our probes records the reflexive
        // (IP,port) and is not parsed as WireGuard.
        if (StunEndpointDiscovery.LooksLikeStun(packet) && HandleStunResponse(packet))
            return;

        // The low byte of the little-endian word is packet[0] on little-endian hosts, which is the
        // WireGuard message type; the three reserved bytes are ignored.
        var messageType = BitConverter.ToUInt32(packet, 0) & 0xFF;

        if (messageType == WireGuardConstants.TYPE_INITIATION && _udpAuthFailures.TryGetValue(remoteEndPoint, out var failures) && failures.IsBlocked)
        {
            // From a blocked endpoint, only accept initiations of the expected size
            // that carry a valid MAC1.
            var hasCookieMac = packet.Length == WireGuardConstants.HANDSHAKE_INITIATION_LEN
                && WireGuardHandshake.ValidateMac1(_keyPair.PublicKey, packet, packet.Length - 32);
            // MAC1 occupies the 16 bytes starting 32 bytes before the end of the message; a
            // blocked endpoint's initiation without a valid one is dropped before any Noise work.
            if (!hasCookieMac)
                return;
        }

        // Unknown message types are ignored without logging.
        switch (messageType)
        {
            case WireGuardConstants.TYPE_INITIATION:
                await ProcessInitiationAsync(packet, remoteEndPoint).ConfigureAwait(false);
                break;
            case WireGuardConstants.TYPE_RESPONSE:
                await ProcessResponseAsync(packet, remoteEndPoint).ConfigureAwait(false);
                break;
            case WireGuardConstants.TYPE_DATA:
                await ProcessDataAsync(packet, remoteEndPoint).ConfigureAwait(false);
                break;
            case WireGuardConstants.TYPE_COOKIE: // cookie reply
                await ProcessCookieAsync(packet, remoteEndPoint).ConfigureAwait(false);
                break;
        }
    }

    /// <summary>
    /// Answers a peer's initiation. It identifies the peer, rejects stale timestamps (replaying the
    /// cached response for a retry), applies the PSK and the simultaneous-initiation tie-break,
    /// builds the response and installs the transport keys. It then updates the endpoint, caches
    /// and sends the response, and flushes buffered packets.
    /// </summary>
    private async Task ProcessInitiationAsync(byte[] packet, IPEndPoint remoteEndPoint)
    {
        // Declared outside the try so every exit path, including the catch blocks, can dispose the
        // responder state.
        NoiseHandshakeState? handshakeState = null;
        try
        {
            Log("DBG", $"ProcessInitiation: packet size={packet.Length}, isDerp={IsDerpEndpoint(remoteEndPoint)}");
            // Only currently known peer keys are tried; the returned payload is the initiation's
            // timestamp, used for the staleness check and the response cache.
            var (responder, senderIndex, peerPublicKey, handshakePayload) =
                _wireGuardHandshake.ReadInitiation(packet, _peers.Keys);
            handshakeState = responder;

            if (peerPublicKey == null || peerPublicKey.Length == 0)
            {
                Log("WRN", $"ProcessInitiation: handshake returned null peerPublicKey, packet size={packet.Length}");
                handshakeState.Dispose(); handshakeState = null;
                return;
            }

            // BitConverter's dashed hex uses 3 characters per byte, so 40 characters show roughly
            // the first 13 bytes.
            var peerHex = BitConverter.ToString(peerPublicKey)[..Math.Min(40, peerPublicKey.Length * 3)];
            Log("DBG", $"ProcessInitiation: received from peer {peerHex}..., isDerp={IsDerpEndpoint(remoteEndPoint)}, peers count={_peers.Count}");

            if (!_peers.ContainsKey(peerPublicKey))
            {
                Log("WRN", $"ProcessInitiation: peer {peerHex}... NOT found in peers list! Known peers: {string.Join(", ", _peers.Keys.Select(k => BitConverter.ToString(k)[..Math.Min(20, k.Length * 3)] + "..."))}");
                handshakeState.Dispose(); handshakeState = null;
                return;
            }

            // When the peer refuses this timestamp, a retry of the same initiation within 30 s of
            // our last response gets that response again; anything else is dropped without
            // building a new session.
            if (_peers.TryGetValue(peerPublicKey, out var timestampCheckPeer) &&
                !timestampCheckPeer.TryUpdateLastInitiationTimestamp(handshakePayload))
            {
                // The response cache is keyed by the Base64 peer key, holding one entry per peer.
                var msgKey = Convert.ToBase64String(peerPublicKey);
                if (_handshakeResponseCache.TryGetValue(msgKey, out var cached) &&
                    cached.InitTimestamp.AsSpan().SequenceEqual(handshakePayload) &&
                    (DateTime.UtcNow - cached.LastSent) < TimeSpan.FromSeconds(30))
                {
                    Log("INF", $"ProcessInitiation: retry initiation from peer {peerHex}..., re-sending cached response");
                    if (IsDerpEndpoint(remoteEndPoint) && SendPacketViaDerp != null)
                    {
                        SendPacketViaDerp?.Invoke(this, (peerPublicKey, cached.ResponsePacket));
                    }
                    else if (_udpClient != null)
                    {
                        try
                        {
                            _udpClient.Client.SendTo(cached.ResponsePacket, SocketFlags.None, NormalizeSendEndpoint(remoteEndPoint));
                        }
                        catch (Exception srEx)
                        {
                            Log("DBG", $"Retry response send via UDP failed: {srEx.Message}");
                        }
                    }
                }
                else
                {
                    Log("DBG", $"ProcessInitiation: replayed/stale initiation timestamp from peer {peerHex}..., dropping");
                }
                handshakeState.Dispose();
                handshakeState = null;
                return;
            }

            if (_peers.TryGetValue(peerPublicKey, out var peerRef) && peerRef.PresharedKey != null)
            {
                // The preshared key must be set before CreateResponse derives the keys.
                responder.SetPresharedKey(peerRef.PresharedKey);
                Log("DBG", $"ProcessInitiation: set PSK for peer {peerHex}...");
            }

            // With our own initiation pending, the side whose key sorts higher keeps its
            // initiation. Example: a local key starting 0xC0 against a peer key starting 0x9A
            // means we do not yield, so the peer's initiation is ignored here.
            if (_handshakeManager.IsHandshakePending(peerPublicKey) &&
                !ShouldYieldToPeerInitiation(_keyPair.PublicKey, peerPublicKey))
            {
                // We win the tie-break and keep our pending initiation. Only learn the
                // arrival endpoint when this initiation arrived over UDP.
                if (!IsDerpEndpoint(remoteEndPoint) && _peers.TryGetValue(peerPublicKey, out var peerForEndpointUpdate))
                {
                    // Even when ignoring the initiation, a UDP source is learned as the peer's
                    // endpoint, so our pending initiation and data can reach the address the peer
                    // is really sending from.
                    if (peerForEndpointUpdate.Endpoint == null ||
                        !peerForEndpointUpdate.Endpoint.Equals(remoteEndPoint))
                    {
                        var oldEndpoint = peerForEndpointUpdate.Endpoint;
                        peerForEndpointUpdate.Endpoint = remoteEndPoint;
                        // A proven source clears its initiation and data-decrypt failure history.
                        ResetUdpAuthFailures(remoteEndPoint);
                        Log("INF", $"ProcessInitiation: tie-break win ignoring initiation, learned new UDP endpoint {remoteEndPoint} (was {oldEndpoint}) for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                    }
                }
                // Resend our pending initiation on the path the peer's datagram just used,
                // so simultaneous handshakes converge.
                ResendPendingHandshakeViaArrivalChannel(peerPublicKey, remoteEndPoint);
                Log("INF", $"ProcessInitiation: simultaneous initiation - ignoring peer's initiation (local key wins tie-break, keeping our pending initiation) for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                handshakeState.Dispose();
                handshakeState = null;
                return;
            }

            // A cookie is attached only for UDP sources, because cookies are stored per endpoint.
            var (responsePacket, localIndex, peerSendKey, peerRecvKey) =
                _wireGuardHandshake.CreateResponse(
                responder,
                senderIndex,
                peerPublicKey,
                IsDerpEndpoint(remoteEndPoint) ? null : _cookieProtector.GetCookieForEndpoint(remoteEndPoint));

            // If we started our own handshake for this peer and are yielding to theirs,
            // our pending handshake is stale. Clear it so nothing routes through a dead mapping.
            if (_handshakeManager.IsHandshakePending(peerPublicKey) &&
                ShouldYieldToPeerInitiation(_keyPair.PublicKey, peerPublicKey))
            {
                // Yielding side: our pending handshake and any probe in progress are discarded;
                // this is reached only when the local key sorts lower.
                var staleIndex = _handshakeManager.GetPendingLocalIndex(peerPublicKey);
                var wasDerpInitiated = _handshakeManager.IsPendingDerpInitiated(peerPublicKey);
                _handshakeManager.ClearHandshake(peerPublicKey);
                _probeInFlight.TryRemove(peerPublicKey, out _);
                _probeValidationUntil.TryRemove(peerPublicKey, out _);
                // The stale index is removed only if it differs from the new local index, so the
                // mapping just about to be added cannot be deleted.
                if (staleIndex.HasValue && staleIndex.Value != localIndex)
                {
                    if (_indexToPeer.TryRemove(staleIndex.Value, out var removedStale))
                    {
                        DisposeSessionHandshakeState(removedStale);
                        if (_peerToIndices.TryGetValue(peerPublicKey, out var staleIndices))
                        {
                            lock (staleIndices)
                                staleIndices.Remove(staleIndex.Value);
                        }
                    }
                    Log("INF", $"ProcessInitiation: simultaneous initiation - yielded to peer's initiation (via {(IsDerpEndpoint(remoteEndPoint) ? "DERP" : "UDP")}), cleared our {(wasDerpInitiated ? "DERP" : "UDP")}-initiated handshake (localIndex={staleIndex.Value}) for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                }
                else
                {
                    Log("INF", $"ProcessInitiation: simultaneous initiation - yielded to peer's initiation (via {(IsDerpEndpoint(remoteEndPoint) ? "DERP" : "UDP")}), cleared our {(wasDerpInitiated ? "DERP" : "UDP")}-initiated handshake for peer {BitConverter.ToString(peerPublicKey)[..20]}...");
                }
            }

            // A DERP initiation is accepted even while a UDP session exists, to keep
            // both sides' sessions in sync.
            if (IsDerpEndpoint(remoteEndPoint) &&
                _peers.TryGetValue(peerPublicKey, out var peerWithActiveSession) &&
                peerWithActiveSession.HasTransport &&
                !peerWithActiveSession.IsDerpConnected &&
                peerWithActiveSession.IsEstablished)
            {
                // This only logs; the initiation is accepted in every case.
                var sessionAge = DateTime.UtcNow - peerWithActiveSession.LastHandshake;
                var sessionRotation = _keyRotationManager.ShouldReject(peerPublicKey)
                    || _keyRotationManager.ShouldInitiateRekey(peerPublicKey);
                Log("INF", $"ProcessInitiation: DERP initiation from peer {BitConverter.ToString(peerPublicKey)[..20]}... with existing UDP session (rekey={sessionRotation}, lastHandshake={sessionAge.TotalSeconds:F0}s ago) - accepting to sync session");
            }

            // Drops this peer's completed mappings older than 30 s, so long-lived peers do not
            // pile up old indices; pending mappings are left for the other cleanups.
            var removeNow = DateTime.UtcNow;
            if (_peerToIndices.TryGetValue(peerPublicKey, out var indicesForCleanup))
            {
                lock (indicesForCleanup)
                {
                    // Drop this peer's completed mappings older than 30 s.
                    var idxsToRemove = new List<uint>();
                    foreach (var idx in indicesForCleanup)
                    {
                        if (idx != localIndex && _indexToPeer.TryGetValue(idx, out var info) && info.IsCompleted)
                        {
                            if ((removeNow - info.CreatedAt) > TimeSpan.FromSeconds(30))
                                idxsToRemove.Add(idx);
                        }
                    }
                    foreach (var idx in idxsToRemove)
                    {
                        if (_indexToPeer.TryRemove(idx, out var removed))
                            DisposeSessionHandshakeState(removed);
                        indicesForCleanup.Remove(idx);
                    }
                }
            }

            // Responder mappings carry no handshake state, because the keys are derived at once.
            AddIndexMapping(localIndex, new PeerSessionInfo
            {
                PeerPublicKey = peerPublicKey,
                HandshakeState = null,
                LocalIndex = localIndex,
                PeerIndex = senderIndex
            });
            // The responder state has given up its keys and is no longer needed.
            handshakeState.Dispose();
            handshakeState = null;

            if (_peers.TryGetValue(peerPublicKey, out var peer))
            {
                peer.SetTransport(peerSendKey, peerRecvKey, false);
                peer.LocalIndex = localIndex;
                peer.RemoteIndex = senderIndex;
                peer.LastHandshake = DateTime.UtcNow;
                peer.IsEstablished = true;
                ResetHandshakeBackoff(peerPublicKey);
                var transportViaDerp = IsDerpEndpoint(remoteEndPoint);
                // The arrival path decides the peer's path: a DERP initiation makes it
                // relay-connected, a UDP one clears the flag.
                peer.IsDerpConnected = transportViaDerp;
                Log("INF", $"ProcessInitiation: session established localIndex={localIndex}, peerIndex={senderIndex}, peer={BitConverter.ToString(peerPublicKey)[..20]}...");
                Log("INF", $"Handshake completed with peer {BitConverter.ToString(peerPublicKey)[..20]}... via {(transportViaDerp ? "DERP" : "UDP")}");
                Log("DBG", $"Handshake keys derived: localIndex={localIndex}, remoteIndex={senderIndex}");
                // A `with` copy keeps CreatedAt and ExpiresAt from the mapping added above.
                _indexToPeer[localIndex] = _indexToPeer[localIndex] with { IsCompleted = true };

                CollapseStaleSessions(peerPublicKey, localIndex);
                // Clears the manager's pending entry unless we are keeping our own initiation;
                // given the earlier return on a tie-break win, only a concurrent new initiation
                // could remain.
                if (!_handshakeManager.IsHandshakePending(peerPublicKey) ||
                    ShouldYieldToPeerInitiation(_keyPair.PublicKey, peerPublicKey))
                {
                    _handshakeManager.ClearHandshake(peerPublicKey);
                }
                // Starts the rotation timers and the keepalive and activity tracking from this new
                // session.
                _keyRotationManager.InitializePeer(peerPublicKey, peerSendKey, peerRecvKey);
                _keepaliveManager.SessionEstablished(peerPublicKey);
                _connectionManager.RecordActivity(peerPublicKey);

                // An initiation that arrived over UDP proves the direct path; use its
                // source endpoint for future outbound traffic.
                if (!transportViaDerp)
                {
                    // Direct traffic from the peer resolves any probe backoff.
                    MarkDirectPathHealthy(peerPublicKey);
                    var previousEndpoint = peer.Endpoint;
                    peer.Endpoint = remoteEndPoint;
                    ResetUdpAuthFailures(remoteEndPoint);
                    // The endpoint event is raised only when the address actually changed.
                    if (previousEndpoint == null || !previousEndpoint.Equals(remoteEndPoint))
                        OnPeerEndpointChanged?.Invoke(this, (peerPublicKey, remoteEndPoint));
                }
            }

            // Cache the response for retry replay, then send it on the arrival path
            var sentViaDerpRetry = IsDerpEndpoint(remoteEndPoint);
            var cacheKey = Convert.ToBase64String(peerPublicKey);
            // The timestamp is cloned so the cache keeps a stable copy for comparing later
            // retries.
            _handshakeResponseCache[cacheKey] = ((byte[])handshakePayload.Clone(), responsePacket, DateTime.UtcNow);

            // The response goes back over the path the initiation came from; a failed UDP send
            // falls back to DERP when a handler exists.
            if (sentViaDerpRetry && SendPacketViaDerp != null)
            {
                SendPacketViaDerp?.Invoke(this, (peerPublicKey, responsePacket));
            }
            else if (_udpClient != null && !sentViaDerpRetry)
            {
                try
                {
                    _udpClient.Client.SendTo(responsePacket, SocketFlags.None, NormalizeSendEndpoint(remoteEndPoint));
                }
                catch (Exception)
                {
                    if (SendPacketViaDerp != null)
                    {
                        SendPacketViaDerp?.Invoke(this, (peerPublicKey, responsePacket));
                    }
                }
            }

            // Buffered outbound packets are sent only now that keys exist and the response is on
            // its way.
            if (peer != null)
                FlushPendingPackets(peer);
        }
        catch (System.Security.Cryptography.CryptographicException cex)
            when (cex.Message.Contains("No matching peer found", StringComparison.OrdinalIgnoreCase))
        {
            // An initiation for an unknown key only logs at debug level and does not count toward
            // the endpoint's failure block.
            handshakeState?.Dispose();
            Log("DBG", $"ProcessInitiation: initiation did not match any known peer (stale retry or un-synced key), dropped from {remoteEndPoint}");
        }
        catch (Exception ex)
        {
            handshakeState?.Dispose();
            Log("ERR", $"ProcessInitiationAsync error: {ex.GetType().Name}: {ex.Message}");
            // Only UDP initiations of the exact length with a valid MAC1 count toward the block;
            // once five fall within two minutes, initiations from that endpoint are dropped unless
            // they are well formed with a valid MAC1.
            if (!IsDerpEndpoint(remoteEndPoint))
            {
                var hasCookieMac = packet.Length == WireGuardConstants.HANDSHAKE_INITIATION_LEN
                    && WireGuardHandshake.ValidateMac1(_keyPair.PublicKey, packet, packet.Length - 32);
                if (hasCookieMac)
                {
                    _udpAuthFailures.GetOrAdd(remoteEndPoint, _ => new UdpAuthFailureTracker()).RecordFailure();
                    CleanUdpAuthFailures();
                }
            }
        }
    }

    /// <summary>
    /// Completes a handshake we initiated. It finds the mapping by receiver index, skips duplicates
    /// and stale responses, processes the response with the stored state, installs the keys,
    /// settles any probe, updates the endpoint, and finishes by flushing buffered packets and
    /// sending a keepalive.
    /// </summary>
    private async Task ProcessResponseAsync(byte[] packet, IPEndPoint remoteEndPoint)
    {
        try
        {
            // Sender and receiver indices sit at offsets 4 and 8; anything shorter cannot hold
            // both.
            if (packet.Length < 12) return;

            var respSenderIndex = BitConverter.ToUInt32(packet, 4);
            var receiverIndex = BitConverter.ToUInt32(packet, 8);

            PeerSessionInfo? sessionInfo = null;
            if (_indexToPeer.TryGetValue(receiverIndex, out var s))
                sessionInfo = s;

            // An unknown receiver index is counted and logged at most once every 10 s, listing the
            // 15 newest mappings for diagnosis.
            if (sessionInfo is null)
            {
                Interlocked.Increment(ref _duplicateResponseCount);
                var logNow = DateTime.UtcNow;
                if ((logNow - _lastDuplicateResponseLog) > TimeSpan.FromSeconds(10))
                {
                    var known = string.Join(", ", _indexToPeer.OrderByDescending(kvp => kvp.Value.CreatedAt).Take(15).Select(kvp =>
                        $"{kvp.Key}(peer={BitConverter.ToString(kvp.Value.PeerPublicKey)[..Math.Min(11, BitConverter.ToString(kvp.Value.PeerPublicKey).Length)]},age={(int)(logNow - kvp.Value.CreatedAt).TotalSeconds}s,completed={kvp.Value.IsCompleted})"));
                    Log("WRN", $"ProcessResponse: receiverIndex={receiverIndex} NOT FOUND in {_indexToPeer.Count} mappings, respSenderIndex={respSenderIndex}, known=[{known}]");
                    _lastDuplicateResponseLog = logNow;
                    _duplicateResponseCount = 0;
                }
                return;
            }

            // A duplicate of an already completed response stops here.
            if (sessionInfo.IsCompleted)
                return;

            // Ignores the response when the peer was established under 30 s ago, another completed
            // mapping exists and nothing is pending; the response's mapping is removed and its
            // state disposed.
            if (_peers.TryGetValue(sessionInfo.PeerPublicKey, out var existingPeer) && existingPeer.IsEstablished)
            {
                var existingAge = DateTime.UtcNow - existingPeer.LastHandshake;
                var newerSessionExists = _indexToPeer.Any(kvp =>
                    _comparer.Equals(kvp.Value.PeerPublicKey, sessionInfo.PeerPublicKey)
                    && kvp.Value.IsCompleted
                    && kvp.Key != sessionInfo.LocalIndex);
                var handshakePendingForPeer = _handshakeManager.IsHandshakePending(sessionInfo.PeerPublicKey);
                if (newerSessionExists && existingAge < TimeSpan.FromSeconds(30) && !handshakePendingForPeer)
                {
                    Log("INF", $"ProcessResponse: ignoring stale response for peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... - a newer session already exists ({existingAge.TotalSeconds:F0}s ago), removing stale index mapping");
                    _indexToPeer.TryRemove(receiverIndex, out var staleInfo);
                    DisposeSessionHandshakeState(staleInfo);
                    if (_peerToIndices.TryGetValue(sessionInfo.PeerPublicKey, out var staleIndices))
                    {
                        lock (staleIndices) { staleIndices.Remove(receiverIndex); }
                    }
                    return;
                }
            }

            // A response arriving via DERP for a handshake that was not DERP-initiated,
            // while a healthy established session exists, is a late probe response: keep
            // the existing session and drop the pending handshake.
            if (IsDerpEndpoint(remoteEndPoint) && !_handshakeManager.IsPendingDerpInitiated(sessionInfo.PeerPublicKey) &&
                _peers.TryGetValue(sessionInfo.PeerPublicKey, out var healthyDerpPeer) &&
                healthyDerpPeer.IsEstablished &&
                (DateTime.UtcNow - healthyDerpPeer.LastHandshake) < DirectPathProbeSessionHealthyAge)
            {
                // The late probe response is discarded with its mapping and the pending entry, so
                // the working session is kept.
                Log("INF", $"ProcessResponse: ignoring direct-path probe response via DERP for peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... - healthy DERP session exists (last handshake {(DateTime.UtcNow - healthyDerpPeer.LastHandshake).TotalSeconds:F0}s ago)");
                if (_probeInFlight.ContainsKey(sessionInfo.PeerPublicKey))
                {
                    MarkProbeFailed(sessionInfo.PeerPublicKey, "probe response returned via DERP");
                }
                _indexToPeer.TryRemove(receiverIndex, out var dropped);
                dropped?.HandshakeState?.Dispose();
                _handshakeManager.ClearHandshake(sessionInfo.PeerPublicKey);
                return;
            }

            // Marked completed before the Noise processing, so a copy of the same response
            // arriving through the other loop stops at the IsCompleted check.
            _indexToPeer[receiverIndex] = sessionInfo with { IsCompleted = true };

            try
            {
                // A mapping without state cannot complete the handshake. It is dropped, and the
                // existing session is kept when it is younger than 30 s.
                if (sessionInfo.HandshakeState == null)
                {
                    if (_peers.TryGetValue(sessionInfo.PeerPublicKey, out var fallbackPeer) && fallbackPeer.IsEstablished)
                    {
                        var existingAge = DateTime.UtcNow - fallbackPeer.LastHandshake;
                        if (existingAge < TimeSpan.FromSeconds(30))
                        {
                            _indexToPeer.TryRemove(receiverIndex, out var removedInfo);
                            DisposeSessionHandshakeState(removedInfo);
                            Log("INF", $"ProcessResponse: handshake state null but active session exists for peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... - keeping existing session (last handshake {existingAge.TotalSeconds:F0}s ago)");
                            return;
                        }
                    }
                    Log("WRN", $"ProcessResponse: handshake state is null for receiverIndex={receiverIndex}, peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... and no active session");
                    _indexToPeer.TryRemove(receiverIndex, out var expiredInfo);
                    DisposeSessionHandshakeState(expiredInfo);
                    return;
                }

                var (peerIdx, sendKey, recvKey) = _wireGuardHandshake.ProcessResponse(packet, sessionInfo.HandshakeState);

                // The initiator state is consumed once the keys are derived, and the mapping is
                // rewritten without it.
                sessionInfo.HandshakeState.Dispose();
                _indexToPeer[sessionInfo.LocalIndex] = sessionInfo with { PeerIndex = peerIdx, IsCompleted = true, HandshakeState = null };

                // Retrieves the manager's own pending state for this peer and disposes it.
                _handshakeManager.HandleResponse(sessionInfo.PeerPublicKey, out var pendingHandshakeState, out _);
                pendingHandshakeState?.Dispose();

                if (_peers.TryGetValue(sessionInfo.PeerPublicKey, out var peer))
                {
                    Log("INF", $"ProcessResponse: session established localIndex={sessionInfo.LocalIndex}, peerIndex={peerIdx}, peer={BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}...");

                    // Collapse other mappings for this peer now that a new session exists.
                    CollapseStaleSessions(sessionInfo.PeerPublicKey, sessionInfo.LocalIndex);

                    // A probe-initiated handshake answered via DERP means the direct path
                    // failed; answered via UDP, the probe enters its validation window.
                    if (_probeInFlight.ContainsKey(sessionInfo.PeerPublicKey))
                    {
                        // A probe answered via DERP means the direct path failed; answered via
                        // UDP, it opens the validation window.
                        if (IsDerpEndpoint(remoteEndPoint))
                        {
                            MarkProbeFailed(sessionInfo.PeerPublicKey, "handshake response arrived via DERP");
                        }
                        else
                        {
                            MarkProbeHandshakeCompleted(sessionInfo.PeerPublicKey);
                        }
                    }

                    var transportViaDerp = IsDerpEndpoint(remoteEndPoint);
                    if (transportViaDerp && peer.HasTransport && !peer.IsDerpConnected && peer.IsEstablished)
                    {
                        var directSessionAge = DateTime.UtcNow - peer.LastHandshake;
                        var directSessionPending = _handshakeManager.IsHandshakePending(sessionInfo.PeerPublicKey);
                        Log("INF", $"ProcessResponse: DERP response for peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... with existing UDP session (pending={directSessionPending}, lastHandshake={directSessionAge.TotalSeconds:F0}s ago) - accepting to sync session");
                    }

                    // The new keys replace the current session; the arrival path decides whether
                    // the peer is relay-connected.
                    peer.SetTransport(sendKey, recvKey, false);
                    peer.LocalIndex = sessionInfo.LocalIndex;
                    peer.RemoteIndex = peerIdx;
                    peer.LastHandshake = DateTime.UtcNow;
                    peer.IsEstablished = true;
                    ResetHandshakeBackoff(sessionInfo.PeerPublicKey);
                    peer.IsDerpConnected = transportViaDerp;
                    Log("INF", $"Handshake completed with peer {BitConverter.ToString(sessionInfo.PeerPublicKey)[..20]}... via {(transportViaDerp ? "DERP" : "UDP")}");

                    _keyRotationManager.InitializePeer(sessionInfo.PeerPublicKey, sendKey, recvKey);
                    _keepaliveManager.SessionEstablished(sessionInfo.PeerPublicKey);
                    _connectionManager.RecordActivity(sessionInfo.PeerPublicKey);

                    // When the response arrived via UDP, use its source as the endpoint.
                    if (!transportViaDerp)
                    {
                        // A UDP response's source becomes the send endpoint and clears its failure
                        // history.
                        var prevEndpoint = peer.Endpoint;
                        peer.Endpoint = remoteEndPoint;
                        ResetUdpAuthFailures(remoteEndPoint);
                        if (prevEndpoint == null || !prevEndpoint.Equals(remoteEndPoint))
                            OnPeerEndpointChanged?.Invoke(this, (sessionInfo.PeerPublicKey, remoteEndPoint));
                    }

                    _handshakeManager.ClearHandshake(sessionInfo.PeerPublicKey);
                    FlushPendingPackets(peer);
                    // An initiator sends at once, so the responder receives data under the new
                    // keys and can start using them; the empty encrypted payload serves that
                    // purpose.
                    SendKeepalivePacket(peer.PublicKey);
                }
            }
            catch (NoiseHandshakeConsumedException)
            {
                // Duplicate delivery of a response whose handshake state was already
                // consumed; the session was established by the first delivery.
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Decrypts a data packet. It tries the session named by the receiver index, then the previous
    /// keys, then a scan of peers by index and the relay's source key. On success it updates path
    /// state and delivers the packet; when nothing can decrypt it, it requests a throttled,
    /// jittered rehandshake.
    /// </summary>
    private async Task ProcessDataAsync(byte[] packet, IPEndPoint remoteEndPoint, byte[]? derpSourcePeerKey = null)
    {
        // Data messages shorter than the protocol minimum are dropped before any lookup.
        if (packet.Length < WireGuardConstants.DATA_PACKET_MIN_LEN) return;

        // The receiver index is at offset 4; the 64-bit counter follows at offset 8.
        var receiverIndex = BitConverter.ToUInt32(packet, 4);
        // Only relay-injected packets carry a source key, so a non-null key marks relay delivery.
        var transportViaDerpOriginal = derpSourcePeerKey != null;

        // Resolve the peer from the concrete receiver-index mapping first; the DERP
        // source key is only used as a fallback.
        WireGuardPeer? peer = null;
        // Remains null unless a decrypt succeeds; both it and peer are tested later to decide
        // whether to rehandshake.
        byte[]? decrypted = null;
        byte[]? matchedPeerKey = derpSourcePeerKey;
        var wasCompleted = false;
        WireGuardPeer? peerForState = null;
        var isReplayDrop = false;
        // The index mapping is trusted only when its peer currently has transport keys.
        if (_indexToPeer.TryGetValue(receiverIndex, out var sessionInfo))
        {
            matchedPeerKey = sessionInfo.PeerPublicKey;
            wasCompleted = sessionInfo.IsCompleted;
            if (_peers.TryGetValue(sessionInfo.PeerPublicKey, out var peerByIndex) && peerByIndex.HasTransport)
                peerForState = peerByIndex;
        }
        else if (derpSourcePeerKey != null)
        {
            if (ShouldLogThrottled($"data-idx-notfound:{receiverIndex}", out var suppressedNF))
            {
                var knownIdx = _indexToPeer.Where(kvp => _comparer.Equals(kvp.Value.PeerPublicKey, derpSourcePeerKey)).Select(kvp => $"{kvp.Key}(local={kvp.Value.LocalIndex},remote={kvp.Value.PeerIndex},completed={kvp.Value.IsCompleted})").ToList();
                Log("WRN", $"ProcessData: receiverIndex={receiverIndex} NOT FOUND for DERP peer {BitConverter.ToString(derpSourcePeerKey)[..20]}..., known=[{string.Join(", ", knownIdx)}]{(suppressedNF > 0 ? $" (suppressed {suppressedNF})" : string.Empty)}");
            }
        }

        // Skip decrypt attempts while this remote endpoint is on the data-decrypt-failure cooldown.
        var dataDecryptBlocked = !transportViaDerpOriginal &&
            _dataDecryptFailures.TryGetValue(remoteEndPoint, out var blockedFailures) && blockedFailures.IsBlocked;

        // Endpoints on the decrypt-failure cooldown skip every decrypt attempt, including the
        // fallbacks below.
        if (peerForState != null && !dataDecryptBlocked)
        {
            try
            {
                // Decrypts with the peer's current receive keys; success updates keepalive,
                // rotation and activity tracking.
                decrypted = peerForState.DecryptPacket(packet, out _);
                _keepaliveManager.PacketReceived(peerForState.PublicKey);
                _keyRotationManager.RecordRecv(peerForState.PublicKey);
                _connectionManager.RecordActivity(peerForState.PublicKey);
                peer = peerForState;

                // Inbound data over UDP proves the direct path; make its source the send endpoint.
                if (!IsDerpEndpoint(remoteEndPoint))
                {
                    // Authenticated data over UDP proves the path: its source becomes the send
                    // endpoint and the peer leaves relay mode.
                    MarkDirectPathHealthy(peerForState.PublicKey);
                    var prevSendEndpoint = peerForState.Endpoint;
                    peerForState.Endpoint = remoteEndPoint;
                    if (peerForState.IsDerpConnected)
                    {
                        peerForState.IsDerpConnected = false;
                        Log("INF", $"Peer {BitConverter.ToString(peerForState.PublicKey)[..20]}... switched from DERP to UDP (endpoint: {remoteEndPoint})");
                    }
                    if (prevSendEndpoint == null || !prevSendEndpoint.Equals(remoteEndPoint))
                        OnPeerEndpointChanged?.Invoke(this, (peerForState.PublicKey, remoteEndPoint));
                }
                else
                {
                    // Data arriving via the relay switches the peer to relay mode, so replies
                    // follow the same path.
                    if (!peerForState.IsDerpConnected)
                    {
                        peerForState.IsDerpConnected = true;
                        Log("INF", $"Peer {BitConverter.ToString(peerForState.PublicKey)[..20]}... switched from UDP to DERP via data packet");
                    }
                }
            }
            catch (Exception ex)
            {
                var recovered = false;
                // The counter is read little-endian at offset 8. A packet too short for it yields
                // ulong.MaxValue through the -1 cast, which never counts as a restart.
                var sigCounter = (ulong)(packet.Length >= 16
                    ? (long)BitConverter.ToUInt64(packet, 8)
                    : -1L);
                var sigLast = peerForState.LastReceivedCounter;
                var replaySigned = IsReplayRestartSignature(sigCounter, sigLast);
                // Replay rejection is recognised by the exception message text.
                if (ex.Message.Contains("Replay attack") && peerForState.HasTransport)
                {
                    if (!replaySigned)
                    {
                        // Pure duplicate/stale replay. Drop silently, keep the session.
                        isReplayDrop = true;
                        // A plain duplicate keeps the session and is dropped quietly, with a
                        // throttled debug log per index.
                        if (ShouldLogThrottled($"replay-drop:{receiverIndex}", out var suppressed))
                        {
                            Log("DBG", $"[VM-REPLAY-RECOVER-GATE] peer {BitConverter.ToString(peerForState.PublicKey)[..20]}... replay rejected, NOT resetting window " +
                                $"(counter={sigCounter}, windowLast={sigLast}) - duplicate delivery or stale packet, dropped"
                                + (suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty));
                        }
                    }
                    else
                    {
                        // Peer counter restart: the current keys cannot accept already-used
                        // counters again, so drop the packet and resynchronise with a new handshake.
                        isReplayDrop = true;
                        // A counter restart triggers at most one rehandshake per 30 s, and none
                        // while a handshake is pending.
                        var restartNow = DateTime.UtcNow;
                        var restartKey = peerForState.PublicKey;
                        var recentlyRehandshaken = _lastRehandshakeTime.TryGetValue(restartKey, out var lastRestartHs)
                            && (restartNow - lastRestartHs) < TimeSpan.FromSeconds(30);
                        if (!_handshakeManager.IsHandshakePending(restartKey) && !recentlyRehandshaken)
                        {
                            _lastRehandshakeTime[restartKey] = restartNow;
                            // The rehandshake goes via the relay when this packet came that way or
                            // the peer is relay-connected; otherwise it targets the peer's
                            // endpoint.
                            var restartEndpoint = (transportViaDerpOriginal || peerForState.IsDerpConnected) ? null : peerForState.Endpoint;
                            InitiateHandshakeWithPeer(restartKey, restartEndpoint);
                        }
                        if (ShouldLogThrottled($"replay-recover:{receiverIndex}", out var suppressed))
                        {
                            Log("WRN", $"[VM-REPLAY-RECOVER] peer {BitConverter.ToString(peerForState.PublicKey)[..20]}... counter restart detected, packet dropped and new handshake requested (idx={receiverIndex}, counter={sigCounter}, windowLast={sigLast}, {ex.Message})"
                                + (suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty));
                        }
                    }
                }

                if (!recovered && !isReplayDrop)
                {
                    if (ShouldLogThrottled($"data-decrypt-fail:{receiverIndex}", out var suppressed))
                    {
                        var peerHex = BitConverter.ToString(peerForState.PublicKey)[..20];
                        Log("WRN", $"Failed to decrypt data packet from peer {peerHex}... (idx={receiverIndex}, sessionCompleted={wasCompleted}): {ex.Message}" + (suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty));
                    }
                }

                // Fall back to the previous transport keys, e.g. right after a rekey.
                var prevPlain = isReplayDrop ? null : peerForState.TryDecryptWithPreviousTransport(packet, out _);
                // The keys from before the last handshake may still decrypt packets sent just
                // before a rekey; replay drops never try them.
                if (prevPlain is not null)
                {
                    decrypted = prevPlain;
                    _keepaliveManager.PacketReceived(peerForState.PublicKey);
                    _keyRotationManager.RecordRecv(peerForState.PublicKey);
                    _connectionManager.RecordActivity(peerForState.PublicKey);
                    peer = peerForState;
                }
                else if (!transportViaDerpOriginal && !isReplayDrop)
                {
                    // Only UDP decrypt failures are counted against the endpoint, since relay
                    // packets share one placeholder source.
                    RecordDataDecryptFailure(remoteEndPoint);
                }
            }
        }

        // Scan-by-index fallback ONLY fires when no session decrypted the packet and it
        // was not dropped as a duplicate.
        if (!isReplayDrop && peer is null && decrypted is null && !dataDecryptBlocked)
        {
            // First looks for a keyed peer whose LocalIndex equals the receiver index.
            WireGuardPeer? peerByLocalIndex = null;
            foreach (var kvp in _peers)
            {
                if (kvp.Value.LocalIndex == receiverIndex && kvp.Value.HasTransport)
                {
                    peerByLocalIndex = kvp.Value;
                    matchedPeerKey = kvp.Value.PublicKey;
                    break;
                }
            }

            // Also try peer's RemoteIndex as fallback
            if (peerByLocalIndex is null)
            {
                // Then tries RemoteIndex, the peer's own sender index.
                foreach (var kvp in _peers)
                {
                    if (kvp.Value.RemoteIndex == receiverIndex && kvp.Value.HasTransport)
                    {
                        peerByLocalIndex = kvp.Value;
                        matchedPeerKey = kvp.Value.PublicKey;
                        break;
                    }
                }
            }

            // If still nothing, fall back to the source peer key reported by the relay.
            if (peerByLocalIndex is null && derpSourcePeerKey != null && _peers.TryGetValue(derpSourcePeerKey, out var peerByKey))
            {
                // Last, the relay's source key picks the peer, even without matching indices.
                peerByLocalIndex = peerByKey;
                matchedPeerKey = peerByKey.PublicKey;
            }

            if (peerByLocalIndex != null)
            {
                try
                {
                    decrypted = peerByLocalIndex.DecryptPacket(packet, out _);
                    _keepaliveManager.PacketReceived(peerByLocalIndex.PublicKey);
                    _keyRotationManager.RecordRecv(peerByLocalIndex.PublicKey);
                    _connectionManager.RecordActivity(peerByLocalIndex.PublicKey);
                    peer = peerByLocalIndex;

                    // Registers the recovered index as completed, so later packets for it take the
                    // direct lookup path.
                    AddIndexMapping(receiverIndex, new PeerSessionInfo
                    {
                        PeerPublicKey = peerByLocalIndex.PublicKey,
                        LocalIndex = peerByLocalIndex.LocalIndex,
                        PeerIndex = peerByLocalIndex.RemoteIndex,
                        IsCompleted = true,
                        CreatedAt = DateTime.UtcNow
                    });
                }
                catch (Exception ex)
                {
                    var prevDecrypted = peerByLocalIndex.TryDecryptWithPreviousTransport(packet, out _);
                    if (prevDecrypted != null)
                    {
                        decrypted = prevDecrypted;
                        _keepaliveManager.PacketReceived(peerByLocalIndex.PublicKey);
                        _keyRotationManager.RecordRecv(peerByLocalIndex.PublicKey);
                        _connectionManager.RecordActivity(peerByLocalIndex.PublicKey);
                        peer = peerByLocalIndex;
                        Log("INF", $"ProcessData: decrypted with previous transport for peer {BitConverter.ToString(peerByLocalIndex.PublicKey)[..20]}... (receiverIndex={receiverIndex})");
                    }
                    else
                    {
                        if (ShouldLogThrottled($"data-fallback-fail:{receiverIndex}", out var suppressed))
                        {
                            Log("WRN", $"ProcessData: fallback decrypt failed for peer {BitConverter.ToString(peerByLocalIndex.PublicKey)[..20]}...: {ex.Message}{(suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty)}");
                        }
                        if (!transportViaDerpOriginal)
                        {
                            RecordDataDecryptFailure(remoteEndPoint);
                        }
                    }
                }
            }
        }

        if (peer != null && !transportViaDerpOriginal)
        {
            // A successful decrypt clears the endpoint's decrypt-failure history.
            _dataDecryptFailures.TryRemove(remoteEndPoint, out _);
        }

        // No session could decrypt the packet: log (throttled) and force a fresh
        // handshake with the matching peer to resynchronise.
        if (peer == null && decrypted == null)
        {
            // Counts drops since the last no-session log, reported at most every 30 s.
            Interlocked.Increment(ref _noSessionCount);
            var logNow = DateTime.UtcNow;
            if ((logNow - _lastNoSessionLog) > TimeSpan.FromSeconds(30))
            {
                byte[]? logPeerKey = matchedPeerKey;
                if (logPeerKey == null)
                {
                    foreach (var kvp in _peers)
                    {
                        if (kvp.Value.Endpoint != null && kvp.Value.Endpoint.Equals(remoteEndPoint))
                        {
                            logPeerKey = kvp.Value.PublicKey;
                            break;
                        }
                    }
                }
                var peerInfo = logPeerKey != null ? BitConverter.ToString(logPeerKey)[..20] : $"endpoint={remoteEndPoint}";
                var mappingCount = logPeerKey != null ? _indexToPeer.Count(kvp => _comparer.Equals(kvp.Value.PeerPublicKey, logPeerKey)) : 0;
                Log("WRN", $"No-matching-session: {_noSessionCount} packets dropped (peer={peerInfo}, peerMappings={mappingCount}, totalMappings={_indexToPeer.Count})");
                _lastNoSessionLog = logNow;
                _noSessionCount = 0;
            }

            // Prefer the peer matched by index/relay key, then the peer that owns the
            // source endpoint, then the peer whose RemoteIndex matches.
            byte[]? rehandshakePeerKey = null;
            // Prefers the peer matched by index or relay key, then the peer whose endpoint equals
            // the source, then the peer whose RemoteIndex matches; relay delivery forces the relay
            // path.
            IPEndPoint? rehandshakeEndpoint = null;
            if (matchedPeerKey != null && _peers.TryGetValue(matchedPeerKey, out var matchedPeer))
            {
                rehandshakePeerKey = matchedPeer.PublicKey;
                rehandshakeEndpoint = matchedPeer.Endpoint;
                if (transportViaDerpOriginal || matchedPeer.IsDerpConnected)
                    rehandshakeEndpoint = null;
            }
            else
            {
                foreach (var kvp in _peers)
                {
                    var candidate = kvp.Value;
                    if (candidate.Endpoint != null && candidate.Endpoint.Equals(remoteEndPoint))
                    {
                        rehandshakePeerKey = candidate.PublicKey;
                        rehandshakeEndpoint = candidate.Endpoint;
                        break;
                    }
                }
                if (rehandshakePeerKey == null)
                {
                    foreach (var kvp in _peers)
                    {
                        if (kvp.Value.RemoteIndex == receiverIndex)
                        {
                            rehandshakePeerKey = kvp.Value.PublicKey;
                            rehandshakeEndpoint = kvp.Value.Endpoint;
                            break;
                        }
                    }
                }
                if (rehandshakePeerKey != null && transportViaDerpOriginal)
                    rehandshakeEndpoint = null;
            }

            if (rehandshakePeerKey != null)
            {
                if (_handshakeManager.IsHandshakePending(rehandshakePeerKey))
                {
                    // A fresh initiation is already in flight; let its response land.
                    return;
                }
                // Clears this peer's pending mappings older than 15 s before the rate check, so
                // they cannot pile up across repeated failures.
                PurgeStalePendingIndexMappings(rehandshakePeerKey, logNow);
                // Rehandshake at most once every 30 s per peer.
                if (_lastRehandshakeTime.TryGetValue(rehandshakePeerKey, out var lastHs) &&
                    (logNow - lastHs) < TimeSpan.FromSeconds(30))
                    return;
                // Recorded before the delayed initiation, so packets arriving during the jitter do
                // not schedule more.
                _lastRehandshakeTime[rehandshakePeerKey] = logNow;

                // Random jitter so both peers don't initiate simultaneously.
                var jitterMs = RandomNumberGenerator.GetInt32(1000, 5000);
                // GetInt32's upper bound is exclusive, so the delay is 1000–4999 ms; the handshake
                // runs on the thread pool and its exceptions are swallowed by
                // InitiateHandshakeWithPeer.
                _ = Task.Run(async () =>
                {
                    await Task.Delay(jitterMs);
                    InitiateHandshakeWithPeer(rehandshakePeerKey, rehandshakeEndpoint);
                });
            }
        }

        if (decrypted is not null)
        {
            if (PacketCompressor != null)
            {
                try
                {
                    // A null result leaves the payload unchanged unless its first byte is 0 or 1,
                    // which is taken as a compression flag that failed to decode; such packets are
                    // dropped. An IPv4 packet begins with 0x45, so it passes through unchanged.
                    var decompressed = PacketCompressor.Decompress(decrypted);
                    if (decompressed != null)
                    {
                        decrypted = decompressed;
                    }
                    else if (decrypted.Length > 0 && (decrypted[0] == 1 || decrypted[0] == 0))
                    {
                        Interlocked.Increment(ref _tunWriteFailCount);
                        if (ShouldLogThrottled("decompress-drop", out var suppressed))
                        {
                            const string level = "WRN";
                            Log(level, $"Dropping packet: compressed flag 0x{decrypted[0]:X2} but decompression produced no payload (len={decrypted.Length}){(suppressed > 0 ? $", suppressed {suppressed}" : "")}");
                        }
                        return;
                    }
                }
                catch (Exception decompressEx)
                {
                    Interlocked.Increment(ref _tunWriteFailCount);
                    Log("WRN", $"Failed to decompress packet: {decompressEx.Message}, dropping packet");
                    return;
                }
            }
            // An empty payload is a keepalive; anything else must be a plain IP packet.
            if (decrypted.Length > 0)
            {
                // Writing a malformed/too-short buffer to the TUN device is avoided here.
                if (!IsValidIpPacket(decrypted, out var reason))
                {
                    // Packets failing the header check are counted with TUN write failures and
                    // dropped.
                    Interlocked.Increment(ref _tunWriteFailCount);
                    if (ShouldLogThrottled("tun-invalid-ip", out var suppressed))
                    {
                        const string level = "WRN";
                        Log(level, $"Dropping malformed IP packet before TUN write: {reason} (len={decrypted.Length}, firstByte=0x{decrypted[0]:X2}){(suppressed > 0 ? $", suppressed {suppressed}" : "")}");
                    }
                    return;
                }
                if (peer != null)
                {
                    // Raised before the inbound filter, so it sees every valid decrypted packet
                    // along with its peer.
                    OnPacketReceivedWithPeer?.Invoke(this, (peer.PublicKey, decrypted));
                }
                // The inbound filter can suppress the TUN write.
                if (InboundPacketFilter != null && peer != null && !InboundPacketFilter(peer.PublicKey, decrypted))
                {
                    return;
                }
                // In exit-node mode, traffic destined outside the tunnel is not written to TUN.
                if (!_exitNodeMode || peer == null || !IsExitNodeTraffic(decrypted))
                {
                    // Writes happen only when the inbound filter passed and exit-node mode is off,
                    // the peer is unknown, or the traffic targets the tunnel's own ranges.
                    if (_tunDevice != null)
                    {
                        try
                        {
                            await _tunDevice.WritePacketAsync(decrypted).ConfigureAwait(false);
                        }
                        catch (ObjectDisposedException)
                        {
                            // Expected when Stop() has already disposed the TUN device.
                        }
                        catch (Exception ex)
                        {
                            Interlocked.Increment(ref _tunWriteFailCount);
                            Log("ERR", $"Failed to write packet to TUN: {ex.Message}");
                        }
                    }
                    else
                    {
                        Log("WRN", $"[INBOUND] TUN device is null, cannot write decrypted packet (len={decrypted.Length})");
                    }
                }
            }

            // Raised for every decrypted payload that was not dropped or filtered above, including
            // zero-length keepalives that never reach the TUN device.
            OnPacketReceived?.Invoke(this, decrypted);
        }
    }

    // Drop packets with malformed/undersized IP headers before TUN write:
    //  - minimum header length (IPv4: 20, IPv6: 40)
    //  - IPv4 IHL must be >= 20 bytes
    //  - Total length field must be >= header length and roughly match the buffer
    //  - IP version must be 4 or 6
    private static bool IsValidIpPacket(byte[] packet, out string reason)
    {
        // Returns true with an empty reason when the buffer passes every check.
        reason = string.Empty;

        if (packet.Length < 20)
        {
            reason = "packet too short for IP header";
            return false;
        }

        var version = (packet[0] >> 4) & 0x0F;
        int minHeaderLen;
        int totalLen;

        if (version == 4)
        {
            // The IPv4 header length is the low nibble of byte 0 in 32-bit words; 0x45 gives 20
            // bytes.
            var ihl = (packet[0] & 0x0F) * 4;
            if (ihl < 20)
            {
                reason = $"IPv4 IHL too small ({ihl})";
                return false;
            }
            // The IPv4 total length is big-endian in bytes 2–3.
            totalLen = (packet[2] << 8) | packet[3];
            minHeaderLen = ihl;
        }
        else if (version == 6)
        {
            // IPv6 reaches the total length by adding the 40-byte fixed header to the big-endian
            // payload length in bytes 4–5.
            minHeaderLen = 40; // IPv6 fixed header
            if (packet.Length < minHeaderLen)
            {
                reason = "packet too short for IPv6 header";
                return false;
            }
            // IPv6 Payload Length field is at offset 4..5 bytes
            totalLen = ((packet[4] << 8) | packet[5]) + minHeaderLen;
        }
        else
        {
            reason = $"unsupported IP version {version}";
            return false;
        }

        if (packet.Length < minHeaderLen)
        {
            reason = $"buffer shorter than IP header (len={packet.Length}, header={minHeaderLen})";
            return false;
        }

        // The total must cover the header and may exceed the buffer by at most 4 bytes. Example:
        // for a 60-byte buffer, totals of 60 and 62 pass and 70 fails.
        if (totalLen < minHeaderLen || totalLen > packet.Length + 4)
        {
            reason = $"total length field {totalLen} inconsistent with buffer len={packet.Length}";
            return false;
        }

        // Sanity cap: no single IP packet is larger than 64 KB
        if (packet.Length > 65535)
        {
            // Buffers over 65535 bytes are rejected whatever their header says.
            reason = $"packet exceeds max IP size (len={packet.Length})";
            return false;
        }

        return true;
    }

    // IPv4 traffic whose destination is not in 100.100.x.x, loopback or 224.x.
    private bool IsExitNodeTraffic(byte[] packet)
    {
        // Only IPv4 counts; IPv6 and short packets are never treated as exit traffic.
        if (packet.Length < 20) return false;
        var version = (packet[0] >> 4) & 0x0F;
        if (version != 4) return false;
        // The destination address is bytes 16–19. Only first octets are compared: 100.100.x.x,
        // 127.x.x.x and 224.x.x.x stay local, but the rest of the multicast range does not.
        var dst = packet.Skip(16).Take(4).ToArray();
        if (dst[0] == 100 && dst[1] == 100) return false;
        if (dst[0] == 127) return false; // loopback
        if (dst[0] == 224) return false; // multicast
        return true;
    }

    /// <summary>
    /// Accepts only replies of the exact cookie-reply length whose receiver index at offset 4 names
    /// a known mapping; the cookie is stored for the source endpoint.
    /// </summary>
    private Task ProcessCookieAsync(byte[] packet, IPEndPoint remoteEndPoint)
    {
        // The reply echoes at offset 4 the sender index of our message, which names the peer
        // whose key decrypts it.
        if (packet.Length == WireGuardConstants.COOKIE_REPLY_LEN && _indexToPeer.TryGetValue(BitConverter.ToUInt32(packet, 4), out var info))
            _cookieProtector.ProcessCookieReply(packet, remoteEndPoint, info.PeerPublicKey);
        return Task.CompletedTask;
    }

    private static bool IsDerpEndpoint(IPEndPoint endpoint)
        => endpoint.Address.Equals(IPAddress.Any) && endpoint.Port == 0;

    /// <summary>
    /// True when the local key sorts lower byte by byte, so exactly one side of any key pair
    /// yields.
    /// </summary>
    private static bool ShouldYieldToPeerInitiation(byte[] localPublicKey, byte[] peerPublicKey)
        => localPublicKey.AsSpan().SequenceCompareTo(peerPublicKey.AsSpan()) < 0;

    /// <summary>
    /// Runs after each counted initiation failure and drops trackers idle for more than 2 minutes.
    /// </summary>
    private void CleanUdpAuthFailures()
    {
        var toRemove = _udpAuthFailures
            .Where(kvp => (DateTime.UtcNow - kvp.Value.LastFailureTime) > UdpAuthFailureWindow)
            .Select(kvp => kvp.Key)
            .ToList();
        foreach (var key in toRemove)
            _udpAuthFailures.TryRemove(key, out _);
    }

    /// <summary>
    /// Called when a source has proven itself with an authenticated handshake, clearing both its
    /// initiation and data failure history.
    /// </summary>
    private void ResetUdpAuthFailures(IPEndPoint endpoint)
    {
        _udpAuthFailures.TryRemove(endpoint, out _);
        _dataDecryptFailures.TryRemove(endpoint, out _);
    }

    private void RecordDataDecryptFailure(IPEndPoint endpoint)
    {
        // GetOrAdd creates the tracker on an endpoint's first failure.
        _dataDecryptFailures.GetOrAdd(endpoint, _ => new UdpAuthFailureTracker()).RecordFailure();
    }

    /// <summary>
    /// Handlers run on the UDP or DERP processing thread, so slow handlers delay later packets.
    /// </summary>
    public event EventHandler<byte[]>? OnPacketReceived;
    public event EventHandler<(byte[] PeerPublicKey, byte[] Data)>? OnPacketReceivedWithPeer;

    /// <summary>
    /// Raised when an inbound UDP packet or handshake reveals a new endpoint to send
    /// to for a given peer, or when the embedder reports one via NotifyPeerEndpointChanged.
    /// </summary>
    public event EventHandler<(byte[] PeerPublicKey, IPEndPoint NewEndpoint)>? OnPeerEndpointChanged;

    /// <summary>
    /// Reflects the last SetUdpOutboundInterface or ClearUdpOutboundInterface outcome.
    /// </summary>
    public bool IsUdpOutboundBound => _udpOutboundBound;

    /// <summary>
    /// Takes effect on the next decrypted packet, since ProcessDataAsync reads the flag for each
    /// packet.
    /// </summary>
    public void SetExitNodeMode(bool enabled)
    {
        _exitNodeMode = enabled;
        Log("INF", $"Exit node mode {(enabled ? "enabled" : "disabled")}");
    }

    /// <summary>
    /// Applies a new IPv6 address to the running TUN device and, only if that succeeded, stores it
    /// in the config so restarts reapply it. Parse errors and non-IPv6 input are logged, not
    /// thrown.
    /// </summary>
    public void UpdateIPv6Address(string address, int prefixLength)
    {
        if (_tunDevice == null)
        {
            Log("WRN", "UpdateIPv6Address: TUN device not available");
            return;
        }

        try
        {
            var ipv6Addr = System.Net.IPAddress.Parse(address);
            if (ipv6Addr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                throw new ArgumentException($"Not an IPv6 address: {address}", nameof(address));
            }

            _tunDevice.SetAddressIPv6(ipv6Addr.ToString(), prefixLength);
            _config.AddressV6 = ipv6Addr;
            _config.AddressV6PrefixLength = prefixLength;

            Log("INF", $"UpdateIPv6Address: IPv6 address updated to {ipv6Addr}/{prefixLength}");
        }
        catch (Exception ex)
        {
            Log("ERR", $"UpdateIPv6Address: Failed to update IPv6 address: {ex.Message}");
        }
    }

    /// <summary>
    /// Pins outbound UDP to the physical interface. It first tries a dedicated IPv4 send socket
    /// bound to the given address, then IP_UNICAST_IF on the main socket; it logs a warning and
    /// clears the flag when both fail.
    /// </summary>
    public void SetUdpOutboundInterface(uint interfaceIndex, string? localIpAddress = null)
    {
        Log("INF", $"SetUdpOutboundInterface: interfaceIndex={interfaceIndex}, localIpAddress={localIpAddress ?? "null"}");
        
        if (!string.IsNullOrEmpty(localIpAddress))
        {
            try
            {
                _sendUdpClient?.Close();
                _sendUdpClient = new UdpClient(AddressFamily.InterNetwork);
                // Port 0 gets an ephemeral port, so data from this socket leaves from a different
                // source port than ListenPort, and nothing reads replies on it.
                _sendUdpClient.Client.Bind(new IPEndPoint(IPAddress.Parse(localIpAddress), 0));
                // The protect callback runs on the new socket before it sends anything.
                TryProtectUdpSocket(_sendUdpClient);
                _useSendUdpClient = true;
                _udpOutboundBound = true;
                Log("INF", $"Created dedicated send UDP socket bound to {localIpAddress}:0 for exit node traffic");
                return;
            }
            catch (Exception ex)
            {
                Log("WRN", $"Failed to create dedicated send UDP socket bound to {localIpAddress}: {ex.Message}");
                _useSendUdpClient = false;
            }
        }
        
        if (_udpClient != null)
        {
            try
            {
                // The interface index is passed as given, in host byte order, as the log line
                // notes.
                _udpClient.Client.SetSocketOption(SocketOptionLevel.IP, (SocketOptionName)IP_UNICAST_IF, (int)interfaceIndex);
                _udpOutboundBound = true;
                Log("INF", $"Set IP_UNICAST_IF to interface index {interfaceIndex} (host byte order)");
                return;
            }
            catch (Exception ex)
            {
                Log("WRN", $"IP_UNICAST_IF failed: {ex.Message}");
            }
        }
        
        Log("WRN", "All methods to bind UDP outbound to physical interface failed. Exit node may cause routing loops!");
        _udpOutboundBound = false;
    }

    /// <summary>
    /// Undoes both strategies: IP_UNICAST_IF is reset to 0 and the dedicated socket is closed, each
    /// in its own try so one failure does not block the other.
    /// </summary>
    public void ClearUdpOutboundInterface()
    {
        _udpOutboundBound = false;
        
        try
        {
            if (_udpClient != null)
            {
                _udpClient.Client.SetSocketOption(SocketOptionLevel.IP, (SocketOptionName)IP_UNICAST_IF, 0);
                Log("INF", "Cleared IP_UNICAST_IF on main UDP socket");
            }
        }
        catch (Exception ex)
        {
            Log("WRN", $"Failed to clear IP_UNICAST_IF: {ex.Message}");
        }
        
        try
        {
            if (_sendUdpClient != null)
            {
                _sendUdpClient.Close();
                _sendUdpClient = null;
                _useSendUdpClient = false;
                Log("INF", "Closed dedicated send UDP socket");
            }
        }
        catch (Exception ex)
        {
            Log("WRN", $"Failed to close dedicated send UDP socket: {ex.Message}");
        }
    }

    /// <summary>
    /// Async send that prefers the dedicated socket, given unnormalized endpoints, over the main
    /// socket's normalized ones; it throws when neither socket exists.
    /// </summary>
    private async Task<int> SendUdpPacketAsync(byte[] data, IPEndPoint endpoint)
    {
        if (_useSendUdpClient && _sendUdpClient != null)
        {
            return await _sendUdpClient.SendAsync(data, data.Length, endpoint);
        }
        
        if (_udpClient != null)
        {
            return await _udpClient.SendAsync(data, data.Length, NormalizeSendEndpoint(endpoint));
        }
        
        throw new InvalidOperationException("No UDP client available for sending");
    }

    /// <summary>
    /// Route an embedder-injected packet to a peer. Without a transport, a handshake
    /// is started (if none is pending) and the packet is dropped.
    /// </summary>
    public async Task InjectPacketToPeerAsync(byte[] peerPublicKey, byte[] ipPacket)
    {
        // Unlike TUN packets, an injected packet for a peer without keys is not buffered: a
        // handshake is started when none is pending and the packet is discarded.
        if (!_running || _stopping || ipPacket is null || ipPacket.Length == 0)
            return;

        if (!_peers.TryGetValue(peerPublicKey, out var peer))
            return;

        if (!peer.HasTransport)
        {
            if (!_handshakeManager.IsHandshakePending(peerPublicKey))
            {
                if (peer.Endpoint != null)
                    InitiateHandshakeWithPeer(peerPublicKey, peer.Endpoint);
                else if (SendPacketViaDerp != null)
                    InitiateHandshakeWithPeer(peerPublicKey, null);
            }
            return;
        }

        try
        {
            // From here it follows the same encryption and queuing path as TUN traffic.
            SendOrEnqueueEncryptedPacket(ipPacket, peer);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Queues a packet that arrived over the DERP relay for processing by the DERP
    /// process loop.
    /// </summary>
    public void InjectPacketFromDerp(byte[] peerPublicKey, byte[] packet)
    {
        // Empty packets and packets arriving while not running are logged and dropped; the
        // not-running warning is throttled.
        if (packet == null || packet.Length == 0)
        {
            Log("WRN", $"InjectPacketFromDerp: null or empty packet from peer {BitConverter.ToString(peerPublicKey)[..Math.Min(20, peerPublicKey.Length * 3)]}...");
            return;
        }
        if (!_running || _stopping)
        {
            if (ShouldLogThrottled("inject-not-running", out var suppressed))
            {
                Log("WRN", $"InjectPacketFromDerp: device not running (running={_running}, stopping={_stopping}), dropping {packet.Length} bytes from peer {BitConverter.ToString(peerPublicKey)[..Math.Min(20, peerPublicKey.Length * 3)]}...{(suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty)}");
            }
            return;
        }
        // A failed write is counted as a UDP drop and logged at most every 30 s.
        if (!_derpPacketChannel.Writer.TryWrite((peerPublicKey, packet)))
        {
            if (ShouldLogThrottled("inject-channel-full", out var suppressed))
            {
                Log("WRN", $"InjectPacketFromDerp: channel full, dropping {packet.Length} bytes from peer {BitConverter.ToString(peerPublicKey)[..Math.Min(20, peerPublicKey.Length * 3)]}...{(suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty)}");
            }
            Interlocked.Increment(ref _udpDropCount);
            return;
        }
        if (IsDebugEnabled)
        {
            Log("DBG", $"InjectPacketFromDerp: queued {packet.Length} bytes from peer {BitConverter.ToString(peerPublicKey)[..Math.Min(20, peerPublicKey.Length * 3)]}..., channel count={_derpPacketChannel.Reader.Count}");
        }
    }

    public void InjectPacketFromTcp(byte[] peerPublicKey, byte[] packet)
    {
        InjectPacketFromDerp(peerPublicKey, packet);
    }

    /// <summary>
    /// WebSocket packets take the same relay path as TCP.
    /// </summary>
    public void InjectPacketFromWebSocket(byte[] peerPublicKey, byte[] packet)
    {
        InjectPacketFromDerp(peerPublicKey, packet);
    }

    /// <summary>
    /// Dispatches a relayed packet by type with the placeholder source, so the handshake and data
    /// paths treat it as relay traffic. Only data messages receive the relay's peer key as a lookup
    /// fallback.
    /// </summary>
    private async Task ProcessDerpPacketAsync(byte[] peerPublicKey, byte[] packet)
    {
        try
        {
            if (packet.Length < 4)
                return;

            var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
            var messageType = BitConverter.ToUInt32(packet, 0) & 0xFF;
            
            if (IsDebugEnabled)
            {
                var peerHex = BitConverter.ToString(peerPublicKey)[..Math.Min(40, peerPublicKey.Length * 3)];
                Log("DBG", $"ProcessDerpPacket: peer={peerHex}..., type={messageType}, size={packet.Length}");
            }

            switch (messageType)
            {
                case WireGuardConstants.TYPE_INITIATION:
                    await ProcessInitiationAsync(packet, remoteEndPoint);
                    break;
                case WireGuardConstants.TYPE_RESPONSE:
                    await ProcessResponseAsync(packet, remoteEndPoint);
                    break;
                case WireGuardConstants.TYPE_DATA:
                    await ProcessDataAsync(packet, remoteEndPoint, peerPublicKey);
                    break;
                case WireGuardConstants.TYPE_COOKIE:
                    await ProcessCookieAsync(packet, remoteEndPoint);
                    break;
            }
        }
        catch (Exception ex)
        {
            if (ShouldLogThrottled("derp-proc-err", out var suppressed))
            {
                Log("ERR", $"Error processing DERP packet: {ex.GetType().Name}: {ex.Message}{(suppressed > 0 ? $" (suppressed {suppressed})" : string.Empty)}");
            }
        }
    }

    /// <summary>
    /// Adds or replaces a peer. A peer with the same key is replaced by a new object without keys,
    /// and while running a handshake is started at once.
    /// </summary>
    public void AddPeer(PeerConfig peerConfig)
    {
        var peer = new WireGuardPeer(peerConfig.PublicKey)
        {
            PresharedKey = peerConfig.PresharedKey,
            Endpoint = peerConfig.Endpoint,
            PersistentKeepalive = peerConfig.PersistentKeepalive
        };

        foreach (var allowedIp in peerConfig.AllowedIPs)
            peer.AllowedIPs.AddAllowedIP(allowedIp.Address, allowedIp.PrefixLength);

        _peers[peerConfig.PublicKey] = peer;
        _keepaliveManager.AddPeer(peerConfig.PublicKey, peerConfig.PersistentKeepalive);

        if (_running)
        {
            if (peerConfig.Endpoint != null)
            {
                InitiateHandshakeWithPeer(peerConfig.PublicKey, peerConfig.Endpoint);
            }
            else if (SendPacketViaDerp != null)
            {
                InitiateHandshakeWithPeer(peerConfig.PublicKey, null);
            }
        }
    }

    public void UpdatePeer(byte[] publicKey, Action<WireGuardPeer> updateAction)
    {
        // The action runs on the live peer object without locking, concurrently with the loops.
        if (_peers.TryGetValue(publicKey, out var peer))
            updateAction(peer);
    }

    /// <summary>
    /// Removes the peer, then its keepalive, handshake, rotation, probe and backoff state, and
    /// finally its index mappings with their handshake state.
    /// </summary>
    public void RemovePeer(byte[] publicKey)
    {
        _peers.TryRemove(publicKey, out _);
        _keepaliveManager.RemovePeer(publicKey);
        _handshakeManager.ClearHandshake(publicKey);
        _keyRotationManager.ClearPeer(publicKey);
        ClearProbeState(publicKey);
        _handshakeFailureCount.TryRemove(publicKey, out _);
        _handshakeNextAllowedAt.TryRemove(publicKey, out _);
        RemoveOldIndexMappings(publicKey);
    }

    public WireGuardPeer? GetPeer(byte[] publicKey)
    {
        // Returns the live object, not a copy.
        return _peers.TryGetValue(publicKey, out var peer) ? peer : null;
    }

    public IEnumerable<WireGuardPeer> GetAllPeers()
    {
        return _peers.Values;
    }

    /// <summary>
    /// The byte array must be a valid IPv4 or IPv6 address length for the IPAddress constructor.
    /// The first peer whose AllowedIPs contain the address wins; no longest-prefix order is
    /// applied.
    /// </summary>
    public byte[]? FindPeerPublicKeyByAllowedIp(byte[] ipBytes)
    {
        var ip = new System.Net.IPAddress(ipBytes);
        // Returns the first peer whose AllowedIPs contain the address.
        foreach (var kvp in _peers)
        {
            if (kvp.Value.AllowedIPs != null && kvp.Value.AllowedIPs.IsAllowed(ip))
                return kvp.Key;
        }
        return null;
    }

    /// <summary>
    /// Returns the distinct IP strings of every configured peer endpoint, e.g. so the
    /// embedder can add host routes through the physical gateway and avoid routing the
    /// tunnel's own UDP traffic into the tunnel.
    /// </summary>
    public List<string> GetPeerEndpointIps()
    {
        // Uses each peer's current endpoint, including addresses learned at runtime; peers without
        // an endpoint are skipped and duplicates removed.
        var list = new List<string>();
        foreach (var kvp in _peers)
        {
            if (kvp.Value.Endpoint != null)
            {
                var ip = kvp.Value.Endpoint.Address.ToString();
                if (!string.IsNullOrEmpty(ip)) list.Add(ip);
            }
        }
        return list.Distinct().ToList();
    }

    public List<string> GetAllPeerEndpointIps()
    {
        // Same result as GetPeerEndpointIps.
        return GetPeerEndpointIps();
    }

    public void NotifyPeerEndpointChanged(byte[] peerPublicKey, IPEndPoint newEndpoint)
    {
        // Unspecified addresses are ignored.
        if (newEndpoint.Address.Equals(IPAddress.Any)) return;
        // Only raises OnPeerEndpointChanged; the peer's send endpoint is not modified.
        if (newEndpoint.Address.Equals(IPAddress.IPv6Any)) return;
        OnPeerEndpointChanged?.Invoke(this, (peerPublicKey, newEndpoint));
    }

    public DeviceStatus GetStatus()
    {
        // Reads the live peers without locking, so values may change between fields of one
        // snapshot.
        var peerStatuses = _peers.Values.Select(p => new PeerStatus
        {
            PublicKey = Convert.ToBase64String(p.PublicKey),
            Endpoint = p.Endpoint?.ToString(),
            LastHandshake = p.LastHandshake,
            RxBytes = (long)p.RxBytes,
            TxBytes = (long)p.TxBytes,
            IsDerpConnected = p.IsDerpConnected
        }).ToList();

        return new DeviceStatus
        {
            IsRunning = _running,
            PublicKey = Convert.ToBase64String(_keyPair.PublicKey),
            ListenPort = _config.ListenPort,
            Peers = peerStatuses
        };
    }

    /// <summary>
    /// Drops the peer's keys, pending handshake, rotation state, mappings and probe flags without
    /// starting a new handshake; the next outbound packet or keepalive triggers one.
    /// </summary>
    public void ResetPeerSession(byte[] publicKey)
    {
        if (_peers.TryGetValue(publicKey, out var peer))
        {
            peer.ResetTransport();
            _keepaliveManager.SessionReset(publicKey);
            _keyRotationManager.ClearPeer(publicKey);
            _handshakeManager.ClearHandshake(publicKey);
            RemoveOldIndexMappings(publicKey);
            _probeInFlight.TryRemove(publicKey, out _);
            _probeValidationUntil.TryRemove(publicKey, out _);
        }
    }

    /// <summary>
    /// Starts a relay handshake for a known peer, or logs that no relay handler is attached;
    /// unknown peers are ignored.
    /// </summary>
    public void InitiateDerpHandshake(byte[] publicKey)
    {
        if (_peers.TryGetValue(publicKey, out var _))
        {
            if (SendPacketViaDerp != null)
            {
                Log("INF", $"Initiating DERP handshake for peer {BitConverter.ToString(publicKey)[..20]}...");
                InitiateHandshakeWithPeer(publicKey, null);
            }
            else
            {
                Log("WRN", $"Cannot initiate DERP handshake for peer {BitConverter.ToString(publicKey)[..20]}... - SendPacketViaDerp not set");
            }
        }
    }

    /// <summary>
    /// Tears down in order: it detaches manager events and stops managers, disposes timers, cancels
    /// the loops and waits up to 5 s for them, stops the TUN device, closes the sockets and clears
    /// the index maps.
    /// </summary>
    public void Stop()
    {
        if (!_running) return;

        _running = false;
        _stopping = true;

        // Detached first, so no new keepalives or handshakes are triggered while the rest shuts
        // down.
        _keepaliveManager.SendKeepalive -= OnSendKeepalive;
        _keepaliveManager.Stop();
        _handshakeManager.SendHandshakeMessage -= OnSendHandshakeMessage;
        _handshakeManager.HandshakeTimedOut -= OnHandshakeTimedOut;
        _handshakeManager.HandshakeRetryNeeded -= OnHandshakeRetryNeeded;
        _handshakeManager.DerpFallbackNeeded -= OnDerpFallbackNeeded;
        _handshakeManager.Stop();
        _keyRotationManager.Stop();
        _connectionManager.Stop();
        _cookieProtector.StopCleanup();
        _rateLimiter.StopCleanup();

        _indexCleanupTimer?.Dispose(); _indexCleanupTimer = null;
        _statsTimer?.Dispose(); _statsTimer = null;
        _directPathProbeTimer?.Dispose(); _directPathProbeTimer = null;

        // Cancelled only after the timers are gone, so no probe or cleanup callback starts on a
        // cancelled run.
        _cancellationTokenSource?.Cancel();

        try
        {
            var tasksSnapshot = new List<Task>();
            lock (_taskLock)
            {
                tasksSnapshot.AddRange(_runningTasks);
            }
            if (tasksSnapshot.Count > 0)
            {
                var waitTask = Task.WhenAll(tasksSnapshot);
                // Wait with a timeout returns false rather than throwing when loops are still
                // running; they are not waited for beyond 5 s.
                try { waitTask.Wait(TimeSpan.FromSeconds(5)); }
                catch (AggregateException) { }
                catch (TimeoutException) { }
            }
        }
        catch (Exception)
        {
        }

        if (_tunDevice != null)
        {
            try
            {
                // Stopped after the loop wait; a read loop still blocked exits through
                // ObjectDisposedException or cancellation.
                _tunDevice.Stop();
            }
            catch (Exception)
            {
            }
        }

        // Always close the native UDP sockets.
        try { _udpClient?.Close(); } catch (Exception) { }
        // Nulling the field also ends UdpReceiveLoopAsync's while condition.
        _udpClient = null;
        try
        {
            _sendUdpClient?.Close();
        }
        catch (Exception) { }
        _sendUdpClient = null;
        _useSendUdpClient = false;

        // Disposes every remaining handshake state before the maps are cleared, since the clear
        // itself would not release them.
        foreach (var info in _indexToPeer.Values)
            DisposeSessionHandshakeState(info);
        _indexToPeer.Clear();
        _peerToIndices.Clear();
        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = null;
        // Resets stopping, leaving the device stopped and ready for another StartAsync.
        _stopping = false;
    }

    /// <summary>
    /// Stops the device, then releases handshake, cookie and key material and every peer; later
    /// calls do nothing.
    /// </summary>
    public void Dispose()
    {
        if (!_disposed)
        {
            Stop();
            _wireGuardHandshake.Dispose();
            _handshakeManager.Dispose();
            _cookieProtector.Dispose();
            _keyPair.Dispose();
            foreach (var peer in _peers.Values)
                peer.Dispose();
            _peers.Clear();
            _disposed = true;
        }
    }

    // Best-effort destination string for TUN diags: "ip[:port]/proto" for IPv4/IPv6,
    // "?" on any parse hiccup (never throws).
    private static string DescribePacketDestination(byte[] packet, int version)
    {
        try
        {
            if (version == 4 && packet.Length >= 20)
            {
                var ip = new System.Net.IPAddress(packet.AsSpan(16, 4));
                var proto = packet[9];
                var ihl = (packet[0] & 0x0F) * 4;
                var port = 0;
                if ((proto == 6 || proto == 17) && packet.Length >= ihl + 4)
                    port = (packet[ihl + 2] << 8) | packet[ihl + 3];
                var protoName = proto switch { 6 => "tcp", 17 => "udp", 1 => "icmp", _ => proto.ToString() };
                return port > 0 ? $"{ip}:{port}/{protoName}" : $"{ip}/{protoName}";
            }
            if (version == 6 && packet.Length >= 40)
            {
                var ip = new System.Net.IPAddress(packet.AsSpan(24, 16));
                var proto = packet[6];
                var port = 0;
                if ((proto == 6 || proto == 17) && packet.Length >= 44)
                    port = (packet[40] << 8) | packet[41];
                var protoName = proto switch { 6 => "tcp", 17 => "udp", 58 => "icmp6", _ => proto.ToString() };
                return port > 0 ? $"[{ip}]:{port}/{protoName}" : $"[{ip}]/{protoName}";
            }
        }
        catch { }
        return "?";
    }

    /// <summary>
    /// Invoke the embedder's UDP-socket protect callback (e.g. Android VpnService.protect)
    /// on a UdpClient. No-op if the client or callback is null. Errors are logged and
    /// swallowed so a failed protect cannot abort the device start.
    /// </summary>
    private void TryProtectUdpSocket(UdpClient? client)
    {
        // Reads the callback once, so a concurrent change cannot turn the call into a null
        // invocation; a callback exception is logged and does not abort the start.
        var protector = UdpSocketProtector;
        if (client == null || protector == null)
            return;
        try
        {
            protector(client.Client);
        }
        catch (Exception ex)
        {
            Log("WRN", "UdpSocketProtector failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Periodically sends STUN Binding Requests over the WireGuard socket to each
    /// configured server (first after 2 s, then every 20 s), so the discovered public
    /// mapping is the one peers see on our data packets.
    /// </summary>
    private void StartStunProbeLoop(CancellationToken cancellationToken)
    {
        // Copies the server list under its lock; with no servers the loop is not started at all.
        List<string> servers;
        lock (_stunServers)
        {
            if (_stunServers.Count == 0) return;
            servers = _stunServers.ToList();
        }
        _stunProbeTask = Task.Run(async () =>
        {
            var first = true;
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    if (_udpClient != null)
                    {
                        foreach (var hostPort in servers)
                        {
                            // Resolves each server every round, so DNS changes are picked up;
                            // unresolvable entries are skipped for this round.
                            var server = ResolveHostPort(hostPort);
                            if (server == null) continue;
                            // purge stale probes (resp lost / timed out)
                            foreach (var stale in _stunPending.Where(kv => (DateTime.UtcNow - kv.Value.SentAt).TotalSeconds > 5).ToList())
                                _stunPending.TryRemove(stale.Key, out _);
                            // A fresh transaction ID per request ties each response to the server
                            // it was sent to.
                            var req = StunEndpointDiscovery.BuildBindingRequest(out var txid);
                            _stunPending[Convert.ToHexString(txid)] = (DateTime.UtcNow, hostPort);
                            // The request is sent from the WireGuard socket itself, so the
                            // reported mapping is the one peers see on our traffic.
                            try { await _udpClient.SendAsync(req, server, cancellationToken).ConfigureAwait(false); }
                            catch (Exception ex) { Log("DBG", $"STUN probe send failed to {server}: {ex.Message}"); }
                        }
                    }
                }
                catch (OperationCanceledException) { break; }
                catch (Exception ex) { Log("WRN", "STUN probe loop error: " + ex.Message); }
                // short interval at startup to populate the mapping quickly, then relax to 20s.
                var delay = first ? TimeSpan.FromSeconds(2) : TimeSpan.FromSeconds(20);
                // The first round is followed by a 2 s pause, every later one by 20 s.
                first = false;
                try { await Task.Delay(delay, cancellationToken).ConfigureAwait(false); }
                catch (OperationCanceledException) { break; }
            }
        }, cancellationToken);
    }

    // Matches a STUN Binding Success Response's transaction ID to a pending probe.
    // Returns true when the datagram was a STUN response (the caller then skips
    // WireGuard parsing).
    private bool HandleStunResponse(byte[] packet)
    {
        // Returns false when the datagram is not a parseable binding response, so WireGuard
        // parsing continues; returns true for every recognised response, whether it was accepted
        // or not.
        try
        {
            if (!StunEndpointDiscovery.TryParseBindingResponse(packet, out var txid, out var endpoint) || endpoint is null) return false;
            var key = Convert.ToHexString(txid);
            // An unknown or expired transaction ID is consumed silently.
            if (!_stunPending.TryRemove(key, out var meta)) return true; // late/stale response
            // Keep a stable mapping: only accept a mapping from a different server once
            // the current one is older than the grace period.
            var currentEp = Volatile.Read(ref _stunPublicEndpoint);
            // Example: with a mapping from server A set 1 minute ago, a response from server B is
            // ignored; once A's mapping is over 5 minutes old, B's is accepted and B becomes the
            // source.
            var sourceMatches = string.Equals(_stunPublicEndpointSource, meta.Server, StringComparison.OrdinalIgnoreCase);
            var olderThanGrace = (DateTime.UtcNow - _stunPublicEndpointAt) > StunEndpointSourceGrace;
            if (!sourceMatches && currentEp is not null && !olderThanGrace)
            {
                Log("DBG", $"STUN(on WG socket): ignoring mapping {endpoint} from {meta.Server} (keeping stable endpoint from {_stunPublicEndpointSource})");
                return true;
            }
            _stunPublicEndpointSource = meta.Server;
            _stunPublicEndpointAt = DateTime.UtcNow;
            // Each accepted response refreshes the source and time, even when the endpoint is
            // unchanged; the event is raised only on a change.
            Volatile.Write(ref _stunPublicEndpoint, endpoint);
            if (currentEp is null || !currentEp.Equals(endpoint))
            {
                Log("INF", $"STUN(on WG socket): public endpoint {endpoint} (was {currentEp?.ToString() ?? "none"}, source {meta.Server})");
                try { StunPublicEndpointChanged?.Invoke(this, endpoint); } catch { }
            }
            return true;
        }
        catch (Exception ex) { Log("DBG", "STUN response parse failed: " + ex.Message); return false; }
    }

    // Parses "host:port" into an endpoint, resolving host names and preferring IPv4.
    internal static IPEndPoint? ResolveHostPort(string hostPort)
    {
        // Splits at the last colon: a missing or leading colon, or a port outside 1–65535, gives
        // null. Literal addresses are used as is; names are resolved, preferring the first IPv4
        // result. Any exception also gives null.
        try
        {
            var separator = hostPort.LastIndexOf(':');
            if (separator <= 0) return null;
            var host = hostPort[..separator];
            if (!int.TryParse(hostPort[(separator + 1)..], out var port) || port <= 0 || port > 65535) return null;
            if (IPAddress.TryParse(host, out var ip)) return new IPEndPoint(ip, port);
            var addresses = Dns.GetHostAddresses(host);
            var chosen = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
            return chosen == null ? null : new IPEndPoint(chosen, port);
        }
        catch
        {
            return null;
        }
    }
}
