using System.Runtime.InteropServices;
using System.Text.Json;
using Google.Protobuf;
using Grpc.Core;
using LorroNex.Client.Exceptions;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Platform;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Core.Services.Network.Routing;
using LorroNex.Client.Core.Utilities;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using LorroNex.Shared;
using Serilog;

namespace LorroNex.Client.Services;

public partial class NodeManager : INodeManager, IAsyncDisposable
{
    private async Task<bool> TryRefreshTokenAsync()
    {
        // WaitAsync(0) does not wait. A concurrent caller gets false at once, the same result as a
        // failed refresh, so callers cannot tell "busy" from "failed".
        if (!await _tokenRefreshExecuteLock.WaitAsync(0))
        {
            Log.Debug("Token refresh already in progress, skipping this call");
            return false;
        }

        try
        {
            // DateTime.MinValue means the breaker is closed. While the last failure is younger
            // than RefreshTokenCircuitBreakDuration, the method returns false with no network
            // call, leaving recovery to re-registration.
            if (_refreshTokenFailedAt != DateTime.MinValue &&
                DateTime.UtcNow - _refreshTokenFailedAt < RefreshTokenCircuitBreakDuration)
            {
                Log.Warning(
                    "RefreshToken circuit-breaker open (last failure {Elapsed}s ago < {Threshold}s), returning false directly, letting upper layer do auto re-registration",
                    (int)(DateTime.UtcNow - _refreshTokenFailedAt).TotalSeconds,
                    (int)RefreshTokenCircuitBreakDuration.TotalSeconds);
                return false;
            }

            const int maxRetries = 3;
            var hasSucceeded = false;

            for (var attempt = 1; attempt <= maxRetries; attempt++)
            {
                if (await RefreshTokenCoreAsync(ensureConnection: true))
                {
                    // Success closes the breaker.
                    _refreshTokenFailedAt = DateTime.MinValue;
                    hasSucceeded = true;
                    break;
                }

                Log.Warning("Token refresh attempt {Attempt} failed", attempt);

                // A permanent authentication failure returns without stamping
                // _refreshTokenFailedAt, so the breaker stays as it was.
                if (_authenticationPermanentlyFailed)
                {
                    Log.Warning("Authentication permanently failed, stopping token refresh retries");
                    return false;
                }

                // A failure on the first attempt stamps the failure time, which opens the breaker,
                // and hands over to re-registration.
                if (attempt == 1)
                {
                    Log.Warning("First token refresh attempt failed, stopping retries, upper layer (auto re-registration) will handle");
                    _refreshTokenFailedAt = DateTime.UtcNow;
                    return false;
                }

                if (attempt < maxRetries)
                {
                    await Task.Delay(TimeSpan.FromSeconds(attempt * 2));
                }
            }

            if (!hasSucceeded)
            {
                Log.Error("All token refresh attempts failed");
            }

            return hasSucceeded;
        }
        finally
        {
            // The release sits in the finally of a try that begins only after the lock was taken,
            // so a caller turned away at the WaitAsync(0) check never releases a count it does not
            // hold.
            _tokenRefreshExecuteLock.Release();
        }
    }

    private void ResetTokenRefreshCircuit()
    {
        if (_refreshTokenFailedAt != DateTime.MinValue)
        {
            Log.Information(
                "Resetting RefreshToken circuit breaker (last failure at {FailedAt:o}, elapsed {Elapsed}s)",
                _refreshTokenFailedAt,
                (int)(DateTime.UtcNow - _refreshTokenFailedAt).TotalSeconds);
        }
        _refreshTokenFailedAt = DateTime.MinValue;
    }

