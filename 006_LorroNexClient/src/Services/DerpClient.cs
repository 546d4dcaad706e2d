using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Serilog;
using LorroNex.Client.Core.Services;
using LorroNex.Client.Core.Services.Derp;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Core.Utilities;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Network;

namespace LorroNex.Client.Services;

/// <summary>
/// DERP WebSocket client
/// </summary>
public class DerpClient : IDerpClient, IAsyncDisposable, IDisposable
{
    #region Constants

    private static readonly TimeSpan InitialReconnectDelay = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan MaxReconnectDelay = TimeSpan.FromSeconds(60);
    
    private static readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan HandshakeTimeout = TimeSpan.FromSeconds(15);
    
    // Heartbeat strategy (speed-priority + NAT timeout protection)
    private static readonly TimeSpan DefaultHeartbeatInterval = TimeSpan.FromSeconds(25);
    private static readonly TimeSpan MinHeartbeatInterval = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan MaxHeartbeatInterval = TimeSpan.FromSeconds(30);
    
    // Power save heartbeat strategy (battery-priority + NAT timeout protection)
    private static readonly TimeSpan PowerSaveMinHeartbeatInterval = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan PowerSaveMaxHeartbeatInterval = TimeSpan.FromSeconds(60);
    private static readonly TimeSpan PowerSaveDefaultHeartbeatInterval = TimeSpan.FromSeconds(45);

    // Gone notification debounce
    private static readonly TimeSpan GonePeerDebounceInterval = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan GonePeerExpiry = TimeSpan.FromMinutes(5);

    // Lock for thread-safe initialization of the shared HttpClient (prevents race conditions)
    private static readonly object _httpClientLock = new();
    /// <summary>
    /// WithCooldownJitter turns the longer cooldowns below into _failedServers stamps.
    /// FailedServerCooldown is the base that the selection filter compares every stamp against.
    /// </summary>
    private static readonly TimeSpan FailedServerCooldown = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan ConnectFailCooldown = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan CertFailedServerCooldown = TimeSpan.FromMinutes(10);
    private static readonly TimeSpan LatencyCacheDuration = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan HealthMonitorInterval = TimeSpan.FromSeconds(30);

    // Server-switch cooldown (prevents flapping between servers within ~2 min)
    private static readonly TimeSpan ServerSwitchCooldown = TimeSpan.FromMinutes(2);

    // Server-load backoff: when a DERP node rejects us with "Server busy" / 503 it is
    // saturated, NOT down. We cool it out briefly (30 s + jitter) so reconnect spreads
    // across sibling nodes instead of re-hammering the same hot node every 5 min.
    private static readonly TimeSpan BusyServerCooldown = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan AuthRejectedServerCooldown = TimeSpan.FromMinutes(10);

    // Watchdog: maximum time without any frame from the server before the connection
    // is treated as dead and rebuilt.
    private static readonly TimeSpan WatchdogSilenceTimeout = TimeSpan.FromSeconds(150);

    #endregion

    #region Private fields

    private volatile List<DerpServerInfo> _derpServers;
    private DerpServerInfo? _currentServer;
    private ClientWebSocket? _webSocket;
    private CancellationTokenSource? _cts;
    private DerpConnectionStatus _status;
    private readonly bool _skipSslCertificateValidation;
    private readonly List<string> _subprotocols;
    private int _disposed;
    private int _reconnectAttempts;
    private string? _nodePublicKey;
    private volatile string? _nodePrivateKey;  // 32-byte X25519 key as Base64. When set, handshake uses protocol v2 with HMAC proof-of-possession
    private Task? _reconnectTask;
    private CancellationToken _reconnectTaskToken;
    /// <summary>
    /// One context per connection attempt. The loops capture it, so a loop that outlives its
    /// connection still knows which socket and server it belongs to.
    /// </summary>
    internal sealed class DerpConnectionContext
    {
        public required ClientWebSocket WebSocket { get; init; }
        public required CancellationTokenSource Cts { get; init; }
        public required ArrayBufferWriter<byte> ReceiveBuffer { get; init; }
        public required TaskCompletionSource<bool> HandshakeTcs { get; init; }
        public required DerpServerInfo Server { get; init; }
    }
    private volatile bool _pendingImmediateRetry;
    private Task? _sendLoopTask;
    private Task? _heartbeatTask;
    
    // Shared HttpClient for all WebSocket connections (prevents socket exhaustion)
    private static HttpClient? _sharedHttpClient;
    private static HttpMessageInvoker? _sharedWebSocketInvoker;
    
    // Power save mode: uses the longer power-save heartbeat range
    private volatile bool _powerSaveMode;
    
    // Successful heartbeat count (ends the initial fast-heartbeat phase)
    private int _successfulHeartbeats;

    /// <summary>
    /// Deliberate-lifetime flag: true between ConnectAsync/StartBackgroundReconnect and a user-initiated
    /// DisconnectAsync. The watchdog uses it to decide whether the reconnect loop must be kept alive.
    /// </summary>
    private volatile bool _shouldBeConnected;

    // Latency measurement
    private long _lastPingSequence;
    private readonly Stopwatch _pingStopwatch = new();

    private DateTime _lastServerActivity = DateTime.UtcNow;

    // Traffic statistics
    private long _bytesSent = 0;
    private long _bytesReceived = 0;

    // Concurrency control
    private readonly ConcurrentDictionary<string, DateTime> _gonePeerTimestamps = new(StringComparer.OrdinalIgnoreCase);
    private readonly SemaphoreSlim _reconnectSemaphore = new(1, 1);
    private readonly SemaphoreSlim _connectGate = new(1, 1);
    private readonly CircuitBreaker _reconnectCircuitBreaker;
    private readonly ConcurrentDictionary<string, DateTime> _failedServers = new(StringComparer.OrdinalIgnoreCase);
    
    // Custom server selector (for self-hosted server priority selection)
    private readonly CustomDerpServerSelector? _customServerSelector;
    private IDerpServerSelector? _serverSelector;
    private readonly ConcurrentDictionary<string, int> _cachedLatencies = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, DateTime> _latencyCacheTime = new(StringComparer.OrdinalIgnoreCase);
    
    // Watchdog second circuit state
    private Task? _healthMonitorTask;
    // Reconnect loop liveness primitives.
    private CancellationTokenSource _reconnectStopCts = new CancellationTokenSource();
    private CancellationTokenSource _reconnectWakeCts = new CancellationTokenSource();
    private Channel<byte[]> _sendChannel = Channel.CreateBounded<byte[]>(new BoundedChannelOptions(256)
    {
        SingleWriter = false,
        SingleReader = true,
        FullMode = BoundedChannelFullMode.DropOldest
    });
    private readonly object _lockObject = new();
    private volatile bool _isSwitchingServer;
    private DateTime _lastServerSwitch = DateTime.MinValue;
    private DateTime _lastActivity = DateTime.UtcNow;
    private int _jitterSeed = Environment.TickCount;

    // Connection quality monitoring and dynamic heartbeat interval
    private readonly DerpConnectionMetrics _metrics = new();
    private TimeSpan _currentHeartbeatInterval = MinHeartbeatInterval; // Heartbeat interval (default 10 s)
    private bool _isInitialConnectionPhase = true; // Initial connection phase flag

    private bool IsDisposed => Volatile.Read(ref _disposed) != 0;
    
    #endregion

    #region Constructor

    /// <summary>
    /// Initialises the DERP client
    /// </summary>
    public DerpClient(
        List<DerpServerInfo> derpServers,
        bool skipSslCertificateValidation = false,
        List<string>? subprotocols = null,
        CustomDerpServerSelector? customServerSelector = null)
    {
        _derpServers = derpServers;
        _customServerSelector = customServerSelector;
        // Skipping certificate checks needs both the flag and the LORRONEX_DEV environment
        // variable. The flag alone is refused.
        _skipSslCertificateValidation = skipSslCertificateValidation && IsDevelopmentEnvironment();
        if (skipSslCertificateValidation && !_skipSslCertificateValidation)
        {
            Log.Warning("SSL certificate validation skip request rejected: disabling SSL validation is not allowed in production. Set the LORRONEX_DEV=1 environment variable to enable dev mode.");
        }
        else if (_skipSslCertificateValidation)
        {
            Log.Warning("SSL certificate validation is disabled (dev mode). This configuration is unsafe in production!");
        }
        // A null or empty list falls back to the single default subprotocol.
        _subprotocols = subprotocols is { Count: > 0 } ? subprotocols : new List<string> { "lorronex-derp-v1" };
        _status = new DerpConnectionStatus();
        _disposed = 0;
        _reconnectCircuitBreaker = new CircuitBreaker(
            "DerpReconnect",
            new CircuitBreakerOptions
            {
                FailureThreshold = 5,
                CircuitBreakerDurationSeconds = 30,
                HalfOpenMaxAttempts = 3,
                SuccessThreshold = 2,
                TimeWindowSeconds = 180
            });

        // 初始化共享 HttpClient (使用 lock 防止竞态条件)
        InitializeSharedHttpClient();
    }

    /// <summary>
    /// Compares by reference. Each loop and handler checks its own socket against the published one
    /// to tell whether it has been superseded.
    /// </summary>
    internal bool IsCurrentConnection(ClientWebSocket ws)
        => ReferenceEquals(_webSocket, ws);

    // WebSocket 工厂 (可注入用于测试)
    internal Func<ClientWebSocket> WebSocketFactory { get; set; } = () => new ClientWebSocket();

