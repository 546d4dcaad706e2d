using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// NAT Keepalive Service for maintaining NAT mappings.
/// Sends periodic keepalive packets to prevent NAT timeout and keep NAT mappings alive.
/// </summary>
public class NatKeepaliveService : INatKeepaliveService, IDisposable
{
    private readonly ILogger _logger;
    private readonly ConcurrentDictionary<string, KeepaliveSession> _sessions = new();
    private UdpClient? _udpClientV4;
    private UdpClient? _udpClientV6;
    private Timer? _keepaliveTimer;
    private bool _disposed = false;
    private bool _started = false;
    private long _totalPacketsSent = 0;
    private long _totalFailures = 0;

    // Default keepalive interval (25 seconds, standard NAT timeout is 30-60s)
    private static readonly TimeSpan DefaultInterval = TimeSpan.FromSeconds(25);
    /// <summary>
    /// This is the scheduling granularity. An interval shorter than 5 s still sends at most once
    /// per tick.
    /// </summary>
    private static readonly TimeSpan TimerInterval = TimeSpan.FromSeconds(5);

    // Maximum consecutive failures before triggering path switch / notification
    private const int MaxConsecutiveFailures = 3;

    // Failures before triggering fallback
    private const int FallbackThreshold = 3;

    // Keepalive payload (minimal packet to refresh NAT mapping)
    private static readonly byte[] KeepalivePayload = new byte[] { 0x56, 0x4D, 0x4B, 0x41, 0x00, 0x00, 0x00, 0x01 }; // "VMKA" + version

    public NatKeepaliveService()
    {
        _logger = Log.ForContext<NatKeepaliveService>();
    }

    public void Start()
    {
        if (_started)
        {
            _logger.Debug("NAT keepalive service already running, skip duplicate Start()");
            return;
        }

        // Create UDP client for sending keepalives
        _udpClientV4 = new UdpClient(AddressFamily.InterNetwork);
        _udpClientV4.Client.SendTimeout = 2000; // 2 second timeout

        // IPv6 dual-mode: allows receiving both IPv4 and IPv6 keepalives
        try
        {
            _udpClientV6 = new UdpClient(AddressFamily.InterNetworkV6);
            _udpClientV6.Client.SendTimeout = 2000;
            _udpClientV6.Client.DualMode = true; // Enable dual-mode for IPv4/IPv6 dual-stack
        }
        catch (Exception ex) when (ex is NotSupportedException or SocketException)
        {
            // A host without IPv6 fails in the constructor, one without dual-mode in the setter.
            // Dispose the partly configured socket before dropping it; IPv4 keepalives still run,
            // and IPv6 endpoints go through the fallback path in SendKeepaliveAsync.
            _udpClientV6?.Dispose();
            _udpClientV6 = null;
            _logger.Warning("IPv6 dual-mode socket not supported, IPv6 keepalive disabled");
        }

        // Start timer to check for keepalive intervals (every 5 seconds)
        _keepaliveTimer = new Timer(OnKeepaliveTimer, null, TimerInterval, TimerInterval);
        _started = true;

        _logger.Information("NAT keepalive service started");
    }

    public void RegisterKeepalive(
        string peerId,
        IPEndPoint remoteEndpoint,
        TimeSpan? interval = null)
    {
        // NextKeepalive is set to now, so the first packet goes out on the next timer tick, which
        // can be up to 5 s away.
        var session = new KeepaliveSession
        {
            PeerId = peerId,
            RemoteEndpoint = remoteEndpoint,
            Interval = interval ?? DefaultInterval,
            LastKeepalive = DateTime.UtcNow,
            NextKeepalive = DateTime.UtcNow // Send first keepalive immediately
        };

        // Registering an existing peerId replaces its session, which clears its fallback endpoint
        // and failure count. Register the fallback again afterwards.
        _sessions[peerId] = session;

        _logger.Debug("Registered NAT keepalive for {PeerId} -> {Endpoint} (interval: {Interval}s)",
            peerId, remoteEndpoint, session.Interval.TotalSeconds);
    }

    /// <summary>
    /// Register a fallback endpoint for a peer, used when the primary endpoint fails.
    /// </summary>
    public void RegisterFallbackEndpoint(string peerId, IPEndPoint fallbackEndpoint)
    {
        // A fallback for a peer that is not registered is silently ignored, so call this after
        // RegisterKeepalive.
        if (_sessions.TryGetValue(peerId, out var session))
        {
            session.FallbackEndpoint = fallbackEndpoint;
            _logger.Debug("Registered fallback NAT keepalive endpoint for {PeerId} -> {Endpoint}",
                peerId, fallbackEndpoint);
        }
    }

    public void UnregisterKeepalive(string peerId)
    {
        if (_sessions.TryRemove(peerId, out var session))
        {
            session.Dispose();
            _logger.Debug("Unregistered NAT keepalive for {PeerId}", peerId);
        }
    }

    public void UpdateEndpoint(string peerId, IPEndPoint newEndpoint)
    {
        if (_sessions.TryGetValue(peerId, out var session))
        {
            // Leaves fallback mode and clears the count, so the next send goes to the new primary.
            // The fallback endpoint is kept.
            session.RemoteEndpoint = newEndpoint;
            session.ConsecutiveFailures = 0;
            session.UsingFallback = false;
            _logger.Debug("Updated NAT keepalive endpoint for {PeerId} -> {Endpoint}",
                peerId, newEndpoint);
        }
    }

