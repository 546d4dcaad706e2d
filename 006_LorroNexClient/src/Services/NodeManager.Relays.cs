/*
 * Handles the relay and transport side of the node: it fetches and compares DERP and STUN server
 * lists, builds the peer connection manager with its connection strategies, and applies MagicDNS
 * settings from the control plane. It also routes packets between the TCP, WebSocket and DERP
 * transports and the WireGuard service. Transport events flow into the shared `_networkManager`,
 * `_peerConnectionManager` and `_wireGuardService` fields, and background work is launched
 * fire-and-forget through `SafeExecuteAsync` so failures are logged rather than thrown. DERP state
 * is shared through `_derpPacketRelay`, `_derpForwarderStarted` and `_peerGoneTimestamps`, and
 * heartbeat staleness checks feed the same reconnect path as a heartbeat disconnect.
 * `InitializeMagicDns` must run before `InitializeMagicDnsAsync`, because the async step does
 * nothing while the service field is null.
 */
using System.Text.Json;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Derp;
using LorroNex.Client.Services.Network.Strategies;
using LorroNex.Client.Core.Services.Network.Routing;
using Serilog;

namespace LorroNex.Client.Services;

public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// Order-independent equality keyed by Id (case-insensitive). Only Port, WebSocketPort,
    /// Hostname, Healthy, Score and PublicKey are compared, so changes to any other field count as
    /// equal. Hostname and PublicKey use ordinal, case-sensitive `!=`. Duplicate Ids in oldList
    /// make `ToDictionary` throw ArgumentException.
    /// </summary>
    private static bool AreDerpServerConfigsEqual(
        IList<DerpServerConfig> oldList,
        IList<DerpServerConfig> newList)
    {
        // With equal counts, the loop below only has to confirm that each new item has a matching
        // old item.
        if (oldList.Count != newList.Count) return false;

        // Ids are matched ignoring case, so "Relay1" in the old list matches "relay1" in the new
        // one.
        var oldById = oldList.ToDictionary(c => c.Id, StringComparer.OrdinalIgnoreCase);
        foreach (var newItem in newList)
        {
            if (!oldById.TryGetValue(newItem.Id, out var oldItem))
                return false;

            if (oldItem.Port != newItem.Port ||
                oldItem.WebSocketPort != newItem.WebSocketPort ||
                oldItem.Hostname != newItem.Hostname ||
                oldItem.Healthy != newItem.Healthy ||
                oldItem.Score != newItem.Score ||
                oldItem.PublicKey != newItem.PublicKey)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Compare STUN servers as sets, not order-dependent lists.
    /// The server may return the same servers in different order; reordering
    /// should not trigger an expensive STUN server reinitialization.
    /// </summary>
    private static bool AreStunServersEqual(IEnumerable<string> oldList, IList<string> newList)
    {
        // Duplicates collapse and case is ignored: ["S1","s1","s2"] and ["s2","s1"] both become
        // {s1,s2}, so they compare equal.
        var oldSet = new HashSet<string>(oldList, StringComparer.OrdinalIgnoreCase);
        var newSet = new HashSet<string>(newList, StringComparer.OrdinalIgnoreCase);
        return oldSet.SetEquals(newSet);
    }

    /// <summary>
    /// Server-provided STUN servers come first; current entries not already
    /// present are appended.
    /// </summary>
    private static List<string> MergeStunServers(IList<string> serverProvided, IEnumerable<string> current)
    {
        // Only entries taken from current are filtered for empty strings and duplicates;
        // serverProvided is copied as-is, including any duplicates it holds. Example:
        // serverProvided [A,B] and current [b,C,""] give [A,B,C].
        var merged = new List<string>(serverProvided);
        var seen = new HashSet<string>(merged, StringComparer.OrdinalIgnoreCase);
        foreach (var server in current)
        {
            if (!string.IsNullOrEmpty(server) && seen.Add(server))
                merged.Add(server);
        }
        return merged;
    }

    /// <summary>
    /// Never throws: a missing URL, a non-success status, a missing "servers" property or any
    /// exception all end with the list returned. If an exception hits mid-loop, the servers already
    /// added are still returned.
    /// </summary>
    private async Task<List<DerpServerInfo>> FetchDerpServersFromControlPlaneAsync(ClientConfig config)
    {
        var servers = new List<DerpServerInfo>();
        try
        {
            var httpClient = _sharedHttpClient.Value;
            var serverUrl = config.Control?.ServerUrl;
            if (string.IsNullOrWhiteSpace(serverUrl))
            {
                Serilog.Log.Debug("Control plane URL not configured; skipping remote DERP server list fetch");
                return servers;
            }

            var url = serverUrl.TrimEnd('/') + "/api/v1/derp-servers";
            Serilog.Log.Debug("Requesting DERP server list: {Url}", url);
            var response = await httpClient.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                Serilog.Log.Warning("Failed to get DERP server list: HTTP {StatusCode}", response.StatusCode);
                return servers;
            }

            var json = await response.Content.ReadAsStringAsync();
            Serilog.Log.Debug("Received DERP server list response: {Json}", json);
            // A root that is not a JSON object makes TryGetProperty throw, and a "servers" value
            // that is not an array makes EnumerateArray throw; both land in the catch below.
            if (!JsonDocument.Parse(json).RootElement.TryGetProperty("servers", out var serversElement))
                return servers;

            foreach (var item in serversElement.EnumerateArray())
            {
                // Each missing field gets a default: a new random GUID for id, port 443, stunPort
                // 53478, region "default", score 100, and maxConnections 10000. A missing
                // "healthy" means healthy. A present but non-numeric value makes GetInt32 throw,
                // which aborts the remaining items.
                var server = new DerpServerInfo
                {
                    Id = item.TryGetProperty("id", out var id) ? id.GetString() ?? Guid.NewGuid().ToString() : Guid.NewGuid().ToString(),
                    Name = item.TryGetProperty("name", out var name) ? name.GetString() ?? "" : "",
                    Hostname = item.TryGetProperty("hostname", out var hostname) ? hostname.GetString() ?? "" : "",
                    Port = item.TryGetProperty("port", out var port) ? port.GetInt32() : 443,
                    StunPort = item.TryGetProperty("stunPort", out var stunPort) ? stunPort.GetInt32() : 53478,
                    Region = item.TryGetProperty("region", out var region) ? region.GetString() ?? "default" : "default",
                    PublicKey = item.TryGetProperty("publicKey", out var publicKey) ? publicKey.GetString() : null,
                    Score = item.TryGetProperty("score", out var score) ? score.GetInt32() : 100,
                    CurrentConnections = item.TryGetProperty("currentConnections", out var current) ? current.GetInt32() : 0,
                    MaxConnections = item.TryGetProperty("maxConnections", out var max) ? max.GetInt32() : 10000,
                    IsHealthy = !item.TryGetProperty("healthy", out var healthy) || healthy.GetBoolean()
                };

                // An explicit `"useHttps": false` wins. Without it, any port other than 443 or
                // 8443 forces plain transport, so port 80 gives UseHttps=false. A `"useHttps":
                // true` is never copied; UseHttps then keeps whatever default DerpServerInfo sets.
                if (item.TryGetProperty("useHttps", out var useHttps) && useHttps.ValueKind == JsonValueKind.False)
                    server.UseHttps = false;
                else if (server.Port != 443 && server.Port != 8443)
                    server.UseHttps = false;

                // Latency values are read only when they are JSON numbers; strings or nulls leave
                // the property untouched rather than throwing.
                if (item.TryGetProperty("latencyAvg", out var latencyAvg) && latencyAvg.ValueKind == JsonValueKind.Number)
                    server.LatencyAvg = latencyAvg.GetDouble();

                if (item.TryGetProperty("latencyP95", out var latencyP95) && latencyP95.ValueKind == JsonValueKind.Number)
                    server.LatencyP95 = latencyP95.GetDouble();

                // Entries without a hostname are dropped, since there would be nothing to connect
                // to; the Id and other fields of such entries are discarded.
                if (!string.IsNullOrEmpty(server.Hostname))
                {
                    servers.Add(server);
                    Serilog.Log.Debug("Adding DERP server: {Id} at {Hostname}:{Port}", server.Id, server.Hostname, server.Port);
                }
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Error fetching DERP server list from control plane");
        }

        return servers;
    }

    /// <summary>
    /// Converts each configured TURN server into an ICE server, then builds a single strategy
    /// factory. That factory is handed to both the smart path selector and the peer connection
    /// manager, so both work from the same seven strategy instances.
    /// </summary>
    private void InitializePeerConnectionManager()
    {
        var iceServers = _configService.Config.NatTraversal.TurnServers
            .Select(t => new LorroNex.Shared.Models.IceServer
            {
                Url = t.Server,
                Username = t.Username,
                Credential = t.Password
            })
            .ToList();

        var strategyFactory = new ConnectionStrategyFactory(new List<IConnectionStrategy>
        {
            new P2PDirectStrategy(_networkManager, _orchestrator),
            new PeerRelayStrategy(_networkManager, _orchestrator, null, _orchestrator?.GetAddressFamilySelector()),
            new TurnRelayStrategy(_networkManager, _turnClient, _orchestrator, iceServers),
            new TcpDirectStrategy(_networkManager, _tcpTransportService, _orchestrator),
            new WebSocketTransportStrategy(_networkManager, _webSocketTransportService, _orchestrator),
            new DerpRelayStrategy(_networkManager, _derpClient, _derpServerSelector, _orchestrator),
            new WireGuardFallbackStrategy(_networkManager, _orchestrator)
        });

        // `_smartPathSelector` must be assigned first because the peer connection manager
        // constructor on the next line receives it.
        _smartPathSelector = new SmartPathSelector(strategyFactory, _connectionQualityMonitor, _orchestrator, _adaptiveTransport);
        _peerConnectionManager = new PeerConnectionManager(_networkManager, strategyFactory, _orchestrator, null, _connectionQualityMonitor, _smartPathSelector);
        Serilog.Log.Information("Peer connection manager initialized (with TURN relay and smart path selection)");
    }

    private void InitializeMagicDns()
    {
        // Passing a lambda instead of the field value means the service reads
        // `_coordinationClient` at each call, so a client assigned after this point is still seen.
        _magicDnsService = new MagicDnsService(_configService, () => _coordinationClient);
        Serilog.Log.Information("MagicDNS service initialization completed");
    }

    /// <summary>
    /// Copies the control-plane DNS settings into the local config object in place. Enabled and
    /// PassthroughHosts are always overwritten. An empty Suffix or DnsServerIp, or a TTL of zero or
    /// less, keeps the existing local value. Only logging depends on the change check; nothing is
    /// restarted here.
    /// </summary>
    private void ApplyMagicDnsConfig(ClientConfig config, LorroNex.Coordination.V1.MagicDnsConfig dnsConfig)
    {
        if (dnsConfig == null) return;

        var magicDns = config.Network.MagicDns;
        var oldEnabled = magicDns.Enabled;
        var oldSuffix = magicDns.Suffix;
        var oldDnsServerIp = magicDns.DnsServerIp;
        var oldTtl = magicDns.TtlSeconds;

        magicDns.Enabled = dnsConfig.Enabled;
        if (!string.IsNullOrEmpty(dnsConfig.Suffix))
        {
            // Suffix is mirrored into Domain, so both properties hold the same value after an
            // update.
            magicDns.Suffix = dnsConfig.Suffix;
            magicDns.Domain = dnsConfig.Suffix;
        }
        if (!string.IsNullOrEmpty(dnsConfig.DnsServerIp))
            magicDns.DnsServerIp = dnsConfig.DnsServerIp;
        if (dnsConfig.TtlSeconds > 0)
            magicDns.TtlSeconds = dnsConfig.TtlSeconds;

        // Blank entries are dropped and the rest trimmed: [" a ", "", "b"] becomes ["a","b"].
        magicDns.PassthroughHosts = dnsConfig.PassthroughHosts
            .Where(h => !string.IsNullOrWhiteSpace(h))
            .Select(h => h.Trim())
            .ToList();

        // Domain and PassthroughHosts are not part of this check, so a change only to passthrough
        // hosts is logged as unchanged.
        var changed = oldEnabled != magicDns.Enabled ||
                      !string.Equals(oldSuffix, magicDns.Suffix, StringComparison.OrdinalIgnoreCase) ||
                      !string.Equals(oldDnsServerIp, magicDns.DnsServerIp, StringComparison.OrdinalIgnoreCase) ||
                      oldTtl != magicDns.TtlSeconds;
        if (changed)
        {
            Serilog.Log.Information("MagicDNS configuration updated: Enabled={Enabled}, Suffix={Suffix}", dnsConfig.Enabled, dnsConfig.Suffix);
            return;
        }
        Serilog.Log.Debug("MagicDNS configuration unchanged: Enabled={Enabled}, Suffix={Suffix}", dnsConfig.Enabled, dnsConfig.Suffix);
    }

    /// <summary>
    /// Removes stale resolver files first, then starts MagicDNS if it is enabled. Each step has its
    /// own catch, so neither a cleanup failure nor a start failure stops node startup.
    /// </summary>
    private async Task InitializeMagicDnsAsync()
    {
        if (_magicDnsService != null)
        {
            try
            {
                // The macOS and Linux cleanups share one try block, so a failure in the macOS step
                // skips the Linux step.
                await _magicDnsService.CleanupStaleMacOSResolverAsync();
                await _magicDnsService.CleanupStaleLinuxResolverAsync();
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Failed to clean up stale resolver file (not blocking startup)");
            }
        }

        if (_magicDnsService != null && _magicDnsService.IsEnabled)
        {
            try
            {
                await _magicDnsService.StartAsync();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Failed to start MagicDNS, continuing without MagicDNS");
            }
        }
    }

    /// <summary>
    /// Called with raw WireGuard output; interfaceName is not used. A null or empty key becomes a
    /// null string, which sends the packet straight down the key-less send path. The send task is
    /// not awaited.
    /// </summary>
    private void OnTcpSendRequested(string interfaceName, byte[] peerPublicKey, byte[] packet)
    {
        var transport = _tcpTransportService;
        if (transport == null || !transport.IsRunning) return;

        var publicKey = peerPublicKey != null && peerPublicKey.Length > 0 ? Convert.ToBase64String(peerPublicKey) : null;
        _ = SendTcpPacketAsync(publicKey, packet);
    }

    /// <summary>
    /// The running check is repeated because the transport can stop between the event firing and
    /// this task running.
    /// </summary>
    private async Task SendTcpPacketAsync(string? publicKey, byte[] packet)
    {
        var transport = _tcpTransportService;
        if (transport == null || !transport.IsRunning) return;

        try
        {
            // A keyed send that returns more than zero is treated as delivered. A result of zero
            // or less, or no key, falls through to the key-less overload.
            if (!string.IsNullOrEmpty(publicKey) &&
                await _tcpTransportService.SendAsync(publicKey, packet, default) > 0)
                return;

            await _tcpTransportService.SendAsync(packet, default);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "[TCP-HANDLER] Failed to send packet over TCP");
        }
    }

    /// <summary>
    /// When a TCP channel closes, the peer registered for that endpoint is switched back to "udp"
    /// mode, and the connection manager is told the channel is gone. Errors are kept inside this
    /// handler so they never reach whoever raised the event.
    /// </summary>
    private void OnTcpConnectionClosed(object? sender, TcpConnectionClosedEventArgs args)
    {
        try
        {
            var endpoint = args.RemoteEndpoint?.ToString();
            if (string.IsNullOrEmpty(endpoint)) return;

            // Endpoints with no registered peer are ignored, since there is no transport mode to
            // revert.
            var peerKey = _networkManager?.LookupPeerByEndpoint(endpoint);
            if (string.IsNullOrEmpty(peerKey))
            {
                Serilog.Log.Debug("[TCP-HANDLER] Closed connection {Endpoint} has no registered peer", endpoint);
                return;
            }

            _networkManager?.SetPeerTransportMode(peerKey, "udp");
            _peerConnectionManager?.NotifyTransportChannelClosed(peerKey);
            Serilog.Log.Information("[TCP-HANDLER] TCP channel to {Endpoint} closed, peer {Peer} falls back to UDP",
                endpoint, peerKey[..Math.Min(20, peerKey.Length)]);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "[TCP-HANDLER] Failed to handle TCP connection close");
        }
    }

    /// <summary>
    /// Finds which peer an inbound TCP frame belongs to: first by exact endpoint (address and
    /// port), then by IP alone. The IP fallback covers inbound connections whose source port was
    /// never registered.
    /// </summary>
    private void OnTcpPacketReceived(object? sender, TcpPacketReceivedEventArgs args)
    {
        var remote = args.RemoteEndpoint;
        var endpoint = remote?.ToString();
        var peerKey = string.IsNullOrEmpty(endpoint) ? null : _networkManager?.LookupPeerByEndpoint(endpoint);
        if (peerKey == null && remote != null)
        {
            peerKey = _networkManager?.LookupPeerByIp(remote.Address.ToString());
            if (peerKey != null)
            {
                // Registering the endpoint after an IP match lets later frames from the same
                // connection resolve on the faster exact-endpoint lookup.
                _tcpTransportService?.RegisterPeerEndpoint(peerKey, remote);
                Serilog.Log.Debug("[TCP-HANDLER] Inbound connection {Endpoint} attributed to peer {Peer} by IP",
                    endpoint, peerKey[..Math.Min(20, peerKey.Length)]);
            }
        }

        // A frame is injected into WireGuard only when a peer is found and
        // `_transportInterfaceName` is set; otherwise it is dropped and logged.
        if (peerKey != null && _transportInterfaceName != null)
        {
            _wireGuardService.InjectTcpPacket(_transportInterfaceName, peerKey, args.Data);
            return;
        }

        Serilog.Log.Debug("[TCP-HANDLER] Dropped inbound TCP frame from {Endpoint}: no matching peer", endpoint);
    }

    /// <summary>
    /// The interface name and peer key are ignored, and every packet goes over the single WebSocket
    /// connection. When that connection is down, the packet is discarded silently.
    /// </summary>
    private void OnWebSocketSendRequested(string interfaceName, byte[] peerPublicKey, byte[] packet)
    {
        var transport = _webSocketTransportService;
        if (transport != null && transport.IsConnected)
            _ = _webSocketTransportService.SendAsync(packet, default);
    }

    private void OnWebSocketPacketReceived(object? sender, WebSocketPacketReceivedEventArgs args)
    {
        // Every inbound WebSocket frame is attributed to the one peer key the network manager
        // reports for the WebSocket channel.
        var peerKey = _networkManager?.GetWebSocketPeerKey();
        if (peerKey != null && _transportInterfaceName != null)
            _wireGuardService.InjectWebSocketPacket(_transportInterfaceName, peerKey, args.Data);
    }

    /// <summary>
    /// Any DERP message from a sender clears that sender's DERP-gone cooldown, because receiving
    /// traffic from it shows it is reachable through the relay.
    /// </summary>
    private void OnDerpMessageReceived(object? sender, DerpMessageEventArgs e)
    {
        Serilog.Log.Debug("Received DERP message from {Sender}", e.SenderPublicKey);
        if (string.IsNullOrEmpty(e.SenderPublicKey)) return;

        try
        {
            _peerConnectionManager?.ClearDerpGoneCooldown(e.SenderPublicKey);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to clear DERP Gone cooldown (sender={Sender})", e.SenderPublicKey);
        }
    }

    /// <summary>
    /// Marks a gone event as a repeat when the same key went gone within
    /// `PeerGoneDebounceInterval`, or when the connection manager still holds it in cooldown.
    /// Repeats are not suppressed: the timestamp is updated and `HandleDerpPeerGoneAsync` still
    /// runs, with isRepeat passed through.
    /// </summary>
    private void OnDerpPeerGone(object? sender, DerpPeerGoneEventArgs e)
    {
        var goneKey = e.GonePublicKey;
        if (string.IsNullOrEmpty(goneKey)) return;

        var now = DateTime.UtcNow;
        var isRepeat = (_peerGoneTimestamps.TryGetValue(goneKey, out var lastGone) && now - lastGone < PeerGoneDebounceInterval)
                       || (_peerConnectionManager?.IsInDerpGoneCooldown(goneKey) ?? false);

        if (isRepeat)
        {
            Serilog.Log.Debug(
                "DERP peer gone for {PublicKey} debounced (last gone {Elapsed}s ago, min interval {MinInterval}s)",
                goneKey[..Math.Min(20, goneKey.Length)] + "...",
                (int)(now - lastGone).TotalSeconds,
                (int)PeerGoneDebounceInterval.TotalSeconds);
        }

        _peerGoneTimestamps[goneKey] = now;
        // Pruning runs only once more than 100 keys are tracked, and removes entries older than
        // `PeerGoneExpiry`. If every entry is recent, the count stays above 100.
        if (_peerGoneTimestamps.Count > 100)
        {
            var cutoff = now - PeerGoneExpiry;
            foreach (var entry in _peerGoneTimestamps)
            {
                if (entry.Value < cutoff)
                    _peerGoneTimestamps.TryRemove(entry.Key, out _);
            }
        }

        Serilog.Log.Information(
            "DERP peer gone: {PublicKey}, marking peer as disconnected and triggering reconnect (repeat={IsRepeat})",
            goneKey[..Math.Min(20, goneKey.Length)] + "...", isRepeat);
        _ = SafeExecuteAsync(() => HandleDerpPeerGoneAsync(goneKey, isRepeat), "HandleDerpPeerGone");
    }

    /// <summary>
    /// The compare-exchange flips `_derpForwarderStarted` from 0 to 1, so only the first caller
    /// starts the forwarder. A null config returns before the flag is touched. On failure the flag
    /// is reset to 0 so a later DERP connect can retry.
    /// </summary>
    private void TryStartDerpPacketForwarder(ClientConfig? config)
    {
        if (config == null)
        {
            Serilog.Log.Warning("Cannot start DERP packet forwarder: config unavailable");
            return;
        }

        if (Interlocked.CompareExchange(ref _derpForwarderStarted, 1, 0) != 0) return;

        _ = Task.Run(async () =>
        {
            try
            {
                await StartDerpPacketForwarderCoreAsync(config);
            }
            catch (Exception ex)
            {
                Interlocked.Exchange(ref _derpForwarderStarted, 0);
                Serilog.Log.Warning(ex, "Failed to start DERP packet forwarder (late path), will retry on next DERP connect");
            }
        });
    }

    /// <summary>
    /// Starts a local DERP packet relay and wires it both ways: WireGuard output goes to the relay,
    /// and relay input goes back into WireGuard. Exceptions are logged and rethrown so
    /// `TryStartDerpPacketForwarder` can reset its start flag.
    /// </summary>
    private async Task StartDerpPacketForwarderCoreAsync(ClientConfig config)
    {
        if (_derpClient == null || _wireGuardService == null) return;

        try
        {
            // A null Network or a ListenPort of zero or less falls back to 51820, so the relay
            // listens on 51821. A ListenPort of 40000 gives 40001.
            var listenPort = config.Network?.ListenPort > 0 ? config.Network.ListenPort : 51820;
            var derpRelayPort = listenPort + 1;
            var derpPacketRelay = new DerpPacketRelay(_derpClient);
            await derpPacketRelay.StartAsync(derpRelayPort);
            // The field is set only after StartAsync succeeds, so a failed start leaves it null.
            // The null check in `OnDerpConnectionChanged` then triggers another late start.
            _derpPacketRelay = derpPacketRelay;

            var interfaceName = config.Network?.InterfaceName ?? "lorronex";
            _wireGuardService.SetDerpPacketHandler(interfaceName, (ifaceName, peerPubKey, packet) =>
            {
                // The handler reads `_derpPacketRelay` on every packet, so it always uses
                // whichever relay instance is current.
                if (_derpPacketRelay != null && _derpPacketRelay.IsRunning)
                {
                    var recipientKey = Convert.ToBase64String(peerPubKey);
                    Serilog.Log.Debug(
                        "DERP send: peerPubKey={Key}..., packetSize={Size}",
                        recipientKey.Length > 20 ? recipientKey[..20] : recipientKey,
                        packet.Length);
                    _ = _derpPacketRelay.SendPacketAsync(recipientKey, packet);
                    return;
                }

                // BitConverter writes each byte as two hex digits joined by dashes, so 23
                // characters cover the first 8 bytes (8×2 digits plus 7 dashes).
                var keyHex = BitConverter.ToString(peerPubKey);
                Serilog.Log.Warning("DERP send FAILED: relay not running! peerPubKey={Key}...",
                    keyHex.Length > 23 ? keyHex[..23] : keyHex);
            });

            // Inbound relay packets carry the sender's base64 key in Item1 and the payload in
            // Item2. Each packet is injected into WireGuard, then `TryCallMeMaybe` is called with
            // the sender key.
            _derpPacketRelay.PacketReceived += (sender, args) =>
            {
                Serilog.Log.Debug("DERP recv: sourceKey={Key}..., packetSize={Size}",
                    args.Item1[..Math.Min(20, args.Item1.Length)], args.Item2.Length);
                _wireGuardService.InjectDerpPacket(interfaceName, args.Item1, args.Item2);
                TryCallMeMaybe(args.Item1);
            };

            Serilog.Log.Information("DERP packet forwarder started (port: {Port})", derpRelayPort);

            // The health monitor is started only when a server selector exists.
            if (_derpServerSelector != null)
            {
                _derpClient.StartHealthMonitor();
                Serilog.Log.Information("DERP server health monitor started");
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to start DERP packet forwarder, DERP mode may not work properly");
            throw;
        }
    }

    /// <summary>
    /// Reacts to DERP state in two independent branches. On disconnect, after a 5 s grace period,
    /// peers in Derp or PeerRelay mode are reset to Unknown and re-run through `UpdatePeerAsync`.
    /// On connect, a missing forwarder is started, and after 2 s every WireGuard peer is
    /// re-registered with the relay.
    /// </summary>
    private void OnDerpConnectionChanged(object? sender, DerpConnectionChangedEventArgs e)
    {
        Serilog.Log.Information("DERP connection state changed: {IsConnected}", e.IsConnected);

        if (!e.IsConnected && _peerConnectionManager != null)
        {
            _ = SafeExecuteAsync(async () =>
            {
                try
                {
                    // If the node's cancellation source fires during the grace period, the
                    // reconnect work is abandoned rather than acting on a shutting-down node.
                    await Task.Delay(5000, _cancellationTokenSource?.Token ?? CancellationToken.None);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                // A DERP reconnect within the 5 s window cancels the whole disconnect handling, so
                // brief drops do not churn peers.
                if (_derpClient?.GetStatus().IsConnected ?? false)
                {
                    Serilog.Log.Information("DERP reconnected within grace period, skipping disconnect handling");
                    return;
                }

                var derpPeers = _peerConnectionManager.GetAllPeerStates()
                    .Where(p => p.ConnectionMode == ConnectionMode.Derp || p.ConnectionMode == ConnectionMode.PeerRelay)
                    .ToList();
                if (derpPeers.Count > 0)
                {
                    Serilog.Log.Information("DERP disconnected, need to reconnect {Count} DERP-dependent peers", derpPeers.Count);
                    foreach (var state in derpPeers)
                    {
                        // Resetting the mode to Unknown before `UpdatePeerAsync` means the peer is
                        // treated as having no working path and goes through path selection again.
                        state.ConnectionMode = ConnectionMode.Unknown;
                        await _peerConnectionManager.UpdatePeerAsync(state.Peer);
                    }
                }
            }, "ReconnectDerpPeers");
        }

        if (e.IsConnected)
        {
            if (_derpPacketRelay == null && _derpClient != null && _derpClient.GetStatus().IsConnected)
            {
                Serilog.Log.Information("DERP packet forwarder missing after (re)connect, starting it now (late start)");
                TryStartDerpPacketForwarder(_configService?.Config);
            }

            _ = SafeExecuteAsync(async () =>
            {
                try
                {
                    // The 2 s delay gives the relay and forwarder time to settle before peers are
                    // re-registered and their endpoints rewritten.
                    await Task.Delay(2000, _cancellationTokenSource?.Token ?? CancellationToken.None);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                var interfaceName = _configService?.Config?.Network?.InterfaceName ?? "lorronex";
                var peers = await _wireGuardService.GetPeersAsync(interfaceName);
                if (peers == null || peers.Count == 0) return;

                Serilog.Log.Information("DERP reconnected, re-registering {Count} peers to the DERP relay", peers.Count);
                foreach (var peer in peers)
                {
                    try
                    {
                        // Re-registering clears any stale gone mark the relay still holds for each
                        // peer key.
                        if (_derpPacketRelay != null && !string.IsNullOrEmpty(peer.PublicKey))
                        {
                            _derpPacketRelay.RegisterPeer(peer.PublicKey);
                            _derpPacketRelay.ClearPeerGone(peer.PublicKey);
                        }

                        var transportStatus = _wireGuardService.GetPeerTransportStatus(interfaceName, peer.PublicKey);
                        // A peer keeps its endpoint only when it has a transport and a non-empty
                        // endpoint; every other peer is rewritten below.
                        if (transportStatus != null && transportStatus.HasTransport && !string.IsNullOrEmpty(peer.Endpoint))
                        {
                            Serilog.Log.Debug("Keeping UDP direct endpoint after DERP reconnect: {PublicKey}",
                                peer.PublicKey[..Math.Min(20, peer.PublicKey.Length)] + "...");
                            continue;
                        }

                        // Rebuilds the peer with an empty endpoint, carrying over its allowed IPs
                        // (an empty list if null) and its keepalive setting.
                        var cleared = new WireGuardPeer
                        {
                            PublicKey = peer.PublicKey,
                            Endpoint = "",
                            AllowedIps = peer.AllowedIps ?? new List<string>(),
                            PersistentKeepalive = peer.PersistentKeepalive
                        };
                        await _wireGuardService.UpdatePeerAsync(interfaceName, cleared);
                        Serilog.Log.Debug("Clearing endpoint after DERP reconnect: {PublicKey}",
                            peer.PublicKey[..Math.Min(20, peer.PublicKey.Length)] + "...");
                    }
                    catch (Exception ex)
                    {
                        Serilog.Log.Warning(ex, "Failed to re-sync peers after DERP reconnect: {PublicKey}",
                            peer.PublicKey[..Math.Min(20, peer.PublicKey.Length)] + "...");
                    }
                }
            }, "ReinitiateHandshakesAfterDerpReconnect");
        }
    }

    /// <summary>
    /// Swaps in a fresh token source under the lock, then cancels the previous one, waking any wait
    /// that uses the old token. On the first call the cancelled source is a throwaway. The old
    /// source is not disposed here, and an already-disposed one is ignored.
    /// </summary>
    private void WakeBackgroundReconnectLoop()
    {
        lock (_reconnectWakeLock)
        {
            var previous = _reconnectWakeCts ?? new CancellationTokenSource();
            _reconnectWakeCts = new CancellationTokenSource();
            try
            {
                previous.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    private void OnHeartbeatDisconnected(object? sender, EventArgs e)
    {
        _ = SafeExecuteAsync(HandleHeartbeatDisconnectedAsync, "HandleHeartbeatDisconnected");
    }

    /// <summary>
    /// Runs only when the node is not disposed, WireGuard is up, and the heartbeat response is
    /// stale. Unlike the network-change check, it also drops the DERP latency cache and resets
    /// direct-path probe states before reconnecting.
    /// </summary>
    public void NotifyAppForegrounded()
    {
        if (Volatile.Read(ref _disposed) != 0) return;
        if (!IsWireguardUp) return;

        var heartbeat = _heartbeatStream;
        if (heartbeat == null || !heartbeat.IsResponseStale) return;

        Serilog.Log.Warning("App resumed to foreground: heartbeat response is stale (link likely interrupted while backgrounded), triggering reconnect immediately");
        _derpClient?.InvalidateLatencyCache();
        ResetDirectPathProbeStates();
        OnHeartbeatDisconnected(this, EventArgs.Empty);
    }

    /// <summary>
    /// Errors are logged at debug level, so a failed reset never blocks the reconnect that follows.
    /// </summary>
    private void ResetDirectPathProbeStates()
    {
        try
        {
            var interfaceName = _configService?.Config?.Network?.InterfaceName ?? "lorronex";
            _wireGuardService.ResetDirectPathProbeStates(interfaceName);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to reset direct-path probe states after network change/wake");
        }
    }

    /// <summary>
    /// Uses the same guards as `NotifyAppForegrounded`, but only triggers the control-plane
    /// reconnect through the heartbeat-disconnect path.
    /// </summary>
    private void NotifyHeartbeatStaleIfNeeded()
    {
        if (Volatile.Read(ref _disposed) != 0) return;
        if (!IsWireguardUp) return;

        var heartbeat = _heartbeatStream;
        if (heartbeat == null || !heartbeat.IsResponseStale) return;

        Serilog.Log.Warning("Network changed: heartbeat response is stale (underlying link likely broken), triggering control-plane reconnect immediately");
        OnHeartbeatDisconnected(this, EventArgs.Empty);
    }

    /// <summary>
    /// Wraps fire-and-forget work so an exception is logged under actionName instead of being left
    /// unobserved on a discarded task.
    /// </summary>
    private async Task SafeExecuteAsync(Func<Task> action, string actionName)
    {
        try
        {
            await action();
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "{ActionName} execution failed", actionName);
        }
    }
}