    internal DerpConnectionContext CreateConnectionContext(DerpServerInfo server, CancellationToken cancellationToken)
    {
        var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        // The WebSocket connect and the handshake both run under tokens linked to this one.
        // Together they must finish within ConnectionTimeout (10 s) from here, until the timer is
        // disarmed after ServerInfo arrives.
        cts.CancelAfter(ConnectionTimeout);
        // RunContinuationsAsynchronously keeps the connect method's continuation off the
        // receive-loop thread that completes the handshake.
        return new DerpConnectionContext
        {
            WebSocket = WebSocketFactory(),
            Cts = cts,
            ReceiveBuffer = new ArrayBufferWriter<byte>(ReceiveBufferSize),
            HandshakeTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously),
            Server = server
        };
    }

    internal void PublishConnection(DerpConnectionContext conn)
    {
        // Both fields change together under the same lock that TeardownDeadConnectionFast and
        // DisconnectCoreAsync use to clear them.
        lock (_lockObject)
        {
            _cts = conn.Cts;
            _webSocket = conn.WebSocket;
        }
    }

    // DERP 消息常量
    private const int DerpHeaderLength = 4;
    private const int MaxFrameSize = 65535;
    private const int ReceiveBufferSize = 65536;
    private const int MaxReconnectAttempts = 10;
    private const int CircuitBreakerThreshold = 5;

    /// <summary>
    /// Initializes the shared HttpClient with optimized settings (thread-safe with lock)
    /// </summary>
    private void InitializeSharedHttpClient()
    {
        lock (_httpClientLock)
        {
            // The invoker and HttpClient are static and built only once. The first instance's
            // certificate-skip setting is fixed into both for every later DerpClient in the
            // process.
            if (_sharedWebSocketInvoker is null)
            {
                // ALPN offers only HTTP/1.1, so TLS never settles on h2 for the upgrade, which
                // ClientWebSocket requests as exact HTTP/1.1.
                var wsHandler = new SocketsHttpHandler
                {
                    PooledConnectionLifetime = TimeSpan.FromMinutes(2),
                    PooledConnectionIdleTimeout = TimeSpan.FromMinutes(1),
                    MaxConnectionsPerServer = 20, // Increased for DERP WebSocket connections
                    SslOptions = new SslClientAuthenticationOptions
                    {
                        ApplicationProtocols = new List<SslApplicationProtocol>
                        {
                            SslApplicationProtocol.Http11
                        }
                    }
                };
                ProxySettings.Apply(wsHandler);

                if (_skipSslCertificateValidation)
                {
                    wsHandler.SslOptions.RemoteCertificateValidationCallback =
                        (sender, certificate, chain, sslPolicyErrors) => true;
                }

                _sharedWebSocketInvoker = new HttpMessageInvoker(wsHandler);
            }

            // The invoker check runs first, so the invoker is built even when only the HttpClient
            // already exists.
            if (_sharedHttpClient is not null) return;

            var handler = new SocketsHttpHandler
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(2),
                PooledConnectionIdleTimeout = TimeSpan.FromMinutes(1),
                MaxConnectionsPerServer = 20,
                EnableMultipleHttp2Connections = true
            };
            ProxySettings.Apply(handler);

            if (_skipSslCertificateValidation)
            {
                handler.SslOptions.RemoteCertificateValidationCallback =
                    (sender, certificate, chain, sslPolicyErrors) => true;
            }

            _sharedHttpClient = new HttpClient(handler)
            {
                Timeout = TimeSpan.FromMinutes(5) 
            };
        }
    }

    #endregion

    #region IDerpClient interface implementation

    public event EventHandler<DerpMessageEventArgs>? MessageReceived;
    public event EventHandler<DerpConnectionChangedEventArgs>? ConnectionChanged;
    public event EventHandler<DerpPeerGoneEventArgs>? PeerGone;

    /// <summary>
    /// Packet received event
    /// </summary>
    public event EventHandler<LorroNex.Client.Services.Derp.DerpPacketEventArgs>? PacketReceived;

    /// <summary>
    /// Connection state
    /// </summary>
    public bool IsConnected => _status.IsConnected;

    /// <summary>
    /// Gets the currently connected DERP server (used by path mode UI to show WebSocket relay route)
    /// </summary>
    public DerpServerInfo? GetCurrentServer() => _currentServer;

    #endregion

    #region Public methods

    /// <summary>
    /// Gets the current connection status
    /// </summary>
    public DerpConnectionStatus GetStatus() => new()
    {
        IsConnected = _status.IsConnected,
        CurrentServerId = _status.CurrentServerId,
        CurrentServerHostname = _status.CurrentServerHostname,
        ConnectedSince = _status.ConnectedSince,
        BytesSent = Interlocked.Read(ref _bytesSent),
        BytesReceived = Interlocked.Read(ref _bytesReceived),
        ActiveRelays = new List<string>(_status.ActiveRelays),
        ServerMetrics = _serverSelector?.GetAllMetrics().ToList() ?? new List<DerpServerMetrics>()
    };

    /// <summary>
    /// Gets detailed connection quality metrics
    /// </summary>
    public DerpConnectionMetrics GetMetrics() => _metrics;

    /// <summary>
    /// Gets a human-readable connection quality summary
    /// </summary>
    public string GetConnectionQualitySummary()
    {
        var quality = _metrics.GetConnectionQuality();
        var score = _metrics.GetConnectionQualityScore();
        
        return $"Connection Quality: {quality} (Score: {score}/100)\n" +
               $"  Latency: {_metrics.LastLatencyMs:F1}ms (Avg: {_metrics.AverageLatencyMs:F1}ms, Min: {_metrics.MinLatencyMs:F1}ms, Max: {_metrics.MaxLatencyMs:F1}ms)\n" +
               $"  Jitter: {_metrics.JitterMs:F1}ms\n" +
               $"  Packet Loss: {_metrics.PacketLossRate:P2}\n" +
               $"  Packets: Sent={_metrics.PacketsSent}, Received={_metrics.PacketsReceived}, Lost={_metrics.PacketsLost}\n" +
               $"  Connection Duration: {_metrics.ConnectionDuration.TotalMinutes:F1}min\n" +
               $"  Reconnects: {_metrics.ReconnectCount}\n" +
               $"  Current Heartbeat Interval: {_currentHeartbeatInterval.TotalSeconds:F0}s";
    }

    /// <summary>
    /// Tells the DERP client which node private key to use when signing the v2 handshake proof.
    /// Set BEFORE the first ConnectAsync. Pass null to clear (handshake reverts to protocol v1).
    /// </summary>
    /// <param name="nodePrivateKeyBase64">32-byte X25519 private key, Base64-encoded</param>
    public void SetNodePrivateKey(string? nodePrivateKeyBase64)
    {
        if (string.IsNullOrEmpty(nodePrivateKeyBase64))
        {
            _nodePrivateKey = null;
            return;
        }

        try
        {
            // The key is decoded only to check its length. The Base64 string itself is what gets
            // stored.
            var bytes = Convert.FromBase64String(nodePrivateKeyBase64);
            // A rejected value, whether the wrong length or bad Base64, also clears any earlier
            // key. The handshake then falls back to protocol v1.
            if (bytes.Length != 32)
            {
                Log.Warning("DERP SetNodePrivateKey rejected: private key length {Len} bytes, expected 32", bytes.Length);
                _nodePrivateKey = null;
                return;
            }

            Array.Clear(bytes, 0, bytes.Length);
        }
        catch (FormatException)
        {
            Log.Warning("DERP SetNodePrivateKey rejected: invalid Base64");
            _nodePrivateKey = null;
            return;
        }

        _nodePrivateKey = nodePrivateKeyBase64;
        Log.Debug("DERP client auth private key set, handshake will use protocol v2 (clientAuth)");
    }

    /// <summary>
    /// Connects to a DERP server.
    /// Idempotent: returns immediately if already connected. Serialized against any concurrent
    /// ConnectAsync via _connectGate.
    /// </summary>
    /// <param name="nodePublicKey">Public key of the local node</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task ConnectAsync(string nodePublicKey, CancellationToken cancellationToken = default)
    {
        // _connectGate serializes public ConnectAsync calls only. Attempts from the reconnect loop
        // and from switches are serialized separately by _reconnectSemaphore.
        await _connectGate.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            // The key is updated even when already connected, so later reconnects use it.
            if (_status.IsConnected)
            {
                _nodePublicKey = nodePublicKey;
                Log.Debug("DERP already connected, ConnectAsync is a no-op (server: {ServerId})", _status.CurrentServerId);
                return;
            }

            await ConnectCoreAsync(nodePublicKey, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            _connectGate.Release();
        }
    }

    private async Task ConnectCoreAsync(string nodePublicKey, CancellationToken cancellationToken = default)
    {
        Log.Information("[DIAG] ConnectAsync called with nodePublicKey={PublicKey} (len={Len})", nodePublicKey, nodePublicKey?.Length ?? 0);
        Log.Information("Starting DERP client connection for node {NodePublicKey}", nodePublicKey);
        _nodePublicKey = nodePublicKey;
        // This is set before the first attempt. If that attempt throws, the health monitor can
        // still restart the reconnect loop for this key.
        _shouldBeConnected = true;

        // If self-hosted servers (Custom DERP) exist, try them first
        if (_customServerSelector is { HasServers: true })
        {
            var connected = await TryConnectToCustomServerAsync(nodePublicKey, cancellationToken);
            if (connected)
            {
                return;
            }
            Log.Warning("All self-hosted DERP servers failed to connect, falling back to official DERP servers");
        }

        // Self-hosted failures fall through to the regular list. A null result ends the call with
        // an exception and schedules no retry here.
        var bestServer = await SelectBestServerAsync();

        if (bestServer == null)
            throw new Exception("No healthy DERP servers available");

        await ConnectToServerExclusiveAsync(bestServer, nodePublicKey, cancellationToken);
    }

    /// <summary>
    /// Try connecting to the self-hosted DERP servers, preferred server first
    /// </summary>
    /// <returns>true if connection succeeded</returns>
    private async Task<bool> TryConnectToCustomServerAsync(string nodePublicKey, CancellationToken cancellationToken)
    {
        var candidateServers = new List<CustomDerpServerConfig>();
        var preferredServer = _customServerSelector!.SelectBest();
        if (preferredServer != null)
        {
            candidateServers.Add(preferredServer);
        }

        foreach (var server in _customServerSelector.Servers)
        {
            // The preferred server is tried first and not repeated. Contains uses the config
            // type's equality.
            if (!candidateServers.Contains(server))
            {
                candidateServers.Add(server);
            }
        }

        foreach (var custom in candidateServers)
        {
            var serverInfo = ToDerpServerInfo(custom);
            try
            {
                Log.Information(
                    "Trying to connect to self-hosted DERP server {Host}:{Port} (Url={Url})",
                    custom.Host, custom.Port, custom.GetWebSocketUrl());

                await ConnectToServerExclusiveAsync(serverInfo, nodePublicKey, cancellationToken);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to connect to self-hosted DERP server {Host}:{Port}",
                    custom.Host, custom.Port);
                // Records the largest possible latency for the failed host before the next one is
                // tried.
                _customServerSelector.UpdateLatency(custom.Host, double.MaxValue);
            }
        }

        return false;
    }

    /// <summary>
    /// Convert a CustomDerpServerConfig into the unified DerpServerInfo format
    /// </summary>
    private static DerpServerInfo ToDerpServerInfo(CustomDerpServerConfig custom)
    {
        // The Id "custom-{host}:{port}" is the key used in _failedServers and in selector results.
        // VerifyTls becomes UseHttps, and int.MaxValue marks the latency as unmeasured.
        return new DerpServerInfo
        {
            Id = $"custom-{custom.Host}:{custom.Port}",
            Name = string.IsNullOrEmpty(custom.RegionName) ? $"Custom-{custom.Host}" : custom.RegionName,
            Hostname = custom.Host,
            Port = custom.Port,
            StunPort = custom.StunPort,
            Region = custom.RegionName,
            UseHttps = custom.VerifyTls,
            IsHealthy = true,
            Latency = int.MaxValue
        };
    }

    /// <summary>
    /// Reconnects to a specific DERP server (server switch).
    /// Falls back to the best available server when the target is unknown.
    /// </summary>
    /// <param name="serverId">Target server ID</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task ReconnectToServerAsync(string serverId, CancellationToken cancellationToken = default)
    {
        if (IsDisposed)
        {
            Log.Warning("[DERP] Cannot reconnect: client disposed");
            return;
        }

        if (string.IsNullOrEmpty(_nodePublicKey))
        {
            Log.Warning("[DERP] Cannot reconnect: node public key not set");
            return;
        }

        var targetServer = _derpServers.FirstOrDefault(s => s.Id == serverId);
        if (targetServer == null)
        {
            Log.Warning("[DERP] Reconnect target server {ServerId} not found, using best available", serverId);
            var fallbackServer = await SelectBestServerAsync();
            if (fallbackServer == null)
            {
                Log.Warning("[DERP] No healthy DERP servers available for reconnection");
                return;
            }
            targetServer = fallbackServer;
        }

        Log.Information("[DERP] Reconnecting to server {ServerId} at {Hostname}:{Port}",
            targetServer.Id, targetServer.Hostname, targetServer.Port);

        try
        {
            // DisconnectAsync also stops the reconnect loop. ConnectToServerAsync restarts it on
            // success, and the catch below restarts it on failure.
            if (_status.IsConnected)
            {
                await DisconnectAsync();
            }

            await ConnectToServerExclusiveAsync(targetServer, _nodePublicKey!, cancellationToken);
            _serverSelector?.RecordConnectionResult(targetServer.Id, true);
            Log.Information("[DERP] Reconnected to server {ServerId}", targetServer.Id);
        }
        catch (Exception ex)
        {
            _serverSelector?.RecordConnectionResult(targetServer.Id, false);
            Log.Error(ex, "[DERP] Reconnect to server {ServerId} failed", targetServer.Id);
            // A plain timestamp keeps this server out of selection for FailedServerCooldown (30
            // s).
            _failedServers[targetServer.Id] = DateTime.UtcNow;
            StartBackgroundReconnect(_nodePublicKey!);
        }
    }

    /// <summary>
    /// Watchdog entry point: forcibly tear down the current connection and let the
    /// reconnect loop establish a fresh WebSocket + DERP handshake.
    /// Must be safe to call even if IsConnected is already false — we still need
    /// to dispose the lingering ClientWebSocket and restart the reconnect loop.
    /// </summary>
    public async Task ForceReconnectAsync(string reason)
    {
        Log.Warning("[DERP] 切网强制重建连接：{Reason}", reason);
        try
        {
            // stopReconnectLoop: false keeps _shouldBeConnected and the loop's stop token, unlike
            // DisconnectAsync. The teardown therefore does not prevent the rebuild.
            await DisconnectCoreAsync(stopReconnectLoop: false);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[DERP] ForceReconnectAsync disconnect failed");
        }

        var nodeKey = _nodePublicKey;
        if (!string.IsNullOrEmpty(nodeKey))
        {
            // Restarts the loop if it had exited. ReconnectNow below repeats the call, which is
            // then a no-op against the running loop.
            StartBackgroundReconnect(nodeKey);
        }
        // Wake the reconnect loop immediately: reset backoff and cancel any pending delay.
        ReconnectNow();
    }

    /// <summary>
    /// Ask the reconnect loop to retry immediately, as if the network just came back.
    /// Safe to call at any time, including while connected and while the loop is mid-delay
    /// (cancels the pending wake CancellationTokenSource).
    /// </summary>
    public void ReconnectNow()
    {
        if (IsDisposed || string.IsNullOrEmpty(_nodePublicKey)) return;

        // Reset exponential backoff so the next attempt uses the shortest delay.
        Log.Information("DERP: ReconnectNow invoked, resetting backoff and triggering reconnect");
        Interlocked.Exchange(ref _reconnectAttempts, 0);

        // Drop stale per-server latency + metrics. After a network switch the cached latency
        // values were measured on the previous network path and can keep the client locked
        // onto an unreachable server. Force a fresh probe on the next server selection.
        InvalidateLatencyCache();

        // Mark the pending-immediate-retry flag whether or not the loop is alive — if the loop
        // wakes between now and when it re-reads pending, it will see the flag and skip the
        // backoff Task.Delay entirely.
        _pendingImmediateRetry = true;
        lock (_lockObject)
        {
            // Cancelling the wake source ends a pending backoff or breaker delay at once. The loop
            // renews the source under this same lock before its next wait.
            try { _reconnectWakeCts.Cancel(); } catch (ObjectDisposedException) { }
        }

        StartBackgroundReconnect(_nodePublicKey!);
    }

    /// <summary>
    /// Clears the per-server latency cache so the next server selection re-probes every known
    /// DERP server. Called after a network-path change because the prior numbers were measured
    /// on the old underlying interface and are no longer trustworthy.
    /// </summary>
    public void InvalidateLatencyCache()
    {
        // Counts entries in both maps, so three cached servers log 6.
        var statsCount = _cachedLatencies.Count + _latencyCacheTime.Count;
        _cachedLatencies.Clear();
        _latencyCacheTime.Clear();
        _serverSelector?.ResetMetrics();
        if (statsCount > 0)
        {
            Log.Information("DERP latency cache invalidated ({Count} entries), next selection will re-measure all servers", statsCount);
        }
    }

    public void StartBackgroundReconnect(string nodePublicKey)
    {
        if (IsDisposed) return;

        // Store the public key (required even when _reconnectTask is already running and
        // we skip the lock-protected init below — otherwise reconnect loop holds an empty key)
        Log.Information("[DIAG] StartBackgroundReconnect called with nodePublicKey={PublicKey} (len={Len})", nodePublicKey, nodePublicKey?.Length ?? 0);
        _nodePublicKey = nodePublicKey;
        _shouldBeConnected = true;

        lock (_lockObject)
        {
            // At most one loop should run at a time. A live loop whose stop token is cancelled is
            // still winding down after DisconnectAsync. A successor is chained that waits up to 10
            // s for it before running its own body.
            if (_reconnectTask is { IsCompleted: false })
            {
                // Reconnect loop is running — check if its stop token was cancelled
                // (e.g., DisconnectAsync was called while reconnect task was active)
                if (_reconnectTaskToken.IsCancellationRequested)
                {
                    var oldTask = _reconnectTask;
                    var newToken = RenewStopTokenIfCancelled();
                    _reconnectTaskToken = newToken;
                    // Wait for old task to complete before starting new one
                    _reconnectTask = Task.Run(async () =>
                    {
                        try { await oldTask.WaitAsync(TimeSpan.FromSeconds(10)); }
                        catch (Exception ex) { Log.Debug(ex, "[DERP] Error waiting for previous reconnect loop to stop"); }
                        await BackgroundReconnectLoopAsync(newToken);
                    });
                }
                return;
            }

            // RenewStopTokenIfCancelled expects _lockObject to be held, which this block provides.
            _reconnectTaskToken = RenewStopTokenIfCancelled();
            _reconnectTask = BackgroundReconnectLoopAsync(_reconnectTaskToken);
        }
    }
    /// <summary>
    /// Ensure _reconnectStopCts is not cancelled before using its token.
    /// Called inside _lockObject — no concurrent access to _reconnectStopCts.
    /// </summary>
    private CancellationToken RenewStopTokenIfCancelled()
    {
        // A cancelled CancellationTokenSource cannot be reset, so a new one replaces it. A loop
        // started earlier keeps the old, cancelled token and still exits.
        if (_reconnectStopCts.IsCancellationRequested)
        {
            _reconnectStopCts.Dispose();
            _reconnectStopCts = new CancellationTokenSource();
        }
        return _reconnectStopCts.Token;
    }

    /// <summary>
    /// Background forever reconnect loop (fast mode + exponential backoff)
    /// </summary>
    private async Task BackgroundReconnectLoopAsync(CancellationToken stopToken)
    {
        Log.Information("Starting DERP background reconnection loop");

        var immediateRetry = false;
        // The loop ends only when the client is disposed, the node key is cleared, or the stop
        // token fires. Repeated connect failures alone never end it.
        while (!IsDisposed && !string.IsNullOrEmpty(_nodePublicKey) && !stopToken.IsCancellationRequested)
        {
            // If a reconnect recently succeeded, no need to check immediately
            if (_status.IsConnected)
            {
                // While connected, the loop only polls every 5 s. If the link is still up after
                // the poll, it goes straight back to polling.
                try { await Task.Delay(TimeSpan.FromSeconds(5), stopToken); }
                catch (OperationCanceledException) { break; }
                if (_status.IsConnected && !IsDisposed)
                    continue;
            }

            // ReconnectNow() sets _pendingImmediateRetry to skip this backoff on a cancelled delay.
            if (_pendingImmediateRetry)
            {
                _pendingImmediateRetry = false;
                immediateRetry = true;
            }

            if (!immediateRetry)
            {
                var avgConnectionTime = _metrics.AverageConnectionTime;
                // Fast mode needs all of these: an average successful connect under 5 s, more than
                // 3 recorded failures, and fewer than 3 attempts in this streak. It waits 1.5-2 s
                // instead of the exponential delay.
                var isFastReconnectMode = avgConnectionTime.TotalSeconds < 5
                                          && _metrics.FailedConnections > 3
                                          && _reconnectAttempts < 3;

                double waitSeconds;
                if (isFastReconnectMode)
                {
                    waitSeconds = 1.5 + Random.Shared.NextDouble() * 0.5;
                    Log.Debug("Using fast-reconnect mode (avg connection time: {AvgTime:F1}s)", avgConnectionTime.TotalSeconds);
                }
                else
                {
                    var maxDelaySeconds = MaxReconnectDelay.TotalSeconds;
                    // Example: attempts 0 gives 1 s, raised to the 2 s floor. Attempts 3 gives 8 s
                    // plus up to 2.4 s of jitter. Attempts 5 gives 32-41.6 s. Attempts 6 or more
                    // gives 64 s, capped with its jitter at 60 s.
                    var exponentialSeconds = Math.Min(Math.Pow(2, Math.Min(_reconnectAttempts, 6)), maxDelaySeconds);
                    var jitterSeconds = Random.Shared.NextDouble() * 0.3 * exponentialSeconds;
                    waitSeconds = Math.Min(Math.Max(exponentialSeconds + jitterSeconds, 2.0), maxDelaySeconds);
                }

                Log.Debug("DERP background reconnect: waiting {Delay:F1}s before next attempt (attempt {Attempt}, mode: {Mode})",
                    waitSeconds, _reconnectAttempts + 1, isFastReconnectMode ? "FAST" : "NORMAL");

                // Renew the wake token under the same lock that guards _reconnectWakeCts — otherwise
                // the background loop races with ReconnectNow() (running on a different thread) and
                // can fire a wasted ObjectDisposedException against the fresh CTS.
                CancellationToken wakeToken;
                lock (_lockObject)
                {
                    if (_reconnectWakeCts.IsCancellationRequested)
                    {
                        _reconnectWakeCts.Dispose();
                        _reconnectWakeCts = new CancellationTokenSource();
                    }
                    wakeToken = _reconnectWakeCts.Token;
                }
                try
                {
                    using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(stopToken, wakeToken);
                    await Task.Delay(TimeSpan.FromSeconds(waitSeconds), linkedCts.Token);
                }
                catch (OperationCanceledException)
                {
                    if (stopToken.IsCancellationRequested) break;
                    // Wake fired (ReconnectNow) — consume the flag, then look for a connection now.
                    if (IsDisposed || string.IsNullOrEmpty(_nodePublicKey)) break;
                    _pendingImmediateRetry = false;
                    immediateRetry = true;
                    continue;
                }
            }
            immediateRetry = false;

            if (IsDisposed) break;

            // If a reconnect already succeeded (e.g., via SafeSwitchServerAsync), just reset the counter.
            if (_status.IsConnected)
            {
                // Reset attempts so the NEXT disconnect uses short backoff
                Interlocked.Exchange(ref _reconnectAttempts, 0);
            }
            else
            {
                // Circuit breaker: avoid blind retries while circuit is open
                if (!_reconnectCircuitBreaker.CanExecute())
                {
                    var status = _reconnectCircuitBreaker.GetStatus();
                    // When the breaker is Open, the loop waits out its remaining time, never less
                    // than 1 s. Any other blocking state waits 5 s.
                    var waitDuration = status.State == CircuitBreakerState.Open
                        ? _reconnectCircuitBreaker.GetRemainingOpenDuration()
                        : TimeSpan.FromSeconds(5);

                    if (waitDuration < TimeSpan.FromSeconds(1))
                    {
                        waitDuration = TimeSpan.FromSeconds(1);
                    }

                    Log.Debug("Circuit breaker is {State} (failures: {Failures}), pausing {Wait:F1}s before next reconnection attempt",
                        status.State, status.FailureCount, waitDuration.TotalSeconds);

                    // Circuit-breaker open also respects wake — ReconnectNow() should break us out.
                    CancellationToken wakeToken;
                    lock (_lockObject)
                    {
                        if (_reconnectWakeCts.IsCancellationRequested)
                        {
                            _reconnectWakeCts.Dispose();
                            _reconnectWakeCts = new CancellationTokenSource();
                        }
                        wakeToken = _reconnectWakeCts.Token;
                    }
                    try
                    {
                        using var breakerCts = CancellationTokenSource.CreateLinkedTokenSource(stopToken, wakeToken);
                        await Task.Delay(waitDuration, breakerCts.Token);
                        // continue returns to the top of the loop. A still-disconnected client
                        // then runs the normal backoff before the breaker is asked again.
                        continue;
                    }
                    catch (OperationCanceledException)
                    {
                        if (stopToken.IsCancellationRequested) break;
                        if (IsDisposed || string.IsNullOrEmpty(_nodePublicKey)) break;
                        _pendingImmediateRetry = false;
                        continue;
                    }
                }

                // Single-flight: only one reconnect attempt may run at a time
                if (!await _reconnectSemaphore.WaitAsync(0))
                {
                    Log.Debug("Another reconnection is already in progress, skipping");
                    continue;
                }

                // _reconnectSemaphore is held for the entire body, released in finally.
                DerpServerInfo? bestServer = null;
                // The semaphore taken just above is the same one ConnectToServerExclusiveAsync
                // waits on. SemaphoreSlim is not reentrant, so this body must call
                // ConnectToServerAsync directly or it would wait on itself. WaitAsync(0) does not
                // queue. While a user connect or a switch holds the semaphore, this pass is
                // skipped and the next pass runs through backoff again.
                try
                {
                    // 选择最佳服务器
                    bestServer = await SelectBestServerAsync();

                    if (bestServer == null)
                    {
                        // Finding no candidate at all counts as a failed attempt for both the
                        // backoff and the breaker.
                        Interlocked.Increment(ref _reconnectAttempts);
                        _reconnectCircuitBreaker.RecordFailure();
                        // Back off more aggressively when no servers are available
                        if (_reconnectAttempts > 6) Interlocked.Exchange(ref _reconnectAttempts, 6);
                        // Attempts are held at 6 here, so the next delay sits at the 60 s maximum.
                        Log.Warning("No DERP server available, next retry will use longer backoff (attempts={Attempts})",
                            _reconnectAttempts);
                        continue;
                    }

                    // CancellationToken.None: the connect path has its own timeouts (10/15s);
                    // stopToken only controls this loop.
                    await ConnectToServerAsync(bestServer, _nodePublicKey!, CancellationToken.None);
                    Log.Information("Successfully reconnected to DERP server {ServerId}", bestServer.Id);
                    Interlocked.Exchange(ref _reconnectAttempts, 0);
                    _reconnectCircuitBreaker.RecordSuccess();
                    // A success removes this server's cooldown stamp, so a later drop does not
                    // keep it out of selection.
                    _failedServers.TryRemove(bestServer.Id, out _);
                    _metrics.ReconnectCount++;
                    continue;
            
                }
                catch (Exception ex)
                {
                    Interlocked.Increment(ref _reconnectAttempts);
                    _reconnectCircuitBreaker.RecordFailure();

                    if (bestServer != null)
                    {
                        // Busy, auth and generic failures each write a cooldown here. The TLS
                        // check below runs last, so a certificate failure always ends with the 10
                        // min stamp, whatever this branch wrote.
                        if (IsServerBusy(ex))
                        {
                            // DERP node saturated ("Server busy" HTTP 503). NOT a network /
                            // reachability failure: give it a short cooldown and let selection
                            // spread load to a sibling node.
                            _failedServers[bestServer.Id] = DateTime.UtcNow + WithCooldownJitter(BusyServerCooldown);
                            Log.Warning("DERP server {ServerId} rejected us due to capacity (busy); backing off {Sec}s and switching to another node (not a network failure)",
                                bestServer.Id, (int)BusyServerCooldown.TotalSeconds);
                        }
                        else if (IsAuthRejected(ex))
                        {
                            // Server is up & reachable but rejected OUR node key at the handshake
                            // (401/403 or "not registered"). This is a server-side whitelist/registration
                            // problem — NOT a network failure. Failing over stops us hammering the same
                            // server, while the error is still logged loudly.
                            var authCd = DateTime.UtcNow + WithCooldownJitter(AuthRejectedServerCooldown);
                            _failedServers[bestServer.Id] = authCd;
                            Log.Warning("DERP server {ServerId} REJECTED our node key (auth/whitelist failure). " +
                                "Blacklisting for {Min} min and failing over. This is a server-side configuration " +
                                "issue — check the DERP control-plane whitelist sync (register secret / node-keys endpoint). Detail: {Error}",
                                bestServer.Id, (int)AuthRejectedServerCooldown.TotalMinutes, ex.Message);
                        }
                        else
                        {
                            // Genuine connect/handshake/network failure: standard short blacklist.
                            _failedServers[bestServer.Id] = DateTime.UtcNow + WithCooldownJitter(ConnectFailCooldown);
                        }

                        // TLS 证书失败 → 加长黑名单让连接快速 failover 到下一服务器
                        if (ex is AuthenticationException ||
                            ex.InnerException is AuthenticationException ||
                            ex.InnerException?.InnerException is AuthenticationException)
                        {
                            var certCd = DateTime.UtcNow + WithCooldownJitter(CertFailedServerCooldown);
                            _failedServers[bestServer.Id] = certCd;
                            Log.Warning("DERP server {ServerId} failed TLS certificate validation, blacklisting until {Until:HH:mm:ss} for fast failover",
                                bestServer.Id, certCd);
                        }
                    }

                    Log.Error(ex, "DERP background reconnect attempt {Attempt} failed", _reconnectAttempts);
                    // Dropping back to 5 keeps the counter bounded. The next delay starts near 32
                    // s instead of returning to the short end.
                    if (_reconnectAttempts >= MaxReconnectAttempts)
                    {
                        Log.Error("Max reconnect attempts ({MaxAttempts}) reached. Resetting counter and continuing with longer delays.", MaxReconnectAttempts);
                        Interlocked.Exchange(ref _reconnectAttempts, 5);
                    }
                    continue;
                }
                finally
                {
                    _reconnectSemaphore.Release();
                }
            }
        }

        Log.Information("DERP background reconnection loop stopped");
    }

    /// <summary>
    /// Disconnects from the DERP server
    /// </summary>
    public Task DisconnectAsync() => DisconnectCoreAsync(stopReconnectLoop: true);

    private async Task DisconnectCoreAsync(bool stopReconnectLoop)
    {
        Log.Information("Disconnecting DERP client");

        if (stopReconnectLoop)
        {
            // User-initiated disconnect intentionally kills the reconnect loop — it must not be able
            // to resurrect the connection until the caller asks it to again.
            _shouldBeConnected = false;
            lock (_lockObject)
            {
                // The running loop sees this on its next check or delay. StartBackgroundReconnect
                // later swaps in a new source rather than reusing this one.
                try { _reconnectStopCts.Cancel(); }
                catch (ObjectDisposedException) { }
            }
        }

        // Record disconnection info to metrics before disconnection
        if (_status.IsConnected)
        {
            // A clean disconnect is still recorded as a connection failure with its duration. The
            // fast-reconnect rule in the reconnect loop reads FailedConnections.
            if (_status.ConnectedSince.HasValue)
            {
                var duration = DateTime.UtcNow - _status.ConnectedSince.Value;
                _metrics.RecordConnectionFailure($"Connection closed after {duration.TotalSeconds:F1}s");
                Log.Debug("Recorded disconnection metrics: duration={Duration:F1}s, total failures={Failures}",
                    duration.TotalSeconds, _metrics.FailedConnections);
            }
        }

        var cts = _cts;
        // Cancelling first stops the receive, send and heartbeat loops. Their teardown paths
        // return early on a cancelled token, so they do not race this method.
        cts?.Cancel();

        // Completing the writer ends the send loop's ReadAllAsync. The next connect creates a new
        // channel, so this does not block later sends.
        _sendChannel.Writer.TryComplete();

        // Wait for send loop and heartbeat tasks to stop BEFORE closing WebSocket.
        if (_sendLoopTask != null)
        {
            try
            {
                await _sendLoopTask.WaitAsync(TimeSpan.FromSeconds(3));
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[DERP] Error waiting for send loop task to complete");
            }
            _sendLoopTask = null;
        }

        if (_heartbeatTask != null)
        {
            try
            {
                await _heartbeatTask.WaitAsync(TimeSpan.FromSeconds(3));
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[DERP] Error waiting for heartbeat task to complete");
            }
            _heartbeatTask = null;
        }

        // The socket is closed only after the loops have stopped or their 3 s waits expired.
        // Normally no SendAsync is in flight during CloseAsync.
        var ws = _webSocket;
        if (ws is { State: WebSocketState.Open })
        {
            try
            {
                // 使用更长超时和更友好的关闭方式
                using var timeoutCts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "Client disconnect", timeoutCts.Token);
            }
            catch (OperationCanceledException)
            {
                // 超时是预期的，不需要记录
            }
            catch (WebSocketException)
            {
                // 连接已关闭,忽略异常
            }
        }

        ws?.Dispose();
        cts?.Dispose();

        // Both fields are cleared under the lock, so readers that take _lockObject see them
        // cleared together.
        lock (_lockObject)
        {
            _webSocket = null;
            _cts = null;
        }

        // Reset connection state
        _isInitialConnectionPhase = true;
        // The next connection starts again in the fast 5 s heartbeat phase.
        _successfulHeartbeats = 0;

        _status.IsConnected = false;
        _status.CurrentServerId = null;
        _status.CurrentServerHostname = null;

        // Do not raise false ConnectionChanged during server switch（only during actual disconnect）
        if (!_isSwitchingServer)
        {
            ConnectionChanged?.Invoke(this, new DerpConnectionChangedEventArgs { IsConnected = false });
        }
    }

    /// <inheritdoc/>
    public async ValueTask DisposeAsync()
    {
        // The exchange makes DisposeAsync and Dispose exclusive. Whichever runs first does the
        // work, and the other returns.
        if (Interlocked.Exchange(ref _disposed, 1) == 1)
            return;

        // Unbind server switch event
        if (_serverSelector != null)
            _serverSelector.ServerSwitched -= OnServerSwitchRecommended;

        // Null out key material so a memory dump after shutdown cannot recover it.
        ZeroizeNodeKeys();

        try
        {
            // Signal the connection and the background loops to stop before waiting for them
            try { _cts?.Cancel(); } catch (ObjectDisposedException) { }
            // Cancelling before the waits below lets each loop reach its exit within the 3 s
            // allowed.
            try { _reconnectStopCts.Cancel(); } catch (ObjectDisposedException) { }
            try { _reconnectWakeCts.Cancel(); } catch (ObjectDisposedException) { }

            if (_reconnectTask is not null && !_reconnectTask.IsCompleted)
            {
                try { await _reconnectTask.WaitAsync(TimeSpan.FromSeconds(3)); }
                catch (TimeoutException) { Log.Debug("[DERP] DisposeAsync: reconnect task did not stop within timeout"); }
                catch (OperationCanceledException) { }
                catch (Exception ex) { Log.Warning(ex, "Error waiting for reconnect task during dispose"); }
            }
            // The health monitor's delays take no token. It notices disposal only when its 30 s
            // delay ends, so this wait can time out and is then only logged.
            if (_healthMonitorTask is not null && !_healthMonitorTask.IsCompleted)
            {
                try { await _healthMonitorTask.WaitAsync(TimeSpan.FromSeconds(3)); }
                catch (TimeoutException) { Log.Debug("[DERP] DisposeAsync: health monitor task did not stop within timeout"); }
                catch (OperationCanceledException) { }
                catch (Exception ex) { Log.Warning(ex, "Error waiting for health monitor task during dispose"); }
            }
            if (_heartbeatTask is not null && !_heartbeatTask.IsCompleted)
            {
                try { await _heartbeatTask.WaitAsync(TimeSpan.FromSeconds(3)); }
                catch (TimeoutException) { Log.Debug("[DERP] DisposeAsync: heartbeat task did not stop within timeout"); }
                catch (OperationCanceledException) { }
                catch (Exception ex) { Log.Warning(ex, "Error waiting for heartbeat task during dispose"); }
            }

            // Close connection gracefully
            var webSocket = Interlocked.Exchange(ref _webSocket, null);
            // The exchange takes the socket away from every other path before it is closed, so
            // nothing else closes or disposes it.
            if (webSocket is not null)
            {
                try
                {
                    if (webSocket.State == WebSocketState.Open)
                    {
                        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Client disposing", cts.Token);
                    }
                }
                catch (Exception ex) 
                { 
                    Log.Warning(ex, "Error closing WebSocket during dispose"); 
                }
                
                try { webSocket.Dispose(); } catch (ObjectDisposedException) { }
            }

            // 共享 HttpClient 为静态实例，此处仅释放当前实例的资源
            try { _cts?.Dispose(); } catch (ObjectDisposedException) { }
            try { _reconnectSemaphore?.Dispose(); } catch (ObjectDisposedException) { }
            try { _reconnectStopCts?.Dispose(); } catch (ObjectDisposedException) { }
            try { _reconnectWakeCts?.Dispose(); } catch (ObjectDisposedException) { }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error during DERP client disposal");
        }

        GC.SuppressFinalize(this);
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        if (Interlocked.Exchange(ref _disposed, 1) == 1)
            return;

        // Unbind server switch event
        if (_serverSelector != null)
            _serverSelector.ServerSwitched -= OnServerSwitchRecommended;

        try { _cts?.Cancel(); } catch (ObjectDisposedException) { }
        try { _reconnectStopCts.Cancel(); } catch (ObjectDisposedException) { }
        try { _reconnectWakeCts.Cancel(); } catch (ObjectDisposedException) { }

        ZeroizeNodeKeys();

        // Synchronous dispose cannot await a close handshake: abort the socket instead
        var webSocket = Interlocked.Exchange(ref _webSocket, null);
        if (webSocket is not null)
        {
            try
            {
                if (webSocket.State is WebSocketState.Open or WebSocketState.CloseReceived or WebSocketState.CloseSent)
                {
                    // Abort drops the socket without a close handshake, which could not be awaited
                    // in a synchronous method.
                    webSocket.Abort();
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "DERP WebSocket abort failed during sync dispose");
            }

            try
            {
                webSocket.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "DERP WebSocket dispose failed during sync dispose");
            }
        }

        try { _cts?.Dispose(); } catch (ObjectDisposedException) { }
        try { _reconnectSemaphore?.Dispose(); } catch (ObjectDisposedException) { }
        try { _reconnectStopCts?.Dispose(); } catch (ObjectDisposedException) { }
        try { _reconnectWakeCts?.Dispose(); } catch (ObjectDisposedException) { }

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Drops the node key strings held by the client; the decoded private key bytes are zeroed
    /// before the reference is released.
    /// </summary>
    private void ZeroizeNodeKeys()
    {
        if (_nodePrivateKey != null)
        {
            try { CryptographicOperations.ZeroMemory(Convert.FromBase64String(_nodePrivateKey)); }
            catch (FormatException) { /* not Base64 — just drop the reference */ }
            _nodePrivateKey = null;
        }
        // A null public key also ends the reconnect loop and turns ReconnectNow and the watchdog
        // restart into no-ops.
        _nodePublicKey = null;
    }

    /// <summary>
    /// Sends a message to the specified node via DERP
    /// </summary>
    public async Task SendMessageAsync(string targetPublicKey, byte[] message, CancellationToken cancellationToken = default)
    {
        // The same check repeats inside SendDerpMessageAsync. A close in between drops the frame
        // without an exception.
        if (_webSocket?.State != WebSocketState.Open)
            throw new InvalidOperationException("DERP client not connected");

        var derpMessage = new DerpMessage
        {
            Type = DerpMessageType.SendPacket,
            SenderPublicKey = null,
            RecipientPublicKey = targetPublicKey,
            Payload = message
        };

        await SendDerpMessageAsync(derpMessage, cancellationToken);
    }

    public async Task SendKeepaliveAsync(string targetPublicKey, CancellationToken cancellationToken = default)
    {
        if (_webSocket?.State != WebSocketState.Open)
            throw new InvalidOperationException("DERP client not connected");

        var keepaliveMessage = new DerpMessage
        {
            Type = DerpMessageType.KeepAlive,
            RecipientPublicKey = targetPublicKey
        };

        await SendDerpMessageAsync(keepaliveMessage, cancellationToken);
    }

    /// <summary>
    /// Detects a deliberate server "try someone else" rejection in the handshake failure chain:
    /// HTTP 503 from the WebSocket upgrade, or a "Server busy" / <c>{"error":"busy"}</c> body.
    /// Without this classification these failures fall through to the generic 5-minute
    /// ConnectFail blacklist.
    /// </summary>
    private static bool IsServerBusy(Exception ex)
    {
        // Walks the whole InnerException chain, so a 503 wrapped by WebSocketException or
        // TimeoutException is still found.
        for (var current = ex; current != null; current = current.InnerException)
        {
            // HTTP 503 from the WebSocket upgrade: server overloaded.
            if (current is HttpRequestException { StatusCode: System.Net.HttpStatusCode.ServiceUnavailable })
            {
                return true;
            }

            // Busy signal in the error body, or the human-readable phrase — case-insensitive.
            var msg = current.Message ?? string.Empty;
            if (msg.Contains("Server busy", StringComparison.OrdinalIgnoreCase) ||
                msg.Contains("\"error\":\"busy\"", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Converts a cooldown into the offset stored in _failedServers (server selection adds
    /// FailedServerCooldown back), plus 0-20 s of random jitter so reconnect attempts after
    /// multiple rejections don't re-hit servers in lock-step.
    /// </summary>
    private static TimeSpan WithCooldownJitter(TimeSpan cooldown)
    {
        // Selection treats a server as cooling down while now minus its stamp is at most
        // FailedServerCooldown, so the stamp is set in the future by the cooldown minus those 30
        // s. Random.Next(0, 20) adds 0-19 s of jitter. Example: ConnectFailCooldown (5 min) with
        // 12 s of jitter stores now + 4 min 42 s, and the server becomes selectable 5 min 12 s
        // from now. BusyServerCooldown stores now + jitter, which keeps the server out for 30-49
        // s.
        return cooldown - FailedServerCooldown
             + TimeSpan.FromSeconds(Random.Shared.Next(0, 20));
    }

    /// <summary>
    /// Detects a handshake that was serviced but explicitly rejected the node identity:
    /// HTTP 401/403 from the WebSocket upgrade, or a "not registered"/unauthorized body.
    /// Distinct from IsServerBusy (capacity) and from TLS certificate failures.
    /// </summary>
    private static bool IsAuthRejected(Exception ex)
    {
        for (var current = ex; current != null; current = current.InnerException)
        {
            if (current is HttpRequestException { StatusCode: System.Net.HttpStatusCode.Unauthorized or System.Net.HttpStatusCode.Forbidden })
            {
                return true;
            }
            // A TLS authentication failure means the server was never properly reached — that's
            // not a rejection of our node key, so stop here.
            if (current is AuthenticationException)
            {
                return false;
            }
            var msg = current.Message ?? string.Empty;
            // Matched as case-insensitive substrings against every message in the chain, down to
            // the first AuthenticationException.
            if (msg.Contains("unregistered", StringComparison.OrdinalIgnoreCase) ||
                msg.Contains("not registered", StringComparison.OrdinalIgnoreCase) ||
                msg.Contains("unauthorized", StringComparison.OrdinalIgnoreCase) ||
                msg.Contains("forbidden", StringComparison.OrdinalIgnoreCase) ||
                (msg.Contains("node key", StringComparison.OrdinalIgnoreCase) && msg.Contains("reject", StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the external server selector (called by the device layer)
    /// </summary>
    public void SetServerSelector(IDerpServerSelector selector)
    {
        _serverSelector = selector;

        // Bind to ServerSwitched event
        _serverSelector.ServerSwitched += OnServerSwitchRecommended;
    }

    /// <summary>
    /// Hot-updates the DERP server list.
    /// After a server list refresh, update latency priority for the new list.
    /// </summary>
    public void UpdateServers(List<DerpServerInfo> servers)
    {
        if (servers == null)
        {
            return;
        }

        // A private copy is published with one write to the volatile field. Readers enumerate
        // either the whole old list or the whole new one.
        var newServers = new List<DerpServerInfo>(servers);
        var oldServers = _derpServers;
        _derpServers = newServers;

        // Preserve cached latency: reuse if server ID matches in the new list
        if (oldServers != null)
        {
            // Only latencies strictly between 0 and int.MaxValue carry over. They are applied only
            // to new entries whose Latency is still 0.
            var cachedLatencies = oldServers
                .Where(s => s.Latency > 0 && s.Latency < int.MaxValue)
                .ToDictionary(s => s.Id, s => s.Latency);
            foreach (var server in newServers)
            {
                if (cachedLatencies.TryGetValue(server.Id, out var latency) && server.Latency == 0)
                {
                    server.Latency = latency;
                }
            }
        }

        var oldIds = oldServers != null ? string.Join(",", oldServers.Select(s => s.Id).OrderBy(x => x)) : "<none>";
        var newIds = string.Join(",", newServers.Select(s => s.Id).OrderBy(x => x));
        // Only a change in the sorted set of Ids counts as a change. Health or port changes with
        // the same Ids take the Debug branch and trigger no re-evaluation.
        var changed = oldIds != newIds;

        if (changed)
        {
            Log.Information("DERP server list hot-updated: old={OldCount}({Old}), new={NewCount}({New})",
                oldServers?.Count ?? 0, oldIds, newServers.Count, newIds);
        }
        else
        {
            Log.Debug("DERP server list hot-updated (count unchanged, ={Count})", newServers.Count);
        }

        // When the list actually changed, re-evaluate the current server right away
        if (changed && !string.IsNullOrEmpty(_nodePublicKey))
        {
            var current = _currentServer;
            if (current == null)
            {
                // No server has been connected yet: let the background reconnect pick one from the new list.
                Log.Information("[DERP-REFRESH] not connected to DERP, triggering background reconnect to pick a server from the new list");
                StartBackgroundReconnect(_nodePublicKey);
            }
            else
            {
                var stillInList = newServers.FirstOrDefault(s => s.Id == current.Id);
                if (stillInList == null)
                {
                    Log.Information("[DERP-REFRESH] currently connected DERP {Id} removed from list, triggering immediate switch", current.Id);
                    // Not awaited. SelectAndSwitchToBestServerAsync catches and logs its own
                    // errors.
                    _ = Task.Run(async () => await SelectAndSwitchToBestServerAsync());
                }
                else if (!stillInList.IsHealthy)
                {
                    Log.Information("[DERP-REFRESH] currently connected DERP {Id} is unhealthy in the new list, triggering immediate switch", current.Id);
                    _ = Task.Run(async () => await SelectAndSwitchToBestServerAsync());
                }
            }
        }
    }
    
    /// <summary>
    /// Immediately re-selects the best DERP server and switches if a better one is found
    /// </summary>
    private async Task SelectAndSwitchToBestServerAsync()
    {
        try
        {
            // A switch already in progress wins, and this call does nothing.
            if (_isSwitchingServer) return;
            
            // If already switched, avoid repeated switches within the cooldown
            if (_status.IsConnected && (DateTime.UtcNow - _lastServerSwitch) < ServerSwitchCooldown)
            {
                Log.Debug("[DERP-REFRESH] skipping immediate switch: cooling down or switching in progress");
                return;
            }
            
            var bestServer = await SelectBestServerAsync();
            if (bestServer == null)
            {
                Log.Warning("[DERP-REFRESH] failed to re-select best DERP server: none available");
                return;
            }
            
            // Switch only if it's a different server
            if (_currentServer != null && bestServer.Id == _currentServer.Id)
            {
                Log.Debug("[DERP-REFRESH] re-selected best server is the same as current, no switch needed");
                return;
            }
            
            await SafeSwitchServerAsync(bestServer.Id);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "[DERP-REFRESH] immediate re-evaluation and switch failed");
        }
    }

    /// <summary>
    /// Server-switch event handler
    /// </summary>
    private void OnServerSwitchRecommended(object? sender, DerpServerSwitchEventArgs e)
    {
        // Skip switch if within the cooldown
        if (_status.IsConnected && (DateTime.UtcNow - _lastServerSwitch) < ServerSwitchCooldown)
        {
            Log.Debug("DERP server switch skipped: cooldown active (last switch: {LastSwitch})", _lastServerSwitch);
            return;
        }

        Log.Information("DERP server switch recommended: {OldId} -> {NewId} ({Reason})",
            e.OldServerId, e.NewServerId, e.Reason);

        // Safe server switch — disconnects the old connection first,
        // ensuring only one active connection exists at a time
        if (!string.IsNullOrEmpty(_nodePublicKey))
        {
            // Not awaited, so the event handler returns immediately. SafeSwitchServerAsync logs
            // failures and restarts the reconnect loop itself.
            _ = SafeSwitchServerAsync(e.NewServerId);
        }
    }

    /// <summary>
    /// Safe server switch — disconnect old connection first, then connect new server
    /// </summary>
    private async Task SafeSwitchServerAsync(string targetServerId)
    {
        try
        {
            var targetServer = _derpServers.FirstOrDefault(s => s.Id == targetServerId);
            if (targetServer == null || !targetServer.IsHealthy)
            {
                Log.Warning("DERP switch target server {ServerId} not found or unhealthy", targetServerId);
                return;
            }

            Log.Information("Initiating DERP server switch to {ServerId}", targetServerId);

            // The stamp is set before the attempt, so a failed switch also starts the 2 min switch
            // cooldown.
            _lastServerSwitch = DateTime.UtcNow;
            // This suppresses ConnectionChanged(false) from DisconnectAsync. Listeners see the
            // switch only as the new connection's ConnectionChanged(true).
            _isSwitchingServer = true;
            // DisconnectAsync stops the reconnect loop. ConnectToServerAsync starts it again on
            // success, and the outer catch starts it again on failure.
            try
            {
                // Disconnect the existing connection
                await DisconnectAsync();

                // Connect new server
                await ConnectToServerExclusiveAsync(targetServer, _nodePublicKey!,
                    _cts?.Token ?? CancellationToken.None);

                // Register success with the smart selector
                _serverSelector?.RecordConnectionResult(targetServerId, true);

                Log.Information("DERP server switch completed: now connected to {ServerId}", targetServerId);
            }
            catch
            {
                // New server connection failed — record it with the smart selector
                _serverSelector?.RecordConnectionResult(targetServerId, false);
                throw;
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "DERP server switch to {ServerId} failed", targetServerId);
            // A plain timestamp keeps the target out of selection for FailedServerCooldown (30 s).
            _failedServers[targetServerId] = DateTime.UtcNow;
            StartBackgroundReconnect(_nodePublicKey!);
        }
        finally
        {
            _isSwitchingServer = false;
        }
    }

    #endregion

    #region DERP server selection

    private async Task<DerpServerInfo?> SelectBestServerAsync()
    {
        Log.Debug("Selecting best DERP server from {Count} servers", _derpServers.Count);

        // Log every server's status
        foreach (var s in _derpServers)
        {
            Log.Debug("DERP server {Id}: IsHealthy={IsHealthy}, Hostname={Hostname}:{Port}, Region={Region}",
                s.Id, s.IsHealthy, s.Hostname, s.Port, s.Region);
        }

        var now = DateTime.UtcNow;

        // Prefer healthy servers
        var healthyServers = _derpServers.Where(s => s.IsHealthy).ToList();

        // If no healthy server, retry with all servers
        if (healthyServers.Count == 0)
        {
            Log.Warning("No healthy DERP servers found, falling back to all available servers ({Count} total)", _derpServers.Count);
            healthyServers = _derpServers.ToList();
        }

        if (healthyServers.Count == 0)
        {
            return null;
        }

        // With a single healthy server, or a single server in the fallback list, the cooldown
        // filter and the latency probe are both skipped. A lone server is therefore retried even
        // while it is cooling down.
        if (healthyServers.Count == 1)
        {
            return healthyServers[0];
        }

        // Filter out servers in failure cooldown. If that leaves nothing, clear the cooldown
        // stamps and retry the full list so the client can still recover.
        var availableServers = healthyServers.Where(s => !_failedServers.TryGetValue(s.Id, out var failedAt) ||
                                                        (now - failedAt) > FailedServerCooldown).ToList();
        // A stamp keeps its server out until it is more than FailedServerCooldown in the past. A
        // plain DateTime.UtcNow stamp therefore gives 30 s, and a future stamp from
        // WithCooldownJitter gives longer. When every candidate is out, the whole map is wiped so
        // selection cannot come up empty. That also drops the longer TLS, auth and busy cooldowns.
        if (availableServers.Count == 0)
        {
            Log.Warning("All DERP servers are in cooldown, clearing failed server list");
            _failedServers.Clear();
            availableServers = healthyServers;
        }

        if (availableServers.Count == 1)
        {
            var onlyServer = availableServers[0];
            Log.Debug("Only one DERP server available ({ServerId}), skipping latency measurement", onlyServer.Id);
            return onlyServer;
        }

        // Prefer smart server selector.
        if (_serverSelector is not null)
        {
            try
            {
                var bestServer = await _serverSelector.SelectBestServerAsync(availableServers);
                if (bestServer is not null)
                {
                    Log.Information("DERP server selected by smart selector: {ServerId} (region: {Region})",
                        bestServer.Id, bestServer.Region);
                    return bestServer;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Smart server selector failed, falling back to latency-based selection");
            }
        }

        // Measure only uncached or expired-cache servers
        var serversToMeasure = availableServers.Where(s =>
        {
            // A server is probed again when either cache entry is missing or older than
            // LatencyCacheDuration (5 min).
            if (!_cachedLatencies.TryGetValue(s.Id, out _)) return true;
            if (!_latencyCacheTime.TryGetValue(s.Id, out var cacheTime)) return true;
            return (now - cacheTime) > LatencyCacheDuration;
        }).ToList();

        if (serversToMeasure.Count > 0)
        {

            // Measure latency for uncached servers in parallel
            await Task.WhenAll(serversToMeasure.Select(async server =>
            {
                try
                {
                    // MeasureServerLatencyAsync reports failure as int.MaxValue instead of
                    // throwing. An unreachable server is therefore cached by this branch as
                    // int.MaxValue for the full cache period.
                    var latency = await MeasureServerLatencyAsync(server);
                    _cachedLatencies[server.Id] = latency;
                    _latencyCacheTime[server.Id] = now; // Update cache time
                    server.Latency = latency;
                    Log.Debug("Server {ServerId} latency: {Latency}ms", server.Id, latency);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to measure latency for server {ServerId}", server.Id);
                    _cachedLatencies[server.Id] = int.MaxValue;
                    _latencyCacheTime[server.Id] = now; // Cache failures too to avoid repeated slow probes.
                    server.Latency = int.MaxValue;
                }
            }));
        }

        // Apply cached latencies to servers without a latency value
        foreach (var server in availableServers)
        {
            // A Latency of 0 means never set. Servers probed in this pass already carry a value.
            if (_cachedLatencies.TryGetValue(server.Id, out var cachedValue) && server.Latency == 0)
            {
                server.Latency = cachedValue;
            }
        }
        var bestLatency = availableServers.Min(s => s.Latency);
        // Every server within 30 ms of the fastest stays a candidate, and one is picked at random.
        // Example: 40, 55 and 90 ms leave the first two.
        var candidates = availableServers.Where(s => s.Latency <= (long)bestLatency + 30).ToList();

        var result = candidates[Random.Shared.Next(candidates.Count)];
        Log.Debug("Selected DERP server {ServerId} with latency {Latency}ms ({Candidates} candidates within {Tolerance}ms)",
            result.Id, result.Latency, candidates.Count, 30);
        return result;
    }
    
    /// <summary>
    /// Starts the health monitor and periodically evaluates/switches servers
    /// </summary>
    public void StartHealthMonitor()
    {
        if (_healthMonitorTask != null && !_healthMonitorTask.IsCompleted) return;
        _healthMonitorTask = HealthMonitorLoopAsync();
    }

    private async Task HealthMonitorLoopAsync()
    {
        Log.Information("DERP health monitor started");
        
        while (!IsDisposed)
        {
            // While the connection is down there's no point measuring candidates.
            //
            // Watchdog second circuit: if the reconnect loop has died, restart it.
            if (!_status.IsConnected)
            {
                // This runs before the delay, so a reconnect loop found dead is restarted at most
                // one 30 s cycle after the monitor sees the drop.
                EnsureBackgroundReconnectAlive();
                await Task.Delay(HealthMonitorInterval);
                continue;
            }

            try
            {
                // The delay takes no token, so disposal is noticed only after it ends.
                await Task.Delay(HealthMonitorInterval);
                if (IsDisposed || !_status.IsConnected) continue;

                // Watchdog primary check 1: WebSocket state. IsConnected can remain true
                // in zombie states where the socket itself has already closed.
                var ws = _webSocket;
                if (ws is null || ws.State != WebSocketState.Open)
                {
                    Log.Warning("[VM-DERP-WATCHDOG] WebSocket state is {State} while status reports connected - forcing reconnect",
                        ws?.State.ToString() ?? "null");
                    await ForceReconnectAsync("watchdog:ws-not-open");
                    continue;
                }

                // Watchdog primary check 2: server silence. If the server has sent nothing
                // for WatchdogSilenceTimeout we declare the connection dead. This covers the
                // case where the heartbeat loop itself died.
                var silenceDuration = DateTime.UtcNow - _lastServerActivity;
                // 150 s is longer than the heartbeat loop's silent-cycle limit: two cycles, which
                // is 50 s at 25 s and 120 s at the 60 s power-save maximum. This check therefore
                // mostly fires when that loop is no longer running.
                if (silenceDuration > WatchdogSilenceTimeout)
                {
                    Log.Warning(
                        "[VM-DERP-WATCHDOG] No frame from DERP server for {Silence:F0}s (threshold {Threshold:F0}s) - forcing reconnect",
                        silenceDuration.TotalSeconds,
                        WatchdogSilenceTimeout.TotalSeconds);
                    await ForceReconnectAsync("watchdog:server-silent");
                    continue;
                }

                // Ask the selector whether a better server should be used
                if (_serverSelector != null && _currentServer != null &&
                    _serverSelector.ShouldSwitchServer(_currentServer, out var better) &&
                    better is not null &&
                    (DateTime.UtcNow - _lastServerSwitch) >= ServerSwitchCooldown)
                {
                    // A switch happens only when the selector names a better server and the last
                    // switch is at least 2 min old.
                    Log.Information("DERP health monitor: switching from {CurrentId} to {BetterId}",
                        _currentServer.Id, better.Id);
                    await SafeSwitchServerAsync(better.Id);
                    continue;
                }

                // Re-measure the current server's latency to keep the selector's metrics fresh
                if (_currentServer is not null)
                {
                    try
                    {
                        var latency = await MeasureServerLatencyAsync(_currentServer);
                        // A probe under 1000 ms counts as healthy. A failed probe returns
                        // int.MaxValue rather than throwing, so it is recorded as unhealthy
                        // through this same call.
                        _serverSelector?.RecordConnectionResult(_currentServer.Id, latency < 1000, TimeSpan.FromMilliseconds(latency));
                    }
                    catch
                    {
                        _serverSelector?.RecordConnectionResult(_currentServer.Id, false);
                    }
                }
            }
            catch (OperationCanceledException) { break; }
            catch (Exception ex)
            {
                Log.Debug(ex, "DERP health monitor error");
            }
        }
        
        Log.Information("DERP health monitor stopped");
    }
    
    /// <summary>
    /// Starts StartBackgroundReconnect if the reconnect loop has exited.
    /// Called from HealthMonitorLoopAsync before it sleeps, so a dead loop can't stay dead forever.
    /// No-op if already running or if we're not supposed to be connected.
    /// </summary>
    private void EnsureBackgroundReconnectAlive()
    {
        if (IsDisposed) return;
        // A user DisconnectAsync clears _shouldBeConnected, so the watchdog does not undo it.
        if (!_shouldBeConnected) return;
        if (string.IsNullOrEmpty(_nodePublicKey)) return;

        Task? existing;
        lock (_lockObject)
        {
            // Read under the same lock that StartBackgroundReconnect writes it under.
            existing = _reconnectTask;
        }

        if (existing is { IsCompleted: false })
        {
            return;
        }

        Log.Warning("[VM-DERP-WATCHDOG] DERP reconnect loop is not running (task={State}) - restarting it",
            existing == null ? "null" : "completed");
        StartBackgroundReconnect(_nodePublicKey!);
    }

    /// <summary>
    /// Measures DERP server latency (TCP connection time)
    /// </summary>
    private async Task<int> MeasureServerLatencyAsync(DerpServerInfo server)
    {
        try
        {
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
            var stopwatch = Stopwatch.StartNew();
            
            using var tcpClient = new System.Net.Sockets.TcpClient();
            // Only the TCP connect to EffectiveDerpPort is timed, without TLS or the WebSocket
            // upgrade, and it is capped at 5 s.
            await tcpClient.ConnectAsync(server.Hostname, server.EffectiveDerpPort, cts.Token);
            
            stopwatch.Stop();
            return (int)stopwatch.ElapsedMilliseconds;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Latency check failed for server {ServerId}", server.Id);
            return int.MaxValue; // Exclude unreachable server
        }
    }
    
    /// <summary>
    /// Exclusive DERP server connection (serialized with other connection attempts)
    /// </summary>
    private async Task ConnectToServerExclusiveAsync(DerpServerInfo server, string nodePublicKey, CancellationToken cancellationToken)
    {
        // Only one connection attempt runs at a time.
        await _reconnectSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await ConnectToServerAsync(server, nodePublicKey, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            _reconnectSemaphore.Release();
        }
    }

    #endregion

    #region Connection handling

    private async Task ConnectToServerAsync(DerpServerInfo server, string nodePublicKey, CancellationToken cancellationToken)
    {
        Log.Information("Connecting to DERP server {ServerId} at {Hostname}:{Port}", server.Id, server.Hostname, server.Port);

        // Keep the previous connection so it can be closed once the new one is up
        var oldCts = _cts;
        var oldWebSocket = _webSocket;

        var conn = CreateConnectionContext(server, cancellationToken);
        var ws = conn.WebSocket;
        var connectionPublished = false; // set true once the new connection becomes the current one
        // HTTP/1.1 exact matches the Http11-only ALPN of the shared invoker, so the upgrade is
        // never attempted over HTTP/2.
        ws.Options.HttpVersion = System.Net.HttpVersion.Version11;
        ws.Options.HttpVersionPolicy = HttpVersionPolicy.RequestVersionExact;
        // With KeepAliveTimeout set, the socket sends WebSocket PING frames every 30 s and aborts
        // if no PONG returns within 30 s. This runs apart from the DERP-level heartbeat.
        ws.Options.KeepAliveInterval = TimeSpan.FromSeconds(30);
        ws.Options.KeepAliveTimeout = TimeSpan.FromSeconds(30);

        foreach (var subprotocol in _subprotocols)
        {
            ws.Options.AddSubProtocol(subprotocol);
        }

        if (_skipSslCertificateValidation)
        {
            Log.Warning("SSL certificate validation is disabled for DERP server connection.");
            ws.Options.RemoteCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => true;
        }

        // WebSocketPort, when set, overrides Port and also forces wss for domain names. IP
        // literals always use ws, whatever UseHttps says.
        var wsPort = server.WebSocketPort > 0 ? server.WebSocketPort : server.Port;
        var isDomainName = !System.Net.IPAddress.TryParse(server.Hostname, out _);
        var useWss = isDomainName && (server.UseHttps || server.WebSocketPort > 0);
        var uri = BuildWebSocketUri(server.Hostname, wsPort, useWss);
        Log.Information("[DIAG] DERP WebSocket URI: {Uri} (serverPort={Port}, webSocketPort={WsPort})", uri, server.Port, server.WebSocketPort);

        try
        {
            _metrics.RecordConnectionAttempt();
            var connectionStopwatch = Stopwatch.StartNew();

            // 1. 建立 WebSocket 连接
            Log.Information("[DIAG] Establishing WebSocket connection to {Uri}...", uri);
            await ws.ConnectAsync(uri, _skipSslCertificateValidation ? null : _sharedWebSocketInvoker, conn.Cts.Token);
            Log.Debug("WebSocket connected: {Uri}, SubProtocol: {SubProtocol}",
                uri, ws.SubProtocol ?? "(none)");

            // This is only logged. The connection proceeds without a negotiated subprotocol.
            if (string.IsNullOrEmpty(ws.SubProtocol))
            {
                Log.Warning("WebSocket subprotocol negotiation failed - server did not select a subprotocol");
            }

            // Each connection gets a fresh channel. DisconnectCoreAsync completes the previous
            // writer, and a completed channel cannot be written to again. The new send loop
            // started below reads whichever channel the field holds when it starts. The channel
            // must therefore be replaced before PublishConnection and before that loop starts.
            _sendChannel = Channel.CreateBounded<byte[]>(new BoundedChannelOptions(256)
            {
                SingleWriter = false,
                SingleReader = true,
                FullMode = BoundedChannelFullMode.DropOldest
            });

            // Publishing before the handshake lets SendDerpMessageAsync see an open socket for the
            // NodeInfo frame. From here on, a failure has to be cleaned up through
            // DisconnectCoreAsync, which connectionPublished records.
            PublishConnection(conn);
            connectionPublished = true;

            // The receive loop must run before the handshake is sent, because ServerInfo arrives
            // through it and completes HandshakeTcs. Starting it after the send could miss
            // nothing, but nothing would read the reply until it ran.
            _ = Task.Run(() => ReceiveLoopAsync(conn, conn.Cts.Token), conn.Cts.Token);
            _sendLoopTask = Task.Run(() => SendLoopAsync(conn, conn.Cts.Token), conn.Cts.Token);

            // 2. Perform DERP protocol handshake
            using var handshakeCts = CancellationTokenSource.CreateLinkedTokenSource(conn.Cts.Token);
            handshakeCts.CancelAfter(HandshakeTimeout);

            var handshakeMessage = new DerpMessage
            {
                Type = DerpMessageType.NodeInfo,
                SenderPublicKey = nodePublicKey
            };

            Log.Information("Sending DERP handshake (NodeInfo, PublicKey: {PublicKey}...)",
                nodePublicKey?.Substring(0, Math.Min(20, nodePublicKey?.Length ?? 0)));
            await SendDerpMessageAsync(handshakeMessage, handshakeCts.Token);

            using var handshakeTimeoutCts = CancellationTokenSource.CreateLinkedTokenSource(handshakeCts.Token);
            try
            {
                // If the connection token fires first, the cancelled Delay also wins WhenAny and
                // is reported as the same handshake timeout.
                var serverInfoTask = await Task.WhenAny(
                    conn.HandshakeTcs.Task,
                    Task.Delay(HandshakeTimeout, handshakeTimeoutCts.Token)
                );

                if (serverInfoTask != conn.HandshakeTcs.Task)
                {
                    throw new TimeoutException($"Handshake timeout: ServerInfo not received within {HandshakeTimeout.TotalSeconds}s");
                }

                var handshakeSuccess = await conn.HandshakeTcs.Task;
                if (!handshakeSuccess)
                {
                    throw new TimeoutException("Handshake failed: ServerInfo indicates failure");
                }

                Log.Debug("DERP handshake completed successfully");
            }
            catch (Exception ex) when (ex is not TimeoutException)
            {
                throw new TimeoutException($"Handshake error: {ex.Message}", ex);
            }

            // Disarms the ConnectionTimeout timer armed in CreateConnectionContext. This token
            // drives the receive, send and heartbeat loops. Left armed, it would cancel a healthy
            // connection 10 s after the attempt began, and every loop would tear down.
            conn.Cts.CancelAfter(Timeout.InfiniteTimeSpan);

            // Record successful connection (based on handshake completion)
            connectionStopwatch.Stop();
            _metrics.RecordConnectionSuccess(connectionStopwatch.Elapsed);
            
            // Only dispose old resources after new connection is established
            try
            {
                // Old resources are released only after the new handshake has succeeded.
                // Cancelling the old token stops the old loops. Their teardown paths then see a
                // cancelled token or a superseded socket, so they leave the new connection alone.
                if (oldCts is not null)
                {
                    if (!oldCts.IsCancellationRequested)
                    {
                        try { oldCts.Cancel(); }
                        catch (Exception ex) { Log.Debug(ex, "[DERP] Error cancelling old CTS during reconnect"); }
                    }
                    oldCts.Dispose();
                }
            }
            catch (Exception ex) { Log.Debug(ex, "Error disposing old CancellationTokenSource"); }

            try
            {
                if (oldWebSocket is not null && oldWebSocket.State == WebSocketState.Open)
                {
                    // Only proceed with old connection closure if new connection is confirmed
                    Log.Information("Closing old DERP WebSocket connection before creating new one");
                    try
                    {
                        using var closeOldCts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                        await oldWebSocket.CloseAsync(
                            WebSocketCloseStatus.NormalClosure,
                            "Reconnecting",
                            closeOldCts.Token);
                    }
                    catch (Exception ex) { Log.Debug(ex, "[DERP] Error closing old WebSocket during reconnect"); }
                }
                oldWebSocket?.Dispose();
            }
            catch (Exception ex) { Log.Debug(ex, "Error disposing old WebSocket"); }
            
            // Status flips to connected only after the handshake and the old-connection cleanup.
            // IsConnected therefore never reports a link that has not received ServerInfo.
            _currentServer = server;
            _status.IsConnected = true;
            _status.CurrentServerId = server.Id;
            _status.CurrentServerHostname = server.Hostname;
            _status.ConnectedSince = DateTime.UtcNow;
            _lastActivity = DateTime.UtcNow;
            _lastServerActivity = DateTime.UtcNow;

            // Register success result in the smart selector
            _serverSelector?.RecordConnectionResult(server.Id, true, connectionStopwatch.Elapsed);

            Log.Information("Successfully connected to DERP server {ServerId}", server.Id);

            // Notify connection state
            ConnectionChanged?.Invoke(this, new DerpConnectionChangedEventArgs
            {
                IsConnected = true,
                ServerId = server.Id,
                ServerHostname = server.Hostname
            });

            // Launch heartbeat loop task
            _heartbeatTask = Task.Run(() => HeartbeatLoopAsync(conn, conn.Cts.Token), conn.Cts.Token);

            // Send proactive keep-alive immediately after handshake
            try
            {
                await SendDerpMessageAsync(new DerpMessage
                {
                    Type = DerpMessageType.KeepAlive
                }, conn.Cts.Token);
                _lastActivity = DateTime.UtcNow;
                Log.Debug("Sent immediate Keep-Alive after handshake");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to send immediate Keep-Alive after handshake");
            }

            // Make sure the background reconnect loop is running so a later disconnect is recovered.
            if (!IsDisposed && !string.IsNullOrEmpty(_nodePublicKey))
            {
                // Keeps a reconnect loop alive to recover from later drops. When this connect was
                // made by the loop itself, the loop is still running and this call returns at
                // once.
                StartBackgroundReconnect(_nodePublicKey!);
            }
        }
        catch (Exception ex)
        {
            _metrics.RecordConnectionFailure(ex.Message, ex);
            _serverSelector?.RecordConnectionResult(server.Id, false);
            Log.Error(ex, "Failed to connect to DERP server {ServerId}", server.Id);

            // The failed connection is the current one -> full disconnect
            if (connectionPublished && IsCurrentConnection(ws))
            {
                // stopReconnectLoop: false keeps _shouldBeConnected and the loop's stop token, so
                // the failure is retried. If another connection was published in the meantime,
                // this branch is skipped and that connection is untouched.
                await DisconnectCoreAsync(stopReconnectLoop: false);
            }
            else if (!connectionPublished)
            {
                // Never published -> clean up the new connection only
                try { conn.Cts.Cancel(); }
            catch (Exception cancelEx)
            {
                Log.Debug(cancelEx, "[DERP] Error cancelling failed connection CTS");
            }
                // Never published means no loop was started for this socket, so disposing it here
                // is its only cleanup.
                conn.WebSocket.Dispose();
                conn.Cts.Dispose();
            }

            throw;
        }
    }

    private async Task ReceiveLoopAsync(DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        var ws = conn.WebSocket;
        // Rent may hand back a larger array. The segment spans its full length, so one receive can
        // read more than ReceiveBufferSize.
        var buffer = ArrayPool<byte>.Shared.Rent(ReceiveBufferSize);

        try
        {
            while (!cancellationToken.IsCancellationRequested && ws.State == WebSocketState.Open)
            {
                try
                {
                    var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        Log.Information("DERP server closed connection");
                        break;
                    }

                    // Only binary frames count as server activity. Text frames are read and
                    // dropped.
                    if (result.MessageType == WebSocketMessageType.Binary)
                    {
                        Interlocked.Add(ref _bytesReceived, result.Count);

                        // Update activity timestamp - used for connection-alive checks
                        _lastActivity = DateTime.UtcNow;
                        _lastServerActivity = DateTime.UtcNow;

                        // Append received data to buffer writer
                        lock (_lockObject)
                        {
                            conn.ReceiveBuffer.Write(buffer.AsSpan(0, result.Count));
                        }

                        // Parse and process DERP messages
                        var messages = ParseAllDerpMessages(conn.ReceiveBuffer);
                        foreach (var message in messages)
                        {
                            await HandleDerpMessageAsync(message, conn, cancellationToken);
                        }
                    }

                    // Treat the connection as dead when no data has arrived for too long:
                    // 90 s in the initial phase, otherwise 8x the heartbeat interval (10x after
                    // 10 minutes connected), at least 120 s.
                    var inactiveDuration = DateTime.UtcNow - _lastServerActivity;
                    TimeSpan threshold;

                    if (_isInitialConnectionPhase)
                    {
                        // On initial connection, allow 90s (start-up + heartbeat response)
                        threshold = TimeSpan.FromSeconds(90);
                    }
                    else
                    {
                        // Steady state: multiple of the heartbeat interval (larger after 10 minutes connected)
                        var connectionStart = _metrics.ConnectionStartTime != default
                            ? _metrics.ConnectionStartTime
                            : DateTime.UtcNow;
                        
                        var cumulativeTime = DateTime.UtcNow - connectionStart;

                        // MaxReconnectAttempts (10) doubles here as the long-lived multiplier.
                        // Example: a 25 s interval gives 200 s before 10 min and 250 s after. A 10
                        // s interval gives 80 s, which is raised to the 120 s floor.
                        var multiplier = cumulativeTime > TimeSpan.FromMinutes(10) ? MaxReconnectAttempts : 8;
                        threshold = TimeSpan.FromSeconds(
                            Math.Max(_currentHeartbeatInterval.TotalSeconds * multiplier, 120)
                        );
                    }

                    // This check runs only after ReceiveAsync returns, so a socket that delivers
                    // nothing never reaches it. The heartbeat loop and the health monitor watchdog
                    // cover that case.
                    if (inactiveDuration > threshold)
                    {
                        Log.Warning("No data received from DERP server for {InactiveSeconds:F0}s (threshold: {Threshold:F0}s), connection may be dead",
                            inactiveDuration.TotalSeconds, threshold.TotalSeconds);
                        // Exit loop (teardown and reconnect follow)
                        break;
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (WebSocketException wsEx) when (wsEx.WebSocketErrorCode == WebSocketError.ConnectionClosedPrematurely)
                {
                    // Peer closed the connection without a close handshake - log but don't show critical error
                    var duration = _status.ConnectedSince.HasValue
                        ? DateTime.UtcNow - _status.ConnectedSince.Value
                        : TimeSpan.Zero;
                    Log.Warning("DERP connection closed prematurely. Duration: {Duration:F1}s, Server: {ServerId}, Heartbeats: {HeartbeatCount}, Last activity: {LastActivityAgo:F0}s ago",
                        duration.TotalSeconds, conn.Server.Id, _successfulHeartbeats,
                        (DateTime.UtcNow - _lastActivity).TotalSeconds);
                    break;
                }
                catch (WebSocketException wsEx)
                {
                    Log.Error(wsEx, "WebSocket error in DERP receive loop");
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error in DERP receive loop");
                    // Other errors pause 1 s and keep reading. If the connection is cancelled
                    // during the pause, the exception leaves the method after the buffer is
                    // returned. The exit handler is then skipped, which on a cancelled token would
                    // return early anyway.
                    await Task.Delay(1000, cancellationToken);
                }
            }
        }
        finally
        {
            // clearArray: true wipes the relayed packet bytes before the pooled array goes to
            // another renter.
            ArrayPool<byte>.Shared.Return(buffer, true);
        }

        // This runs on every exit that does not throw: peer close, inactivity, socket error or
        // cancellation. The handler ignores cancellation.
        await HandleReceiveLoopExitedAsync(conn, cancellationToken);
    }

    /// <summary>
    /// Runs after the receive loop exits because the connection was closed by the peer, an
    /// exception fired, or the inactivity timeout tripped.
    /// Records the server as failed and kicks the background reconnect loop so the DERP client
    /// never sits permanently dead until the user manually reconnects.
    /// </summary>
    internal async Task HandleReceiveLoopExitedAsync(DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        // Deliberately skip when cancellationToken triggered — that means DisconnectAsync() or
        // server switch already initiated teardown and re-entering here would race them.
        if (cancellationToken.IsCancellationRequested) return;

        // Identity guard: if a newer connection already replaced this one (e.g. watchdog force
        // reconnect fired while this loop was still unwinding), bail out. Tearing down the
        // now-current connection would nuke a healthy session.
        if (!IsCurrentConnection(conn.WebSocket))
        {
            Log.Debug("[DERP] Stale receive loop exited for superseded connection to {ServerId}, skipping teardown",
                conn.Server.Id);
            return;
        }

        // Record connection failure to correct failed connection counter
        _serverSelector?.RecordConnectionResult(conn.Server.Id, false);

        // Fast path: immediately null out _webSocket/_cts and set IsConnected = false
        // so subsequent sends see the connection as down. Cleanup runs async.
        TeardownDeadConnectionFast(conn);

        // Kick off background reconnect right away.
        if (!IsDisposed && !string.IsNullOrEmpty(_nodePublicKey))
        {
            StartBackgroundReconnect(_nodePublicKey!);
        }
    }

    /// <summary>
    /// Synchronously detaches the dead connection from state and fires ConnectionChanged(false)
    /// on the calling thread, then performs the async WebSocket/CTS cleanup on a background
    /// thread. This is the fast path for death detection — the ViewModel sees disconnect
    /// immediately while the background reconnect loop rebuilds the connection.
    /// </summary>
    private void TeardownDeadConnectionFast(DerpConnectionContext conn)
    {
        // 仅在曾经连接成功过的情况下, 才把连接死亡记为一次失败;
        // 从未连上就被关掉的 WebSocket 不属于有意义的统计样本.
        if (_status.IsConnected)
        {
            if (_status.ConnectedSince.HasValue)
            {
                var duration = DateTime.UtcNow - _status.ConnectedSince.Value;
                _metrics.RecordConnectionFailure($"Connection closed after {duration.TotalSeconds:F1}s");
            }
        }

        // Stop the receive/send/heartbeat tasks as fast as possible.
        try { conn.Cts.Cancel(); }
        catch (ObjectDisposedException) { }
        catch (Exception ex)
        {
            Log.Debug(ex, "[DERP] Error cancelling dead connection CTS");
        }

        // Close the WebSocket (best-effort, fire-and-forget — we do NOT await because
        // the send loop might be mid-await on a zombie socket, and awaiting here would
        // block the cleanup thread).
        _ = Task.Run(async () =>
        {
            try
            {
                var ws = conn.WebSocket;
                // The close is capped at 2 s and runs on a background task. The caller does not
                // wait for it.
                if (ws.State == WebSocketState.Open)
                {
                    using var closeCts = new CancellationTokenSource(TimeSpan.FromSeconds(2));
                    await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "dead connection", closeCts.Token);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[DERP] Error closing dead DERP WebSocket");
            }
            try { conn.WebSocket.Dispose(); } catch { }
        });

        // Detach state synchronously so the very next send sees IsConnected = false.
        // (Only if this guard still matches - a new connection could have replaced our
        // context by the time we get here.)
        if (IsCurrentConnection(conn.WebSocket))
        {
            // Checked again under the lock, because a connect may publish a new socket between the
            // first check and here. Only the matching pair is cleared.
            lock (_lockObject)
            {
                if (ReferenceEquals(_webSocket, conn.WebSocket))
                {
                    _webSocket = null;
                    _cts = null;
                }
            }

            _isInitialConnectionPhase = true;
            _successfulHeartbeats = 0;

            _status.IsConnected = false;
            _status.CurrentServerId = null;
            _status.CurrentServerHostname = null;

            // Notify connection state immediately.
            if (!_isSwitchingServer)
            {
                ConnectionChanged?.Invoke(this, new DerpConnectionChangedEventArgs { IsConnected = false });
            }
        }
    }

    /// <summary>
    /// Tear down a DERP connection whose loop has exited on its own (no app-level
    /// disconnect) and kick the reconnect loop, on a background task.
    /// </summary>
    private void TeardownDeadConnectionFromLoop(DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            // Cancellation token means some other path (DisconnectAsync / server switch)
            // already owns teardown - re-entering would race with them.
            return;
        }

        if (!IsCurrentConnection(conn.WebSocket))
        {
            Log.Debug("[DERP] Stale loop exited for superseded connection to {ServerId}, skipping teardown",
                conn.Server.Id);
            return;
        }

        // Fire-and-forget: the caller is a background loop that must not block on its own teardown.
        _ = Task.Run(async () =>
        {
            try
            {
                // Receive, send and heartbeat loops can each end up here for one connection. The
                // first teardown cancels conn.Cts and detaches the socket, so the others stop at
                // the cancellation or identity check.
                await HandleReceiveLoopExitedAsync(conn, cancellationToken);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[DERP] Error tearing down connection after loop exit");
            }
        });
    }

    internal List<DerpMessage> ParseAllDerpMessages(ArrayBufferWriter<byte> receiveBuffer)
    {
        var messages = new List<DerpMessage>();

        // This is the same lock as the append in ReceiveLoopAsync, so the buffer is never written
        // while it is being compacted.
        lock (_lockObject)
        {
            var span = receiveBuffer.WrittenSpan;
            var offset = 0;

            // A frame is [type][flags][length hi][length lo][payload]. Example: length bytes 0x01
            // 0x2C mean a 300-byte payload and a 304-byte frame. A payload is at most 65535 bytes.
            while (span.Length - offset >= DerpHeaderLength)
            {
                var payloadLength = (span[offset + 2] << 8) | span[offset + 3];
                var totalFrameSize = DerpHeaderLength + payloadLength;

                // A frame split across WebSocket messages stays in the buffer and is completed by
                // a later receive.
                if (span.Length - offset < totalFrameSize)
                {
                    // Incomplete frame.
                    break;
                }

                var messageData = new byte[totalFrameSize];
                span.Slice(offset, totalFrameSize).CopyTo(messageData);

                try
                {
                    var message = ParseDerpMessage(messageData);
                    if (message != null)
                    {
                        messages.Add(message);
                    }
                }
                catch (Exception ex)
                {
                    // A frame that fails to parse is still stepped over by its declared length, so
                    // one bad frame does not stall the rest.
                    Log.Warning(ex, "Failed to parse DERP frame");
                }

                offset += totalFrameSize;
            }

            // Erase parsed messages and keep the remaining data
            var remainingCount = offset;
            // Compacts the buffer to the unparsed tail. The tail is copied out first because Clear
            // invalidates WrittenSpan.
            if (remainingCount > 0)
            {
                var remaining = span.Slice(remainingCount).ToArray();
                receiveBuffer.Clear();
                receiveBuffer.Write(remaining);
            }
        }

        return messages;
    }

    private async Task HeartbeatLoopAsync(DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        var heartbeatCount = 0;
        var consecutiveMissedResponses = 0;
        var noServerResponseCycles = 0;
        var pingEveryNHeartbeats = 3; // Measure latency with ping every 3 heartbeats

        // Connection age for the steady-state thresholds in both loops starts here, right after
        // the handshake.
        _metrics.ConnectionStartTime = DateTime.UtcNow;

        var ws = conn.WebSocket;
        while (!cancellationToken.IsCancellationRequested && ws.State == WebSocketState.Open)
        {
            try
            {
                // Snapshot used to tell whether the server sent anything during this cycle.
                var serverActivityAtCycleStart = _lastServerActivity;

                // Wait for heartbeat interval (5 seconds initially on startup)
                var currentInterval = _isInitialConnectionPhase
                    ? TimeSpan.FromSeconds(5) // fast startup phase
                    : _currentHeartbeatInterval;

                // The fast phase uses 5 s, whatever _currentHeartbeatInterval holds.
                await Task.Delay(currentInterval, cancellationToken);

                // Exit loop when connection is closed
                if (ws.State != WebSocketState.Open)
                {
                    break;
                }

                // Half-open detection: a heartbeat only proves the client's own socket accepted
                // a write. Track whether the SERVER sent anything over a whole cycle; consecutive
                // empty cycles mean the pipe is dead. Allow 6 silent cycles during the initial
                // phase and 2 afterwards.
                var silentCycleThreshold = _isInitialConnectionPhase ? 6 : 2;
                // Example: 6 silent cycles of 5 s means 30 s in the fast phase. 2 cycles of 25 s
                // means 50 s at the default interval.
                if (_lastServerActivity <= serverActivityAtCycleStart)
                {
                    if (++noServerResponseCycles >= silentCycleThreshold)
                    {
                        Log.Warning(
                            "DERP server sent nothing for {Cycles} consecutive heartbeat cycles ({Seconds:F0}s of silence) - half-open connection suspected, closing for reconnect",
                            noServerResponseCycles,
                            noServerResponseCycles * currentInterval.TotalSeconds);
                        break;
                    }
                    Log.Warning(
                        "DERP heartbeat cycle completed with zero server messages (cycle {Count}, interval {Interval:F0}s)",
                        noServerResponseCycles,
                        currentInterval.TotalSeconds);
                }
                else
                {
                    noServerResponseCycles = 0;
                }

                // Detect inactive connection (no messages received from server for too long)
                var inactiveDuration = DateTime.UtcNow - _lastServerActivity;
                TimeSpan inactivityThreshold;

                if (_isInitialConnectionPhase)
                {
                    // On initial connection, allow 60s for server to respond to heartbeat
                    inactivityThreshold = TimeSpan.FromSeconds(60);
                }
                else
                {
                    // Steady state: multiple of the heartbeat interval (larger after 10 minutes connected)
                    var connectionStart = _metrics.ConnectionStartTime != default
                        ? _metrics.ConnectionStartTime
                        : DateTime.UtcNow;
                    var cumulativeTime = DateTime.UtcNow - connectionStart;
                    // Example: a 25 s interval gives 150 s (6×), then 200 s after 10 min. A 10 s
                    // interval gives 60 s, which is raised to the 90 s floor.
                    var multiplier = cumulativeTime > TimeSpan.FromMinutes(10) ? 8 : 6;
                    inactivityThreshold = TimeSpan.FromSeconds(
                        Math.Max(_currentHeartbeatInterval.TotalSeconds * multiplier, 90)
                    );
                }

                if (inactiveDuration > inactivityThreshold)
                {
                    Log.Warning("DERP server inactive for {InactiveSeconds:F0}s (threshold: {Threshold:F0}s), closing connection",
                        inactiveDuration.TotalSeconds, inactivityThreshold.TotalSeconds);
                    break;
                }

                // Check connection status with periodic Ping (only after initial phase to avoid startup chatter)
                if (!_isInitialConnectionPhase && heartbeatCount > 0 && heartbeatCount % pingEveryNHeartbeats == 0)
                {
                    // Send Ping (includes latency measurement)
                    try
                    {
                        // Every third heartbeat after the fast phase, a Ping replaces the
                        // KeepAlive. Its Pong feeds the latency metrics that
                        // AdjustHeartbeatInterval reads. A failed ping is only logged and still
                        // counts as a heartbeat.
                        await SendPingAsync(cancellationToken);
                        Log.Debug("Sent DERP ping for latency measurement (heartbeat #{Count})", heartbeatCount);
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "DERP ping failed during heartbeat cycle");
                    }
                }
                else
                {
                    // Send general heartbeat
                    await SendDerpMessageAsync(new DerpMessage
                    {
                        Type = DerpMessageType.KeepAlive
                    }, cancellationToken);
                }

                _lastActivity = DateTime.UtcNow;
                _successfulHeartbeats++;
                consecutiveMissedResponses = 0;

                Log.Debug("Sent DERP heartbeat (interval: {Interval}s, count: {Count})",
                    currentInterval.TotalSeconds, _successfulHeartbeats);

                // After enough successful heartbeats, leave the fast initial phase.
                const int heartbeatsBeforeMaxInterval = 10;
                // 10 successes at the 5 s start-up interval end the fast phase after about 50 s.
                if (_isInitialConnectionPhase && _successfulHeartbeats >= heartbeatsBeforeMaxInterval)
                {
                    _isInitialConnectionPhase = false;
                    _currentHeartbeatInterval = GetDefaultHeartbeatInterval(); // normal interval (25 s, 45 s in power save mode)
                    Log.Debug("Initial connection phase completed ({Count} heartbeats). Normal interval: {Interval}s",
                        _successfulHeartbeats, _currentHeartbeatInterval.TotalSeconds);
                }

                // Safety: if initial phase hasn't completed after 30 heartbeats (~3 min), force normal interval
                if (_isInitialConnectionPhase && heartbeatCount >= 30)
                {
                    _isInitialConnectionPhase = false;
                    _currentHeartbeatInterval = GetDefaultHeartbeatInterval();
                    Log.Warning("Initial connection phase timeout ({Count} attempts without 10 successes). Forcing normal interval: {Interval}s",
                        heartbeatCount, _currentHeartbeatInterval.TotalSeconds);
                }

                // Periodically adjust interval based on latency measurements
                if (!_isInitialConnectionPhase && heartbeatCount % MaxReconnectAttempts == 0)
                {
                    // MaxReconnectAttempts (10) serves as the adjustment period here. The interval
                    // is adjusted every tenth heartbeat after the fast phase, roughly every 250 s
                    // at 25 s.
                    AdjustHeartbeatInterval();
                }

                heartbeatCount++;
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (WebSocketException wsEx)
            {
                Log.Error(wsEx, "WebSocket error in DERP heartbeat loop");
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (Exception ex)
            {
                // Missed heartbeat, but connection is not always dead - allow up to 3 missed heartbeats
                consecutiveMissedResponses++;

                Log.Error(ex, "Error in DERP heartbeat loop (missed: {Missed})", consecutiveMissedResponses);

                // Errors other than socket, cancellation and dispose are tolerated up to 3 in a
                // row. Any successful cycle resets the count.
                if (consecutiveMissedResponses >= 3)
                {
                    Log.Error("Too many consecutive heartbeat errors ({Count}), closing connection", consecutiveMissedResponses);
                    break;
                }

                // Continue to next heartbeat anyway
            }
        }

        // Heartbeat loop exited (cancellation, timeout, or WebSocket gone). Tear down so
        // the reconnect loop takes over.
        TeardownDeadConnectionFromLoop(conn, cancellationToken);
    }

    private async Task SendPingAsync(CancellationToken cancellationToken)
    {
        _pingStopwatch.Restart();
        // The payload carries the tick count in machine byte order. Latency comes from
        // _pingStopwatch, not from the echoed payload, so only the most recent ping is timed.
        _lastPingSequence = DateTime.UtcNow.Ticks;

        var pingMessage = new DerpMessage
        {
            Type = DerpMessageType.Ping,
            Payload = BitConverter.GetBytes(_lastPingSequence)
        };

        await SendDerpMessageAsync(pingMessage, cancellationToken);
        _metrics.RecordPingSent();
        Log.Debug("Sent DERP ping (seq: {Sequence})", _lastPingSequence);
    }

    /// <summary>
    /// Adjusts heartbeat interval based on latency measurements
    /// </summary>
    private void AdjustHeartbeatInterval()
    {
        var quality = _metrics.GetConnectionQuality();
        var qualityScore = _metrics.GetConnectionQualityScore();

        var previousInterval = _currentHeartbeatInterval;
        
        // Get heartbeat range based on power save mode (10-30s or 30-60s)
        var (minInterval, maxInterval) = GetHeartbeatRange(_powerSaveMode);

        // On good connections, lengthen the interval
        if (qualityScore >= 85)
        {
            // Score 85 or more adds 3 s up to the range max, e.g. 25 → 28 → 30 s. Score 50-69
            // subtracts 5 s, e.g. 25 → 20 s. Below 50 halves it, e.g. 25 → 12.5 s. Score 70-84
            // leaves it alone. Every result is floored at the range min.
            _currentHeartbeatInterval = TimeSpan.FromSeconds(
                Math.Min(_currentHeartbeatInterval.TotalSeconds + 3, maxInterval.TotalSeconds));
        }
        // On poor connections, decrease interval for improved survival
        else if (qualityScore < 70)
        {
            _currentHeartbeatInterval = qualityScore switch
            {
                >= 50 => TimeSpan.FromSeconds(
                    Math.Max(_currentHeartbeatInterval.TotalSeconds - 5, minInterval.TotalSeconds)),
                _ => TimeSpan.FromSeconds(
                    Math.Max(_currentHeartbeatInterval.TotalSeconds * 0.5, minInterval.TotalSeconds))
            };
        }

        // Decrease interval on high packet loss too
        if (_metrics.PacketLossRate > 0.05) // More than 5% loss
        {
            // Loss above 5% multiplies whatever the score step produced by 0.7, e.g. 28 → 19.6 s.
            // The result is still floored at the min: 10 s, or 30 s in power save.
            var adjustedInterval = TimeSpan.FromSeconds(
                Math.Max(_currentHeartbeatInterval.TotalSeconds * 0.7, minInterval.TotalSeconds));
            _currentHeartbeatInterval = adjustedInterval;
        }

        if (_currentHeartbeatInterval != previousInterval)
        {
            Log.Debug("Adjusted DERP heartbeat interval from {Old:F0}s to {New:F0}s (quality: {Quality}, score: {Score})",
                previousInterval.TotalSeconds, _currentHeartbeatInterval.TotalSeconds, quality, qualityScore);
        }
    }

    /// <summary>
    /// Gets the heartbeat interval range based on power save mode
    /// Power save mode uses longer intervals to save battery
    /// </summary>
    internal static (TimeSpan Min, TimeSpan Max) GetHeartbeatRange(bool powerSaveMode)
    {
        return powerSaveMode
            ? (PowerSaveMinHeartbeatInterval, PowerSaveMaxHeartbeatInterval)
            : (MinHeartbeatInterval, MaxHeartbeatInterval);
    }

    /// <summary>
    /// Gets the default heartbeat interval based on power save mode
    /// </summary>
    private TimeSpan GetDefaultHeartbeatInterval() =>
        _powerSaveMode ? PowerSaveDefaultHeartbeatInterval : DefaultHeartbeatInterval;

    /// <summary>
    /// Gets the current heartbeat interval (for testing)
    /// </summary>
    internal TimeSpan CurrentHeartbeatInterval => _currentHeartbeatInterval;

    /// <summary>
    /// Sets power save mode for heartbeat interval adjustment
    /// Power save mode uses the longer power-save heartbeat range
    /// </summary>
    /// <param name="enabled">True to enable power save mode, false to disable</param>
    public void SetPowerSaveMode(bool enabled)
    {
        if (_powerSaveMode == enabled) return;
        
        _powerSaveMode = enabled;
        
        // Immediately adjust heartbeat interval based on power save mode
        if (enabled)
        {
            // Power save mode: raise the interval into the power-save range
            if (_currentHeartbeatInterval < PowerSaveMinHeartbeatInterval)
            {
                // Only intervals below the power-save min are moved, and they go to the 45 s
                // default. Anything already 30 s or more is kept. The change shows from the next
                // steady-state cycle.
                _currentHeartbeatInterval = PowerSaveDefaultHeartbeatInterval;
            }
        }
        else
        {
            // Normal mode: restore to default interval
            if (_currentHeartbeatInterval > MaxHeartbeatInterval)
            {
                // Only intervals above the normal max of 30 s are reset, to 25 s. A 30 s interval
                // stays as it is.
                _currentHeartbeatInterval = DefaultHeartbeatInterval;
            }
        }
        
        Log.Information("DERP power save mode {State}, heartbeat interval now {Interval:F0}s (range {Min:F0}-{Max:F0}s)",
            enabled ? "enabled" : "disabled",
            _currentHeartbeatInterval.TotalSeconds,
            GetHeartbeatRange(enabled).Min.TotalSeconds,
            GetHeartbeatRange(enabled).Max.TotalSeconds);
    }

    internal async Task HandleDerpMessageAsync(DerpMessage message, DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        // Identity guard: if conn is no longer the active connection (e.g. stale socket),
        // drop this message to prevent handling late pongs / peer-gone on a dead link.
        if (!IsCurrentConnection(conn.WebSocket))
        {
            Log.Debug("[DERP] Dropping message type={Type} from superseded connection to {ServerId}",
                message.Type, conn.Server.Id);
            return;
        }

        _lastActivity = DateTime.UtcNow;

        _metrics.RecordPacketReceived();

        Log.Debug("DERP msg received: type={Type}, payloadSize={Size}, sender={Sender}",
            message.Type,
            message.Payload?.Length ?? 0,
            message.SenderPublicKey != null
                ? message.SenderPublicKey.Substring(0, Math.Min(20, message.SenderPublicKey.Length)) + "..."
                : "N/A");

        switch (message.Type)
        {
            case DerpMessageType.RecvPacket:
                if (message.SenderPublicKey != null && message.Payload != null)
                {
                    // RecvPacket raises both events. SignedPacket below raises only
                    // PacketReceived.
                    MessageReceived?.Invoke(this, new DerpMessageEventArgs
                    {
                        SenderPublicKey = message.SenderPublicKey,
                        Payload = message.Payload
                    });

                    PacketReceived?.Invoke(this, new LorroNex.Client.Services.Derp.DerpPacketEventArgs
                    {
                        PacketType = LorroNex.Client.Services.Derp.DerpPacketType.Data,
                        SourcePublicKey = message.SenderPublicKey,
                        Data = message.Payload
                    });
                }
                break;

            case DerpMessageType.ServerInfo:
                Log.Debug("Received ServerInfo from DERP server: {Info}",
                    message.Payload != null ? Encoding.UTF8.GetString(message.Payload) : "N/A");

                // Signal handshake completion (notify ConnectToServerAsync to proceed)
                if (!conn.HandshakeTcs.Task.IsCompleted)
                {
                    // Only the first ServerInfo completes the handshake. Later ones are only
                    // logged.
                    conn.HandshakeTcs.TrySetResult(true);
                    Log.Debug("Handshake completion signaled");
                }
                break;

            case DerpMessageType.Gone:
                if (!string.IsNullOrEmpty(message.SenderPublicKey) &&
                    !string.IsNullOrEmpty(_nodePublicKey) &&
                    message.SenderPublicKey != _nodePublicKey)
                {
                    var peerKey = message.SenderPublicKey;
                    var now = DateTime.UtcNow;

                    // A Gone is raised at most once per peer every 30 s. Keys compare
                    // case-insensitively.
                    if (_gonePeerTimestamps.TryGetValue(peerKey, out var lastGone) &&
                        (now - lastGone) < GonePeerDebounceInterval)
                    {
                        Log.Debug("Gone notification for peer {PublicKey} debounced (last gone {Elapsed}s ago)",
                            peerKey.Substring(0, Math.Min(20, peerKey.Length)) + "...",
                            (int)(now - lastGone).TotalSeconds);
                    }
                    else
                    {
                        _gonePeerTimestamps[peerKey] = now;
                        // Housekeeping runs only when a notification is actually raised.
                        CleanupExpiredGonePeerTimestamps(now);

                        Log.Information("Received Gone notification for peer: {PublicKey}", peerKey);
                        PeerGone?.Invoke(this, new DerpPeerGoneEventArgs
                        {
                            GonePublicKey = peerKey,
                            GoneAt = now
                        });
                    }
                }
                else if (message.SenderPublicKey == _nodePublicKey)
                {
                    Log.Debug("Ignoring Gone notification for own public key: {PublicKey}", message.SenderPublicKey);
                }
                break;

            case DerpMessageType.Ping:
                // The Pong is sent with no payload.
                await SendDerpMessageAsync(new DerpMessage { Type = DerpMessageType.Pong }, cancellationToken);
                break;

            case DerpMessageType.Pong:
                // Calculate latency
                _pingStopwatch.Stop();
                var latencyMs = _pingStopwatch.ElapsedMilliseconds;
                _metrics.RecordLatency(latencyMs);
                
                Log.Debug("Received Pong from DERP server (latency: {Latency}ms)", latencyMs);
                
                // Periodic log: only log quality every 10 pongs (avoid spam)
                if (_metrics.TotalPongCount % 10 == 0)
                {
                    Log.Debug("DERP connection quality: {Quality} (Score: {Score}/100, Avg Latency: {AvgLatency:F1}ms, Jitter: {Jitter:F1}ms)",
                        _metrics.GetConnectionQuality(),
                        _metrics.GetConnectionQualityScore(),
                        _metrics.AverageLatencyMs,
                        _metrics.JitterMs);
                }
                break;

            case DerpMessageType.KeepAlive:
                Log.Debug("Received KeepAlive from DERP server");
                break;

            case DerpMessageType.AuthChallenge:
                // The challenge is answered only in protocol v2. Without a private key it is
                // logged and ignored.
                await HandleAuthChallengeAsync(message.Payload, cancellationToken);
                break;

            case DerpMessageType.SignedPacket:
                if (message.SenderPublicKey != null && message.Payload != null)
                {
                    PacketReceived?.Invoke(this, new LorroNex.Client.Services.Derp.DerpPacketEventArgs
                    {
                        PacketType = LorroNex.Client.Services.Derp.DerpPacketType.SignedData,
                        SourcePublicKey = message.SenderPublicKey,
                        Data = message.Payload
                    });
                }
                break;

            case DerpMessageType.NodeInfo:
            case DerpMessageType.SendPacket:
            case DerpMessageType.ForwardPacket:
                break;
        }
    }

    /// <summary>
    /// Sends a DERP-format message
    /// </summary>
    private async Task SendDerpMessageAsync(DerpMessage message, CancellationToken cancellationToken)
    {
        if (_webSocket?.State != WebSocketState.Open)
        {
            // Frames for a socket that is not open are dropped. Dropped KeepAlive frames are not
            // even logged.
            if (message.Type != DerpMessageType.KeepAlive)
            {
                Log.Warning("Cannot send {Type} via DERP: WebSocket not connected (State: {State})",
                    message.Type, _webSocket?.State.ToString() ?? "null");
            }
            return;
        }

        var data = SerializeDerpMessage(message);
        Log.Debug("[DERP-WS] SendDerpMessage: Type={Type}, SerializedSize={Size} bytes",
            message.Type, data.Length);

        // With DropOldest this write never waits. When 256 frames are queued, the oldest queued
        // frame is discarded to make room.
        await _sendChannel.Writer.WriteAsync(data, cancellationToken);
    }
    
    private async Task SendLoopAsync(DerpConnectionContext conn, CancellationToken cancellationToken)
    {
        var ws = conn.WebSocket;
        try
        {
            // Only this loop reads the channel (SingleReader). The field is read once here, so the
            // loop stays on the channel that was current when it started.
            await foreach (var bytes in _sendChannel.Reader.ReadAllAsync(cancellationToken))
            {
                // A superseded loop stops instead of writing on an old socket. Frames still queued
                // for it are not sent.
                if (!IsCurrentConnection(ws))
                {
                    Log.Debug("[DERP] Send loop for superseded connection to {ServerId} stopping", conn.Server.Id);
                    break;
                }
                if (ws.State == WebSocketState.Open)
                {
                    try
                    {
                        using var sendCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                        // Each frame gets 10 s. Hitting that limit ends the loop and tears the
                        // connection down.
                        sendCts.CancelAfter(TimeSpan.FromSeconds(10));
                        await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Binary, true, sendCts.Token);

                        Interlocked.Add(ref _bytesSent, bytes.Length);
                        _metrics.RecordPacketSent();
                    }
                    catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                    {
                        Log.Warning("DERP WebSocket send timed out after 10s, connection may be stale");
                        break;
                    }
                    catch (WebSocketException wsEx)
                    {
                        // A socket error on one frame is logged, and the loop moves on to the next
                        // frame.
                        Log.Warning(wsEx, "Failed to send data via DERP WebSocket");
                    }
                }
            }
        }
        catch (OperationCanceledException) { }
        catch (Exception ex)
        {
            Log.Error(ex, "DERP send loop terminated unexpectedly");
        }

        TeardownDeadConnectionFromLoop(conn, cancellationToken);
    }
    internal byte[] SerializeDerpMessage(DerpMessage message)
    {
        var length = 0;
        byte[]? senderKeyBytes = null;
        byte[]? recipientKeyBytes = null;

        // The NodeInfo body depends on _nodePrivateKey at serialization time. It is v2 JSON when a
        // key is set, and the bare public key otherwise.
        if (message.Type == DerpMessageType.NodeInfo && !string.IsNullOrEmpty(message.SenderPublicKey))
        {
            // Protocol v2: JSON clientInfo with nodeKey + clientAuth (for HMAC proof-of-possession)
            // Protocol v1: the public key string as-is (no clientAuth)
            var jsonPayload = !string.IsNullOrEmpty(_nodePrivateKey)
                ? BuildClientInfoJson(message.SenderPublicKey)
                : message.SenderPublicKey;

            senderKeyBytes = Encoding.UTF8.GetBytes(jsonPayload);
            length = senderKeyBytes.Length;
        }
        else if (message.Type == DerpMessageType.SendPacket && !string.IsNullOrEmpty(message.RecipientPublicKey) && message.Payload != null)
        {
            // SendPacket format: [KeyLen(1)] + [RecipientKey(n)] + [PacketData]
            recipientKeyBytes = Encoding.UTF8.GetBytes(message.RecipientPublicKey);
            // Example: a 44-byte key and a 100-byte packet give a length of 145 and a 149-byte
            // frame.
            length = 1 + recipientKeyBytes.Length + message.Payload.Length;
        }
        else
        {
            length = message.Payload?.Length ?? 0;
        }

        var data = new byte[DerpHeaderLength + length]; // 4-byte header + payload

        // Frame header: [type(1)] + [flags(1)] + [length(2)]
        data[0] = (byte)message.Type;
        data[1] = 0; // Flags
        // The 16-bit length is big-endian, e.g. 300 → 0x01 0x2C. ParseAllDerpMessages reads it the
        // same way.
        data[2] = (byte)(length >> 8);    // Length MSB
        data[3] = (byte)(length & 0xFF);  // Length LSB

        var offset = DerpHeaderLength;

        if (senderKeyBytes != null && message.Type == DerpMessageType.NodeInfo)
        {
            // NodeInfo: JSON with nodeKey and clientAuth
            Buffer.BlockCopy(senderKeyBytes, 0, data, offset, senderKeyBytes.Length);
        }
        else if (recipientKeyBytes != null && message.Type == DerpMessageType.SendPacket && message.Payload != null)
        {
            // SendPacket: [KeyLen(1)] + [RecipientKey(n)] + [Payload]
            data[offset++] = (byte)recipientKeyBytes.Length;
            Buffer.BlockCopy(recipientKeyBytes, 0, data, offset, recipientKeyBytes.Length);
            offset += recipientKeyBytes.Length;
            Buffer.BlockCopy(message.Payload, 0, data, offset, message.Payload.Length);
        }
        else if (message.Payload != null)
        {
            Buffer.BlockCopy(message.Payload, 0, data, offset, message.Payload.Length);
        }

        return data;
    }

    /// <summary>
    /// Builds protocol v2 JSON payload for NodeInfo handshake: {"nodeKey":"<pubkey>", "protocolVersion":2, "clientAuth":true}
    /// </summary>
    private static string BuildClientInfoJson(string nodePublicKey)
    {
        return JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["nodeKey"] = nodePublicKey,
            ["protocolVersion"] = 2,
            ["clientAuth"] = true
        });
    }

    /// <summary>
    /// Handles AuthChallenge from DERP server (protocol v2). Computes HMAC proof and sends AuthResponse
    /// </summary>
    private async Task HandleAuthChallengeAsync(byte[]? payload, CancellationToken cancellationToken)
    {
        if (payload == null || payload.Length == 0)
        {
            Log.Warning("Received empty AuthChallenge from DERP server, ignoring");
            return;
        }

        if (string.IsNullOrEmpty(_nodePrivateKey) || string.IsNullOrEmpty(_nodePublicKey))
        {
            Log.Warning("Received AuthChallenge but node private key not configured, ignoring");
            return;
        }

        LorroNex.Client.Services.Derp.DerpAuthChallengePayload? challenge;
        try
        {
            challenge = JsonSerializer.Deserialize<LorroNex.Client.Services.Derp.DerpAuthChallengePayload>(Encoding.UTF8.GetString(payload));
        }
        catch (JsonException ex)
        {
            Log.Warning(ex, "Failed to parse AuthChallenge from DERP server");
            return;
        }

        if (challenge == null || string.IsNullOrEmpty(challenge.ServerKey) || string.IsNullOrEmpty(challenge.Nonce))
        {
            Log.Warning("Malformed AuthChallenge from DERP server");
            return;
        }

        var proof = LorroNex.Client.Services.Derp.DerpAuthCrypto.ComputeProof(_nodePrivateKey, _nodePublicKey, challenge.ServerKey, challenge.Nonce);
        if (proof == null)
        {
            Log.Error("Failed to compute DERP auth proof (invalid challenge or key material)");
            return;
        }

        var response = JsonSerializer.Serialize(new LorroNex.Client.Services.Derp.DerpAuthResponsePayload { Proof = proof });
        Log.Information("Sending DERP AuthResponse (proof computed, challenge nonce accepted)");
        await SendDerpMessageAsync(new DerpMessage
        {
            Type = DerpMessageType.AuthResponse,
            Payload = Encoding.UTF8.GetBytes(response)
        }, cancellationToken);
    }

    /// <summary>
    /// Constructs a DERP WebSocket URI. Uses "wss" when useWss is set, "ws" otherwise.
    /// Port is omitted from the URI when it is 80 or 443.
    /// </summary>
    internal static Uri BuildWebSocketUri(string hostname, int wsPort, bool useWss)
    {
        var scheme = useWss ? "wss" : "ws";
        var authority = LorroNex.Client.Core.Utilities.EndpointUrlFormatter.FormatAuthority(hostname, (wsPort == 80 || wsPort == 443) ? null : wsPort);
        return new Uri($"{scheme}://{authority}/derp");
    }
    
    /// <summary>
    /// Parses binary data into a DERP message
    /// </summary>
    internal DerpMessage? ParseDerpMessage(byte[] data)
    {
        try
        {
            if (data.Length < DerpHeaderLength)
            {
                Log.Warning("DERP frame too short: {Length} bytes", data.Length);
                return null;
            }

            var messageType = (DerpMessageType)data[0];
            // Uses the same big-endian length as the framer.
            var length = (data[2] << 8) | data[3];

            if (data.Length < DerpHeaderLength + length)
            {
                Log.Warning("DERP frame incomplete: expected {Expected} bytes, got {Actual}",
                    DerpHeaderLength + length, data.Length);
                return null;
            }

            var payload = new byte[length];
            if (length > 0)
            {
                Buffer.BlockCopy(data, DerpHeaderLength, payload, 0, length);
            }

            var message = new DerpMessage
            {
                Type = messageType,
                Payload = payload
            };

            switch (messageType)
            {
                case DerpMessageType.RecvPacket:
                    // A RecvPacket body is [keyLen(1)][sender key][packet].
                    if (payload.Length >= 1)
                    {
                        var keyLength = payload[0];
                        if (payload.Length >= 1 + keyLength)
                        {
                            message.SenderPublicKey = Encoding.UTF8.GetString(payload, 1, keyLength);
                            var dataLength = payload.Length - 1 - keyLength;
                            if (dataLength > 0)
                            {
                                message.Payload = new byte[dataLength];
                                Buffer.BlockCopy(payload, 1 + keyLength, message.Payload, 0, dataLength);
                            }
                        }
                    }
                    break;

                case DerpMessageType.ServerInfo:
                    message.Payload = payload;
                    break;

                case DerpMessageType.Gone:
                    if (payload.Length > 0)
                    {
                        // A Gone body is only the departed peer's key as UTF-8.
                        message.SenderPublicKey = Encoding.UTF8.GetString(payload);
                    }
                    break;

                case DerpMessageType.SignedPacket:
                    if (payload.Length >= 1)
                    {
                        var keyLength = payload[0];

                        // A SignedPacket body is [keyLen(1)][sender key][dataLen(2,
                        // big-endian)][data]. Example: keyLen 44 puts the length at bytes 45-46
                        // and the data from byte 47.
                        if (payload.Length >= 1 + keyLength + 2)
                        {
                            message.SenderPublicKey = Encoding.UTF8.GetString(payload, 1, keyLength);
                            var dataLength = (payload[1 + keyLength] << 8) | payload[2 + keyLength];

                            if (payload.Length >= 1 + keyLength + 2 + dataLength)
                            {
                                message.Payload = new byte[dataLength];
                                Buffer.BlockCopy(payload, 1 + keyLength + 2, message.Payload, 0, dataLength);
                            }
                        }
                    }
                    break;
            }

            return message;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to parse DERP message");
            return null;
        }
    }
    /// <summary>
    /// Cleans expired Gone messages entries
    /// </summary>
    private void CleanupExpiredGonePeerTimestamps(DateTime now)
    {

        // Up to 100 entries are kept whatever their age. Above that, entries older than
        // GonePeerExpiry (5 min) are removed.
        if (_gonePeerTimestamps.Count <= 100) return;

        var cutoff = now - GonePeerExpiry;
        foreach (var kvp in _gonePeerTimestamps)
        {
            if (kvp.Value < cutoff)
            {
                _gonePeerTimestamps.TryRemove(kvp.Key, out _);
            }
        }
    }
    /// <summary>
    /// Sends data to a specific node
    /// </summary>
    /// <param name="targetNodeId">Target node ID</param>
    /// <param name="data">Data to send</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task SendAsync(string targetNodeId, byte[] data, CancellationToken cancellationToken = default)
    {
        // Throws for the caller here. SendDerpMessageAsync checks again and drops the frame
        // silently if the socket closes in between.
        if (_webSocket == null || _webSocket.State != WebSocketState.Open)
        {
            throw new InvalidOperationException("DERP client is not connected");
        }

        var message = new DerpMessage
        {
            Type = DerpMessageType.SendPacket,
            RecipientPublicKey = targetNodeId,
            Payload = data
        };

        await SendDerpMessageAsync(message, cancellationToken);
        Log.Debug("Sent {Bytes} bytes to {TargetNodeId} via DERP", data.Length, targetNodeId);
    }

    /// <summary>
    /// Sends packet to the specified peer (DERP relay)
    /// </summary>
    public async Task SendPacketAsync(string peerPublicKey, byte[] data, CancellationToken cancellationToken = default)
    {
        if (_webSocket == null || _webSocket.State != WebSocketState.Open)
        {
            throw new InvalidOperationException($"DERP client is not connected (State: {_webSocket?.State.ToString() ?? "null"})");
        }

        var message = new DerpMessage
        {
            Type = DerpMessageType.SendPacket,
            RecipientPublicKey = peerPublicKey,
            Payload = data
        };

        Log.Debug("[DERP-WS] SendPacket: PeerKey={PeerKey}, DataSize={Size} bytes",
            peerPublicKey.Length > 20 ? peerPublicKey.Substring(0, 20) + "..." : peerPublicKey,
            data.Length);

        await SendDerpMessageAsync(message, cancellationToken);
        Log.Debug("[DERP-WS] SendPacket completed to {PeerKey}",
            peerPublicKey.Length > 20 ? peerPublicKey.Substring(0, 20) + "..." : peerPublicKey);
    }

    /// <summary>
    /// Detects whether the current environment is development mode.
    /// LORRONEX_DEV=1 or true environment variable indicates dev mode.
    /// </summary>
    private static bool IsDevelopmentEnvironment()
    {
        var devEnv = Environment.GetEnvironmentVariable("LORRONEX_DEV");
        if (string.Equals(devEnv, "1", StringComparison.Ordinal) ||
            string.Equals(devEnv, "true", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }

    #endregion

    #region DERP message types

    /// <summary>
    /// A single DERP protocol message
    /// </summary>
    internal class DerpMessage
    {
        public DerpMessageType Type { get; set; }
        public string? SenderPublicKey { get; set; }
        public string? RecipientPublicKey { get; set; }
        public byte[]? Payload { get; set; }
    }

    /// <summary>
    /// DERP frame types (first byte of the frame header)
    /// </summary>
    internal enum DerpMessageType : byte
    {
        /// <summary>
        /// The values are the wire type byte and must match the server. 9 and 11-16 are not defined
        /// here. A frame with any other value still parses, with Type holding the raw byte.
        /// </summary>
        KeepAlive = 0,
        NodeInfo = 1,
        Ping = 2,
        Pong = 3,
        SendPacket = 4,
        ForwardPacket = 5,
        RecvPacket = 6,
        Health = 7,
        Restarting = 8,
        Gone = 10,
        ClientInfo = 17,
        ServerInfo = 18,
        SignedPacket = 19,
        AuthChallenge = 20,
        AuthResponse = 21
    }

    #endregion
}
