using System.Collections.Concurrent;
using System.Text.Json;
using Serilog;
using LorroNex.Client.Core.Utilities;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 网络管理器实现
/// Implements network management functionality for the LorroNex client
/// </summary>
public class NetworkManager : INetworkManager
{
    private readonly IWireGuardService _wireGuardService;
    private readonly IConfigService _configService;
    private readonly IRoutingService _routingService;
    private readonly IKeyManager _keyManager;
    private ConcurrentDictionary<string, WireGuardPeer> _peers = new();
    private ConcurrentDictionary<string, EndpointQualityState> _endpointQuality = new();
    private ConcurrentDictionary<string, string> _endpointToPeerKey = new();
    /// <summary>
    /// Candidate endpoints the server last sent for each peer, keyed by public key. Reselection
    /// only picks among the peer's own candidates.
    /// </summary>
    private readonly ConcurrentDictionary<string, string[]> _peerCandidateEndpoints = new();
    private string? _wsPeerKey;
    private string? _currentInterfaceName;
    private readonly SemaphoreSlim _interfaceLock = new(1, 1);
    private readonly SemaphoreSlim _createInterfaceLock = new(1, 1);
    private volatile bool _disposed;
    private Timer? _endpointHealthTimer;
    private Timer? _saveDebounceTimer;
    private volatile bool _hasPendingSave;
    private readonly object _saveStateLock = new();
    private DateTime _firstPendingSaveTime = DateTime.MinValue;
    /// <summary>
    /// 0 or 1, changed only through Interlocked, to keep health ticks from overlapping.
    /// </summary>
    private int _healthCheckRunning;
    private int _debouncedSaveRunning;
    /// <summary>
    /// DateTime.MinValue means the first reselection is never blocked by the cooldown.
    /// </summary>
    private DateTime _lastEndpointReselection = DateTime.MinValue;
    /// <summary>
    /// Guarded by _routeLock. It lists the cross-network routes installed in this process.
    /// </summary>
    private readonly HashSet<string> _addedCrossNetworkRoutes = new();
    private readonly object _routeLock = new();
    private readonly ConcurrentDictionary<string, DateTime> _overlapWarnedAt = new();
    /// <summary>
    /// Read on every call, so a config change applies to the next add or update. Missing config
    /// counts as not relay-only.
    /// </summary>
    private bool IsRelayOnly => _configService?.Config?.Network?.RelayOnly == true;
    private static readonly TimeSpan OverlapWarningInterval = TimeSpan.FromMinutes(5);

    /// <summary>
    /// SavedAt is written, but loading judges age by the file's write time instead.
    /// </summary>
    private sealed class PeersStateData
    {
        public string? InterfaceName { get; set; }
        public List<WireGuardPeer> Peers { get; set; } = new();
        public DateTime SavedAt { get; set; } = DateTime.UtcNow;
    }
    /// <summary>
    /// Resolved once when the type is initialised. LORRONEX_DATA_DIR replaces the per-user folder,
    /// and changing it later in the process has no effect.
    /// </summary>
    private static readonly string PeersStatePath = Path.Combine(
        Environment.GetEnvironmentVariable("LORRONEX_DATA_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex"),
        "peers-state.json");
    private readonly SemaphoreSlim _saveFileLock = new(1, 1);

    private static readonly TimeSpan SaveDebounceInterval = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan MaxSaveDelay = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan EndpointHealthCheckInterval = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan EndpointQualityExpiry = TimeSpan.FromMinutes(10);
    private static readonly TimeSpan P2PUpgradeVerifyTimeout = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan EndpointReselectionCooldown = TimeSpan.FromSeconds(20);

    /// <summary>
    /// Current NodeId from config (for WebSocket handshake verification).
    /// </summary>
    public string NodeId => _configService.Config?.Node?.NodeId ?? string.Empty;

    // Variables for endpoint quality tracking
    private class EndpointQualityState
    {
        public string Endpoint { get; set; } = "";
        public int SuccessCount { get; set; }
        public int FailureCount { get; set; }
        public DateTime LastSuccessAt { get; set; } = DateTime.MinValue;
        public DateTime LastFailureAt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The default of 50 is replaced by GetOrCreateEndpointQuality. The success and failure
        /// methods keep Score within 0..100.
        /// </summary>
        public int Score { get; set; } = 50; // 0-100 scale, higher is better
        public double AverageRttMs { get; set; } = -1; // RTT in milliseconds, -1 if unknown
        public int ConsecutiveFailures { get; set; }
        public double JitterMs { get; set; } = -1; // RTT jitter in milliseconds
        public System.Net.Sockets.AddressFamily AddressFamily { get; set; }
        public bool IsPublic { get; set; }
        public bool IsSameSubnet { get; set; }

        /// <summary>
        /// Returns true when this endpoint has failed 3+ consecutive times,
        /// indicating it's likely dead (peer offline, firewall, NAT change).
        /// </summary>
        public bool IsDegraded => ConsecutiveFailures >= 3;

        /// <summary>
        /// Compute composite effective score
        /// </summary>
        public double GetEffectiveScore()
        {
            // Worked example: Score 55, a failure 30 s ago with no success since, RTT 40 ms,
            // jitter 8 ms, public IPv4 gives 55 - 30 + 10 + 5 + 5 = 45.
            double score = Score;

            // Heavy penalty for consecutive failures (potentially offline peer)
            if (IsDegraded)
            {
                score -= 25;
            }

            // Penalty for stale state - endpoint hasn't succeeded recently
            if (LastSuccessAt > DateTime.MinValue && DateTime.UtcNow - LastSuccessAt > EndpointQualityExpiry)
            {
                // The stale penalty applies only after at least one success; a never-used endpoint
                // is not treated as stale.
                score -= 20;
            }

            // Penalty for recent failures
            if (LastFailureAt > LastSuccessAt && LastFailureAt > DateTime.MinValue)
            {
                // The recent-failure penalty applies only while the latest event is a failure. Any
                // later success cancels it.
                var failAge = DateTime.UtcNow - LastFailureAt;
                if (failAge < TimeSpan.FromMinutes(1))
                    score -= 30;
                else if (failAge < TimeSpan.FromMinutes(5))
                    score -= 15;
            }

            // Bonus/penalty for RTT
            if (AverageRttMs >= 0)
            {
                if (AverageRttMs < 10)
                    score += 20;
                else if (AverageRttMs < 50)
                    score += 10;
                else if (AverageRttMs < 100)
                    score += 0;
                else if (AverageRttMs < 200)
                    score -= 10;
                else
                    score -= 20;
            }

            // Bonus/penalty for jitter (connection stability)
            if (JitterMs >= 0)
            {
                if (JitterMs < 5)
                    score += 10;
                else if (JitterMs < 20)
                    score += 5;
                else if (JitterMs > 50)
                    score -= 10;
            }

            // Bonus for same subnet endpoint
            if (IsSameSubnet)
            {
                score += 15;
            }

            // Bonus for public IP over NAT endpoint
            if (IsPublic)
            {
                score += 5;
            }

            // Prefer public IPv6 over IPv4
            if (AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && IsPublic)
            {
                score += 10; // Give public IPv6 extra preference
            }

            // Clamped to 0..100, so heavily penalised endpoints all end up at 0 and can no longer
            // be ranked against one another.
            return Math.Max(0, Math.Min(100, score));
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="wireGuardService">WireGuard服务</param>
    /// <param name="configService">配置服务</param>
    /// <param name="routingService">路由服务</param>
    /// <param name="keyManager">密钥管理器</param>
    public NetworkManager(
        IWireGuardService wireGuardService,
        IConfigService configService,
        IRoutingService routingService,
        IKeyManager keyManager)
    {
        _wireGuardService = wireGuardService;
        _configService = configService;
        _routingService = routingService;
        _keyManager = keyManager;

        // Load peers state on startup
        LoadPeersState();
    }

    /// <summary>
    /// 创建虚拟接口
    /// </summary>
    /// <param name="virtualIp">虚拟IP地址</param>
    /// <param name="mtu">MTU值</param>
    /// <returns>创建任务</returns>
    public async Task CreateInterfaceAsync(string virtualIp, int mtu = 1420)
    {
        ThrowIfDisposed();

        // Use lock to prevent concurrent creation attempts
        if (!await _createInterfaceLock.WaitAsync(0))
        {
            // WaitAsync(0) does not wait. A second concurrent call returns here without an error
            // and without waiting for the first, so the caller cannot tell whether the interface
            // exists yet.
            Log.Warning("Interface creation already in progress");
            return;
        }

        // The lock order is _createInterfaceLock then _interfaceLock, the same as in
        // DeleteInterfaceAsync. Reversing it in either method could deadlock the two.
        try
        {
            // Then acquire the main interface lock
            await _interfaceLock.WaitAsync();

            var createSw = System.Diagnostics.Stopwatch.StartNew();
            var config = _configService.Config;
            // The name is taken from config on every create, replacing any name restored from the
            // state file or set by TrySetExistingInterface.
            _currentInterfaceName = config.Network.InterfaceName;

            Log.Information("Creating WireGuard interface {InterfaceName} with IP {VirtualIp}",
                _currentInterfaceName, virtualIp);

            // Build address list with dual-stack support
            var addressList = new List<string> { $"{virtualIp}/32" };

            // Add IPv6 address if configured
            var virtualIpv6 = config.Network.VirtualIpv6;
            var cidrV6 = config.Network.CidrV6;

            if (!string.IsNullOrEmpty(virtualIpv6))
            {
                addressList.Add($"{virtualIpv6}/128");
                Log.Information("Adding IPv6 address {Ipv6}/128 to interface (cidrV6={CidrV6State})",
                    virtualIpv6, string.IsNullOrEmpty(cidrV6) ? "empty" : cidrV6);
            }

            // Get or generate the private key
            var identity = await _keyManager.GenerateOrLoadKeysAsync();
            var privateKey = identity.PrivateKey;
            Log.Information("CreateInterfaceAsync: NodeId={NodeId}, PublicKey={PubKey}",
                identity.NodeId, identity.PublicKey.Substring(0, Math.Min(20, identity.PublicKey.Length)));

            // Check config state
            var cfgPrivKey = _configService.Config.Node.PrivateKey;
            Log.Information("CreateInterfaceAsync: config.Node.PrivateKey is {ConfigKeyState} (len={ConfigKeyLen})",
                string.IsNullOrEmpty(cfgPrivKey) ? "EMPTY" : "PRESENT", cfgPrivKey?.Length ?? 0);

            var interfaceConfig = new WireGuardInterfaceConfig
            {
                PrivateKey = privateKey,
                Address = string.Join(",", addressList),
                Mtu = mtu
            };

            // Inject DNS server address for Magic DNS
            if (config.Network.MagicDns.Enabled)
            {
                interfaceConfig.Dns.Add("127.0.0.1");

                // On Linux kernel WireGuard, interface DNS is applied via wg-quick.
                if (_wireGuardService is LinuxKernelWireGuardService)
                {
                    Log.Information(
                        "Linux kernel WireGuard mode: interface DNS 127.0.0.1 injected, " +
                        "will take effect via wg-quick with systemd-resolved");
                }
            }

            await _wireGuardService.CreateInterfaceAsync(_currentInterfaceName, interfaceConfig);

            // Configure the STUN targets of the configured DERP servers onto the
            // WireGuard socket.
            try
            {
                // STUN setup is best-effort. Targets without a hostname or a positive port are
                // skipped, duplicates are compared case-insensitively, and any failure is only
                // logged while creation continues.
                var stunTargets = new List<string>();
                var derpServers = config.Derp?.Servers;
                if (derpServers != null)
                {
                    foreach (var srv in derpServers)
                    {
                        if (!string.IsNullOrWhiteSpace(srv.Hostname) && srv.StunPort > 0)
                        {
                            var target = $"{srv.Hostname}:{srv.StunPort}";
                            if (!stunTargets.Contains(target, StringComparer.OrdinalIgnoreCase))
                            {
                                stunTargets.Add(target);
                            }
                        }
                    }
                }
                if (stunTargets.Count > 0)
                {
                    _wireGuardService.SetStunServers(_currentInterfaceName, stunTargets);
                    Log.Information("Configured {Count} STUN target(s) on WireGuard socket: {Targets}",
                        stunTargets.Count, string.Join(", ", stunTargets));
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to configure STUN targets on WireGuard socket");
            }

            Log.Information("[ConnectTiming][Service] phase=tun-create elapsedMs={Ms}", createSw.ElapsedMilliseconds);

            await _wireGuardService.SetInterfaceUpAsync(_currentInterfaceName);
            Log.Information("[ConnectTiming][Service] phase=interface-up elapsedMs={Ms} (tun-create {TunMs}ms)",
                createSw.ElapsedMilliseconds, createSw.ElapsedMilliseconds);

            // Configure routing for the virtual network
            var beforeRouting = createSw.ElapsedMilliseconds;
            // Routing runs before the config save, so Config.Network.VirtualIp may still hold the
            // previous address; virtualIp is passed explicitly for that reason. A routing failure
            // propagates and aborts the remaining steps.
            await ConfigureRoutingAsync(config, virtualIp);
            Log.Information("[ConnectTiming][Service] phase=configure-routes elapsedMs={Ms}",
                createSw.ElapsedMilliseconds - beforeRouting);

            Log.Information("Route configuration completed, saving configuration...");

            // Update configuration with the virtual IP
            config.Network.VirtualIp = virtualIp;
            await _configService.SaveConfigAsync(config);

            // Restore known peers onto the freshly created device
            var beforeRestore = createSw.ElapsedMilliseconds;
            // The new device starts with no peers, so cached peers are reinstalled after it is up
            // and routed. Starting monitoring again replaces and disposes any earlier timer.
            await RestorePeersToWireGuardAsync();
            Log.Information("[ConnectTiming][Service] phase=restore-peers elapsedMs={Ms}",
                createSw.ElapsedMilliseconds - beforeRestore);

            // Start endpoint health monitoring
            StartEndpointHealthMonitoring();

            createSw.Stop();
            Log.Information("[ConnectTiming][Service] phase=create-interface-total elapsedMs={Ms}",
                createSw.ElapsedMilliseconds);

            Log.Information("WireGuard interface created and up with dual-stack support");
        }
        finally
        {
            // Released in reverse order of acquisition.
            _interfaceLock.Release();
            _createInterfaceLock.Release();
        }
    }

    /// <summary>
    /// Restore the known peers (from memory or the peers-state.json file) to the WireGuard device.
    /// This is needed when recreating the interface because CreateInterfaceAsync
    /// creates a fresh device with no peers.
    /// </summary>
    private async Task RestorePeersToWireGuardAsync()
    {
        if (string.IsNullOrEmpty(_currentInterfaceName)) return;

        var peers = _peers.Values.ToList();
        if (peers.Count == 0)
        {
            Log.Debug("RestorePeersToWireGuard: disk cache empty, nothing to restore");
            return;
        }

        Log.Information("RestorePeersToWireGuard: restoring {Count} peers to WireGuard from memory/disk", peers.Count);
        var withEndpoint = 0;
        var derpOnly = 0;
        var skippedEmptyAllowedIps = 0;
        var failed = 0;

        // Peers are restored one by one. A failed add is counted and logged, and the remaining
        // peers are still attempted.
        foreach (var peer in peers)
        {
            // A peer with empty AllowedIps is skipped with a warning so the
            // rest of the cache can still restore.
            if (peer.AllowedIps == null || peer.AllowedIps.Count == 0)
            {
                skippedEmptyAllowedIps++;
                Log.Warning("RestorePeersToWireGuard: skipping peer {PubKeyPrefix}... with empty AllowedIps",
                    peer.PublicKey.Length > 8 ? peer.PublicKey[..8] : peer.PublicKey);
                continue;
            }

            try
            {
                // A cached endpoint without a fresh, healthy success record is not
                // restored as a direct hint; the peer is restored DERP-first instead.
                if (!string.IsNullOrEmpty(peer.Endpoint))
                {
                    // Endpoint quality is held only in memory and is not part of the saved state.
                    // After a restart no cached endpoint has a record, so every one is restored
                    // DERP-first.
                    var epq = GetEndpointQuality(peer.Endpoint);
                    // Fresh evidence means all of these: at least one success, fewer than 3
                    // consecutive failures, an effective score above 50, and a last success within
                    // EndpointQualityExpiry (10 minutes).
                    var hasFreshSuccess = epq != null
                        && epq.SuccessCount > 0
                        && !epq.IsDegraded
                        && epq.GetEffectiveScore() > 50
                        && DateTime.UtcNow - epq.LastSuccessAt <= EndpointQualityExpiry;
                    if (!hasFreshSuccess)
                    {
                        Log.Information(
                            "RestorePeersToWireGuard: peer {PubKeyPrefix}... endpoint {Endpoint} has no fresh success evidence (successes={Successes}, lastSuccess={LastSuccess}), restoring as DERP-first",
                            peer.PublicKey.Length > 8 ? peer.PublicKey[..8] : peer.PublicKey,
                            peer.Endpoint,
                            epq?.SuccessCount ?? 0,
                            epq?.LastSuccessAt == DateTime.MinValue ? "never" : epq?.LastSuccessAt.ToString("u"));
                        // The list holds the same objects as _peers, so clearing the endpoint here
                        // also changes the cached entry. Later saves and the committed-endpoint
                        // check in UpdatePeerAsync then see DERP.
                        peer.Endpoint = string.Empty;
                    }
                }

                await _wireGuardService.AddPeerAsync(_currentInterfaceName, peer);
                if (!string.IsNullOrEmpty(peer.Endpoint)) withEndpoint++; else derpOnly++;
            }
            catch (Exception ex)
            {
                failed++;
                Log.Warning(ex, "RestorePeersToWireGuard: failed to restore peer {PubKey}", peer.PublicKey);
            }
        }

        Log.Information(
            "RestorePeersToWireGuard: completed (P2P={WithEndpoint}, DERP-only={DerpOnly}, SkippedEmptyAllowedIps={Skipped}, Failed={Failed})",
            withEndpoint, derpOnly, skippedEmptyAllowedIps, failed);
    }

    /// <summary>
    /// Directly set the internal interface name without calling CreateInterfaceAsync.
    /// This is used when restoring existing interfaces from initial state detection.
    /// </summary>
    /// <param name="interfaceName">The actual WireGuard interface name</param>
    /// <returns>True if set successfully, false if an interface was already set</returns>
    public bool TrySetExistingInterface(string interfaceName)
    {
        // Takes no lock, restores no peers and starts no monitoring; only the name is recorded.
        if (string.IsNullOrEmpty(interfaceName))
        {
            return false;
        }

        if (!string.IsNullOrEmpty(_currentInterfaceName))
        {
            return false; // Already has an interface set
        }

        _currentInterfaceName = interfaceName;
        Log.Information("Restored existing interface state: {InterfaceName}", interfaceName);
        return true;
    }

    /// <summary>
    /// 删除虚拟接口
    /// </summary>
    /// <returns>删除任务</returns>
    public async Task DeleteInterfaceAsync()
    {
        ThrowIfDisposed();

        // Acquire creation lock first to prevent new connections during teardown
        await _createInterfaceLock.WaitAsync();
        // Unlike CreateInterfaceAsync, this waits for the lock, so a delete queued behind a create
        // runs after it.
        try
        {
            await _interfaceLock.WaitAsync();

            try
            {
                if (string.IsNullOrEmpty(_currentInterfaceName))
                {
                    Log.Warning("No interface to delete");
                    return;
                }

                Log.Information("Deleting WireGuard interface {InterfaceName}", _currentInterfaceName);

                // Clean up routes before deleting interface
                await _routingService.CleanupRoutesAsync();

                // Routes are removed before the interface goes down.
                await _wireGuardService.SetInterfaceDownAsync(_currentInterfaceName);
                await _wireGuardService.DeleteInterfaceAsync(_currentInterfaceName);

                // The peer cache is cleared but no save is requested, so the state file keeps the
                // previous peers until the next save.
                _peers.Clear();
                _currentInterfaceName = null;

                Log.Information("WireGuard interface deleted");
            }
            finally
            {
                _interfaceLock.Release();
            }
        }
        finally
        {
            _createInterfaceLock.Release();
        }
    }

    /// <summary>
    /// 添加对等节点
    /// </summary>
    /// <param name="peerInfo">对等节点信息</param>
    /// <returns>添加任务</returns>
    public async Task AddPeerAsync(PeerInfo peerInfo)
    {
        // Read the current interface name atomically
        var interfaceName = Volatile.Read(ref _currentInterfaceName);
        // Unlike UpdatePeerAsync, this throws when no interface exists. It installs the best
        // filtered candidate with no quality or probe checks and requests no save.
        if (string.IsNullOrEmpty(interfaceName))
        {
            throw new InvalidOperationException("Interface not created. Call CreateInterfaceAsync first.");
        }

        Log.Information("Adding peer {NodeId} with public key {PublicKey}",
            peerInfo.NodeId, peerInfo.PublicKey);

        // Build allowed IPs list (dual-stack support)
        var allowedIps = new List<string> { $"{peerInfo.VirtualIp}/32" };

        // Add IPv6 address if provided by server
        if (!string.IsNullOrEmpty(peerInfo.VirtualIpv6))
        {
            allowedIps.Add($"{peerInfo.VirtualIpv6}/128");
        }

        // Cross-network peers provide NetworkCidr alongside their mesh IP.
        // AllowedIps must include the peer's LAN so traffic to it goes through the tunnel.
        var isCrossNetworkPeer = !string.IsNullOrEmpty(peerInfo.NetworkCidr);
        if (isCrossNetworkPeer)
        {
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidr) && !allowedIps.Contains(peerInfo.NetworkCidr))
            {
                allowedIps.Add(peerInfo.NetworkCidr);
            }
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidrV6) && !allowedIps.Contains(peerInfo.NetworkCidrV6))
            {
                allowedIps.Add(peerInfo.NetworkCidrV6);
            }
        }

