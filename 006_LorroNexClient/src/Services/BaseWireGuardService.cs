/*
 * Shared base for the WireGuard services. Userspace devices live in _devices by interface name.
 * Settings chosen per name before a device exists, namely STUN servers, compression and relay
 * handlers, are stored and replayed onto a new device by AttachPacketFilters, while the setters
 * also push them to a device that already exists. The filters installed on each device consult the
 * traffic rule engine and feed the traffic middleware. Relay hooks forward device send events to
 * caller handlers, and the Inject methods push relayed packets back in. The native helpers run wg
 * and ip with a 30-second limit and parse what they print.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using WgDevice = global::WireGuard.NET.WireGuardDevice;
using WgConfig = global::WireGuard.NET.Protocol.WireGuardConfig;
using WgPeerConfig = global::WireGuard.NET.Protocol.PeerConfig;
using WgNetwork = global::WireGuard.NET.Protocol.IPNetwork;
using WgDevicePeer = global::WireGuard.NET.Protocol.WireGuardPeer;

namespace LorroNex.Client.Services;

/// <summary>
/// Shared part of the WireGuard services: the userspace device registry (WireGuardNETService),
/// the native wg/ip command helpers (LinuxKernelWireGuardService), traffic and rule hooks,
/// relay handler wiring and the wg-quick config text.
/// </summary>
public abstract class BaseWireGuardService : IWireGuardService, IDisposable
{
    /// <summary>
    /// Base directory for files on disk; BuildPeerArgs writes preshared-key files under its
    /// wireguard subfolder.
    /// </summary>
    protected readonly string _configPath;
    /// <summary>
    /// Path of the wg tool, resolved once at construction.
    /// </summary>
    protected readonly string _wgPath;
    /// <summary>
    /// Guards the device, config and per-interface settings dictionaries; most methods copy a
    /// device out under it and call the device after releasing it.
    /// </summary>
    protected readonly object _lock = new();
    protected volatile bool _disposed;

    // Userspace devices and the configs they were built from, by interface name.
    protected readonly Dictionary<string, WgDevice> _devices = new();
    protected readonly Dictionary<string, WgConfig> _configs = new();

    /// <summary>
    /// Each packet filter reads this and the rule engine into a local once, so swapping them
    /// mid-packet affects only later packets.
    /// </summary>
    protected ITrafficStatisticsMiddleware? _trafficMiddleware;
    protected ITrafficRuleEngine? _trafficRuleEngine;
    /// <summary>
    /// Set by kernel-mode polling; StopTrafficPolling swaps it out atomically and disposes it.
    /// </summary>
    protected Timer? _trafficPollTimer;

    // Last cumulative per-peer counters by interface, for delta reporting in polling mode.
    protected readonly ConcurrentDictionary<string, Dictionary<string, long>> _lastPeerRxBytes = new();
    protected readonly ConcurrentDictionary<string, Dictionary<string, long>> _lastPeerTxBytes = new();

    /// <summary>
    /// Per-interface settings kept even without a device, so AttachPacketFilters can apply them
    /// when a device with that name is created later.
    /// </summary>
    private readonly Dictionary<string, List<string>> _stunServers = new();
    private readonly Dictionary<string, RelayHook> _derpHooks = new();
    private readonly Dictionary<string, RelayHook> _tcpHooks = new();
    private readonly Dictionary<string, RelayHook> _webSocketHooks = new();
    private readonly Dictionary<string, bool> _compression = new();

    /// <summary>
    /// Limit for each native command; RunCommandAsync turns its expiry into exit code -1.
    /// </summary>
    private static readonly TimeSpan CommandTimeout = TimeSpan.FromSeconds(30);

    public event EventHandler<WireGuardPeerAddedEventArgs>? PeerAdded;

    protected BaseWireGuardService(string configPath)
    {
        _configPath = configPath;
        _wgPath = FindWireGuardTool("wg");
    }

    // ========== Members each implementation provides ==========

    public abstract Task CreateInterfaceAsync(string interfaceName, WireGuardInterfaceConfig config);
    public abstract Task DeleteInterfaceAsync(string interfaceName);
    public abstract Task<bool> InterfaceExistsAsync(string interfaceName);
    public abstract Task AddPeerAsync(string interfaceName, WireGuardPeer peer);
    public abstract Task RemovePeerAsync(string interfaceName, string publicKey);
    public abstract Task UpdatePeerAsync(string interfaceName, WireGuardPeer peer);
    public abstract Task<List<WireGuardPeer>> GetPeersAsync(string interfaceName);
    public abstract Task<WireGuardInterfaceStatus> GetInterfaceStatusAsync(string interfaceName);
    public abstract Task SetInterfaceUpAsync(string interfaceName);
    public abstract Task SetInterfaceDownAsync(string interfaceName);
    public abstract void SetDerpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler);
    public abstract void InjectDerpPacket(string interfaceName, string peerPublicKey, byte[] packet);

    // ========== Defaults shared by both implementations ==========

    /// <summary>The userspace path needs a TUN device, which the platform must support.</summary>
    public virtual Task<bool> IsWireGuardAvailableAsync()
    {
        return Task.FromResult(global::WireGuard.NET.Tun.TunDeviceFactory.IsPlatformSupported());
    }

    public virtual void SetStunServers(string interfaceName, IEnumerable<string> servers)
    {
        // A null sequence is stored and applied as an empty list; ToList copies, so later changes
        // to the caller's sequence do not reach the stored list.
        var list = servers?.ToList() ?? new List<string>();
        WgDevice? device;
        lock (_lock)
        {
            _stunServers[interfaceName] = list;
            _devices.TryGetValue(interfaceName, out device);
        }
        // Applied outside the lock; the stored list is replayed by AttachPacketFilters if a new
        // device is created for this name.
        device?.SetStunServers(list);
    }

    public virtual IPEndPoint? GetStunPublicEndpoint(string interfaceName)
    {
        lock (_lock)
        {
            // Null when no userspace device is registered under the name.
            return _devices.TryGetValue(interfaceName, out var device) ? device.StunPublicEndpoint : null;
        }
    }

    /// <summary>
    /// Builds wg-quick style text: optional fields are left out when empty or zero, and each peer
    /// gets its own section after a blank line.
    /// </summary>
    public virtual Task<string> GenerateConfigAsync(string interfaceName, WireGuardInterfaceConfig config)
    {
        var builder = new StringBuilder();
        builder.AppendLine("[Interface]");
        builder.AppendLine($"PrivateKey = {config.PrivateKey}");
        if (!string.IsNullOrWhiteSpace(config.Address))
            builder.AppendLine($"Address = {config.Address}");
        if (config.ListenPort > 0)
            builder.AppendLine($"ListenPort = {config.ListenPort}");
        if (config.Mtu > 0)
            builder.AppendLine($"MTU = {config.Mtu}");
        if (config.Dns.Count > 0)
            builder.AppendLine($"DNS = {string.Join(", ", config.Dns)}");

        foreach (var peer in config.Peers)
        {
            builder.AppendLine();
            builder.AppendLine("[Peer]");
            builder.AppendLine($"PublicKey = {peer.PublicKey}");
            if (!string.IsNullOrEmpty(peer.PresharedKey))
                builder.AppendLine($"PresharedKey = {peer.PresharedKey}");
            if (!string.IsNullOrEmpty(peer.Endpoint))
                builder.AppendLine($"Endpoint = {peer.Endpoint}");
            if (peer.AllowedIps.Count > 0)
                builder.AppendLine($"AllowedIPs = {string.Join(", ", peer.AllowedIps)}");
            // A keepalive of 0 or less leaves the line out entirely.
            if (peer.PersistentKeepalive > 0)
                builder.AppendLine($"PersistentKeepalive = {peer.PersistentKeepalive}");
        }

        return Task.FromResult(builder.ToString());
    }

    /// <summary>
    /// Each public relay and compression member delegates to a protected Internal method, which
    /// subclasses can also call from their own overrides.
    /// </summary>
    public virtual void SetTcpPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
        => SetTcpPacketHandlerInternal(interfaceName, handler);

    public virtual void InjectTcpPacket(string interfaceName, string peerPublicKey, byte[] packet)
        => InjectTcpPacketInternal(interfaceName, peerPublicKey, packet);

    public virtual void SetWebSocketPacketHandler(string interfaceName, Action<string, byte[], byte[]> handler)
        => SetWebSocketPacketHandlerInternal(interfaceName, handler);

    public virtual void InjectWebSocketPacket(string interfaceName, string peerPublicKey, byte[] packet)
        => InjectWebSocketPacketInternal(interfaceName, peerPublicKey, packet);

    public virtual void EnablePacketCompression(string interfaceName, bool enabled)
        => EnablePacketCompressionInternal(interfaceName, enabled);

    public virtual PeerTransportStatus? GetPeerTransportStatus(string interfaceName, string publicKey)
        => GetPeerTransportStatusInternal(interfaceName, publicKey);

    public virtual void ResetDirectPathProbeStates(string interfaceName)
    {
        WgDevice? device;
        lock (_lock)
        {
            _devices.TryGetValue(interfaceName, out device);
        }
        // Does nothing when no userspace device exists for the name.
        device?.ResetDirectPathProbeStates();
    }

    /// <summary>Userspace devices report traffic per packet through the filters AttachPacketFilters installs.</summary>
    public virtual void SetTrafficMiddleware(ITrafficStatisticsMiddleware middleware)
    {
        _trafficMiddleware = middleware;
    }

    public virtual void SetTrafficRuleEngine(ITrafficRuleEngine engine)
    {
        _trafficRuleEngine = engine;
    }

    /// <summary>
    /// Userspace devices count traffic per packet, so there is nothing to poll; kernel mode
    /// overrides this with a `wg show` poller.
    /// </summary>
    public virtual void StartTrafficPolling(string interfaceName, int intervalSeconds = 5)
    {
        // Only logs; no timer is created here.
        Serilog.Log.Debug("Traffic for {InterfaceName} is counted per packet, no polling needed", interfaceName);
    }

    public virtual void StopTrafficPolling()
    {
        // Interlocked.Exchange hands the timer to exactly one caller, so concurrent stops dispose
        // it only once.
        var timer = Interlocked.Exchange(ref _trafficPollTimer, null);
        timer?.Dispose();
    }

    public virtual global::WireGuard.NET.WireGuardDevice? GetDevice(string interfaceName)
    {
        lock (_lock)
        {
            // Returns the live userspace device, or null when none is registered under the name.
            return _devices.TryGetValue(interfaceName, out var device) ? device : null;
        }
    }

    /// <summary>The TUN device keeps the requested name unless the OS gave it another.</summary>
    public virtual Task<string> GetActualInterfaceNameAsync(string interfaceName)
    {
        lock (_lock)
        {
            // An empty TunInterfaceName falls back to the requested name.
            if (_devices.TryGetValue(interfaceName, out var device) && !string.IsNullOrEmpty(device.TunInterfaceName))
                return Task.FromResult(device.TunInterfaceName!);
        }
        return Task.FromResult(interfaceName);
    }

    protected virtual void OnPeerAdded(WireGuardPeerAddedEventArgs e)
    {
        // Raise point for PeerAdded, so subclasses can raise it after adding a peer.
        PeerAdded?.Invoke(this, e);
    }

    // ========== Userspace (WireGuard.NET) helpers ==========

    protected WgConfig ConvertToWireGuardConfig(WireGuardInterfaceConfig config)
    {
        // FromBase64String throws FormatException on a non-Base64 private key; an MTU of 0 or less
        // becomes 1420.
        var wgConfig = new WgConfig
        {
            PrivateKey = Convert.FromBase64String(config.PrivateKey),
            ListenPort = config.ListenPort,
            Mtu = config.Mtu > 0 ? config.Mtu : 1420
        };

        // Address holds "ip/prefix" entries separated by commas; the first of each family is used.
        foreach (var entry in (config.Address ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            if (!TryParseCidr(entry, out var address, out var prefix))
            {
                Serilog.Log.Warning("Ignoring unparseable interface address {Address}", entry);
                continue;
            }

            // Later entries of a family that is already set are skipped without a warning.
            if (address.AddressFamily == AddressFamily.InterNetwork && wgConfig.Address == null)
            {
                wgConfig.Address = address;
                wgConfig.AddressPrefixLength = prefix ?? 32;
            }
            else if (address.AddressFamily == AddressFamily.InterNetworkV6 && wgConfig.AddressV6 == null)
            {
                wgConfig.AddressV6 = address;
                wgConfig.AddressV6PrefixLength = prefix ?? 128;
            }
        }

        foreach (var peer in config.Peers)
        {
            // Peers are converted in config order, and one bad key throws out of the whole
            // conversion.
            wgConfig.Peers.Add(ConvertToPeerConfig(peer));
        }

        return wgConfig;
    }

    protected WgPeerConfig ConvertToPeerConfig(WireGuardPeer peer)
    {
        // Keys must be Base64 or FromBase64String throws; an empty preshared key becomes null, and
        // ParseEndpoint may block on a DNS lookup.
        var peerConfig = new WgPeerConfig
        {
            PublicKey = Convert.FromBase64String(peer.PublicKey),
            PresharedKey = string.IsNullOrEmpty(peer.PresharedKey) ? null : Convert.FromBase64String(peer.PresharedKey),
            Endpoint = ParseEndpoint(peer.Endpoint),
            PersistentKeepalive = peer.PersistentKeepalive
        };

        foreach (var allowed in peer.AllowedIps)
        {
            if (TryParseCidr(allowed, out var address, out var prefix))
            {
                peerConfig.AllowedIPs.Add(new WgNetwork
                {
                    Address = address,
                    PrefixLength = prefix ?? (address.AddressFamily == AddressFamily.InterNetworkV6 ? 128 : 32)
                });
            }
            else
            {
                // The bad entry is dropped with a warning, and the peer keeps the remaining
                // ranges.
                Serilog.Log.Warning("Ignoring unparseable AllowedIP {AllowedIp} for peer {Key}", allowed, Short(peer.PublicKey));
            }
        }

        return peerConfig;
    }

    protected List<WireGuardPeer> ConvertPeers(IEnumerable<WgDevicePeer> peers)
    {
        // Maps device peers back to the service model, re-encoding keys as Base64 and showing an
        // absent or zero-length preshared key as empty.
        return peers.Select(p => new WireGuardPeer
        {
            PublicKey = Convert.ToBase64String(p.PublicKey),
            PresharedKey = p.PresharedKey is { Length: > 0 } psk ? Convert.ToBase64String(psk) : string.Empty,
            Endpoint = p.Endpoint?.ToString() ?? string.Empty,
            AllowedIps = p.AllowedIPs.GetAll(),
            PersistentKeepalive = p.PersistentKeepalive
        }).ToList();
    }

    /// <summary>
    /// Applies a peer to a running device in place, so an established session survives an endpoint
    /// or AllowedIPs change. A peer the device does not know yet is added.
    /// </summary>
    protected void UpdatePeerCore(WgDevice device, string interfaceName, WireGuardPeer peer)
    {
        // Converting first means a bad key throws before the device is touched.
        var peerConfig = ConvertToPeerConfig(peer);
        // An unknown key is added as a new peer, and the in-place edit below is skipped.
        if (device.GetPeer(peerConfig.PublicKey) == null)
        {
            device.AddPeer(peerConfig);
            Serilog.Log.Debug("Peer {Key} was not on {InterfaceName}, added", Short(peer.PublicKey), interfaceName);
            return;
        }

        // Edits the device's own peer object in the callback instead of removing and re-adding it.
        device.UpdatePeer(peerConfig.PublicKey, p =>
        {
            // An empty endpoint means the peer is reached over a relay only.
            if (!Equals(p.Endpoint, peerConfig.Endpoint))
                p.Endpoint = peerConfig.Endpoint;
            // Preshared key and keepalive are always overwritten, so an empty new key clears the
            // old one.
            p.PresharedKey = peerConfig.PresharedKey;
            p.PersistentKeepalive = peerConfig.PersistentKeepalive;

            // Both sides are compared in the filter's own normalised "network/prefix" form.
            var wantedFilter = new global::WireGuard.NET.Protocol.AllowedIPsFilter();
            foreach (var n in peerConfig.AllowedIPs)
                wantedFilter.AddAllowedIP(n.Address, n.PrefixLength);
            var wanted = new HashSet<string>(wantedFilter.GetAll(), StringComparer.OrdinalIgnoreCase);
            var current = new HashSet<string>(p.AllowedIPs.GetAll(), StringComparer.OrdinalIgnoreCase);

            // Set difference: entries only in current are removed, entries only in wanted are
            // added, and shared entries stay untouched.
            foreach (var stale in current.Where(c => !wanted.Contains(c)))
            {
                // An entry returned without a prefix cannot be removed and stays in place.
                if (TryParseCidr(stale, out var a, out var pl) && pl.HasValue)
                    p.AllowedIPs.RemoveAllowedIP(a, pl.Value);
            }
            foreach (var missing in wanted.Where(w => !current.Contains(w)))
            {
                if (TryParseCidr(missing, out var a, out var pl) && pl.HasValue)
                    p.AllowedIPs.AddAllowedIP(a, pl.Value);
            }
        });
    }

    /// <summary>
    /// Per-device setup after creation: rule-engine and traffic filters, plus the STUN servers,
    /// relay handlers and compression setting already chosen for this interface name.
    /// </summary>
    protected void AttachPacketFilters(WgDevice device, string interfaceName)
    {
        // Runs for each packet leaving the tunnel. Any rule verdict other than Allow drops the
        // packet by returning false, while a packet whose IP header cannot be read skips the rules
        // and passes.
        device.OutboundPacketFilter = packet =>
        {
            var engine = _trafficRuleEngine;
            if (engine != null && TryReadIpHeader(packet, out var src, out var dst, out var protocol, out var port)
                && engine.EvaluateOutboundPacket(src, dst, protocol, port) != TrafficRuleAction.Allow)
            {
                return false;
            }

            var middleware = _trafficMiddleware;
            if (middleware != null)
            {
                var dstBytes = DestinationBytes(packet);
                // Outbound traffic is attributed to the peer whose AllowedIPs hold the
                // destination; packets matching no peer are not counted.
                var peerKey = dstBytes != null ? device.FindPeerPublicKeyByAllowedIp(dstBytes) : null;
                if (peerKey != null)
                    middleware.OnPacketSent(Convert.ToBase64String(peerKey), packet.Length);
            }
            return true;
        };

        device.InboundPacketFilter = (peerPublicKey, packet) =>
        {
            // Same check as outbound, but through the inbound evaluator.
            var engine = _trafficRuleEngine;
            if (engine != null && TryReadIpHeader(packet, out var src, out var dst, out var protocol, out var port)
                && engine.EvaluateInboundPacket(src, dst, protocol, port) != TrafficRuleAction.Allow)
            {
                return false;
            }

            // Inbound traffic is counted against the key the device reports, with no AllowedIPs
            // lookup.
            _trafficMiddleware?.OnPacketReceived(Convert.ToBase64String(peerPublicKey), packet.Length);
            return true;
        };

        // Replays per-name settings stored before this device existed.
        if (_stunServers.TryGetValue(interfaceName, out var stun))
            device.SetStunServers(stun);
        // Compression is applied only when the device has a compressor.
        if (_compression.TryGetValue(interfaceName, out var compress) && device.PacketCompressor != null)
            device.PacketCompressor.IsEnabled = compress;

        // Each relay kind moves its stored handler onto this device, detaching it from any earlier
        // device first.
        AttachRelayHook(_derpHooks, RelayKind.Derp, device, interfaceName);
        AttachRelayHook(_tcpHooks, RelayKind.Tcp, device, interfaceName);
        AttachRelayHook(_webSocketHooks, RelayKind.WebSocket, device, interfaceName);
    }

    protected WireGuardInterfaceStatus BuildInterfaceStatus(string interfaceName, WgDevice? device)
    {
        // No device gives a down status with an empty peer list.
        if (device == null)
            return new WireGuardInterfaceStatus { Name = interfaceName, IsUp = false };

        // Peer statistics are copied straight from the device status.
        var status = device.GetStatus();
        return new WireGuardInterfaceStatus
        {
            Name = interfaceName,
            IsUp = status.IsRunning,
            ListenPort = status.ListenPort.ToString(CultureInfo.InvariantCulture),
            PublicKey = status.PublicKey,
            Peers = status.Peers.Select(p => new WireGuardPeerStats
            {
                PublicKey = p.PublicKey,
                Endpoint = p.Endpoint ?? string.Empty,
                BytesSent = p.TxBytes,
                BytesReceived = p.RxBytes,
                LastHandshake = p.LastHandshake
            }).ToList()
        };
    }

    protected PeerTransportStatus? GetPeerTransportStatusInternal(string interfaceName, string publicKey)
    {
        WgDevice? device;
        lock (_lock)
        {
            _devices.TryGetValue(interfaceName, out device);
        }
        // Null for no device, a key that is not 32 bytes of Base64, or a peer the device does not
        // have.
        if (device == null || !TryDecodeKey(publicKey, out var key))
            return null;

        var peer = device.GetPeer(key);
        if (peer == null)
            return null;

        return new PeerTransportStatus
        {
            HasTransport = peer.HasTransport,
            IsDerpConnected = peer.IsDerpConnected,
            IsTcpConnected = peer.IsTcpConnected,
            IsWebSocketConnected = peer.IsWebSocketConnected,
            LastHandshake = peer.LastHandshake,
            LastRxTime = peer.LastRxTime,
            LastTxTime = peer.LastTxTime,
            IsEstablished = peer.IsEstablished
        };
    }

    /// <summary>
    /// These wrappers only choose the hook map and RelayKind; the logic lives in SetRelayHandler
    /// and InjectRelayPacket.
    /// </summary>
    protected void SetDerpPacketHandlerInternal(string interfaceName, Action<string, byte[], byte[]> handler)
        => SetRelayHandler(_derpHooks, RelayKind.Derp, interfaceName, handler);

    protected void SetTcpPacketHandlerInternal(string interfaceName, Action<string, byte[], byte[]> handler)
        => SetRelayHandler(_tcpHooks, RelayKind.Tcp, interfaceName, handler);

    protected void SetWebSocketPacketHandlerInternal(string interfaceName, Action<string, byte[], byte[]> handler)
        => SetRelayHandler(_webSocketHooks, RelayKind.WebSocket, interfaceName, handler);

    protected void InjectDerpPacketInternal(string interfaceName, string peerPublicKey, byte[] packet)
        => InjectRelayPacket(RelayKind.Derp, interfaceName, peerPublicKey, packet);

    protected void InjectTcpPacketInternal(string interfaceName, string peerPublicKey, byte[] packet)
        => InjectRelayPacket(RelayKind.Tcp, interfaceName, peerPublicKey, packet);

    protected void InjectWebSocketPacketInternal(string interfaceName, string peerPublicKey, byte[] packet)
        => InjectRelayPacket(RelayKind.WebSocket, interfaceName, peerPublicKey, packet);

    protected void EnablePacketCompressionInternal(string interfaceName, bool enabled)
    {
        WgDevice? device;
        lock (_lock)
        {
            // Stored even with no device, so AttachPacketFilters applies it when one is created.
            _compression[interfaceName] = enabled;
            _devices.TryGetValue(interfaceName, out device);
        }
        // Pushed to a live device at once when that device has a compressor.
        if (device?.PacketCompressor != null)
            device.PacketCompressor.IsEnabled = enabled;
    }

    /// <summary>
    /// Selects which device event and which inject method the shared relay helpers use.
    /// </summary>
    private enum RelayKind { Derp, Tcp, WebSocket }

    /// <summary>The caller's handler and the event delegate subscribed on one device for it.</summary>
    private sealed class RelayHook
    {
        public required Action<string, byte[], byte[]> Handler { get; init; }
        public WgDevice? Device { get; set; }
        /// <summary>
        /// The exact delegate added to the device event, kept so the same instance can be removed
        /// later.
        /// </summary>
        public EventHandler<(byte[] PeerPublicKey, byte[] Packet)>? Subscription { get; set; }
    }

    private void SetRelayHandler(Dictionary<string, RelayHook> hooks, RelayKind kind, string interfaceName, Action<string, byte[], byte[]> handler)
    {
        lock (_lock)
        {
            // Detaches the previous handler from its device before replacing it, so one interface
            // never forwards through two handlers of a kind.
            if (hooks.TryGetValue(interfaceName, out var old))
                Unsubscribe(old, kind);
            hooks[interfaceName] = new RelayHook { Handler = handler };
            // An existing device is wired at once; otherwise AttachPacketFilters wires it on
            // creation.
            if (_devices.TryGetValue(interfaceName, out var device))
                AttachRelayHook(hooks, kind, device, interfaceName);
        }
        Serilog.Log.Information("{Kind} packet handler set for interface {InterfaceName}", kind, interfaceName);
    }

    private static void AttachRelayHook(Dictionary<string, RelayHook> hooks, RelayKind kind, WgDevice device, string interfaceName)
    {
        // Does nothing when no handler was set for this name.
        if (!hooks.TryGetValue(interfaceName, out var hook))
            return;
        // Prevents a double subscription when the hook is reattached to the same or a new device.
        Unsubscribe(hook, kind);

        var handler = hook.Handler;
        // Wraps the handler so an exception from it is logged instead of escaping into the
        // device's event raise.
        EventHandler<(byte[] PeerPublicKey, byte[] Packet)> subscription = (_, e) =>
        {
            try
            {
                handler(interfaceName, e.PeerPublicKey, e.Packet);
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "{Kind} packet handler failed for {InterfaceName}", kind, interfaceName);
            }
        };
        // Subscribes to the device event for this kind, whose arguments carry the raw peer key
        // bytes and the packet.
        switch (kind)
        {
            case RelayKind.Derp: device.SendPacketViaDerp += subscription; break;
            case RelayKind.Tcp: device.SendPacketViaTcp += subscription; break;
            case RelayKind.WebSocket: device.SendPacketViaWebSocket += subscription; break;
        }
        hook.Device = device;
        hook.Subscription = subscription;
    }

    private static void Unsubscribe(RelayHook hook, RelayKind kind)
    {
        if (hook.Device == null || hook.Subscription == null)
            return;
        switch (kind)
        {
            case RelayKind.Derp: hook.Device.SendPacketViaDerp -= hook.Subscription; break;
            case RelayKind.Tcp: hook.Device.SendPacketViaTcp -= hook.Subscription; break;
            case RelayKind.WebSocket: hook.Device.SendPacketViaWebSocket -= hook.Subscription; break;
        }
        // Cleared so a second Unsubscribe does nothing.
        hook.Device = null;
        hook.Subscription = null;
    }

    private void InjectRelayPacket(RelayKind kind, string interfaceName, string peerPublicKey, byte[] packet)
    {
        // Null or empty packets are dropped without logging.
        if (packet == null || packet.Length == 0)
            return;

        WgDevice? device;
        lock (_lock)
        {
            _devices.TryGetValue(interfaceName, out device);
        }
        if (device == null)
        {
            Serilog.Log.Debug("Dropping {Kind} packet: no device for {InterfaceName}", kind, interfaceName);
            return;
        }
        // The Base64 key must decode to exactly 32 bytes.
        if (!TryDecodeKey(peerPublicKey, out var key))
        {
            Serilog.Log.Debug("Dropping {Kind} packet: invalid peer key {Key}", kind, Short(peerPublicKey));
            return;
        }

        // Each kind enters the device through its own inject method with the decoded key.
        switch (kind)
        {
            case RelayKind.Derp: device.InjectPacketFromDerp(key, packet); break;
            case RelayKind.Tcp: device.InjectPacketFromTcp(key, packet); break;
            case RelayKind.WebSocket: device.InjectPacketFromWebSocket(key, packet); break;
        }
    }

    // ========== Native tool helpers (kernel mode) ==========

    protected readonly record struct CommandResult(int ExitCode, string Output, string Error);

    /// <summary>
    /// Finds a WireGuard tool in the usual system directories; the bare name is returned when none
    /// holds it, leaving the lookup to PATH.
    /// </summary>
    protected static string FindWireGuardTool(string toolName)
    {
        // Directories are checked in this order and the first hit wins; an I/O error on one path
        // is logged and the search goes on.
        foreach (var dir in new[] { "/usr/bin", "/usr/local/bin", "/sbin", "/usr/sbin", "/bin" })
        {
            var path = Path.Combine(dir, toolName);
            try
            {
                if (File.Exists(path))
                    return path;
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Error checking {Path}", path);
            }
        }
        return toolName;
    }

    protected async Task<CommandResult> RunCommandAsync(string fileName, string arguments)
    {
        using var cts = new CancellationTokenSource(CommandTimeout);
        try
        {
            var (exitCode, output, error) = await ProcessHelper.RunAsync(fileName, arguments, cts.Token);
            return new CommandResult(exitCode, output, error);
        }
        catch (OperationCanceledException)
        {
            // A timeout comes back as exit code -1 with a message instead of an exception; other
            // exceptions propagate.
            return new CommandResult(-1, string.Empty, $"{fileName} {arguments} timed out");
        }
    }

    protected CommandResult RunCommandSync(string fileName, string arguments)
    {
        // The same limit, passed to ProcessHelper.Run in milliseconds.
        var (exitCode, output, error) = ProcessHelper.Run(fileName, arguments, (int)CommandTimeout.TotalMilliseconds);
        return new CommandResult(exitCode, output, error);
    }

    /// <summary>Overwrites a file holding key material with zeros before deleting it.</summary>
    protected static void SecureDeleteFile(string path)
    {
        if (!File.Exists(path))
            return;
        // Writes zeros in 8 KiB blocks up to the original length, so 10000 bytes go as 8192 then
        // 1808, and flushes to disk before deleting.
        var length = new FileInfo(path).Length;
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
        {
            var zeros = new byte[8192];
            for (long written = 0; written < length; written += zeros.Length)
                stream.Write(zeros, 0, (int)Math.Min(zeros.Length, length - written));
            stream.Flush(true);
        }
        File.Delete(path);
    }

    /// <summary>Arguments after `wg set &lt;iface&gt;` that configure one peer.</summary>
    protected string BuildPeerArgs(WireGuardPeer peer)
    {
        // Rejects a key that is not 32-byte Base64 before it enters the command text.
        if (!TryDecodeKey(peer.PublicKey, out _))
            throw new ArgumentException("Invalid peer public key", nameof(peer));

        var args = new StringBuilder($"peer {peer.PublicKey}");
        if (!string.IsNullOrEmpty(peer.PresharedKey))
        {
            // wg reads the preshared key from a file only.
            var dir = Path.Combine(_configPath, "wireguard");
            Directory.CreateDirectory(dir);
            // The file name uses the first 16 hex characters of the peer key, so each peer has its
            // own file and a later call overwrites it.
            var pskPath = Path.Combine(dir, $"psk-{Convert.ToHexString(Convert.FromBase64String(peer.PublicKey))[..16]}.key");
            File.WriteAllText(pskPath, peer.PresharedKey);
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(pskPath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            // The path is quoted inside the argument text.
            args.Append($" preshared-key \"{pskPath}\"");
        }
        if (!string.IsNullOrEmpty(peer.Endpoint))
            args.Append($" endpoint {RequireToken(peer.Endpoint)}");
        if (peer.AllowedIps.Count > 0)
            args.Append($" allowed-ips {string.Join(",", peer.AllowedIps.Select(RequireToken))}");
        // Keepalive is always set, as a number or as off when it is 0 or less, so any earlier
        // value on the interface is replaced.
        args.Append($" persistent-keepalive {(peer.PersistentKeepalive > 0 ? peer.PersistentKeepalive.ToString(CultureInfo.InvariantCulture) : "off")}");
        return args.ToString();
    }

    protected async Task<bool> CheckInterfaceExistsViaCommandAsync(string interfaceName)
    {
        var result = await RunCommandAsync("ip", $"link show dev {interfaceName}");
        // Only the exit code matters; the output is ignored.
        return result.ExitCode == 0;
    }

    /// <summary>Reads the peers of a kernel interface from `wg show &lt;iface&gt; dump`.</summary>
    protected async Task<List<WireGuardPeer>> GetPeersFromNativeCommandAsync(string interfaceName)
    {
        var peers = new List<WireGuardPeer>();
        // An invalid name returns an empty list without running wg.
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
            return peers;

        var result = await RunCommandAsync(_wgPath, $"show {interfaceName} dump");
        // A failing wg run also yields an empty list, which callers cannot tell apart from an
        // interface with no peers.
        if (result.ExitCode != 0)
            return peers;

        foreach (var line in result.Output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // Peer lines: public-key, preshared-key, endpoint, allowed-ips, latest-handshake,
            // transfer-rx, transfer-tx, persistent-keepalive. The interface line has four fields.
            var parts = line.Split('\t');
            if (parts.Length != 8)
                continue;

            // Only configuration fields are kept; the handshake and transfer columns are ignored.
            peers.Add(new WireGuardPeer
            {
                PublicKey = parts[0].Trim(),
                PresharedKey = NoneToEmpty(parts[1]),
                Endpoint = NoneToEmpty(parts[2]),
                AllowedIps = NoneToEmpty(parts[3]).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList(),
                PersistentKeepalive = int.TryParse(parts[7].Trim(), out var keepalive) ? keepalive : 0
            });
        }
        return peers;
    }

    /// <summary>Parses the human-readable output of `wg show &lt;iface&gt;`.</summary>
    protected WireGuardInterfaceStatus ParseDetailedNativeStatus(string interfaceName, string output)
    {
        // Marked up from the start, since only the command output is parsed here.
        var status = new WireGuardInterfaceStatus { Name = interfaceName, IsUp = true };
        WireGuardPeerStats? current = null;

        // Splitting on both CR and LF lets Windows line endings parse too.
        foreach (var rawLine in output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var line = rawLine.Trim();
            var colon = line.IndexOf(':');
            // Lines without a key before a colon are skipped.
            if (colon <= 0)
                continue;
            var key = line[..colon].Trim();
            var value = line[(colon + 1)..].Trim();

            switch (key)
            {
                // A peer line starts a new peer, and the lines up to the next peer belong to it;
                // interface fields are taken only before the first peer.
                case "peer":
                    current = new WireGuardPeerStats { PublicKey = value };
                    status.Peers.Add(current);
                    break;
                case "public key" when current == null:
                    status.PublicKey = value;
                    break;
                case "listening port" when current == null:
                    status.ListenPort = value;
                    break;
                case "endpoint" when current != null:
                    current.Endpoint = value;
                    break;
                case "latest handshake" when current != null:
                    // Converted to an absolute UTC time by subtracting the parsed age from now;
                    // "Now" parses to zero and so gives the current time.
                    current.LastHandshake = DateTime.UtcNow - ParseRelativeDuration(value);
                    break;
                case "transfer" when current != null:
                    // "1.23 KiB received, 4.56 MiB sent"
                    foreach (var piece in value.Split(',', StringSplitOptions.TrimEntries))
                    {
                        // For example, "1.50 KiB received" sets BytesReceived to 1536.
                        if (piece.EndsWith(" received", StringComparison.Ordinal))
                            current.BytesReceived = ParseByteSize(piece[..^" received".Length]);
                        else if (piece.EndsWith(" sent", StringComparison.Ordinal))
                            current.BytesSent = ParseByteSize(piece[..^" sent".Length]);
                    }
                    break;
            }
        }
        return status;
    }

    /// <summary>Hands a counter delta to the traffic middleware, split into int-sized reports.</summary>
    protected void ReportDeltaToMiddleware(string peerPublicKey, long bytes, bool isDownload)
    {
        var middleware = _trafficMiddleware;
        // Zero or negative deltas, or a missing middleware, report nothing.
        if (middleware == null || bytes <= 0)
            return;

        // Counts above int.MaxValue are split; 5,000,000,000 bytes go as 2,147,483,647 +
        // 2,147,483,647 + 705,032,706.
        while (bytes > 0)
        {
            var chunk = (int)Math.Min(bytes, int.MaxValue);
            if (isDownload)
                middleware.OnPacketReceived(peerPublicKey, chunk);
            else
                middleware.OnPacketSent(peerPublicKey, chunk);
            bytes -= chunk;
        }
    }

    // ========== Small parsing helpers ==========

    private static string NoneToEmpty(string value)
    {
        value = value.Trim();
        // Both the (none) and off markers become empty.
        return value == "(none)" || value == "off" ? string.Empty : value;
    }

    private static string RequireToken(string value)
    {
        // Whitespace or a double quote would change how the argument text splits, so either
        // throws.
        if (value.Any(char.IsWhiteSpace) || value.Contains('"'))
            throw new ArgumentException($"Invalid WireGuard argument: {value}");
        return value;
    }

    private static TimeSpan ParseRelativeDuration(string text)
    {
        // "1 hour, 2 minutes, 3 seconds ago" or "Now"
        var total = TimeSpan.Zero;
        foreach (var piece in text.Replace(" ago", string.Empty).Split(',', StringSplitOptions.TrimEntries))
        {
            var words = piece.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Pieces that are not exactly a number and a unit add nothing.
            if (words.Length != 2 || !long.TryParse(words[0], out var n))
                continue;
            // A trailing s is trimmed so singular and plural match, and a year counts as 365 days;
            // "1 minute, 5 seconds ago" gives 65 seconds.
            var unit = words[1].TrimEnd('s');
            total += unit switch
            {
                "year" => TimeSpan.FromDays(365 * n),
                "day" => TimeSpan.FromDays(n),
                "hour" => TimeSpan.FromHours(n),
                "minute" => TimeSpan.FromMinutes(n),
                "second" => TimeSpan.FromSeconds(n),
                _ => TimeSpan.Zero
            };
        }
        return total;
    }

    private static long ParseByteSize(string text)
    {
        var words = text.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsed with the invariant culture, so the dot is the decimal separator; an unknown unit
        // such as B counts as plain bytes, and malformed text gives 0.
        if (words.Length != 2 || !double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            return 0;
        var factor = words[1] switch
        {
            "KiB" => 1024d,
            "MiB" => 1024d * 1024,
            "GiB" => 1024d * 1024 * 1024,
            "TiB" => 1024d * 1024 * 1024 * 1024,
            _ => 1d
        };
        // Truncates toward zero, so 1.23 KiB (1259.52) is stored as 1259.
        return (long)(value * factor);
    }

    private static bool TryParseCidr(string text, out IPAddress address, out int? prefix)
    {
        prefix = null;
        // Without a slash the prefix stays null and callers choose the host-length default; with a
        // slash, the prefix must parse as an integer, with no range check.
        var slash = text.IndexOf('/');
        var addressPart = slash >= 0 ? text[..slash] : text;
        if (!IPAddress.TryParse(addressPart.Trim(), out address!))
            return false;
        if (slash >= 0)
        {
            if (!int.TryParse(text[(slash + 1)..].Trim(), out var p))
                return false;
            prefix = p;
        }
        return true;
    }

    private static IPEndPoint? ParseEndpoint(string? endpoint)
    {
        // An empty endpoint means no endpoint, not an error.
        if (string.IsNullOrWhiteSpace(endpoint))
            return null;
        // An IP literal with a nonzero port is used directly; anything else falls through to the
        // host:port form.
        if (IPEndPoint.TryParse(endpoint, out var parsed) && parsed.Port != 0)
            return parsed;

        // host:port with a name
        var colon = endpoint.LastIndexOf(':');
        // The last colon separates host and port, so a bracketed IPv6 host keeps its inner colons.
        if (colon > 0 && int.TryParse(endpoint[(colon + 1)..], out var port))
        {
            try
            {
                // Brackets are stripped, and the first address DNS returns is used whatever its
                // family; the lookup blocks, and a failure is logged and gives null.
                var host = endpoint[..colon].Trim('[', ']');
                var address = Dns.GetHostAddresses(host).FirstOrDefault();
                if (address != null)
                    return new IPEndPoint(address, port);
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Could not resolve peer endpoint {Endpoint}", endpoint);
            }
        }
        return null;
    }

    private static bool TryDecodeKey(string publicKey, out byte[] key)
    {
        key = Array.Empty<byte>();
        if (string.IsNullOrEmpty(publicKey))
            return false;
        try
        {
            key = Convert.FromBase64String(publicKey);
            // Valid Base64 that decodes to anything other than 32 bytes is rejected.
            return key.Length == 32;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    /// <summary>
    /// First 12 characters of a key, for log lines.
    /// </summary>
    private static string Short(string? key) => key == null ? string.Empty : key[..Math.Min(12, key.Length)];

    private static bool TryReadIpHeader(byte[] packet, out string source, out string destination, out int protocol, out int destinationPort)
    {
        // The out values are reset so a failed parse leaves empty strings and zeros.
        source = destination = string.Empty;
        protocol = destinationPort = 0;
        if (packet.Length < 1)
            return false;

        int transportOffset;
        // The high nibble of the first byte is the IP version; a packet shorter than its fixed
        // header fails.
        switch (packet[0] >> 4)
        {
            case 4 when packet.Length >= 20:
                source = new IPAddress(packet.AsSpan(12, 4)).ToString();
                destination = new IPAddress(packet.AsSpan(16, 4)).ToString();
                protocol = packet[9];
                // IHL times 4 is the IPv4 header length, so 0x45 gives 20.
                transportOffset = (packet[0] & 0x0F) * 4;
                break;
            case 6 when packet.Length >= 40:
                source = new IPAddress(packet.AsSpan(8, 16)).ToString();
                destination = new IPAddress(packet.AsSpan(24, 16)).ToString();
                protocol = packet[6];
                // The Next Header field is taken as the protocol, and the transport header is
                // taken to start right after the fixed 40 bytes.
                transportOffset = 40;
                break;
            default:
                return false;
        }

        // TCP and UDP carry the destination port in bytes 2-3 of their header.
        if ((protocol == 6 || protocol == 17) && packet.Length >= transportOffset + 4)
            destinationPort = (packet[transportOffset + 2] << 8) | packet[transportOffset + 3];
        // Still true with port 0 for protocols other than TCP and UDP, or when the transport
        // header is cut short.
        return true;
    }

    private static byte[]? DestinationBytes(byte[] packet)
    {
        // Raw destination address bytes from the IPv4 or IPv6 header, or null for anything else.
        if (packet.Length >= 20 && packet[0] >> 4 == 4)
            return packet.AsSpan(16, 4).ToArray();
        if (packet.Length >= 40 && packet[0] >> 4 == 6)
            return packet.AsSpan(24, 16).ToArray();
        return null;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;
        // Set before any work, so a second Dispose returns at once.
        _disposed = true;
        // With disposing false, the object is only marked disposed and no devices are touched.
        if (!disposing)
            return;

        // Stops any polling timer before the devices are torn down.
        StopTrafficPolling();
        List<WgDevice> devices;
        lock (_lock)
        {
            // Devices are snapshotted and the maps cleared under the lock, then stopped outside it
            // so a slow Stop does not hold the lock.
            devices = _devices.Values.ToList();
            _devices.Clear();
            _configs.Clear();
        }
        foreach (var device in devices)
        {
            try
            {
                // A failure on one device is logged, and the remaining devices are still stopped.
                device.Stop();
                device.Dispose();
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Error disposing WireGuard device");
            }
        }
    }
}