    private async Task<bool> RefreshTokenCoreAsync(bool ensureConnection)
    {
        var config = _configService.Config;

        if (string.IsNullOrEmpty(config.Control.RefreshToken))
        {
            Log.Warning("No refresh token available, cannot refresh token");
            return false;
        }

        try
        {
            // With ensureConnection false the client must already exist. With true, a missing
            // client is created with failover and given the current node token.
            if (ensureConnection && _coordinationClient == null)
            {
                var client = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync(CancellationToken.None);
                _coordinationClient = client;
                _coordinationClient.SetNodeToken(config.Control.NodeToken);
            }

            var refreshRequest = new RefreshTokenRequest
            {
                RefreshToken = config.Control.RefreshToken
            };

            var refreshResponse = await _coordinationClient!.RefreshTokenAsync(refreshRequest);

            // The response's refresh token replaces the stored one, so the config is saved before
            // the client switches tokens. A null ExpiresAt clears the stored expiry.
            config.Control.NodeToken = refreshResponse.AccessToken;
            config.Control.RefreshToken = refreshResponse.RefreshToken;
            config.Control.TokenExpiresAt = refreshResponse.ExpiresAt?.ToDateTime();

            await _configService.SaveConfigAsync(config);
            _coordinationClient.SetNodeToken(config.Control.NodeToken);

            Log.Information("Token refreshed, new expiry: {Expiry}", config.Control.TokenExpiresAt);
            return true;
        }
        catch (RpcException rpcEx) when (IsRefreshTokenExpiredError(rpcEx))
        {
            Log.Warning("Refresh token expired, auto re-registration will be triggered by reconnect logic: {Detail}",
                rpcEx.Status.Detail);
            return false;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Token refresh failed - Type: {Type} Message: {Message} Stack: {Stack}",
                ex.GetType().Name, ex.Message, ex.StackTrace);
            if (ex.InnerException != null)
            {
                Log.Error("Inner exception: {Inner}", ex.InnerException);
            }
            return false;
        }
    }

    private async Task ConfigureFirewallAsync(ClientConfig config)
    {
        try
        {
            var firewallService = FirewallServiceFactory.Create();
            if (firewallService == null)
            {
                Log.Debug("Firewall service not available for this platform");
                return;
            }

            var interfaceName = config.Network.InterfaceName;
            var listenPort = config.Network.ListenPort;
            var cidrV6 = config.Network.CidrV6;
            // The NAT source is the routing CIDR derived from the network CIDR, not the configured
            // CIDR as is.
            var natSourceCidr = NetworkConfig.GetRoutingCidrForNetwork(config.Network.Cidr);

            // Existing rules are reused only if their NAT source matches. Third-party
            // compatibility rules are still applied on each call.
            if (firewallService.RulesExist(listenPort))
            {
                if (firewallService.NatCidrMatches(natSourceCidr))
                {
                    Log.Debug("Firewall rules already exist, ensuring third-party compatibility rules");
                    await firewallService.ConfigureThirdPartyCompatAsync(interfaceName, cidrV6, natSourceCidr, listenPort);
                    return;
                }
                Log.Information("Firewall rules exist but NAT source cidr mismatch (expected {ExpectedCidr}), reconfiguring", natSourceCidr);
            }

            Log.Information("Configuring firewall rules for interface {InterfaceName} on port {Port}",
                interfaceName, listenPort);

            var success = await firewallService.ConfigureFirewallAsync(interfaceName, listenPort, cidrV6, natSourceCidr);

            if (success)
            {
                Log.Information("Firewall rules configured successfully");
            }
            else
            {
                Log.Warning("Failed to configure firewall rules. This may affect connectivity.");
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error configuring firewall rules");
        }
    }

    /// <summary>
    /// Errors are only logged, so StopAsync continues to delete the interface.
    /// </summary>
    private async Task CleanupFirewallAsync()
    {
        try
        {
            var firewallService = FirewallServiceFactory.Create();
            if (firewallService == null)
            {
                return;
            }

            Log.Information("Cleaning up firewall rules...");

            await firewallService.RemoveFirewallRulesAsync();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error cleaning up firewall rules");
        }
    }

    private bool IsStopFastPathDeduplicable()
    {
        if (Volatile.Read(ref _isStopping))
        {
            return true;
        }

        if (Status != NodeStatus.Disabled)
        {
            return false;
        }

        return _peerConnectionManager == null && _smartPathSelector == null && _heartbeatStream == null;
    }

#if LEGACY_PROTO
    public async Task StopAsync()
    {
        // Traffic reporting stops even when the fast path below skips the rest.
        StopTrafficAccountingReporting();

        // The fast path applies when a stop is already under way, or when the node is disabled and
        // the peer manager, path selector and heartbeat stream are already gone.
        if (IsStopFastPathDeduplicable())
        {
            Log.Debug("StopAsync fast-path: already stopped, skipping");
            return;
        }

        // Unregister happens while the client is still connected and before _isStopping is set. A
        // failure or timeout is logged and teardown continues.
        if (_coordinationClient != null)
        {
            try
            {
                await _coordinationClient.UnregisterAsync();
                Log.Information("Unregister completed");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Unregister failed or timed out");
            }
            ResetCrossNetworkRouteCache("unregistered");
        }

        // While this stays set, later StopAsync and DisposeAsync calls return through the fast
        // path.
        _isStopping = true;
        StopBackgroundReconnect();

        SetStatus(NodeStatus.Offline);

        // Components stop in this order: peers, path selector, NAT orchestrator, heartbeat stream,
        // then the coordination client. A failing StopAsync is logged, and Dispose and clearing
        // still run.
        if (_peerConnectionManager != null)
        {
            await _peerConnectionManager.StopInternalPeerDiscoveryAsync();
            try
            {
                await _peerConnectionManager.StopAsync();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to stop PeerConnectionManager (non-fatal), continuing");
            }
            _peerConnectionManager.Dispose();
            _peerConnectionManager = null;
        }

        if (_smartPathSelector != null)
        {
            try
            {
                await _smartPathSelector.StopAsync();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to stop SmartPathSelector (non-fatal), continuing");
            }
            _smartPathSelector.Dispose();
            _smartPathSelector = null;
        }

        if (_orchestrator != null)
        {
            try
            {
                await _orchestrator.StopAsync();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to stop NatTraversalOrchestrator (non-fatal), continuing");
            }
            _orchestrator.Dispose();
            _orchestrator = null;
        }

        if (_heartbeatStream != null)
        {
            // The handlers are detached before the stream stops, so nothing raised during shutdown
            // reaches this instance.
            _heartbeatStream.OnHeartbeatResponse -= OnHeartbeatResponse;
            _heartbeatStream.OnDisconnected -= OnHeartbeatDisconnected;
            _heartbeatStream.OnNatPortMappingChanged -= OnNatPortMappingChanged;
            _heartbeatStream.OnPortForwardsApplied -= OnPortForwardsApplied;
            _heartbeatStream.OnPolicyRulesApplied -= OnPolicyRulesApplied;
            _heartbeatStream.StopHeartbeat();
            _heartbeatStream.Dispose();
            _heartbeatStream = null;
        }

        if (_coordinationClient != null)
        {
            try
            {
                await _coordinationClient.DisconnectAsync();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to disconnect coordination client (non-fatal), continuing");
            }
            await _coordinationClient.DisposeAsync();
            _coordinationClient = null;
        }

        // HandleNodeDeletedAsync sets this flag and deletes the interface itself, so this branch
        // does no further network teardown.
        if (_isNodeDeleted)
        {
            Log.Information("Node was deleted, cleaning up firewall but keeping WireGuard interface");
        }
        else
        {
            if (_networkManager != null)
            {
                var config = _configService.Config;
                var isSubnetRouter = config.Network?.SubnetRouter?.Enabled == true;

                // A subnet router keeps its interface, NAT forwarding and firewall rules after
                // stop.
                if (isSubnetRouter)
                {
                    Log.Information("Subnet router node, keeping WireGuard interface alive");
                }
                else
                {
                    // The order is NAT forwarding off, firewall rules removed, then the interface
                    // deleted. Each step's failure is non-fatal.
                    try
                    {
                        await _networkManager.DisableNatForwardingAsync();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to disable NAT forwarding (non-fatal), continuing");
                    }

                    await CleanupFirewallAsync();

                    try
                    {
                        await _networkManager.DeleteInterfaceAsync();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to delete WireGuard interface (non-fatal), continuing");
                    }
                    ResetCrossNetworkRouteCache("interface deleted");
                }
            }
        }
    }
#endif

    /// <summary>
    /// Gets traffic stats from TrafficStatisticsMiddleware for heartbeat reporting.
    /// </summary>
    private (long BytesSent, long BytesReceived) GetTrafficStatsForHeartbeat()
    {
        // A missing middleware or a failing read reports zero, so the heartbeat always carries
        // numbers.
        if (_trafficMiddleware == null)
        {
            return (0, 0);
        }

        try
        {
            var summary = _trafficMiddleware.GetSummary();
            return (summary.TotalBytesSent, summary.TotalBytesReceived);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to get traffic stats for heartbeat");
            return (0, 0);
        }
    }

    /// <summary>
    /// Sources are gathered in this order: manual endpoint, orchestrator local candidates, STUN
    /// public endpoint, host addresses. Duplicates, compared ignoring case, keep their first
    /// position, so a manual endpoint is always reported first.
    /// </summary>
    private async Task<List<string>> GetAllEndpointsAsync()
    {
        var endpointSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var endpoints = new List<string>();

        var manualEndpoint = _configService.Config.Network?.PublicEndpoint;
        if (!string.IsNullOrWhiteSpace(manualEndpoint))
        {
            var trimmedManual = manualEndpoint.Trim();
            if (endpointSet.Add(trimmedManual))
            {
                endpoints.Add(trimmedManual);
                Log.Debug("Using manually configured public endpoint: {Endpoint}", trimmedManual);
            }
        }

        if (_orchestrator != null)
        {
            var context = await _orchestrator.GetContextAsync(forceRefresh: false);
            foreach (var candidate in context.LocalCandidates)
            {
                string endpoint;
                if (System.Net.IPAddress.TryParse(candidate.Address, out var ip)
                    && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    // IPv6 is bracketed, as in "[2001:db8::1]:51820". The IPv4/IPv6 counts below
                    // rely on that "[" prefix.
                    endpoint = $"[{candidate.Address}]:{candidate.Port}";
                }
                else
                {
                    endpoint = $"{candidate.Address}:{candidate.Port}";
                }

                if (endpointSet.Add(endpoint))
                {
                    endpoints.Add(endpoint);
                }
            }
        }

        try
        {
            var interfaceName = _configService.Config?.Network?.InterfaceName;
            if (string.IsNullOrEmpty(interfaceName))
            {
                interfaceName = "lorronex";
            }

            var stunPublic = _wireGuardService.GetStunPublicEndpoint(interfaceName);
            if (stunPublic != null)
            {
                var endpoint = stunPublic.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
                    ? $"[{stunPublic.Address}]:{stunPublic.Port}"
                    : $"{stunPublic.Address}:{stunPublic.Port}";
                if (endpointSet.Add(endpoint))
                {
                    endpoints.Add(endpoint);
                    Log.Debug("[STUN] advertising authoritative srflx endpoint {Endpoint}", endpoint);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to read STUN public endpoint for reporting");
        }

        var localEndpoints = await GetLocalEndpointsAsync();
        foreach (var localEp in localEndpoints)
        {
            if (endpointSet.Add(localEp))
            {
                endpoints.Add(localEp);
            }
        }

        var ipv4Count = endpoints.Count(e => !e.StartsWith("["));
        var ipv6Count = endpoints.Count(e => e.StartsWith("["));
        Log.Debug("Collected total {Total} endpoints for reporting (IPv4: {V4}, IPv6: {V6}, NAT: {Nat})",
            endpoints.Count, ipv4Count, ipv6Count, endpointSet.Count - localEndpoints.Count);
        return endpoints;
    }

    internal static bool CollectSubnetRouterConfig(ClientConfig config, out List<string> advertisedSubnets)
    {
        advertisedSubnets = new List<string>();
        var subnetRouterConfig = config.Network?.SubnetRouter;
        if (subnetRouterConfig == null || !subnetRouterConfig.Enabled)
        {
            return false;
        }

        var subnetsToUse = subnetRouterConfig.AdvertisedSubnets is { Count: > 0 }
            ? subnetRouterConfig.AdvertisedSubnets
            : subnetRouterConfig.AdvertisedRoutes;
        if (subnetsToUse == null)
        {
            return false;
        }

        foreach (var subnet in subnetsToUse)
        {
            if (!string.IsNullOrWhiteSpace(subnet))
            {
                var trimmed = subnet.Trim();
                if (trimmed.Contains('/') && !advertisedSubnets.Contains(trimmed, StringComparer.OrdinalIgnoreCase))
                {
                    advertisedSubnets.Add(trimmed);
                }
            }
        }

        return advertisedSubnets.Count > 0;
    }

    /// <summary>
    /// Gets local network endpoints (IPv4 and IPv6) that can be used as direct connection candidates.
    /// Excludes virtual network addresses and filters out non-routable addresses.
    /// </summary>
    private async Task<List<string>> GetLocalEndpointsAsync()
    {
        var endpoints = new List<string>();
        // A missing or non-positive ListenPort falls back to 51820.
        var listenPort = _configService.Config.Network?.ListenPort > 0
            ? _configService.Config.Network.ListenPort
            : 51820;
        var ipv6Enabled = _configService.Config.Network?.Ipv6Enabled ?? false;

        try
        {
            // A failure to parse Cidr lands in the catch below and yields an empty list.
            var (virtualNetworkV4, virtualPrefixV4) = NetworkConfig.ParseCidr(_configService.Config.Network!.Cidr);

            System.Net.IPAddress? virtualNetworkV6 = null;
            int virtualPrefixV6 = 0;
            var cidrV6 = _configService.Config.Network.CidrV6;
            if (!string.IsNullOrWhiteSpace(cidrV6) && cidrV6.Contains('/'))
            {
                var parts = cidrV6.Split('/');
                if (parts.Length == 2 &&
                    System.Net.IPAddress.TryParse(parts[0], out var v6Net) &&
                    v6Net.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    virtualNetworkV6 = v6Net;
                    if (int.TryParse(parts[1], out var v6Prefix) && v6Prefix > 0 && v6Prefix <= 128)
                    {
                        virtualPrefixV6 = v6Prefix;
                    }
                }
            }

            // Candidates come from resolving the host name, not from enumerating interfaces.
            var hostEntry = await System.Net.Dns.GetHostEntryAsync(System.Net.Dns.GetHostName());
            var virtualAddresses = CidrHelper.GetVirtualInterfaceAddresses();

            foreach (var address in hostEntry.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    var ipStr = address.ToString();
                    // Loopback, link-local, virtual-interface addresses and addresses inside the
                    // overlay IPv4 CIDR are excluded.
                    if (!ipStr.StartsWith("127.") &&
                        !ipStr.StartsWith("169.254.") &&
                        !virtualAddresses.Contains(ipStr) &&
                        !IsInVirtualNetwork(address, virtualNetworkV4, virtualPrefixV4))
                    {
                        endpoints.Add($"{ipStr}:{listenPort}");
                    }
                }
                else if (ipv6Enabled && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    var ipStr = address.ToString();
                    if (!address.Equals(System.Net.IPAddress.IPv6Loopback) &&
                        !ipStr.StartsWith("fe80:", StringComparison.OrdinalIgnoreCase) &&
                        !ipStr.StartsWith("fc", StringComparison.OrdinalIgnoreCase) &&
                        !ipStr.StartsWith("fd", StringComparison.OrdinalIgnoreCase) &&
                        !address.Equals(System.Net.IPAddress.IPv6Any) &&
                        !virtualAddresses.Contains(ipStr))
                    {
                        if (virtualNetworkV6 == null || !IsInVirtualNetwork(address, virtualNetworkV6, virtualPrefixV6))
                        {
                            endpoints.Add($"[{ipStr}]:{listenPort}");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // On failure, whatever was collected so far is returned.
            LogLocalEndpointFailure(ex, "GetLocalEndpointsAsync");
        }

        return endpoints;
    }

    /// <summary>
    /// Ensures stored virtual addresses remain applied to the WireGuard interface.
    /// </summary>
    private async Task EnsureVirtualAddressesAppliedAsync(string reason)
    {
        try
        {
            if (_networkManager == null) return;

            var cfg = _configService.Config;
            var virtualIpv4 = cfg?.Network?.VirtualIp;
            var virtualIpv6 = cfg?.Network?.VirtualIpv6;

            // Virtual addresses are host routes, /32 and /128. IPv6 is applied only when enabled.
            if (!string.IsNullOrEmpty(virtualIpv4))
            {
                await _networkManager.EnsureInterfaceAddressAsync(virtualIpv4, prefixLength: 32);
            }

            if (!string.IsNullOrEmpty(virtualIpv6) && cfg!.Network.Ipv6Enabled)
            {
                await _networkManager.EnsureInterfaceAddressAsync(virtualIpv6, prefixLength: 128);
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to ensure virtual addresses are applied ({Reason})", reason);
        }
    }

#if LEGACY_PROTO
    private async Task OnHeartbeatResponse(HeartbeatResponse response)
    {
        // Deletion is tested first, then not-found, and anything else is treated as disabled.
        // Disabled or deleted messages count only with code 401 or 403, while not-found matches on
        // code 404 or on its message alone.
        if (!response.Ok &&
            (IsNodeDisabledOrDeletedError(response) || IsNodeNotFoundError(response)))
        {
            Log.Warning("============================================");
            if (IsNodeDeletedError(response))
            {
                Log.Warning("WARNING: Node has been DELETED by administrator");
                Log.Warning("Cleaning up routes and disconnecting from network...");
                try
                {
                    await HandleNodeDeletedAsync(new NodeDisabledOrDeletedException(response.ErrorInfo?.Message ?? "Node deleted", isDeleted: true));
                }
                catch (Exception cleanupEx)
                {
                    Log.Error(cleanupEx, "Error during disabled/deleted node cleanup");
                }
                Log.Warning("Client stopped. Please contact administrator to restore your node.");
            }
            else if (IsNodeNotFoundError(response))
            {
                Log.Warning("WARNING: Node has been deleted (not found in database)");
                Log.Warning("Cleaning up routes and disconnecting from network...");
                try
                {
                    await HandleNodeDeletedAsync(new NodeDisabledOrDeletedException(response.ErrorInfo?.Message ?? "Node deleted", isDeleted: true));
                }
                catch (Exception cleanupEx)
                {
                    Log.Error(cleanupEx, "Error during disabled/deleted node cleanup");
                }
                Log.Warning("Client stopped. Please re-register to rejoin the network.");
            }
            else
            {
                Log.Warning("WARNING: Node has been DISABLED by administrator");
                Log.Information("Entering disabled waiting mode...");
                try
                {
                    // Unlike deletion, disabling does not set the authentication-failure flags, so
                    // the node can resume once re-enabled.
                    EnterDisabledWaitingMode();
                }
                catch (Exception cleanupEx)
                {
                    Log.Error(cleanupEx, "Error during disabled/deleted node cleanup");
                }
                Log.Warning("Client will wait for administrator to re-enable the node.");
            }
            Log.Warning("============================================");
            return;
        }

        if (_networkManager != null)
        {
            // The server's flag is applied on every heartbeat, so forwarding follows the latest
            // server setting both ways.
            if (response.NatForwardingEnabled)
            {
                await _networkManager.EnableNatForwardingAsync();
                Log.Information("NAT forwarding enabled for subnet routing and internet sharing");
            }
            else
            {
                await _networkManager.DisableNatForwardingAsync();
                Log.Information("NAT forwarding disabled by server configuration");
            }
        }

        // The gateway comes from the local InternetRouter config, not from the response. The route
        // is only added while WireGuard is up.
        if (response.InternetAccessEnabled && _networkManager != null && _isWireguardUp)
        {
            Log.Information("Internet access is enabled for this network");
            try
            {
                var inetConfig = _configService.Config;
                var serverInternetRouterVirtualIp = inetConfig.Network.InternetRouter?.RouterVirtualIp;

                if (!string.IsNullOrEmpty(serverInternetRouterVirtualIp))
                {
                    Log.Information("Ensuring default route to internet router via gateway: {Gateway}", serverInternetRouterVirtualIp);
                    await _networkManager.AddDefaultRouteAsync(
                        inetConfig.Network.InterfaceName,
                        serverInternetRouterVirtualIp);
                }
                else
                {
                    Log.Warning("InternetRouter.RouterVirtualIp is not configured, cannot setup internet forwarding");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to setup internet forwarding");
            }
        }

        if (response.Nodes != null && response.Nodes.Count > 0)
        {
            if (_peerConnectionManager != null)
            {
                var selfId = _configService.Config.Identity.NodeId;
                // Entries with blank ids are dropped. Two entries with the same id (ordinal
                // comparison) make ToDictionary throw, which ends this handler.
                var nodeDict = response.Nodes
                    .Where(n => !string.IsNullOrWhiteSpace(n?.NodeId))
                    .ToDictionary(n => n.NodeId, n => n);
                // Self is excluded ignoring case, so a NodeId differing from our own only in case
                // is still treated as self.
                var peerIds = nodeDict.Keys
                    .Where(id => !string.Equals(id, selfId, StringComparison.OrdinalIgnoreCase))
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);

                _smartPathSelector?.UpdatePeerCandidates(peerIds);

                var allEndpoints = await GetAllEndpointsAsync();
                // Endpoints are picked by text prefix only: any "172." address counts, and only
                // the "[2409:" and "[fd" IPv6 prefixes qualify.
                var localNetworkEndpoints = allEndpoints
                    .Where(ep => ep.StartsWith("192.168.") || ep.StartsWith("10.") || ep.StartsWith("172.") ||
                                ep.StartsWith("[2409:") || ep.StartsWith("[fd"))
                    .ToList();

                foreach (var peerId in peerIds)
                {
                    var hasSession = _peerConnectionManager.GetSession(peerId)
                        ?.HasActiveSession ?? false;
                    var isBondingPeer = _peerConnectionManager.IsBondingPeer(peerId);
                    // A handshake signal goes only to peers with no active session that are not
                    // bonding peers, and only when there is at least one local endpoint to offer.
                    if (!hasSession && !isBondingPeer && localNetworkEndpoints.Count > 0)
                    {
                        _peerConnectionManager.SendHandshakeSignal(peerId, localNetworkEndpoints,
                            CancellationToken.None);
                    }
                }

                await _peerConnectionManager.UpdatePeersAsync(response.Nodes);
            }
        }

        NatTraversalContext? natRefreshContext = null;
        // The server can demand fresh NAT candidates through ForceCandidateRefresh. Otherwise the
        // orchestrator's cached context is used.
        var shouldRefreshNatOnThisHeartbeat = response.ForceCandidateRefresh;
        if (_orchestrator != null)
        {
            natRefreshContext = await _orchestrator.GetContextAsync(forceRefresh: shouldRefreshNatOnThisHeartbeat);
        }

        var publicEndpoints = await GetAllEndpointsAsync();

        var (trafficBytesSent, trafficBytesReceived) = GetTrafficStatsForHeartbeat();

        var config = _configService.Config;
        var isSubnetRouter = CollectSubnetRouterConfig(config, out var advertisedSubnets);
        var dnsServers = new List<string>();

        // The DNS table is applied only for a subnet router or when an orchestrator context
        // exists, and only if the header is present. Decode or parse errors are logged at debug
        // level and the heartbeat continues.
        if ((isSubnetRouter || natRefreshContext != null) &&
            response.Headers.TryGetValue("X-LorroNex-DnsLookupTableBase64", out var lookupTableBase64) &&
            !string.IsNullOrEmpty(lookupTableBase64))
        {
            try
            {
                var protoBytes = Convert.FromBase64String(lookupTableBase64);
                var table = DnsLookupTable.Parser.ParseFrom(protoBytes);
                // Local IPs are the host addresses inside the advertised subnets plus our virtual
                // IPv4 and IPv6 addresses.
                var localIps = new HashSet<string>();
                if (advertisedSubnets.Count > 0)
                {
                    localIps = GetLocalIpsMatchingSubnets(advertisedSubnets);
                }
                if (natRefreshContext != null && !string.IsNullOrEmpty(natRefreshContext.VirtualIp))
                {
                    localIps.Add(natRefreshContext.VirtualIp);
                }
                if (natRefreshContext != null && !string.IsNullOrEmpty(natRefreshContext.VirtualIpv6))
                {
                    localIps.Add(natRefreshContext.VirtualIpv6);
                }
                if (_networkManager != null)
                {
                    await _networkManager.SetupApplyDnsLookupGeneratorViaGrpcAsync(_wireGuardService, table, "heartbeat", localIps);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to parse base64 DnsLookupTable");
            }
        }

        var tcpListenPortMaps = CollectTcpListenPortMaps(config);

        var request = new HeartbeatRequest
        {
            PublicEndpoints = { publicEndpoints },
            VirtualIp = natRefreshContext?.VirtualIp ?? string.Empty,
            VirtualIpv6 = natRefreshContext?.VirtualIpv6 ?? string.Empty,
            NatTraversal = natRefreshContext?.Capabilities ?? new NatTraversalCapabilities(),
            BytesSent = trafficBytesSent,
            BytesReceived = trafficBytesReceived,
            ClientVersion = LorroNex.Client.Core.Infrastructure.VersionInfo.GetDisplayVersion()
        };
        request.TcpListenPortMaps.AddRange(tcpListenPortMaps);
        if (isSubnetRouter)
        {
            request.IsSubnetRouter = true;
            request.AdvertisedSubnets.AddRange(advertisedSubnets);

            Log.Information("Reporting subnet router config: {Subnets}", string.Join(", ", advertisedSubnets));
        }

        // This sends a new heartbeat, and its reply is handled below separately from the response
        // that triggered this handler.
        var heartbeatResponse = await _coordinationClient!.SendHeartbeatAsync(request);
        // Not awaited, so probe notification neither delays nor fails the heartbeat.
        _ = NotifyHeartbeatProbeResultAsync(heartbeatResponse);

        // Of this reply's errors, only deletion stops the node here. Any other non-Ok reply just
        // returns at the next check.
        if (!heartbeatResponse.Ok && IsNodeDeletedError(heartbeatResponse))
        {
            Log.Warning("Node confirmed deleted, stopping client");
            await HandleNodeDeletedAsync(new NodeDisabledOrDeletedException(heartbeatResponse.ErrorInfo?.Message ?? "Node deleted", isDeleted: true));
            return;
        }

        if (!heartbeatResponse.Ok || heartbeatResponse.Nodes == null || _peerConnectionManager == null)
        {
            return;
        }

        var selfIdAfter = _configService.Config.Identity.NodeId;
        var nodeDictAfter = heartbeatResponse.Nodes
            .Where(n => !string.IsNullOrWhiteSpace(n?.NodeId))
            .ToDictionary(n => n.NodeId, n => n);
        var peerIdsAfter = nodeDictAfter.Keys
            .Where(id => !string.Equals(id, selfIdAfter, StringComparison.OrdinalIgnoreCase))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        _smartPathSelector?.UpdatePeerCandidates(peerIdsAfter);

        var publicEndpointsAfter = await GetAllEndpointsAsync();
        var localNetworkEndpointsAfter = publicEndpointsAfter
            .Where(ep => ep.StartsWith("192.168.") || ep.StartsWith("10.") || ep.StartsWith("172.") ||
                        ep.StartsWith("[2409:") || ep.StartsWith("[fd"))
            .ToList();

        var isFirstHeartbeat = !_networkManager!.IsInterfaceCreated;
        if (isFirstHeartbeat)
        {
            try
            {
                foreach (var peerId in peerIdsAfter)
                {
                    var hasSession = _peerConnectionManager.GetSession(peerId)
                        ?.HasActiveSession ?? false;
                    var isBondingPeer = _peerConnectionManager.IsBondingPeer(peerId);
                    if (!hasSession && !isBondingPeer && localNetworkEndpointsAfter.Count > 0)
                    {
                        _peerConnectionManager.SendHandshakeSignal(peerId, localNetworkEndpointsAfter,
                            CancellationToken.None);
                    }
                }

                await _peerConnectionManager.UpdatePeersAsync(heartbeatResponse.Nodes);
            }
            catch (Exception ex)
            {
                // Failures here are swallowed; the next heartbeat repeats the handshake signals
                // and the peer update.
                Log.Warning(ex, "Failed to update peer connections after heartbeat (non-fatal, will retry)");
            }
            return;
        }

        try
        {
            foreach (var peerId in peerIdsAfter)
            {
                var hasSession = _peerConnectionManager.GetSession(peerId)
                    ?.HasActiveSession ?? false;
                var isBondingPeer = _peerConnectionManager.IsBondingPeer(peerId);
                if (!hasSession && !isBondingPeer && localNetworkEndpointsAfter.Count > 0)
                {
                    _peerConnectionManager.SendHandshakeSignal(peerId, localNetworkEndpointsAfter,
                        CancellationToken.None);
                }
            }

            await _peerConnectionManager.UpdatePeersAsync(heartbeatResponse.Nodes);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to update peer connections after heartbeat (non-fatal, will retry)");
        }
    }
#endif

    /// <summary>
    /// Schedules a delayed WireGuard peer removal for a node that left the network.
    /// If the node rejoins before the grace period expires, the removal is cancelled.
    /// </summary>
    private void SchedulePeerRemoval(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId)) return;

        CancellationTokenSource cts;
        lock (_pendingPeerRemovalsLock)
        {
            // An existing pending removal is kept. Further departures do not restart the timer, so
            // the grace period counts from the first one.
            if (_pendingPeerRemovals.ContainsKey(nodeId))
            {
                return;
            }

            cts = new CancellationTokenSource();
            _pendingPeerRemovals[nodeId] = cts;
        }

        Log.Information("Peer {NodeId} left, WG peer removal scheduled after {Grace} grace period", nodeId, PeerRemovalGracePeriod);

        _ = Task.Run(async () =>
        {
            try
            {
                try
                {
                    await Task.Delay(PeerRemovalGracePeriod, cts.Token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                // The dictionary entry must still be this task's own CancellationTokenSource. If
                // the peer rejoined and left again during the delay, a newer token sits under the
                // same id, and this older task must not remove it or act for it.
                lock (_pendingPeerRemovalsLock)
                {
                    if (!_pendingPeerRemovals.TryGetValue(nodeId, out var currentCts)
                        || !ReferenceEquals(currentCts, cts))
                    {
                        return;
                    }

                    _pendingPeerRemovals.Remove(nodeId);
                }

                if (cts.IsCancellationRequested) return;

                try
                {
                    // The manager is read when the timer fires. If StopAsync has cleared it by
                    // then, the removal is skipped.
                    if (_peerConnectionManager != null)
                    {
                        await _peerConnectionManager.RemovePeerAsync(nodeId);
                        Log.Information("Peer {NodeId} still offline after grace period, WG peer removed", nodeId);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Delayed WG peer removal failed: {NodeId}", nodeId);
                }
            }
            finally
            {
                // This cleanup also runs when the delay was cancelled or removal threw. It removes
                // the entry only if it still belongs to this task, then disposes the token.
                lock (_pendingPeerRemovalsLock)
                {
                    if (_pendingPeerRemovals.TryGetValue(nodeId, out var currentCts)
                        && ReferenceEquals(currentCts, cts))
                    {
                        _pendingPeerRemovals.Remove(nodeId);
                    }
                }

                try { cts.Dispose(); } catch (ObjectDisposedException) { }
            }
        });
    }

    /// <summary>
    /// Cancels a pending WireGuard peer removal for a node that rejoined the network.
    /// </summary>
    private void CancelPendingPeerRemoval(string nodeId)
    {
        if (string.IsNullOrEmpty(nodeId)) return;

        var cancelled = false;
        lock (_pendingPeerRemovalsLock)
        {
            // Removing and cancelling happen under the same lock the removal task uses for its
            // check. The task therefore either finds its entry gone and stops, or has already
            // claimed it.
            if (_pendingPeerRemovals.Remove(nodeId, out var cts))
            {
                cancelled = true;
                try { cts.Cancel(); } catch (ObjectDisposedException) { }
            }
        }

        if (cancelled)
        {
            Log.Information("Peer {NodeId} rejoined within grace period, cancelling scheduled WG peer removal", nodeId);
        }
    }

    /// <summary>
    /// Cancels all pending WireGuard peer removals.
    /// </summary>
    private void CancelAllPendingPeerRemovals()
    {
        lock (_pendingPeerRemovalsLock)
        {
            if (_pendingPeerRemovals.Count == 0) return;

            // Each cancelled delay throws OperationCanceledException in its task. That task
            // returns, and its finally disposes the token; clearing the map here means those
            // finallys find no entry to remove.
            foreach (var cts in _pendingPeerRemovals.Values)
            {
                try { cts.Cancel(); } catch (ObjectDisposedException) { }
            }
            _pendingPeerRemovals.Clear();
        }
    }

    private string GetPlatform()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return "windows";
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            return "macos";
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            // The OpenWrt marker file is checked before the Android and iOS tests inside the Linux
            // branch.
            if (File.Exists("/etc/openwrt_release"))
                return "openwrt";
            if (OperatingSystem.IsAndroid())
                return "android";
            if (OperatingSystem.IsIOS())
                return "ios";
            return "linux";
        }
        return "unknown";
    }

    private static string ExtractDomainFromUrl(string? url)
    {
        if (string.IsNullOrEmpty(url)) return string.Empty;

        try
        {
            if (Uri.TryCreate(url.TrimEnd('/'), UriKind.Absolute, out var uri))
            {
                var host = uri.Host;
                // Only a host name is returned. An IP-literal host, an unparsable URL or an empty
                // input yields an empty string.
                if (!string.IsNullOrEmpty(host) && !System.Net.IPAddress.TryParse(host, out _))
                {
                    return host;
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[NodeManager] Failed to extract host from URL {Url}", url);
        }
        return string.Empty;
    }

    private static bool IsNodeDisabledOrDeletedError(HeartbeatResponse response)
    {
        if (response.Ok || response.ErrorInfo == null)
        {
            return false;
        }

        var code = response.ErrorInfo.Code;
        // Disabled or deleted is recognized only with code 401 or 403 and a matching message.
        if (code != 403 && code != 401)
        {
            return false;
        }

        var msg = response.ErrorInfo.Message ?? "";
        return IsNodeDisabledErrorMsg(msg) || IsDeletedNodeErrorMsg(msg);
    }

    private static bool IsNodeDeletedError(HeartbeatResponse response)
    {
        if (response.Ok || response.ErrorInfo == null)
        {
            return false;
        }

        return IsDeletedNodeErrorMsg(response.ErrorInfo.Message ?? "");
    }

    private static bool IsNodeNotFoundError(HeartbeatResponse response)
    {
        if (response.Ok || response.ErrorInfo == null)
        {
            return false;
        }

        if (response.ErrorInfo.Code == 404)
        {
            return true;
        }

        return IsNodeNotFoundErrorMsg(response.ErrorInfo.Message ?? "");
    }

    private static bool IsNodeDisabledError(HeartbeatResponse response)
    {
        if (response.Ok || response.ErrorInfo == null)
        {
            return false;
        }

        return IsNodeDisabledErrorMsg(response.ErrorInfo.Message ?? "");
    }

    private static bool IsDeletedNodeErrorMsg(string msg) =>
        NodeErrorClassifier.IsDeletedNodeErrorMsg(msg);

    private static bool IsNodeNotFoundErrorMsg(string msg) =>
        NodeErrorClassifier.IsNodeNotFoundErrorMsg(msg);

    private static bool IsNodeDisabledErrorMsg(string msg) =>
        NodeErrorClassifier.IsNodeDisabledErrorMsg(msg);

    private static bool IsNonRecoverableError(Exception ex)
    {
        // Only a deleted node counts here; a disabled one stays recoverable. For Unauthenticated
        // or PermissionDenied, an error-code trailer of 2000010, a deleted-node detail or an
        // expired-refresh-token detail is non-recoverable.
        if (ex is NodeDisabledOrDeletedException disabledEx && disabledEx.IsDeleted)
        {
            return true;
        }

        if (ex is RpcException rpcEx)
        {
            if (rpcEx.StatusCode == StatusCode.Unauthenticated ||
                rpcEx.StatusCode == StatusCode.PermissionDenied)
            {
                foreach (var trailer in rpcEx.Trailers)
                {
                    if (trailer.Key == "error-code" &&
                        int.TryParse(trailer.Value, out var code) &&
                        code == 2000010)
                    {
                        return true;
                    }
                }

                var detail = rpcEx.Status.Detail ?? "";
                if (IsDeletedNodeErrorMsg(detail))
                {
                    return true;
                }

                if (IsRefreshTokenExpiredErrorMsg(detail))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool IsRefreshTokenExpiredError(RpcException rpcEx)
    {
        if (rpcEx.StatusCode != StatusCode.Unauthenticated &&
            rpcEx.StatusCode != StatusCode.PermissionDenied)
        {
            return false;
        }

        foreach (var trailer in rpcEx.Trailers)
        {
            if (trailer.Key == "error-code" &&
                int.TryParse(trailer.Value, out var code) &&
                code == 2000010)
            {
                return true;
            }
        }

        return IsRefreshTokenExpiredErrorMsg(rpcEx.Status.Detail ?? "");
    }

    private static bool IsRefreshTokenExpiredErrorMsg(string msg)
    {
        // The English phrases match ignoring case and the other two ordinally. Any message
        // containing "refresh token" matches, not only an expiry.
        return msg.Contains("refresh token", StringComparison.OrdinalIgnoreCase)
               || msg.Contains("刷新令牌已过期", StringComparison.Ordinal)
               || msg.Contains("token expired", StringComparison.OrdinalIgnoreCase)
               || msg.Contains("令牌已过期且刷新失败", StringComparison.Ordinal);
    }

    private static bool IsDeletedNodeError(string detail) => IsDeletedNodeErrorMsg(detail);

    private async Task HandleNodeDeletedAsync(NodeDisabledOrDeletedException ex)
    {
        // The node goes offline and is flagged deleted with authentication permanently failed,
        // which makes TryRefreshTokenAsync stop retrying. Background reconnect is also stopped.
        SetStatus(NodeStatus.Offline);

        _isNodeDeleted = true;
        _offlineMessageQueue?.SetOnlineStatus(false);
        Interlocked.Exchange(ref _authFailedFlag, 1);
        _authenticationPermanentlyFailed = true;
        StopBackgroundReconnect();

        // WireGuard is marked down before the interface is deleted, so readers of _isWireguardUp
        // see it down during teardown.
        _wireguardUpSinceUtc = DateTime.MinValue;
        Volatile.Write(ref _isWireguardUp, false);

        if (_networkManager != null)
        {
            try
            {
                await _networkManager.DeleteInterfaceAsync();
            }
            catch (Exception ex2)
            {
                Log.Warning(ex2, "Failed to tear down WireGuard interface when deleting node (non-fatal)");
            }
            ResetCrossNetworkRouteCache("interface deleted (node deleted)");
        }

        Log.Fatal("========================================");
        Log.Fatal("Node has been deleted by administrator");
        Log.Fatal("{Message}", ex.Message);
        Log.Fatal("========================================");

        await Task.CompletedTask;
    }

    private void EnterDisabledWaitingMode()
    {
        _isNodeDisabled = true;
        SetStatus(NodeStatus.Disabled);
        _offlineMessageQueue?.SetOnlineStatus(false);

        _wireguardUpSinceUtc = DateTime.MinValue;
        Volatile.Write(ref _isWireguardUp, false);

        if (_networkManager != null)
        {
            // Unlike deletion, teardown here is not awaited; the route cache is reset after the
            // delete attempt whatever its result.
            _ = Task.Run(async () =>
            {
                try
                {
                    await _networkManager.DeleteInterfaceAsync();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to tear down WireGuard interface when disabling node (non-fatal)");
                }
                ResetCrossNetworkRouteCache("interface deleted (node disabled)");
            });
        }

        // The disconnect handler is invoked directly with a null sender.
        OnHeartbeatDisconnected(null, EventArgs.Empty);
    }

    private void StopBackgroundReconnect()
    {
        lock (_reconnectLock)
        {
            // The task is neither cancelled nor awaited. The two fields change only while the task
            // is still running.
            if (_backgroundReconnectTask != null && !_backgroundReconnectTask.IsCompleted)
            {
                _isReconnecting = false;
                _retryCount = int.MaxValue;
            }
        }
    }

#if LEGACY_PROTO
    public async ValueTask DisposeAsync()
    {
        // Repeated disposal goes through StopAsync's fast path.
        await StopAsync();
    }
#endif
}