        if (peerInfo.IsSubnetRouter)
        {
            LogOverlappingLocalSubnets(peerInfo.SubnetCidr);
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                LogOverlappingLocalSubnets(cidr);
            }

            // v4 subnet route (singular field)
            if (!string.IsNullOrEmpty(peerInfo.SubnetCidr) && !allowedIps.Contains(peerInfo.SubnetCidr))
            {
                allowedIps.Add(peerInfo.SubnetCidr);
            }

            // dual-stack subnet routes (plural field)
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                if (!string.IsNullOrEmpty(cidr) && !allowedIps.Contains(cidr))
                {
                    allowedIps.Add(cidr);
                }
            }
        }

        // Exit Node AllowedIPs injection:
        // Peer is the locally selected exit node → add default routes
        var localExitNodeId = _configService.Config.Network.ExitNode.ExitNodeId;
        var localExitNodeVip = _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
        // Match by NodeId or by virtual IP
        var isLocalExitNodePeer = peerInfo.IsExitNode
            && _configService.Config.Network.ExitNode.UseExitNode
            && !string.IsNullOrEmpty(localExitNodeId)
            && (localExitNodeId == peerInfo.NodeId
                || (!string.IsNullOrEmpty(localExitNodeVip) && peerInfo.VirtualIp == localExitNodeVip));

        Log.Debug("[ExitNode-Diag] UpdatePeer peer={PeerId} peerVip={PeerVip} isExit={IsExit} localUseExit={UseExit} localExitId={ExitId} localExitVip={ExitVip} matched={Matched}",
            peerInfo.NodeId, peerInfo.VirtualIp, peerInfo.IsExitNode,
            _configService.Config.Network.ExitNode.UseExitNode, localExitNodeId, localExitNodeVip, isLocalExitNodePeer);

        if (isLocalExitNodePeer)
        {
            // Server-authoritative: this peer is the exit node → inject default routes
            allowedIps.Add("0.0.0.0/1");
            allowedIps.Add("128.0.0.0/1");
            allowedIps.Add("::/1");
            allowedIps.Add("8000::/1");
        }

        // With ExitNode.Enabled, only the peer matching the configured exit node ID or virtual IP
        // gets the four halves. The Contains checks stop duplicates when the server-side
        // match above already added them.
        if (_configService.Config.Network.ExitNode.Enabled
            && ((!string.IsNullOrEmpty(localExitNodeId) && localExitNodeId == peerInfo.NodeId)
                || (!string.IsNullOrEmpty(localExitNodeVip) && peerInfo.VirtualIp == localExitNodeVip)))
        {
            // Local intent: we are using an exit node → route all traffic via it (via tunnel)
            if (!allowedIps.Contains("0.0.0.0/1")) allowedIps.Add("0.0.0.0/1");
            if (!allowedIps.Contains("128.0.0.0/1")) allowedIps.Add("128.0.0.0/1");
            if (!allowedIps.Contains("::/1")) allowedIps.Add("::/1");
            if (!allowedIps.Contains("8000::/1")) allowedIps.Add("8000::/1");
        }

        // Create WireGuard peer
        var peer = new WireGuardPeer
        {
            PublicKey = peerInfo.PublicKey,
            AllowedIps = allowedIps
        };

        _peerCandidateEndpoints[peerInfo.PublicKey] = peerInfo.Endpoints.ToArray();

        // Select best endpoint with intelligent quality-based selection
        // In relay-only mode we pin every peer to DERP and never install any
        // direct endpoint, regardless of the candidates the server handed us.
        var bestEndpoint = IsRelayOnly ? null : SelectBestEndpoint(peerInfo.Endpoints, peerInfo.VirtualIp);
        if (!string.IsNullOrEmpty(bestEndpoint))
        {
            peer.Endpoint = bestEndpoint;
        }
        else if (IsRelayOnly)
        {
            Log.Information("Relay-only mode: peer {NodeId} kept on DERP relay, {Count} candidate endpoint(s) ignored",
                peerInfo.NodeId, peerInfo.Endpoints.Count);
        }

        // The cache is updated only after the device accepts the peer, so a device error leaves
        // _peers unchanged.
        await _wireGuardService.AddPeerAsync(interfaceName, peer);
        _peers[peerInfo.PublicKey] = peer;

        if (isCrossNetworkPeer)
        {
            await AddCrossNetworkRoutesAsync(peerInfo);
        }

        Log.Information("Peer {NodeId} added successfully with endpoint {Endpoint}",
            peerInfo.NodeId, peer.Endpoint ?? "(DERP relay)");
    }

    /// <summary>
    /// Add cross-network routes for a peer's network CIDR.
    /// After AddPeerAsync registers the route in WireGuard AllowedIps,
    /// this installs the corresponding OS network route so that packets destined
    /// for the peer's LAN are sent through the WireGuard interface.
    /// </summary>
    private async Task AddCrossNetworkRoutesAsync(PeerInfo peerInfo)
    {
        var actualInterfaceName = _currentInterfaceName;
        if (string.IsNullOrEmpty(actualInterfaceName)) return;

        var routesToAdd = new List<string>();
        // Only CIDRs not yet installed in this process are considered. A CIDR is recorded only
        // after its OS route is added, so a failed install is retried on the next add or update.
        lock (_routeLock)
        {
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidr) && !_addedCrossNetworkRoutes.Contains(peerInfo.NetworkCidr))
            {
                routesToAdd.Add(peerInfo.NetworkCidr);
            }
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidrV6) && !_addedCrossNetworkRoutes.Contains(peerInfo.NetworkCidrV6))
            {
                routesToAdd.Add(peerInfo.NetworkCidrV6);
            }
        }

        var trustedLan = CidrHelper.GetTrustedLanCidrs();
        // 排除任何与本机局域网重叠的远程网段，避免覆盖本地物理网络的路由。
        routesToAdd = routesToAdd.Where(r => !trustedLan.Any(local => CidrHelper.CidrsOverlap(r, local))).ToList();
        // CIDRs filtered out for overlapping the local LAN stay in the peer's AllowedIps; only the
        // OS route is skipped.
        if (routesToAdd.Count == 0)
        {
            Log.Debug("All cross-network routes overlap local LAN, skipping install for {NodeId}", peerInfo.NodeId);
        }

        foreach (var route in routesToAdd)
        {
            try
            {
                // Use the actual OS interface name for routing
                var actualName = await ResolveRoutableInterfaceNameAsync(actualInterfaceName);
                await _routingService.AddVirtualNetworkRouteAsync(route, actualName);
                lock (_routeLock)
                {
                    _addedCrossNetworkRoutes.Add(route);
                }
                Log.Information("Added cross-network route {Route} via interface {Interface}", route, actualName);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to add cross-network route {Route}, continuing", route);
            }
        }
    }

    /// <summary>
    /// 删除对等节点
    /// </summary>
    /// <param name="publicKey">对等节点公钥</param>
    /// <returns>删除任务</returns>
    public async Task RemovePeerAsync(string publicKey)
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            throw new InvalidOperationException("Interface not created. Call CreateInterfaceAsync first.");
        }

        Log.Information("Removing peer with public key {PublicKey}", publicKey);

        // The device is updated first; if removal throws, the peer stays cached. The save is
        // debounced.
        await _wireGuardService.RemovePeerAsync(_currentInterfaceName, publicKey);
        _peers.TryRemove(publicKey, out _);
        _peerCandidateEndpoints.TryRemove(publicKey, out _);

        // Save peer state after removal
        await SavePeersStateAsync();

        Log.Information("Peer removed successfully");
    }

    /// <summary>
    /// 更新对等节点
    /// </summary>
    /// <param name="peerInfo">对等节点信息</param>
    /// <returns>更新任务</returns>
    public async Task UpdatePeerAsync(PeerInfo peerInfo)
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            // No interface yet: persist the received peer metadata so the next
            // CreateInterfaceAsync can restore it.
            Log.Information("UpdatePeerAsync deferred: interface not created yet, persisting peer metadata for {NodeId} (Endpoint={Endpoint})",
                peerInfo.NodeId,
                peerInfo.Endpoints?.FirstOrDefault() ?? "(none)");
            await PersistPeerMetadataOnlyAsync(peerInfo);
            return;
        }

        Log.Debug("Updating peer {NodeId}", peerInfo.NodeId);

        // Log what the server is sending
        Log.Debug("UpdatePeerAsync: NodeId={NodeId}, VirtualIp={VirtualIp}, Endpoints={Endpoints}, NetworkCidr={NetworkCidr}, NetworkCidrV6={NetworkCidrV6}",
            peerInfo.NodeId, peerInfo.VirtualIp, string.Join(",", peerInfo.Endpoints), peerInfo.NetworkCidr, peerInfo.NetworkCidrV6);

        // Use the same allowed IPs logic as AddPeerAsync
        var allowedIps = new List<string> { $"{peerInfo.VirtualIp}/32" };

        // Add IPv6 address if provided by server
        if (!string.IsNullOrEmpty(peerInfo.VirtualIpv6))
        {
            allowedIps.Add($"{peerInfo.VirtualIpv6}/128");
        }

        // Cross-network peers provide NetworkCidr alongside their mesh IP.
        var isCrossNetworkPeer = !string.IsNullOrEmpty(peerInfo.NetworkCidr);
        if (isCrossNetworkPeer)
        {
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidr) && !allowedIps.Contains(peerInfo.NetworkCidr))
            {
                allowedIps.Add(peerInfo.NetworkCidr);
            }
            if (!string.IsNullOrEmpty(peerInfo.NetworkCidrV6) && !allowedIps.Contains(peerInfo.NetworkCidrV6))
            {
                allowedIps.Add(peerInfo.NetworkCidrV6);
            }
        }

        if (peerInfo.IsSubnetRouter)
        {
            LogOverlappingLocalSubnets(peerInfo.SubnetCidr);
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                LogOverlappingLocalSubnets(cidr);
            }

            // v4 subnet route (singular field)
            if (!string.IsNullOrEmpty(peerInfo.SubnetCidr) && !allowedIps.Contains(peerInfo.SubnetCidr))
            {
                allowedIps.Add(peerInfo.SubnetCidr);
            }

            // dual-stack subnet routes (plural field)
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                if (!string.IsNullOrEmpty(cidr) && !allowedIps.Contains(cidr))
                {
                    allowedIps.Add(cidr);
                }
            }
        }

        // Exit Node AllowedIPs injection (same logic as AddPeerAsync)
        var updLocalExitNodeId = _configService.Config.Network.ExitNode.ExitNodeId;
        var updLocalExitNodeVip = _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
        // Match by virtual IP OR NodeId — see AddPeerAsync.
        var updIsLocalExitNodePeer = peerInfo.IsExitNode
            && _configService.Config.Network.ExitNode.UseExitNode
            && !string.IsNullOrEmpty(updLocalExitNodeId)
            && (updLocalExitNodeId == peerInfo.NodeId
                || (!string.IsNullOrEmpty(updLocalExitNodeVip) && peerInfo.VirtualIp == updLocalExitNodeVip));

        Log.Debug("[ExitNode-Diag] UpdatePeer peer={PeerId} peerVip={PeerVip} isExit={IsExit} localUseExit={UseExit} localExitId={ExitId} localExitVip={ExitVip} matched={Matched}",
            peerInfo.NodeId, peerInfo.VirtualIp, peerInfo.IsExitNode,
            _configService.Config.Network.ExitNode.UseExitNode, updLocalExitNodeId, updLocalExitNodeVip, updIsLocalExitNodePeer);

        if (updIsLocalExitNodePeer)
        {
            // Server-authoritative: this peer is the exit node → inject default routes
            allowedIps.Add("0.0.0.0/1");
            allowedIps.Add("128.0.0.0/1");
            allowedIps.Add("::/1");
            allowedIps.Add("8000::/1");
        }

        if (_configService.Config.Network.ExitNode.Enabled
            && ((!string.IsNullOrEmpty(updLocalExitNodeId) && updLocalExitNodeId == peerInfo.NodeId)
                || (!string.IsNullOrEmpty(updLocalExitNodeVip) && peerInfo.VirtualIp == updLocalExitNodeVip)))
        {
            // Local intent: we are using an exit node → route all traffic via it (via tunnel)
            if (!allowedIps.Contains("0.0.0.0/1")) allowedIps.Add("0.0.0.0/1");
            if (!allowedIps.Contains("128.0.0.0/1")) allowedIps.Add("128.0.0.0/1");
            if (!allowedIps.Contains("::/1")) allowedIps.Add("::/1");
            if (!allowedIps.Contains("8000::/1")) allowedIps.Add("8000::/1");
        }

        // Create or update WireGuardPeer
        var peer = new WireGuardPeer
        {
            PublicKey = peerInfo.PublicKey,
            AllowedIps = allowedIps
        };

        _peerCandidateEndpoints[peerInfo.PublicKey] = peerInfo.Endpoints.ToArray();

        // Apply the same endpoint selection used during initial setup.
        var bestEndpoint = IsRelayOnly ? null : SelectBestEndpoint(peerInfo.Endpoints, peerInfo.VirtualIp);
        // "Explicit" means the server sent exactly one candidate and it survived every filter in
        // SelectBestEndpoint. Such an endpoint is installed without any quality evidence.
        var hasExplicitDirectEndpoint = peerInfo.Endpoints.Count == 1 && !string.IsNullOrEmpty(bestEndpoint);

        // Check current connected endpoint to preserve connection stability
        var committedEndpoint = _peers.TryGetValue(peerInfo.PublicKey, out var committedPeer)
            ? committedPeer.Endpoint ?? string.Empty
            : string.Empty;

        // Relay-only mode: force the peer back onto DERP regardless of any
        // previously-committed endpoint.
        if (IsRelayOnly)
        {
            peer.Endpoint = string.Empty;
            await _wireGuardService.UpdatePeerAsync(_currentInterfaceName, peer);
            _peers[peerInfo.PublicKey] = peer;
            if (!string.IsNullOrEmpty(committedEndpoint))
            {
                Log.Information("Relay-only mode: dropped direct endpoint {Endpoint} for peer {NodeId}, pinned to DERP relay",
                    committedEndpoint, peerInfo.NodeId);
            }
            return;
        }

        // While a direct-path probe is still in progress, keep the current
        // endpoint intact instead of re-deciding.
        var probeSuppression = GetPeerProbeSuppression(peerInfo.PublicKey);
        // GetPeerProbeSuppression returns zero on any error, so a failed lookup falls through to
        // the normal decision rather than freezing the endpoint.
        if (probeSuppression > TimeSpan.Zero)
        {
            var deviceEndpoint = GetCurrentDevicePeerEndpoint(peerInfo.PublicKey);
            // The device's live endpoint is preferred over the cached one, because the device may
            // be using a different address while the probe runs.
            peer.Endpoint = deviceEndpoint ?? committedEndpoint;
            Log.Debug("Peer {NodeId} probe/validation in progress ({Seconds:F0}s left), keeping current endpoint {Endpoint} without re-deciding",
                peerInfo.NodeId, probeSuppression.TotalSeconds, string.IsNullOrEmpty(peer.Endpoint) ? "(DERP relay)" : peer.Endpoint);
            await _wireGuardService.UpdatePeerAsync(_currentInterfaceName, peer);
            _peers[peerInfo.PublicKey] = peer;
            return;
        }

        if (hasExplicitDirectEndpoint)
        {
            peer.Endpoint = bestEndpoint;
            Log.Debug("Peer {NodeId} has explicit P2P endpoint {Endpoint}, using it directly", peerInfo.NodeId, bestEndpoint);
        }
        else if (!string.IsNullOrEmpty(bestEndpoint))
        {
            // A null status (peer unknown to the device) skips the first two branches and lands in
            // the "not connected" rule, which installs only verified endpoints.
            var transportStatus = _wireGuardService.GetPeerTransportStatus(_currentInterfaceName, peerInfo.PublicKey);
            
            // If currently DERP connected, don't switch to P2P unless endpoint has PROVEN record
            if (transportStatus is { IsDerpConnected: true, HasTransport: true })
            {
                // Upgrade only with a verified endpoint record, or when the DERP
                // session has been silent for more than 90 seconds.
                var derpHandshakeAge = DateTime.UtcNow - transportStatus.LastHandshake;
                var endpointQuality = GetEndpointQuality(bestEndpoint);
                var hasVerifiedP2PMapping = endpointQuality is not null
                    && endpointQuality.SuccessCount > 0
                    && !endpointQuality.IsDegraded
                    && endpointQuality.GetEffectiveScore() > 50;
                // Silence is measured from the latest of handshake, receive and transmit. Example:
                // a handshake 120 s ago but a packet received 30 s ago gives 30 s of silence. The
                // DERP session then counts as reusable, and an unverified endpoint is not tried.
                var lastTransportActivity = transportStatus.LastHandshake;
                if (transportStatus.LastRxTime > lastTransportActivity) lastTransportActivity = transportStatus.LastRxTime;
                if (transportStatus.LastTxTime > lastTransportActivity) lastTransportActivity = transportStatus.LastTxTime;
                var transportSilence = DateTime.UtcNow - lastTransportActivity;
                var derpCanBeReusable = transportSilence <= TimeSpan.FromSeconds(90);
                
                // A verified record wins even over a live DERP session. The upgrade is still
                // checked after 10 seconds and reverted if no new handshake follows.
                if (hasVerifiedP2PMapping)
                {
                    // PROVEN endpoint record: switch to P2P immediately
                    Log.Information("Peer {NodeId} P2P endpoint {Endpoint} has verified success record (score: {Score:F1}, successes: {Successes}), upgrading from DERP",
                        peerInfo.NodeId, bestEndpoint, endpointQuality!.GetEffectiveScore(), endpointQuality.SuccessCount);
                    peer.Endpoint = bestEndpoint;
                    ScheduleP2PUpgradeVerification(peerInfo.PublicKey, bestEndpoint);
                }
                else if (!derpCanBeReusable)
                {
                    // DERP transport is silent: try P2P, and fall back in
                    // ScheduleP2PUpgradeVerification if no new handshake proves the path.
                    Log.Information("Peer {NodeId} DERP session idle for {Idle}s (dying), attempting P2P upgrade to {Endpoint}",
                        peerInfo.NodeId, (int)transportSilence.TotalSeconds, bestEndpoint);
                    peer.Endpoint = bestEndpoint;
                    ScheduleP2PUpgradeVerification(peerInfo.PublicKey, bestEndpoint);
                }
                else
                {
                    // Check if endpoint has known degradation
                    if (endpointQuality != null && (endpointQuality.IsDegraded || endpointQuality.GetEffectiveScore() <= 50))
                    {
                        // Endpoint is known bad, keep the working DERP connection
                        peer.Endpoint = committedEndpoint; // Keep DERP
                        Log.Debug("Peer {NodeId} P2P endpoint {Endpoint} is degraded (score: {Score:F1}, consecutiveFailures: {Failures}), keeping DERP relay",
                            peerInfo.NodeId, bestEndpoint, endpointQuality.GetEffectiveScore(), endpointQuality.ConsecutiveFailures);
                    }
                    else
                    {
                        // DERP is healthy and endpoint unverified: keep DERP
                        peer.Endpoint = committedEndpoint;
                        Log.Debug("Peer {NodeId} keeping healthy DERP session (handshake {Age}s ago, endpoint {Endpoint} unverified), P2P upgrade deferred to probe/strategy verification",
                            peerInfo.NodeId, (int)derpHandshakeAge.TotalSeconds, bestEndpoint);
                    }
                }
            }
            else if (transportStatus != null && transportStatus.HasTransport && !transportStatus.IsDerpConnected)
            {
                // Already connected directly: keep the P2P endpoint
                peer.Endpoint = bestEndpoint;
                Log.Debug("Peer {NodeId} has an active direct session, keeping P2P endpoint {Endpoint}", peerInfo.NodeId, bestEndpoint);
            }
            else
            {
                // Not connected: only use a verified endpoint
                var endpointQuality = GetEndpointQuality(bestEndpoint);
                if (endpointQuality != null && endpointQuality.SuccessCount > 0 && !endpointQuality.IsDegraded && endpointQuality.GetEffectiveScore() > 50)
                {
                    peer.Endpoint = bestEndpoint;
                }
                else
                {
                    Log.Debug("Peer {NodeId} endpoint {Endpoint} unverified (successes={Successes}) and no active session context, keeping current endpoint {Current} until P2P strategy verifies it",
                        peerInfo.NodeId, bestEndpoint, endpointQuality?.SuccessCount ?? 0, string.IsNullOrEmpty(committedEndpoint) ? "(DERP relay)" : committedEndpoint);
                    peer.Endpoint = committedEndpoint;
                }
            }
        }

        // The device is updated before the change check, so the device is refreshed on every call
        // even when nothing is saved.
        await _wireGuardService.UpdatePeerAsync(_currentInterfaceName, peer);

        // Only persist when the committed endpoint or allowed IP set actually
        // changed for an existing peer.
        var configChanged = true;
        // This comparison must run before _peers is overwritten below. AllowedIps are compared in
        // order, so the order in which entries are added must stay stable between calls; otherwise
        // an unchanged peer looks changed and triggers a save. A peer with no cached entry always
        // counts as changed.
        if (_peers.TryGetValue(peerInfo.PublicKey, out var existingPeer))
        {
            // Null and empty endpoints compare equal, since both mean DERP relay.
            var endpointSame = string.Equals(
                existingPeer.Endpoint ?? string.Empty,
                peer.Endpoint ?? string.Empty,
                StringComparison.OrdinalIgnoreCase);
            var allowedIpsSame = existingPeer.AllowedIps.SequenceEqual(peer.AllowedIps);
            configChanged = !(endpointSame && allowedIpsSame);
        }

        _peers[peerInfo.PublicKey] = peer;

        if (isCrossNetworkPeer)
        {
            await AddCrossNetworkRoutesAsync(peerInfo);
        }

        if (configChanged)
        {
            await SavePeersStateAsync();
            Log.Information("Peer {NodeId} updated successfully (endpoint {Endpoint}, {RouteCount} allowed-ips)",
                peerInfo.NodeId, string.IsNullOrEmpty(peer.Endpoint) ? "(DERP relay)" : peer.Endpoint, peer.AllowedIps.Count);
        }
        else
        {
            Log.Debug("Peer {NodeId} unchanged, skipping state persist", peerInfo.NodeId);
        }
    }

    /// <summary>
    /// 获取所有对等节点
    /// </summary>
    /// <returns>对等节点列表</returns>
    public async Task<List<WireGuardPeer>> GetPeersAsync()
    {
        // Return cached peers first
        if (_peers.Count > 0)
        {
            // Once any peer is cached, the device is not queried, so this reflects cached rather
            // than live state.
            return _peers.Values.ToList();
        }

        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            return new List<WireGuardPeer>();
        }

        return await _wireGuardService.GetPeersAsync(_currentInterfaceName);
    }

    /// <summary>
    /// 获取接口状态（WireGuardInterfaceStatus）
    /// </summary>
    public async Task<WireGuardInterfaceStatus> GetInterfaceStatusAsync()
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            return new WireGuardInterfaceStatus();
        }

        return await _wireGuardService.GetInterfaceStatusAsync(_currentInterfaceName);
    }

    /// <summary>
    /// INetworkManager 接口适配方法 - 转换为 InterfaceStatus
    /// </summary>
    async Task<InterfaceStatus> INetworkManager.GetInterfaceStatusAsync()
    {
        var wgStatus = await GetInterfaceStatusAsync();
        return new InterfaceStatus
        {
            InterfaceName = _currentInterfaceName ?? string.Empty,
            VirtualIp = _configService.Config?.Network?.VirtualIp ?? string.Empty,
            Mtu = 0, // 客户端配置暂无 MTU 字段，使用默认值
            IsUp = wgStatus.IsUp,
            PeerCount = wgStatus.Peers?.Count ?? 0,
            BytesSent = 0,
            BytesReceived = 0
        };
    }

    /// <summary>
    /// INetworkManager 接口适配方法 - 检查虚拟接口是否存在
    /// </summary>
    async Task<bool> INetworkManager.InterfaceExistsAsync()
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            return false;
        }
        return await _wireGuardService.InterfaceExistsAsync(_currentInterfaceName);
    }

    /// <summary>
    /// Get transport status for a peer
    /// </summary>
    public PeerTransportStatus? GetPeerTransportStatus(string publicKey)
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            return null;
        }
        return _wireGuardService.GetPeerTransportStatus(_currentInterfaceName, publicKey);
    }

    /// <summary>
    /// Set WireGuard peer transport mode (DERP/TCP/WebSocket)
    /// </summary>
    public void SetPeerTransportMode(string publicKey, string mode)
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            Log.Warning("SetPeerTransportMode: no active interface, skipping");
            return;
        }

        var device = _wireGuardService.GetDevice(_currentInterfaceName);
        if (device == null)
        {
            Log.Warning("SetPeerTransportMode: device not found for {InterfaceName}", _currentInterfaceName);
            return;
        }

        // Decode the base64 publicKey back to 32-byte array for device.GetPeer()
        byte[] publicKeyBytes;
        try
        {
            // Invalid base64 is logged and nothing changes.
            publicKeyBytes = Convert.FromBase64String(publicKey);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "SetPeerTransportMode: invalid publicKey format");
            return;
        }

        var peer = device.GetPeer(publicKeyBytes);
        if (peer == null)
        {
            Log.Warning("SetPeerTransportMode: peer not found for {PublicKey}", publicKey);
            return;
        }

        // Reset all transport flags
        peer.IsDerpConnected = false;
        peer.IsTcpConnected = false;
        peer.IsWebSocketConnected = false;

        // Set the requested transport mode
        var normalizedMode = (mode ?? string.Empty).ToLowerInvariant();
        // All three flags were cleared first, so at most one is ever set. "none" or any
        // unrecognised mode leaves no flag set. Matching is case-insensitive.
        switch (normalizedMode)
        {
            case "derp":
                peer.IsDerpConnected = true;
                break;
            case "tcp":
                peer.IsTcpConnected = true;
                break;
            case "websocket":
                peer.IsWebSocketConnected = true;
                break;
            // "none" and other values leave all flags false
        }

        Log.Information("SetPeerTransportMode: peer {PublicKey} transport mode set to {Mode}",
            publicKey[..Math.Min(20, publicKey.Length)] + "...", normalizedMode);
    }

    /// <summary>
    /// Register a transport endpoint (e.g., "derp://pubkey/region-id" for DERP) as belonging
    /// to a peer, recording the endpoint → peer mapping for later lookup.
    /// For WebSocket transports the peer key is also remembered as the WebSocket peer key.
    /// </summary>
    public void RegisterTransportEndpoint(string publicKey, string endpoint, string transportType)
    {
        // For an endpoint key the last registration wins, and nothing here removes entries.
        if (string.IsNullOrEmpty(publicKey) || string.IsNullOrEmpty(endpoint))
        {
            return;
        }

        // Map endpoint → peer for lookup
        _endpointToPeerKey[endpoint] = publicKey;

        // For WebSocket transports, also record the peer key
        if (transportType.Equals("websocket", StringComparison.OrdinalIgnoreCase))
        {
            // Only the most recent WebSocket peer is remembered.
            _wsPeerKey = publicKey;
        }

        Log.Debug("[TRANSPORT-MAP] Registered {Endpoint} -> {PublicKey} ({Type})",
            endpoint, publicKey[..Math.Min(20, publicKey.Length)], transportType);
    }

    /// <summary>
    /// Look up a peer public key by endpoint string (e.g., "derp://pubkey/region").
    /// Returns the peer's WireGuard public key base64 string if known, or null.
    /// </summary>
    public string? LookupPeerByEndpoint(string endpoint)
    {
        return _endpointToPeerKey.GetValueOrDefault(endpoint);
    }

    /// <summary>
    /// Reverse lookup: given a raw IP address, find the WireGuard peer public key
    /// whose registered transport endpoint or configured peer endpoint has that host.
    /// Returns null when no peer matches the IP.
    /// </summary>
    public string? LookupPeerByIp(string ip)
    {
        if (string.IsNullOrEmpty(ip)) return null;

        // Registered transport endpoints are checked before configured peer endpoints, and the
        // first match found is returned.
        var normalizedIp = ip.Trim('[', ']');

        // 1) Check registered transport endpoints first — parse and compare host.
        foreach (var kvp in _endpointToPeerKey)
        {
            var host = ExtractHostFromEndpointKey(kvp.Key);
            if (string.Equals(host, normalizedIp, StringComparison.OrdinalIgnoreCase))
                return kvp.Value;
        }

        // 2) Fall back to configured peer endpoints.
        foreach (var peer in _peers.Values)
        {
            var endpoint = peer.Endpoint;
            if (string.IsNullOrEmpty(endpoint)) continue;
            var host = endpoint;
            var lastColon = host.LastIndexOf(':');
            if (lastColon > 0) host = host.Substring(0, lastColon);
            host = host.Trim('[', ']');
            if (string.Equals(host, normalizedIp, StringComparison.OrdinalIgnoreCase))
                return peer.PublicKey;
        }

        return null;
    }

    private static string ExtractHostFromEndpointKey(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint)) return string.Empty;

        // IPv6 in [::1]:51820 form
        if (endpoint.StartsWith('['))
        {
            var closing = endpoint.IndexOf(']');
            // "[]" or a missing closing bracket returns the input unchanged rather than an empty
            // host.
            return closing > 1 ? endpoint.Substring(1, closing - 1) : endpoint;
        }

        var colon = endpoint.LastIndexOf(':');
        return colon > 0 ? endpoint.Substring(0, colon) : endpoint;
    }

    /// <summary>
    /// Returns the peer public key (base64) last registered for a WebSocket transport,
    /// or null if none is known.
    /// </summary>
    public string? GetWebSocketPeerKey() => _wsPeerKey;

    /// <summary>
    /// Update the current interface's IPv6 address when the server assigns one
    /// after the client connected, so incoming IPv6 packets are delivered.
    /// </summary>
    public async Task UpdateInterfaceIPv6AddressAsync(string ipv6Address, int prefixLength)
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
        {
            Log.Warning("Cannot update IPv6 address: no active interface");
            return;
        }

        // Routing services that support hot updates own the OS address lifecycle.
        if (_routingService is IInterfaceV6AddressHotUpdater hotUpdater)
        {
            // The hot-update path returns early and skips both stale-address cleanup and the
            // device update.
            await hotUpdater.UpdateInterfaceAddressV6Async(_currentInterfaceName, ipv6Address, prefixLength);
            Log.Information(
                "Updated WireGuard interface IPv6 address to {Ipv6}/{Prefix} (hot update)",
                ipv6Address, prefixLength);
            return;
        }

        // Remove any previously-assigned mesh IPv6 addresses first, so the
        // interface ends up with only the new address.
        try
        {
            var meshCidrV6 = NetworkConfig.GetRoutingCidrV6ForNetwork(_configService.Config.Network.CidrV6);
            var existing = await _routingService.GetInterfaceAddressesAsync(_currentInterfaceName, true);
            foreach (var oldAddress in existing)
            {
                // Kept: link-local addresses (fe80 prefix or a %zone), the new address itself,
                // unparseable entries, and addresses outside the mesh IPv6 network. Only other
                // mesh addresses are removed.
                if (string.IsNullOrEmpty(oldAddress) || oldAddress.Contains('%') || oldAddress.StartsWith("fe80", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (string.Equals(oldAddress, ipv6Address, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!System.Net.IPAddress.TryParse(oldAddress, out var parsed))
                {
                    continue;
                }

                if (!CidrHelper.CidrContains(meshCidrV6, parsed))
                {
                    continue;
                }

                await _routingService.RemoveInterfaceAddressAsync(_currentInterfaceName, oldAddress);
                Log.Information(
                    "Removed stale IPv6 address {Old} from {Interface} (superseded by {New})",
                    oldAddress, _currentInterfaceName, ipv6Address);
            }
        }
        catch (Exception ex)
        {
            // Cleanup failures do not stop the update.
            Log.Debug(ex, "Failed to clean stale IPv6 addresses on {Interface}", _currentInterfaceName);
        }

        var device = _wireGuardService.GetDevice(_currentInterfaceName);
        if (device == null)
        {
            // Kernel WireGuard device doesn't exist as a userspace object.
            // IPv6 address is managed by the OS via routing service instead.
            Log.Information("WireGuard device not found for {InterfaceName} (kernel mode), " +
                "falling back to routing service for IPv6 update", _currentInterfaceName);

            // This fallback always uses /128, whatever prefixLength was given.
            await _routingService.ConfigureInterfaceIPAsync(_currentInterfaceName, ipv6Address, 128);
            Log.Information("Updated WireGuard interface IPv6 address to {Ipv6}/128 (routing service fallback)", ipv6Address);
            return;
        }

        device.UpdateIPv6Address(ipv6Address, prefixLength);
        Log.Information("Updated WireGuard interface IPv6 address to {Ipv6}/{Prefix}", ipv6Address, prefixLength);
    }

    public async Task<bool> EnsureInterfaceAddressAsync(string address, int prefixLength)
    {
        // Nothing to check counts as success.
        if (string.IsNullOrEmpty(_currentInterfaceName) || string.IsNullOrEmpty(address))
        {
            return true;
        }

        try
        {
            var realInterfaceName = await TunnelInterfaceLocator.ResolveAsync(
                _currentInterfaceName,
                address,
                _wireGuardService.GetActualInterfaceNameAsync);

            if (await _routingService.InterfaceHasAddressAsync(realInterfaceName, address))
            {
                return true;
            }

            // The family is chosen by whether the address contains a colon.
            var isIpv6 = address.Contains(':');

            Log.Warning("Virtual address {Ip} is missing on interface {Interface} (configured but not applied), pushing it down now",
                address, realInterfaceName);

            if (isIpv6)
            {
                // The IPv6 path uses the logical interface name, while both checks use the
                // resolved name.
                await UpdateInterfaceIPv6AddressAsync(address, prefixLength);
            }
            else
            {
                await _routingService.ConfigureInterfaceIPAsync(realInterfaceName, address, prefixLength);
            }

            // The result comes from this re-check, not from the push itself.
            var applied = await _routingService.InterfaceHasAddressAsync(realInterfaceName, address);
            if (applied)
            {
                Log.Information("Virtual address {Ip} successfully applied to interface {Interface}",
                    address, realInterfaceName);
            }
            else
            {
                Log.Warning("Virtual address {Ip} still missing on interface {Interface} after push — connectivity for this family may be broken",
                    address, realInterfaceName);
            }

            return applied;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to ensure virtual address {Ip} on interface {Interface}",
                address, _currentInterfaceName);
            return false;
        }
    }

    /// <summary>
    /// Get the current interface name
    /// </summary>
    public Task<string?> GetCurrentInterfaceNameAsync()
    {
        return Task.FromResult(_currentInterfaceName);
    }

    /// <summary>
    /// Ping a virtual IP; returns the round-trip time in milliseconds, or -1 on failure.
    /// </summary>
    public async Task<int> PingAsync(string virtualIp)
    {
        if (string.IsNullOrWhiteSpace(virtualIp))
        {
            return -1;
        }

        // Timeout 5000 ms, payload 32 bytes. 0 ms is a success; only -1 means failure.
        var reply = await IcmpEchoProbe.SendAsync(virtualIp, 5000, 32, null, CancellationToken.None).ConfigureAwait(false);
        return reply.Success ? Math.Max(0, reply.RoundtripTime) : -1;
    }

    /// <summary>
    /// 设置Magic DNS配置
    /// </summary>
    /// <param name="enabled">是否启用</param>
    /// <param name="suffix">域名后缀</param>
    /// <returns>设置任务</returns>
    public async Task SetMagicDnsAsync(bool enabled, string suffix)
    {
        var config = _configService.Config;
        // Only config is written here; the interface DNS entry is set in CreateInterfaceAsync.
        config.Network.MagicDns.Enabled = enabled;
        config.Network.MagicDns.Suffix = suffix;

        await _configService.SaveConfigAsync(config);
        Log.Information("Magic DNS set to {Enabled} with suffix {Suffix}", enabled, suffix);
    }

    /// <summary>
    /// 处理网络变化
    /// </summary>
    /// <param name="changes">网络变化列表</param>
    /// <returns>处理任务</returns>
    public async Task HandleNetworkChangesAsync(IEnumerable<LorroNex.Coordination.V1.NetworkChange> changes)
    {
        foreach (var change in changes)
        {
            // Each change is handled on its own, so a failure is logged and the next change still
            // runs. PeerAdded and PeerRemoved throw without an interface and end up here, while
            // PeerUpdated is stored for later. Other change types are ignored.
            try
            {
                switch (change.Type)
                {
                    case LorroNex.Coordination.V1.ChangeType.PeerJoined:
                        await AddPeerAsync(change.Peer);
                        break;
                    case LorroNex.Coordination.V1.ChangeType.PeerLeft:
                        await RemovePeerAsync(change.Peer.PublicKey);
                        break;
                    case LorroNex.Coordination.V1.ChangeType.PeerUpdated:
                        await UpdatePeerAsync(change.Peer);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error handling network change {ChangeType} for peer {NodeId}",
                    change.Type, change.Peer.NodeId);
            }
        }
    }

    /// <summary>
    /// Resolve the actual (OS-reported) name of this node's tunnel adapter, matching the
    /// virtual address it owns. Returns the logical name unchanged when nothing
    /// else can be discovered.
    /// </summary>
    private async Task<string> ResolveRoutableInterfaceNameAsync(string logicalName, string? virtualIpOverride = null)
    {
        // The override matters during interface creation, where the config's VirtualIp is saved
        // only after routing.
        var virtualIp = !string.IsNullOrEmpty(virtualIpOverride)
            ? virtualIpOverride
            : _configService.Config.Network.VirtualIp;

        var resolved = await TunnelInterfaceLocator.ResolveAsync(
            logicalName,
            virtualIp,
            _wireGuardService.GetActualInterfaceNameAsync);

        if (!string.Equals(resolved, logicalName, StringComparison.OrdinalIgnoreCase))
        {
            Log.Information(
                "Using actual interface name {ActualName} for routing (configured: {ConfiguredName})",
                resolved, logicalName);
        }
        else if (!TunnelInterfaceLocator.Exists(logicalName, out _))
        {
            // This only warns; the unresolved name is still returned and used.
            Log.Warning(
                "Cannot resolve a real OS interface name for {Logical}: route commands with this name will fail",
                logicalName);
        }

        return resolved;
    }

    /// <summary>
    /// Configure routing for the virtual network
    /// </summary>
    private async Task ConfigureRoutingAsync(ClientConfig config, string virtualIp)
    {
        try
        {
            // Enable IP forwarding if needed
            await _routingService.EnableIPForwardingAsync();

            // Resolve the ACTUAL interface name as reported by the OS, which may
            // differ from the configured WireGuard interface name.
            var actualInterfaceName = await ResolveRoutableInterfaceNameAsync(
                config.Network.InterfaceName, virtualIp);

            // Add route for the virtual network
            var subnetCidr = NetworkConfig.GetRoutingCidrForNetwork(config.Network.Cidr);

            // Stale loopback addresses and LAN-overriding routes for the mesh subnet are removed
            // before the mesh route is added.
            await _routingService.PurgeStaleLoopbackAddressesAsync(subnetCidr);

            // Remove any OS-level route that would send the mesh subnet onto the
            // physical LAN interface.
            var removedLanHijacks = await _routingService.RemoveLanOverridingRoutesAsync(
                actualInterfaceName, new[] { subnetCidr });
            if (removedLanHijacks > 0)
            {
                Log.Warning(
                    "Removed {Count} route(s) on {Interface} that were hijacking the local physical LAN",
                    removedLanHijacks, actualInterfaceName);
            }

            await _routingService.AddVirtualNetworkRouteAsync(subnetCidr, actualInterfaceName);

            // Add IPv6 route for the virtual network if enabled
            var cidrV6 = config.Network.CidrV6;

            // With IPv6 disabled, a previously configured IPv6 route is removed and none is added.
            if (!config.Network.Ipv6Enabled)
            {
                // IPv6 is disabled for this network: drop any stale IPv6 route.
                if (!string.IsNullOrEmpty(cidrV6))
                {
                    try { await _routingService.RemoveVirtualNetworkRouteAsync(cidrV6); }
                    catch (Exception ex) { Log.Debug(ex, "Failed to remove stale IPv6 route {CidrV6}", cidrV6); }
                    Log.Information(
                        "IPv6 is disabled for this network; stale IPv6 route {CidrV6} removed and not re-added",
                        cidrV6);
                }
                cidrV6 = null;
            }
            else if (string.IsNullOrEmpty(cidrV6))
            {
                // IPv6 enabled but no IPv6 CIDR assigned: fall back to a default prefix.
                cidrV6 = "fd9e:6f2c:3a08::/64";
            }

            if (!string.IsNullOrEmpty(cidrV6))
            {
                // IPv6 route failures are logged and skipped. IPv4 failures propagate through the
                // outer catch and abort CreateInterfaceAsync.
                try
                {
                    var meshCidrV6 = NetworkConfig.GetRoutingCidrV6ForNetwork(cidrV6);
                    await _routingService.AddVirtualNetworkRouteAsync(
                        meshCidrV6, actualInterfaceName);
                    // When the routing prefix differs from the network CIDR, both are routed.
                    if (!string.Equals(meshCidrV6, cidrV6, StringComparison.OrdinalIgnoreCase))
                    {
                        await _routingService.AddVirtualNetworkRouteAsync(
                            cidrV6, actualInterfaceName);
                    }
                    Log.Information("IPv6 routing configured for mesh subnet {SubnetV6} (network cidr {CidrV6})",
                        meshCidrV6, cidrV6);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to configure IPv6 routing for {SubnetV6}, continuing without IPv6 route",
                        cidrV6);
                }
            }

            Log.Information("Routing configured successfully for subnet {Subnet}", subnetCidr);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to configure routing");
            throw;
        }
    }

    /// <summary>
    /// Configure gateway and DNS IP addresses
    /// </summary>
    private async Task ConfigureGatewayAddressesAsync(ClientConfig config, string virtualIp)
    {
        try
        {
            var gatewayIp = NetworkConfig.GetGatewayIp(config.Network.Cidr);
            var dnsIp = NetworkConfig.GetDnsIp(config.Network.Cidr);
            var interfaceName = config.Network.InterfaceName;

            // Only add gateway address if it's not already the virtual IP
            if (virtualIp != gatewayIp)
            {
                Log.Information("Configuring gateway address {Gateway}/{Prefix} on interface {Interface}",
                    gatewayIp, 32, interfaceName);
                await _routingService.AddSecondaryAddressAsync(interfaceName, gatewayIp, 32);
            }
            else
            {
                Log.Information("Virtual IP {Ip} is the gateway address, skipping secondary address", 
                    gatewayIp);
            }

            // Only add DNS address if it's not already the virtual IP
            if (virtualIp != dnsIp)
            {
                Log.Information("Configuring DNS address {Dns}/{Prefix} on interface {Interface}",
                    dnsIp, 32, interfaceName);
                await _routingService.AddSecondaryAddressAsync(interfaceName, dnsIp, 32);
            }
            else
            {
                Log.Information("Virtual IP {Ip} is the DNS address, skipping secondary address", 
                    dnsIp);
            }

            Log.Information("Gateway addresses configured successfully");
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to configure gateway addresses, continuing without them");
        }
    }

    /// <summary>
    /// 清理资源
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
            return;

        // Set first so timer callbacks firing during disposal return without doing work.
        _disposed = true;

        try
        {
            // Flush any pending debounced save before we kill the timer, so
            // peer updates within the debounce window are not lost.
            try
            {
                // The flush must come before _saveFileLock is disposed, because the write needs
                // it. It blocks synchronously on the async write.
                FlushPeersStateAsync().GetAwaiter().GetResult();
                Log.Debug("Flushed pending peers state on dispose");
            }
            catch (Exception flushEx)
            {
                Log.Warning(flushEx, "Failed to flush peers state on dispose");
            }

            // The debounce timer was already disposed by the flush.
            var healthTimer = Interlocked.Exchange(ref _endpointHealthTimer, null);
            healthTimer?.Dispose();
            _interfaceLock?.Dispose();
            _createInterfaceLock?.Dispose();
            _saveFileLock?.Dispose();

            _peers.Clear();
            _endpointQuality.Clear();

            Log.Debug("NetworkManager disposed successfully");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error disposing NetworkManager");
        }
    }

    /// <summary>
    /// Returns null, which means DERP, for null or empty input or when no candidate survives.
    /// Filters run in order: address and range checks, IPv4 preference, private-LAN reachability,
    /// then quality ranking.
    /// </summary>
    private string? SelectBestEndpoint(IList<string>? endpoints, string peerVirtualIp = "")
    {
        if (endpoints == null || endpoints.Count == 0)
        {
            return null;
        }

        // Filter out endpoints in local subnet range
        var (virtualNetwork, virtualPrefix) = GetVirtualNetworkInfo();
        var validEndpoints = endpoints
            .Where(e => IsValidEndpoint(e, virtualNetwork, virtualPrefix))
            .ToList();

        // Prefer IPv4 candidates when at least one is available.
        if (validEndpoints.Any(e => !IsIpv6Endpoint(e)))
        {
            var droppedIpv6 = validEndpoints.Count;
            validEndpoints = validEndpoints.Where(e => !IsIpv6Endpoint(e)).ToList();
            if (validEndpoints.Count != droppedIpv6)
            {
                Log.Debug("Dropped {Count} IPv6 candidate(s): IPv4 candidates are available",
                    droppedIpv6 - validEndpoints.Count);
            }
        }
        else if (!CidrHelper.HasRoutableIpv6())
        {
            // No IPv4 candidates and IPv6 is not routable on this host — drop the IPv6 candidates.
            var droppedIpv6 = validEndpoints.Count;
            validEndpoints = validEndpoints.Where(e => !IsIpv6Endpoint(e)).ToList();
            if (validEndpoints.Count != droppedIpv6)
            {
                Log.Debug("Dropped {Count} IPv6 candidate(s): no routable IPv6 on this host",
                    droppedIpv6 - validEndpoints.Count);
            }
        }

        // Check LAN reachability:
        // 1. Non-private endpoints are kept
        // 2. Private endpoints are kept only if they lie in a trusted local LAN CIDR

        var trustedLanCidrs = GetTrustedLanCidrs();

        // Unparseable addresses, hostnames included, are dropped here even though IsValidEndpoint
        // let them through.
        var reachableEndpoints = validEndpoints.Where(e => IsPrivateCandidateReachable(e, trustedLanCidrs)).ToList();

        if (reachableEndpoints.Count == 0)
        {
            if (validEndpoints.Count > 0)
            {
                Log.Debug("Peer has {Count} private candidate(s) but none is in a trusted local LAN [{Lan}], falling back to DERP: {Endpoints}",
                    validEndpoints.Count, string.Join(",", trustedLanCidrs), string.Join(",", validEndpoints));
            }
            return null;
        }

        // A single survivor is returned without creating a quality record. Several are ranked in
        // this order: same subnet and not degraded first, then effective score, then any success,
        // then port equal to the configured listen port (51820 when unset), then same subnet, then
        // public, then lowest known RTT.
        endpoints = reachableEndpoints;

        // If only one endpoint after filtering, use it
        if (endpoints.Count == 1)
        {
            return endpoints[0];
        }

        // Prepare endpoint candidates with quality info
        var candidates = endpoints
            .Select(ep => new
            {
                Endpoint = ep,
                Address = ExtractAddressFromEndpoint(ep),
                Quality = GetOrCreateEndpointQuality(ep)
            })
            .Where(x => !string.IsNullOrEmpty(x.Address))
            .ToList();

        // Determine WireGuard listen port from config
        var wgListenPort = _configService.Config.Network?.ListenPort ?? 51820;

        // Select best endpoint based on quality score and constraints
        var bestCandidate = candidates
            .OrderByDescending(x => x.Quality.IsSameSubnet && !x.Quality.IsDegraded) // Same subnet is highest priority (unless degraded)
            .ThenByDescending(x => x.Quality.GetEffectiveScore())   // Composite effective score
            .ThenByDescending(x => x.Quality.SuccessCount > 0)      // Has successful connection records
            .ThenByDescending(x => ExtractPortFromEndpoint(x.Endpoint) == wgListenPort) // Matches WireGuard listen port
            .ThenByDescending(x => x.Quality.IsSameSubnet)          // Same subnet
            .ThenByDescending(x => x.Quality.IsPublic)              // Public IP
            .ThenBy(x => x.Quality.AverageRttMs >= 0 ? x.Quality.AverageRttMs : double.MaxValue) // Lowest RTT
            .First();

        Log.Debug("Selected best endpoint {Endpoint} for peer (score: {Score:F1}, family: {Family}, public: {IsPublic}, sameSubnet: {SameSubnet}, avgRtt: {Rtt}ms)",
            bestCandidate.Endpoint,
            bestCandidate.Quality.GetEffectiveScore(),
            bestCandidate.Quality.AddressFamily,
            bestCandidate.Quality.IsPublic,
            bestCandidate.Quality.IsSameSubnet,
            bestCandidate.Quality.AverageRttMs >= 0 ? bestCandidate.Quality.AverageRttMs.ToString("F1") : "N/A");

        return bestCandidate.Endpoint;
    }

    /// <summary>
    /// Get network information for the configured virtual subnet.
    /// </summary>
    private (System.Net.IPAddress NetworkAddress, int PrefixLength) GetVirtualNetworkInfo()
    {
        return NetworkConfig.ParseCidr(_configService.Config.Network.Cidr);
    }

    /// <summary>
    /// Check if an endpoint is valid (does not fall in the local virtual subnet)
    /// </summary>
    private bool IsValidEndpoint(string endpoint, System.Net.IPAddress virtualNetwork, int virtualPrefix)
    {
        // Rejects loopback, link-local, the mesh IPv4 subnet, the mesh IPv6 network and CGNAT.
        // Anything that fails to parse passes this check.
        var ip = ExtractAddressFromEndpoint(endpoint);
        if (string.IsNullOrEmpty(ip))
        {
            return false;
        }

        // Ignore loopback/link-local
        if (ip == "::1" || ip.StartsWith("127.") || ip.StartsWith("169.254.") || ip.StartsWith("fe80:"))
        {
            return false;
        }

        // Check if within local virtual subnet range
        if (System.Net.IPAddress.TryParse(ip, out var parsedIp))
        {
            // IPv4 check
            if (parsedIp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                if (IsInVirtualNetwork(parsedIp, virtualNetwork, virtualPrefix))
                {
                    return false;
                }
            }

            // IPv6 check
            var addressBytes = parsedIp.GetAddressBytes();
            if (parsedIp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                // Exclude addresses in the configured mesh IPv6 network
                if (IsInVirtualNetworkV6(parsedIp))
                {
                    return false;
                }

                // Link-local fe80::/10
                if (addressBytes[0] == 0xFE && (addressBytes[1] & 0xC0) == 0x80)
                {
                    return false;
                }
            }
            else // IPv4
            {
                // Check for CGNAT range 100.64.0.0/10
                if (addressBytes[0] == 100 && addressBytes[1] >= 64 && addressBytes[1] <= 127)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Check whether an IPv6 address belongs to the configured mesh IPv6 network.
    /// Returns false when Network.CidrV6 is empty or unparseable.
    /// </summary>
    private bool IsInVirtualNetworkV6(System.Net.IPAddress ip)
    {
        var cidrV6 = _configService.Config.Network.CidrV6;
        if (string.IsNullOrEmpty(cidrV6) || !cidrV6.Contains('/'))
        {
            return false;
        }

        var parts = cidrV6.Split('/');
        if (!System.Net.IPAddress.TryParse(parts[0], out var network))
        {
            return false;
        }

        if (network.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
        {
            return false;
        }

        // A prefix of 0 is rejected, so a "::/0" setting never marks every address as mesh.
        if (!int.TryParse(parts[1], out var prefix) || prefix <= 0 || prefix > 128)
        {
            return false;
        }

        var ipBytes = ip.GetAddressBytes();
        var netBytes = network.GetAddressBytes();
        // Example: /52 compares 6 whole bytes, then the 7th byte under mask 0xF0.
        var fullBytes = prefix / 8;
        var remainingBits = prefix % 8;

        for (var i = 0; i < fullBytes && i < 16; i++)
        {
            if (ipBytes[i] != netBytes[i])
            {
                return false;
            }
        }

        if (remainingBits > 0 && fullBytes < 16)
        {
            var mask = (byte)(0xFF << (8 - remainingBits));
            if ((ipBytes[fullBytes] & mask) != (netBytes[fullBytes] & mask))
            {
                return false;
            }
        }

        return true;
    }

    private List<string> GetTrustedLanCidrs()
    {
        // Delegates to CidrHelper.
        return CidrHelper.GetTrustedLanCidrs();
    }

    private bool IsPrivateCandidateReachable(string endpoint, List<string> trustedLanCidrs)
    {
        var ip = ExtractAddressFromEndpoint(endpoint);
        if (string.IsNullOrEmpty(ip))
        {
            return false;
        }

        if (!System.Net.IPAddress.TryParse(ip, out var parsedIp))
        {
            return false;
        }

        if (!CidrHelper.IsPrivateAddress(parsedIp))
        {
            // Non-private addresses are always treated as reachable; only private ones must lie in
            // a trusted LAN.
            return true;
        }

        foreach (var cidr in trustedLanCidrs)
        {
            if (CidrHelper.CidrContains(cidr, parsedIp))
            {
                return true;
            }
        }

        Log.Debug("Filtered out unreachable private endpoint {Endpoint} (not in trusted LAN [{Lan}])",
            endpoint, string.Join(",", trustedLanCidrs));
        return false;
    }

    private EndpointQualityState GetOrCreateEndpointQuality(string endpoint)
    {
        if (_endpointQuality.TryGetValue(endpoint, out var quality))
        {
            return quality;
        }

        // Create new quality state based on endpoint characteristics
        var ip = ExtractAddressFromEndpoint(endpoint);
        var isIpv6 = System.Net.IPAddress.TryParse(ip, out var parsedIp) &&
            parsedIp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
        // An unparseable address counts as public.
        var isPublic = !IsPrivateIpAddress(ip);

        // Determine same subnet by comparing with any local trusted LAN CIDR.
        var isSameSubnet = false;
        if (parsedIp != null)
        {
            var localLanCidrs = GetTrustedLanCidrs();
            foreach (var cidr in localLanCidrs)
            {
                if (CidrHelper.CidrContains(cidr, parsedIp))
                {
                    isSameSubnet = true;
                    break;
                }
            }
        }

        // Initial scores: same subnet 82, public IPv4 70+5 = 75, public IPv6 70, any other private
        // address 50. After the bonuses in GetEffectiveScore, a fresh same-subnet private IPv4
        // scores 97, public IPv4 80, public IPv6 85 and other private addresses 50.
        var newQuality = new EndpointQualityState
        {
            Endpoint = endpoint,
            AddressFamily = isIpv6 ? System.Net.Sockets.AddressFamily.InterNetworkV6 : System.Net.Sockets.AddressFamily.InterNetwork,
            IsPublic = isPublic,
            IsSameSubnet = isSameSubnet,
            // Calculate initial score for direct endpoints
            Score = (isSameSubnet ? 82 : isPublic ? 70 : 50) + (!isIpv6 && isPublic ? 5 : 0)
        };

        _endpointQuality[endpoint] = newQuality;
        return newQuality;
    }

    /// <summary>
    /// Record endpoint success for quality tracking
    /// </summary>
    public void RecordEndpointSuccess(string endpoint, double rttMs = -1)
    {
        if (_endpointQuality.TryGetValue(endpoint, out var quality))
        {
            // Only endpoints that already have a record are updated; unknown endpoints are
            // ignored. Each success adds 2, capped at 100.
            quality.SuccessCount++;
            quality.ConsecutiveFailures = 0;
            quality.LastSuccessAt = DateTime.UtcNow;
            // Gradually increase score on success (cap at 100)
            quality.Score = Math.Min(100, quality.Score + 2);
            // Track RTT if provided
            if (rttMs >= 0)
            {
                var oldRtt = quality.AverageRttMs;
                // The average is weighted 0.7 old to 0.3 new. Example: an average of 20 and a
                // sample of 40 gives 26. Jitter is the gap between the sample and the previous
                // average, smoothed the same way; the first gap (20 here) becomes the initial
                // jitter.
                quality.AverageRttMs = quality.AverageRttMs < 0 ? rttMs : quality.AverageRttMs * 0.7 + rttMs * 0.3;
                if (oldRtt >= 0)
                {
                    var diff = Math.Abs(rttMs - oldRtt);
                    quality.JitterMs = quality.JitterMs < 0 ? diff : quality.JitterMs * 0.7 + diff * 0.3;
                }
            }
        }
    }

    /// <summary>
    /// Enqueue a direct-path endpoint probe onto a WireGuard device.
    /// Returns whether the probe was accepted (caller can retry on rejection).
    /// </summary>
    public EndpointProbeResult ProbeEndpoint(string publicKey, string endpoint)
    {
        // Unsupported means no interface or no userspace device. Suppressed covers bad input,
        // filtered candidates, rejected probes and errors, such as invalid base64.
        if (string.IsNullOrEmpty(publicKey) || string.IsNullOrEmpty(endpoint))
            return EndpointProbeResult.Suppressed;

        if (string.IsNullOrEmpty(_currentInterfaceName))
            return EndpointProbeResult.Unsupported;

        try
        {
            var ip = ExtractAddressFromEndpoint(endpoint);
            var port = ExtractPortFromEndpoint(endpoint);
            if (string.IsNullOrEmpty(ip) || port <= 0)
                return EndpointProbeResult.Suppressed;
            if (!System.Net.IPAddress.TryParse(ip, out var parsedIp))
                return EndpointProbeResult.Suppressed;

            var device = _wireGuardService.GetDevice(_currentInterfaceName);
            if (device == null)
                return EndpointProbeResult.Unsupported;

            // Block probing private-network endpoints unless the candidate is
            // inside the local LAN, where P2P is viable.
            if (CidrHelper.IsPrivateAddress(parsedIp) && !IsLocalLanEndpoint(endpoint))
            {
                // Private candidates are probed only inside a trusted local LAN.
                Log.Debug("Skip probing private candidate {Endpoint}: not inside trusted LAN [{Lan}]",
                    endpoint, string.Join(",", CidrHelper.GetTrustedLanCidrs()));
                return EndpointProbeResult.Suppressed;
            }

            var publicKeyBytes = Convert.FromBase64String(publicKey);
            var isLocalLan = IsLocalLanEndpoint(endpoint);
            var enqueued = device.TryProbeEndpoint(publicKeyBytes, new System.Net.IPEndPoint(parsedIp, port), isLocalLan);
            return enqueued ? EndpointProbeResult.Started : EndpointProbeResult.Suppressed;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "ProbeEndpoint failed for {Endpoint}", endpoint);
            return EndpointProbeResult.Suppressed;
        }
    }

    private TimeSpan GetPeerProbeSuppression(string publicKey)
    {
        try
        {
            if (string.IsNullOrEmpty(_currentInterfaceName) || string.IsNullOrEmpty(publicKey))
                return TimeSpan.Zero;

            var device = _wireGuardService.GetDevice(_currentInterfaceName);
            if (device == null)
                return TimeSpan.Zero;

            var publicKeyBytes = Convert.FromBase64String(publicKey);
            return device.GetDirectPathSuppression(publicKeyBytes);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "GetPeerProbeSuppression failed for {Key}", publicKey);
            return TimeSpan.Zero;
        }
    }

    private string? GetCurrentDevicePeerEndpoint(string publicKey)
    {
        try
        {
            if (string.IsNullOrEmpty(_currentInterfaceName))
                return null;

            var device = _wireGuardService.GetDevice(_currentInterfaceName);
            return device?.GetPeer(Convert.FromBase64String(publicKey))?.Endpoint?.ToString();
        }
        catch
        {
            // Any failure yields null, and the caller falls back to the cached endpoint.
            return null;
        }
    }

    /// <summary>
    /// Check whether an endpoint is within any local trusted LAN CIDR.
    /// </summary>
    public bool IsLocalLanEndpoint(string endpoint)
    {
        var ip = ExtractAddressFromEndpoint(endpoint);
        if (string.IsNullOrEmpty(ip)) return false;
        if (!System.Net.IPAddress.TryParse(ip, out var parsed)) return false;
        // A public address is never local LAN, even when it lies inside a trusted CIDR.
        if (!CidrHelper.IsPrivateAddress(parsed)) return false;

        var trustedLanCidrs = CidrHelper.GetTrustedLanCidrs();
        foreach (var cidr in trustedLanCidrs)
        {
            if (CidrHelper.CidrContains(cidr, parsed))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Record endpoint failure for quality tracking
    /// </summary>
    public void RecordEndpointFailure(string endpoint)
    {
        if (_endpointQuality.TryGetValue(endpoint, out var quality))
        {
            // Unknown endpoints are ignored. A success resets ConsecutiveFailures but not the lost
            // score.
            quality.FailureCount++;
            quality.ConsecutiveFailures++;
            quality.LastFailureAt = DateTime.UtcNow;
            // Decrease score on failure, more aggressive after repeated failures
            var penalty = quality.ConsecutiveFailures >= 3 ? 20 : 10;
            // Example from 75: the first two failures cost 10 each (65, 55), and the third costs
            // 20 (35) and makes the endpoint degraded.
            quality.Score = Math.Max(0, quality.Score - penalty);
        }
    }

    /// <summary>
    /// Check if an endpoint is considered degraded (dead or failing)
    /// Returns true if consecutive failures >= 3, or if it has failures and score &lt;= 50
    /// </summary>
    public bool IsEndpointDegraded(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint))
            return false;

        if (!_endpointQuality.TryGetValue(endpoint, out var quality))
            return false;

        // An endpoint with no record is never degraded.
        return quality.IsDegraded || (quality.FailureCount > 0 && quality.GetEffectiveScore() <= 50);
    }

    /// <summary>
    /// Start periodic endpoint health monitoring and automatic reselection
    /// </summary>
    private void StartEndpointHealthMonitoring()
    {
        // The first tick comes 30 s after start and then every 30 s. A tick that is still running
        // makes the next one skip, and its flag is cleared in the tick's finally.
        var newTimer = new Timer(_ =>
        {
            if (_disposed)
                return;

            if (Interlocked.CompareExchange(ref _healthCheckRunning, 1, 0) != 0)
                return; // Already running, skip this cycle

            _ = RunEndpointHealthMonitoringTickAsync();
        }, null, EndpointHealthCheckInterval, EndpointHealthCheckInterval);

        var previousTimer = Interlocked.Exchange(ref _endpointHealthTimer, newTimer);
        previousTimer?.Dispose();
    }

    private async Task RunEndpointHealthMonitoringTickAsync()
    {
        // Removes records with no success and no failure within 10 minutes. This includes records
        // that never had either, because DateTime.MinValue is treated as long past, so a
        // candidate's record lasts at most one tick unless it is used. Removal runs before
        // reselection so dropped records cannot be chosen.
        try
        {
            // Cleanup stale endpoint quality records first
            foreach (var key in _endpointQuality
                .Where(kvp => (DateTime.UtcNow - kvp.Value.LastSuccessAt) > EndpointQualityExpiry &&
                              (DateTime.UtcNow - kvp.Value.LastFailureAt) > EndpointQualityExpiry)
                .Select(kvp => kvp.Key)
                .ToList())
            {
                _endpointQuality.TryRemove(key, out _);
            }

            // Then check quality and reselect if needed
            await CheckAndReselectEndpointsIfNeededAsync();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error during endpoint health monitoring timer callback");
        }
        finally
        {
            Interlocked.Exchange(ref _healthCheckRunning, 0);
        }
    }

    /// <summary>
    /// Check current endpoints and automatically reselect if quality has degraded significantly
    /// </summary>
    private async Task CheckAndReselectEndpointsIfNeededAsync()
    {
        if (string.IsNullOrEmpty(_currentInterfaceName))
            return;

        // The 20-second cooldown is shared by all peers and restarts only after a successful
        // switch. A peer on DERP (empty endpoint) is never considered here.
        if (DateTime.UtcNow - _lastEndpointReselection < EndpointReselectionCooldown)
            return;

        try
        {
            var peers = _peers.Values.ToList();
            foreach (var peer in peers)
            {
                if (!string.IsNullOrEmpty(peer.Endpoint) && !string.IsNullOrEmpty(ExtractAddressFromEndpoint(peer.Endpoint)))
                {
                    if (_endpointQuality.TryGetValue(peer.Endpoint, out var quality))
                    {
                        // Reselection needs both an effective score below 30 and more failures
                        // than successes over the record's lifetime.
                        var effectiveScore = quality.GetEffectiveScore();
                        // If endpoint has low score and high failure count, try to find better endpoint
                        if (effectiveScore < 30 && quality.FailureCount > quality.SuccessCount)
                        {
                            Log.Warning("Endpoint {Endpoint} for peer has low quality score ({Score:F1}), triggering reselection",
                                peer.Endpoint, effectiveScore);
                            var betterEndpoint = FindBetterEndpoint(peer);
                            if (!string.IsNullOrEmpty(betterEndpoint) && betterEndpoint != peer.Endpoint)
                            {
                                // The preshared key and keepalive are carried over, so only the
                                // endpoint changes.
                                var updatedPeer = new WireGuardPeer
                                {
                                    PublicKey = peer.PublicKey,
                                    PresharedKey = peer.PresharedKey,
                                    AllowedIps = peer.AllowedIps,
                                    Endpoint = betterEndpoint,
                                    PersistentKeepalive = peer.PersistentKeepalive
                                };
                                try
                                {
                                    await _wireGuardService.UpdatePeerAsync(_currentInterfaceName, updatedPeer);
                                    _peers[peer.PublicKey] = updatedPeer;
                                    _lastEndpointReselection = DateTime.UtcNow;
                                    Log.Information("Automatically switched endpoint for peer from {OldEndpoint} to {NewEndpoint} (score: {Score:F1})",
                                        peer.Endpoint, betterEndpoint, effectiveScore);
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, "Failed to switch endpoint for peer from {OldEndpoint} to {NewEndpoint}",
                                        peer.Endpoint, betterEndpoint);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error during endpoint health check and reselection");
        }
    }

    private string? FindBetterEndpoint(WireGuardPeer currentPeer)
    {
        // Find endpoints that have better scores than current one
        var trustedLanCidrs = GetTrustedLanCidrs();
        // When nothing qualifies, FirstOrDefault yields a default pair whose Key is null, which
        // the caller treats as "no alternative".
        return _endpointQuality
            .Where(kvp =>
            {
                var address = ExtractAddressFromEndpoint(kvp.Key);
                if (string.IsNullOrEmpty(address)) return false;
                if (!_peerCandidateEndpoints.TryGetValue(currentPeer.PublicKey, out var own) || !own.Contains(kvp.Key)) return false;
                // A candidate on the same address but a different port is not treated as an
                // alternative.
                if (address == ExtractAddressFromEndpoint(currentPeer.Endpoint ?? "")) return false;
                if (!IsPrivateCandidateReachable(kvp.Key, trustedLanCidrs)) return false;
                return kvp.Value.GetEffectiveScore() > 50;
            })
            .OrderByDescending(kvp => kvp.Value.GetEffectiveScore())
            .FirstOrDefault().Key; // Pick highest scoring alternative
    }

    private EndpointQualityState? GetEndpointQuality(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint)) return null;
        _endpointQuality.TryGetValue(endpoint, out var quality);
        return quality;
    }

    private void ScheduleP2PUpgradeVerification(string peerPublicKey, string endpoint)
    {
        var upgradeStartedAt = DateTime.UtcNow;

        _ = Task.Run(async () =>
        {
            try
            {
                // The verdict is taken 10 s after the upgrade was scheduled.
                await Task.Delay(P2PUpgradeVerifyTimeout);

                if (_disposed || string.IsNullOrEmpty(_currentInterfaceName))
                {
                    return;
                }

                // If the cached endpoint changed in the meantime, a newer decision owns the peer
                // and this check does nothing.
                if (!_peers.TryGetValue(peerPublicKey, out var currentPeer)
                    || currentPeer.Endpoint != endpoint)
                {
                    return;
                }

                var status = _wireGuardService.GetPeerTransportStatus(_currentInterfaceName, peerPublicKey);
                // Without any transport there is no evidence either way, so neither success nor
                // failure is recorded.
                if (status == null || !status.HasTransport)
                {
                    return;
                }

                // A handshake after the upgrade started proves the direct path.
                if (status.LastHandshake > upgradeStartedAt)
                {
                    // The RTT sample is the time from scheduling to the handshake. Example: a
                    // handshake 180 ms after scheduling records 180 ms.
                    RecordEndpointSuccess(endpoint, (status.LastHandshake - upgradeStartedAt).TotalMilliseconds);
                    return;
                }

                RecordEndpointFailure(endpoint);
                Log.Warning(
                    "P2P upgrade to {Endpoint} produced no handshake within {Timeout}s, reverting to DERP relay",
                    endpoint, (int)P2PUpgradeVerifyTimeout.TotalSeconds);

                // On failure the endpoint is emptied, returning the peer to DERP relay. Success or
                // failure is recorded only if a quality record still exists.
                var reverted = new WireGuardPeer
                {
                    PublicKey = currentPeer.PublicKey,
                    PresharedKey = currentPeer.PresharedKey,
                    AllowedIps = currentPeer.AllowedIps,
                    Endpoint = string.Empty,
                    PersistentKeepalive = currentPeer.PersistentKeepalive
                };
                await _wireGuardService.UpdatePeerAsync(_currentInterfaceName, reverted);
                _peers[peerPublicKey] = reverted;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "P2P upgrade verification failed for endpoint {Endpoint}", endpoint);
            }
        });
    }

    private static string ExtractAddressFromEndpoint(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint))
            return string.Empty;

        if (endpoint.StartsWith('['))
        {
            var endIdx = endpoint.IndexOf(']');
            if (endIdx < 0) return string.Empty;
            return endpoint.Substring(1, endIdx - 1);
        }

        var colonIdx = endpoint.LastIndexOf(':');
        if (colonIdx <= 0) return string.Empty;

        return endpoint.Substring(0, colonIdx);
    }

    private static bool IsIpv6Endpoint(string endpoint)
    {
        var address = ExtractAddressFromEndpoint(endpoint);
        return !string.IsNullOrEmpty(address)
            && System.Net.IPAddress.TryParse(address, out var ip)
            && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
    }

    private static int ExtractPortFromEndpoint(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint)) return -1;

        if (endpoint.StartsWith('['))
        {
            var endIdx = endpoint.IndexOf(']');
            if (endIdx < 0) return -1;
            var rest = endpoint.Substring(endIdx + 1);
            if (!rest.StartsWith(':')) return -1;
            if (!int.TryParse(rest.Substring(1), out var ipv6Port)) return -1;
            return ipv6Port;
        }

        var colonIdx = endpoint.LastIndexOf(':');
        // A trailing colon or a missing port gives -1. So do "[::1]" and any non-numeric port.
        if (colonIdx <= 0 || colonIdx == endpoint.Length - 1) return -1;

        if (!int.TryParse(endpoint.Substring(colonIdx + 1), out var port)) return -1;
        return port;
    }

    private bool IsInVirtualNetwork(System.Net.IPAddress address, System.Net.IPAddress network, int prefixLength)
    {
        // Check if address family matches
        if (address.AddressFamily != network.AddressFamily)
        {
            return false;
        }

        // Example: /10 compares 1 whole byte, then the second under mask 0xC0. A prefix of 0
        // matches every address of the same family.
        var addressBytes = address.GetAddressBytes();
        var networkBytes = network.GetAddressBytes();

        if (addressBytes.Length != networkBytes.Length)
        {
            return false;
        }

        // Calculate how many bytes to compare based on prefix length
        var fullBytes = prefixLength / 8;
        var remainingBits = prefixLength % 8;

        // Compare full bytes
        for (int i = 0; i < fullBytes; i++)
        {
            if (addressBytes[i] != networkBytes[i])
            {
                return false;
            }
        }

        // Compare remaining bits if any
        if (remainingBits > 0 && fullBytes < addressBytes.Length)
        {
            var mask = (byte)(0xFF << (8 - remainingBits));
            if ((addressBytes[fullBytes] & mask) != (networkBytes[fullBytes] & mask))
            {
                return false;
            }
        }

        return true;
    }

    private bool IsPrivateIpAddress(string ipAddress)
    {
        if (!System.Net.IPAddress.TryParse(ipAddress, out var address))
        {
            return false;
        }

        // CGNAT counts as private too, and so do :: and ::1.
        var addressBytes = address.GetAddressBytes();

        if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
        {
            // IPv4 private ranges (RFC1918) plus CGNAT 100.64.0.0/10
            if (addressBytes[0] == 10) return true;
            // 172.16.0.0/12
            if (addressBytes[0] == 172 && (addressBytes[1] >= 16 && addressBytes[1] <= 31)) return true;
            // 192.168.0.0/16
            if (addressBytes[0] == 192 && addressBytes[1] == 168) return true;
            // 100.64.0.0/10
            if (addressBytes[0] == 100 && (addressBytes[1] >= 64 && addressBytes[1] <= 127)) return true;
        }
        else if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
        {
            // IPv6 private ranges (unique local and link local)
            // Unique Local: fc00::/7 (first byte: 0xfc, 0xfd)
            if (addressBytes[0] == 0xfc || addressBytes[0] == 0xfd)
            {
                return true;
            }

            // Link local: fe80::/10 (first byte: 0xfe, second byte: 0x80)
            if (addressBytes[0] == 0xfe && addressBytes[1] == 0x80)
            {
                return true;
            }

            // Loopback: ::1
            if (address.Equals(System.Net.IPAddress.IPv6Loopback))
            {
                return true;
            }

            // Check for unspecified address (::)
            if (address.Equals(System.Net.IPAddress.IPv6Any))
            {
                return true;
            }
        }

        return false;
    }

    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(NetworkManager));
        }
    }

    /// <summary>
    /// Writes are debounced. Each call restarts a 2-second one-shot timer. Once the first request
    /// of a burst is more than 5 seconds old, the next call writes immediately instead. Example:
    /// calls at 0, 1, 2, 3, 4, 5 and 6 s keep pushing the timer back, until the call at 6 s sees a
    /// 6-second-old burst and writes inline. A burst that stops earlier is written 2 s after its
    /// last call. Only the forced path awaits the write; the debounced path returns at once.
    /// </summary>
    private async Task SavePeersStateAsync()
    {
        lock (_saveStateLock)
        {
            _hasPendingSave = true;

            // Track when the first debounced save was requested in this burst
            if (_firstPendingSaveTime == DateTime.MinValue)
            {
                _firstPendingSaveTime = DateTime.UtcNow;
            }

            // If we've been accumulating saves for longer than MaxSaveDelay,
            // force an immediate write to prevent indefinite deferral during
            // continuous peer activity.
            var forceImmediate = !_firstPendingSaveTime.Equals(DateTime.MinValue)
                && (DateTime.UtcNow - _firstPendingSaveTime) > MaxSaveDelay;

            // The forced path drops the pending timer so the same burst is not written twice. The
            // burst clock starts again with the next call.
            if (forceImmediate)
            {
                _firstPendingSaveTime = DateTime.MinValue;
                _saveDebounceTimer?.Dispose();
                _saveDebounceTimer = null;
            }
            else
            {
                _saveDebounceTimer?.Dispose();
                _saveDebounceTimer = new Timer(_ =>
                {
                    if (_disposed)
                        return;

                    // The timer callback skips its run while a debounced write is still in
                    // progress. The flag is cleared in RunDebouncedSaveAsync's finally.
                    if (Interlocked.CompareExchange(ref _debouncedSaveRunning, 1, 0) != 0)
                        return; // Already running, skip this cycle

                    _ = RunDebouncedSaveAsync();
                }, null, SaveDebounceInterval, Timeout.InfiniteTimeSpan);

                return;
            }
        }

        Log.Debug("SavePeersState: forcing write (debounce exceeded max delay {MaxDelay}s)",
            MaxSaveDelay.TotalSeconds);
        await SavePeersStateCoreAsync();
    }

    private async Task RunDebouncedSaveAsync()
    {
        try
        {
            lock (_saveStateLock)
            {
                // The burst start is reset before writing, so calls that arrive during the write
                // begin a new burst instead of counting toward this one.
                _firstPendingSaveTime = DateTime.MinValue;
            }
            await SavePeersStateCoreAsync();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Debounced save failed");
        }
        finally
        {
            Interlocked.Exchange(ref _debouncedSaveRunning, 0);
        }
    }

    /// <summary>
    /// Store peer metadata in memory and the persisted peers-state.json without
    /// touching the WireGuard device. Used when UpdatePeerAsync arrives
    /// while no interface exists; the next CreateInterfaceAsync restores
    /// these peers.
    /// </summary>
    private async Task PersistPeerMetadataOnlyAsync(PeerInfo peerInfo)
    {
        if (peerInfo == null || string.IsNullOrEmpty(peerInfo.PublicKey))
        {
            return;
        }

        // A peer without a virtual IP would have empty AllowedIps and be skipped on restore
        // anyway.
        if (string.IsNullOrEmpty(peerInfo.VirtualIp))
        {
            Log.Warning("PersistPeerMetadataOnly: skipping peer with empty VirtualIp (NodeId={NodeId}, PublicKey={PublicKeyPrefix}...)",
                peerInfo.NodeId, peerInfo.PublicKey.Length > 8 ? peerInfo.PublicKey[..8] : peerInfo.PublicKey);
            return;
        }

        // No exit-node ranges are added here; UpdatePeerAsync adds them once an interface exists.
        var allowedIps = new List<string>();
        if (!string.IsNullOrEmpty(peerInfo.VirtualIp))
        {
            allowedIps.Add($"{peerInfo.VirtualIp}/32");
        }
        if (!string.IsNullOrEmpty(peerInfo.VirtualIpv6))
        {
            allowedIps.Add($"{peerInfo.VirtualIpv6}/128");
        }

        if (!string.IsNullOrEmpty(peerInfo.NetworkCidr) && !allowedIps.Contains(peerInfo.NetworkCidr))
        {
            allowedIps.Add(peerInfo.NetworkCidr);
        }
        if (!string.IsNullOrEmpty(peerInfo.NetworkCidrV6) && !allowedIps.Contains(peerInfo.NetworkCidrV6))
        {
            allowedIps.Add(peerInfo.NetworkCidrV6);
        }

        if (peerInfo.IsSubnetRouter)
        {
            LogOverlappingLocalSubnets(peerInfo.SubnetCidr);
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                LogOverlappingLocalSubnets(cidr);
            }

            if (!string.IsNullOrEmpty(peerInfo.SubnetCidr) && !allowedIps.Contains(peerInfo.SubnetCidr))
            {
                allowedIps.Add(peerInfo.SubnetCidr);
            }
            foreach (var cidr in peerInfo.SubnetCidrs)
            {
                if (!string.IsNullOrEmpty(cidr) && !allowedIps.Contains(cidr))
                {
                    allowedIps.Add(cidr);
                }
            }
        }

        // The chosen endpoint is only a hint: RestorePeersToWireGuardAsync drops it unless it has
        // fresh success evidence.
        var validEndpoint = SelectBestEndpoint(peerInfo.Endpoints, peerInfo.VirtualIp ?? string.Empty);

        var peer = new WireGuardPeer
        {
            PublicKey = peerInfo.PublicKey,
            AllowedIps = allowedIps,
            PersistentKeepalive = 20
        };

        if (!string.IsNullOrEmpty(validEndpoint))
        {
            peer.Endpoint = validEndpoint;
        }

        _peers[peerInfo.PublicKey] = peer;

        await SavePeersStateAsync();
        Log.Debug("PersistPeerMetadataOnly: wrote peer {NodeId} (endpoint={Endpoint})",
            peerInfo.NodeId, validEndpoint ?? "(derp-only)");
    }

    private async Task FlushPeersStateAsync()
    {
        bool needsFlush;
        lock (_saveStateLock)
        {
            // Disposing the timer under the lock stops a debounced save from starting after the
            // flag is read. A write happens only if one was pending.
            _saveDebounceTimer?.Dispose();
            _saveDebounceTimer = null;
            needsFlush = _hasPendingSave;
            _hasPendingSave = false;
            _firstPendingSaveTime = DateTime.MinValue;
        }

        if (needsFlush)
        {
            await SavePeersStateCoreAsync();
        }
    }

    private async Task SavePeersStateCoreAsync()
    {
        var lockAcquired = false;
        try
        {
            await _saveFileLock.WaitAsync();
            lockAcquired = true;

            var dataDir = Path.GetDirectoryName(PeersStatePath);
            if (!string.IsNullOrEmpty(dataDir) && !Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }

            var stateData = new PeersStateData
            {
                InterfaceName = _currentInterfaceName,
                Peers = _peers.Values.ToList(),
                SavedAt = DateTime.UtcNow
            };

            var options = new JsonSerializerOptions { WriteIndented = true };
            var json = JsonSerializer.Serialize(stateData, options);

            // The JSON goes to a sibling temp file first and then replaces the state file. An
            // interrupted write therefore leaves the previous file readable rather than a
            // truncated one.
            var tempPath = PeersStatePath + ".tmp";
            var retry = 0;
            while (retry < 3)
            {
                try
                {
                    await using (var fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    await using (var writer = new StreamWriter(fs))
                    {
                        await writer.WriteAsync(json);
                    }

                    // Replace the state file with the temp file
                    if (File.Exists(PeersStatePath))
                    {
                        File.Replace(tempPath, PeersStatePath, null);
                    }
                    else
                    {
                        File.Move(tempPath, PeersStatePath);
                    }
                    // The pending flag is cleared only after a successful replace, so a failed
                    // write is still picked up by a later flush.
                    _hasPendingSave = false;
                    break;
                }
                catch (IOException) when (retry < 2)
                {
                    // Up to three attempts are made, with 50 ms and 100 ms pauses between them.
                    // The filter lets a third IOException escape to the general handler, which
                    // logs it and leaves _hasPendingSave set.
                    await Task.Delay(50 * (retry + 1));
                    retry++;
                }
            }
        }
        catch (ObjectDisposedException)
        {
            // NetworkManager already disposed
            return;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to save peers state");
        }
        finally
        {
            if (lockAcquired)
            {
                // Dispose flushes before disposing this lock, but a release that lands after
                // disposal is ignored rather than thrown.
                try { _saveFileLock.Release(); } catch (ObjectDisposedException) { }
            }
        }
    }

    /// <summary>
    /// Called from the constructor, so it never throws. Any error is logged and the cache stays
    /// empty.
    /// </summary>
    private void LoadPeersState()
    {
        try
        {
            if (!File.Exists(PeersStatePath))
            {
                return;
            }

            // Ignore the cache when the file was last written more than 24 hours ago.
            var fileInfo = new FileInfo(PeersStatePath);
            // Age is judged by the file's last write time, not by SavedAt. A file older than 24
            // hours is deleted and ignored, so a long-stopped client starts with no cached peers.
            if (fileInfo.LastWriteTimeUtc < DateTime.UtcNow.AddHours(-24))
            {
                Log.Information("Peers state file is older than 24 hours, ignoring stale cache");
                try { File.Delete(PeersStatePath); }
                catch (Exception ex) { Log.Debug(ex, "[NetworkManager] Failed to delete stale peers state file {Path}", PeersStatePath); }
                return;
            }

            string json;
            // FileShare.ReadWrite lets the read go ahead while another handle has the file open
            // for writing.
            using (var fs = new FileStream(PeersStatePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs))
            {
                json = reader.ReadToEnd();
            }

            var stateData = JsonSerializer.Deserialize<PeersStateData>(json);
            if (stateData?.Peers != null)
            {
                foreach (var peer in stateData.Peers)
                {
                    // Entries are keyed by public key, so a duplicate key in the file keeps the
                    // later entry.
                    _peers[peer.PublicKey] = peer;
                }

                // Restore interface name from state if available
                if (!string.IsNullOrEmpty(stateData.InterfaceName) && string.IsNullOrEmpty(_currentInterfaceName))
                {
                    // This runs from the constructor, so _currentInterfaceName is always empty
                    // here. Restoring it makes AddPeerAsync and UpdatePeerAsync treat an interface
                    // as present before CreateInterfaceAsync runs, and makes
                    // TrySetExistingInterface return false.
                    _currentInterfaceName = stateData.InterfaceName;
                    Log.Information("Restored interface name from state: {InterfaceName}", _currentInterfaceName);
                }

                Log.Information("Loaded {Count} peers from state file", _peers.Count);
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to load peers state");
        }
    }

    /// <summary>
    /// Warn at most once per interval per subnet about overlap with the local LAN,
    /// to help operators spot misconfigured overlaps.
    /// </summary>
    private void LogOverlappingLocalSubnets(string? remoteCidr)
    {
        if (string.IsNullOrEmpty(remoteCidr))
        {
            return;
        }

        // Warns at most once every 5 minutes per CIDR. The suppression is forgotten once the
        // overlap disappears.
        if (_overlapWarnedAt.TryGetValue(remoteCidr, out var last) && DateTime.UtcNow - last < OverlapWarningInterval)
        {
            return;
        }

        var overlapping = CidrHelper.FindOverlappingLocalSubnets(remoteCidr);
        if (overlapping.Count == 0)
        {
            // Subnet no longer overlaps anything we know about — forget the suppression
            // so the next overlap is reported immediately.
            _overlapWarnedAt.TryRemove(remoteCidr, out _);
            return;
        }

        _overlapWarnedAt[remoteCidr] = DateTime.UtcNow;
        Log.Warning(
            "Subnet route {Subnet} overlaps with local network [{Local}]: remote LAN and local LAN cannot be reliably reachable simultaneously, 建议调整一侧地址规划或更换子网网段",
            remoteCidr,
            string.Join(", ", overlapping));
    }
}