    public NatKeepaliveStatistics GetStatistics()
    {
        return new NatKeepaliveStatistics
        {
            ActiveKeepalives = _sessions.Count,
            TotalPacketsSent = Interlocked.Read(ref _totalPacketsSent),
            TotalFailures = Interlocked.Read(ref _totalFailures)
        };
    }

    /// <summary>
    /// Raised from the send continuation on a thread-pool thread, so handlers must not assume any
    /// particular thread.
    /// </summary>
    public event EventHandler<KeepaliveFailedEventArgs>? KeepaliveFailed;

    private void OnKeepaliveTimer(object? state)
    {
        // A timer callback can still run after the timer is disposed. This check keeps it away
        // from disposed sockets.
        if (_disposed)
        {
            return;
        }

        var now = DateTime.UtcNow;

        foreach (var session in _sessions.Values)
        {
            if (now >= session.NextKeepalive)
            {
                // Fire-and-forget: SendKeepaliveAsync catches its own exceptions, so a faulted
                // task is never left unobserved.
                _ = SendKeepaliveAsync(session);
                // The next send is scheduled from this tick, not from when the send completes.
                // Sends land on 5 s ticks, so a 27 s interval gives gaps of about 30 s.
                session.NextKeepalive = now + session.Interval;
            }
        }
    }

    private async Task SendKeepaliveAsync(KeepaliveSession session)
    {
        var endpoint = session.UsingFallback && session.FallbackEndpoint != null
            ? session.FallbackEndpoint
            : session.RemoteEndpoint;

        try
        {
            // Select UDP client based on endpoint address family
            var client = endpoint.AddressFamily == AddressFamily.InterNetworkV6
                ? _udpClientV6
                : _udpClientV4;

            // The IPv6 client is null when dual-mode setup failed, and both clients are null
            // before Start.
            if (client == null)
            {
                // If no IPv6 client but we have a fallback, try that
                if (endpoint.AddressFamily == AddressFamily.InterNetworkV6
                    && session.FallbackEndpoint != null && !session.UsingFallback)
                {
                    session.UsingFallback = true;
                    _logger.Debug("NAT keepalive IPv6 client not available for {PeerId}, switching to fallback {Endpoint}",
                        session.PeerId, session.FallbackEndpoint);
                    // The recursion goes at most one level, because UsingFallback is already true.
                    // An IPv6 fallback lands back here and only logs, with no failure counted.
                    await SendKeepaliveAsync(session);
                    return;
                }

                _logger.Debug("NAT keepalive UDP client not initialized for {PeerId}", session.PeerId);
                return;
            }

            await client.SendAsync(KeepalivePayload, KeepalivePayload.Length, endpoint);

            // A success resets the count but keeps the session on the fallback. Only
            // UpdateEndpoint or a re-registration returns it to the primary.
            Interlocked.Increment(ref _totalPacketsSent);
            session.LastKeepalive = DateTime.UtcNow;
            session.ConsecutiveFailures = 0;

            if (session.UsingFallback)
            {
                _logger.Debug("NAT keepalive succeeded via fallback for {PeerId}, staying on fallback endpoint",
                    session.PeerId);
            }
        }
        catch (Exception ex)
        {
            session.ConsecutiveFailures++;
            Interlocked.Increment(ref _totalFailures);

            // If failures reach threshold and we have a fallback endpoint, switch to it
            if (session.ConsecutiveFailures >= FallbackThreshold &&
                session.FallbackEndpoint != null && !session.UsingFallback)
            {
                // This path returns early, so the third failure only logs at Information and
                // raises no KeepaliveFailed. The count is not reset, so the next failures on the
                // fallback are 4, 5, and so on.
                session.UsingFallback = true;
                _logger.Information("NAT keepalive for {PeerId} failed {Failures} times on {Family}, switching to fallback {Fallback}",
                    session.PeerId, session.ConsecutiveFailures, endpoint.AddressFamily, session.FallbackEndpoint);
                return;
            }

            // The event fires only on exactly the third consecutive failure without a switch.
            // Later failures log at Debug only.
            if (session.ConsecutiveFailures == MaxConsecutiveFailures)
            {
                _logger.Warning("NAT keepalive for {PeerId} has failed {Failures} times consecutively (family: {Family})",
                    session.PeerId, session.ConsecutiveFailures, endpoint.AddressFamily);

                KeepaliveFailed?.Invoke(this, new KeepaliveFailedEventArgs
                {
                    PeerId = session.PeerId,
                    RemoteEndpoint = endpoint,
                    ConsecutiveFailures = session.ConsecutiveFailures,
                    AddressFamily = endpoint.AddressFamily
                });
            }
            else
            {
                _logger.Debug(ex, "NAT keepalive failed for {PeerId}", session.PeerId);
            }
        }
    }


    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // The flag is set first so that callbacks arriving during teardown return early.
        _disposed = true;
        _started = false;

        _keepaliveTimer?.Dispose();
        _udpClientV4?.Dispose();
        _udpClientV6?.Dispose();

        foreach (var session in _sessions.Values)
        {
            session.Dispose();
        }

        _sessions.Clear();
    }
}

public class NatKeepaliveStatistics
{
    /// <summary>Gets or sets the active keepalives.</summary>
    public int ActiveKeepalives { get; set; }
    /// <summary>Gets or sets the total packets sent.</summary>
    public long TotalPacketsSent { get; set; }
    /// <summary>Gets or sets the total failures.</summary>
    public long TotalFailures { get; set; }
}
