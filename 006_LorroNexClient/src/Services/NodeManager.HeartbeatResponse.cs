/*
 * Handles each heartbeat reply from the coordination server on a background task, first sorting
 * failed replies and then applying everything a successful reply pushes down. Failed replies are
 * checked in a fixed order: node not found leads to automatic re-registration, deleted stops the
 * node, disabled enters a waiting mode, and any other failure is treated as a credential problem,
 * tried first with a token refresh and then with re-registration. Successful replies update the
 * shared fields _consecutiveSuccessfulHeartbeats, _retryCount and _isNodeDisabled. They then apply
 * the pushed exit node config, diagnostic commands, MagicDNS settings, IPv4 and IPv6 addresses,
 * traffic rules and peer changes, in that order. A reconnect is requested by calling
 * OnHeartbeatDisconnected directly, the same entry the heartbeat stream's own disconnect uses.
 * Many steps catch and log their own exceptions, so one failed step does not skip the steps after
 * it.
 */
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Text.Json;
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Serilog;
using LorroNex.Client.Exceptions;
using LorroNex.Coordination.V1;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Core.Services.Security;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// Runs as an event handler and returns at once; all work happens on a thread-pool task.
    /// Nothing here makes responses wait for each other, so two replies arriving close together can
    /// be processed at the same time against the same config object and counters.
    /// </summary>
    private void OnHeartbeatResponseReceived(object? sender, HeartbeatResponse response)
    {
        // The task is discarded, so an exception that escapes the lambda is never observed by a
        // caller; it only ends processing of this one response.
        _ = Task.Run(async () =>
        {
            // _disposed is read as an int flag, where nonzero means disposed. It is checked inside
            // the task, so a reply queued just before disposal is still dropped. Once
            // authentication has permanently failed, replies are ignored entirely.
            if (Volatile.Read(ref _disposed) != 0 || _authenticationPermanentlyFailed)
            {
                return;
            }

            // The Ok flag decides every branch below. Only non-Ok replies are passed to the three
            // error classifiers.
            Log.Debug("Received heartbeat response. OK: {Ok}", response.Ok);

            // Check if node does not exist (server DB was reset or otherwise lost the record) - trigger auto re-registration
            if (!response.Ok && IsNodeNotFoundError(response))
            {
                // Node-not-found is tested before deleted and disabled, so a reply matching more
                // than one classifier takes this path. The generic failure branch further down
                // only sees errors that none of the three classifiers recognised.
                Log.Warning("Node does not exist on server (server DB may have been reset or node record cleaned up), attempting auto re-registration...");
                // Clearing the streak means the retry counter can only be reset after three
                // successes that follow the re-registration.
                _consecutiveSuccessfulHeartbeats = 0;

                // Exceptions from re-registration are caught here, so they cannot end the task
                // before the reconnect flow is triggered.
                try
                {
                    // Both outcomes call OnHeartbeatDisconnected. On success this restarts the
                    // heartbeat with the new registration. On failure the reconnect flow
                    // eventually brings a new reply back here, which repeats the attempt.
                    if (await TryAutoReRegisterAsync())
                    {
                        Log.Information("Auto re-registration succeeded, re-establishing heartbeat");
                        // The null sender and empty args mirror a real stream disconnect, so the
                        // same reconnect code runs.
                        OnHeartbeatDisconnected(null, EventArgs.Empty);
                    }
                    else
                    {
                        // Keep triggering the reconnect flow so registration is retried
                        Log.Warning("Auto re-registration failed, triggering reconnect flow to continue trying");
                        // A failed re-registration still reconnects. Without this call, nothing in
                        // this handler would retry registration until another reply arrived.
                        OnHeartbeatDisconnected(null, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are handled the same way as a false result, so retrying does not
                    // depend on how the attempt failed.
                    Log.Warning(ex, "Auto re-registration exception, triggering reconnect flow");
                    OnHeartbeatDisconnected(null, EventArgs.Empty);
                }
                // Returning here skips the deleted and disabled checks and all success handling
                // for this reply.
                return;
            }

            // Check if node was permanently deleted by admin - stop completely, never retry
            if (!response.Ok && IsNodeDeletedError(response))
            {
                // The exception is built only to carry the deleted message into
                // HandleNodeDeletedAsync; it is not thrown here.
                var deletedException = NodeDisabledOrDeletedException.Deleted();
                Log.Error("Node deleted by admin, stopping retries: {Message}", deletedException.Message);
                
                // Awaited, so the shutdown work finishes inside this task before it ends.
                await HandleNodeDeletedAsync(deletedException);
                return;
            }

            // Check if node is temporarily disabled by admin - enter low frequency wait, automatically resume when admin enables it
            if (!response.Ok && IsNodeDisabledError(response))
            {
                Log.Warning("Node disabled by admin, entering low-frequency wait mode (will recover automatically once admin enables it)");
                // No reconnect or token refresh is attempted here. Leaving the disabled state
                // happens in the Ok branch below, where the first successful reply clears
                // _isNodeDisabled.
                EnterDisabledWaitingMode();
                return;
            }

            // Reached only for failures none of the three classifiers matched.
            if (!response.Ok)
            {
                Log.Warning("Heartbeat rejected by server, token may be expired, attempting token refresh");
                _consecutiveSuccessfulHeartbeats = 0; // Reset counter on failure

                // Try refreshing token
                if (await TryRefreshTokenAsync())
                {
                    // Reconnecting after a refresh makes the heartbeat stream use the new token.
                    Log.Information("Token refreshed, reconnecting");
                    // Token refreshed, trigger reconnection logic
                    OnHeartbeatDisconnected(null, EventArgs.Empty);
                }
                else
                {
                    // Token refresh failed: try auto re-registration to refresh credentials
                    Log.Warning("Token refresh failed, attempting auto re-registration (keeping original keys)...");
                    // Unlike the node-not-found path, a failure here does not call
                    // OnHeartbeatDisconnected. The current tunnel stays up, no reconnect loop
                    // starts, and recovery is left to the token refresh monitor named in the log
                    // text.
                    try
                    {
                        // Re-registration runs only after the token refresh has returned false.
                        if (await TryAutoReRegisterAsync())
                        {
                            Log.Information("Auto re-registration succeeded, re-establishing heartbeat");
                            OnHeartbeatDisconnected(null, EventArgs.Empty);
                        }
                        else
                        {
                            // No further attempt is made from this reply; the next rejected
                            // heartbeat goes through the same refresh-then-register sequence
                            // again.
                            Log.Warning("Auto re-registration failed, keeping existing WireGuard connection, TokenRefreshMonitor will backstop");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Auto re-registration exception, TokenRefreshMonitor will backstop");
                    }
                }
            }
            else
            {
                // A single Ok reply is enough to leave the disabled state. No streak of successes
                // is needed, unlike the retry-counter reset.
                if (_isNodeDisabled)
                {
                    _isNodeDisabled = false;
                    Log.Information("Node recovered from disabled state, heartbeat normal");
                }
                // The streak counts Ok replies since the last failure or reset. Every failure
                // branch that clears it sets it to 0.
                _consecutiveSuccessfulHeartbeats++;

                // Only reset retry counter after 3 consecutive successes, preventing unstable connections from frequently resetting
                if (_consecutiveSuccessfulHeartbeats >= 3 && _retryCount > 0)
                {
                    Log.Information("{Count} consecutive heartbeat successes, resetting retry counter", _consecutiveSuccessfulHeartbeats);
                    _retryCount = 0;
                    _consecutiveSuccessfulHeartbeats = 0;
                }

                // Handle exit node config push
                if (response.ExitNodeConfig != null)
                {
                    // Awaited before the later pushes, so a new exit node config is applied before
                    // this reply's peer changes are processed. It is not wrapped in a try, so a
                    // failure here ends processing of the rest of this reply.
                    await ProcessExitNodeConfigAsync(response.ExitNodeConfig);
                }

                // Handle diagnostic commands
                if (response.DiagnosticCommands.Count > 0)
                {
                    // Each command gets its own task and is not awaited, so slow diagnostics do
                    // not hold up address, rule or peer syncing.
                    Log.Information("Received {Count} diagnostic commands", response.DiagnosticCommands.Count);
                    foreach (var diagCmd in response.DiagnosticCommands)
                    {
                        // diagCmd is the foreach variable, so each lambda captures its own
                        // command. If the token is already cancelled when Task.Run is called, the
                        // command does not start. When there is no token source,
                        // CancellationToken.None is used.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                await ExecuteDiagnosticCommandAsync(diagCmd);
                            }
                            catch (Exception ex)
                            {
                                // Failures are logged per command, so one failing command does not
                                // stop the others.
                                Log.Error(ex, "Failed to execute diagnostic command: Type={Type}", diagCmd.CommandType);
                            }
                        }, _cancellationTokenSource?.Token ?? CancellationToken.None);
                    }
                }

                // Handle MagicDNS config push
                if (response.MagicDnsConfig != null)
                {
                    // The old values are read before ApplyMagicDnsConfig changes the same config
                    // object; reading them afterwards would hide any change. The config is saved
                    // on every push, even when nothing changed.
                    var config = _configService.Config;
                    var oldEnabled = config.Network?.MagicDns?.Enabled ?? false;
                    var oldSuffix = config.Network?.MagicDns?.Suffix ?? string.Empty;
                    
                    ApplyMagicDnsConfig(config, response.MagicDnsConfig);
                    await _configService.SaveConfigAsync(config);
                    
                    var newEnabled = config.Network?.MagicDns?.Enabled ?? false;
                    var newSuffix = config.Network?.MagicDns?.Suffix ?? string.Empty;
                    
                    // Check if configuration changed, if so restart MagicDNS service
                    if (oldEnabled != newEnabled || !string.Equals(oldSuffix, newSuffix, StringComparison.OrdinalIgnoreCase))
                    {
                        // The restart is done as stop then start, not as a reload.
                        Log.Information("MagicDNS configuration change detected: Enabled={OldEnabled}->{NewEnabled}, Suffix={OldSuffix}->{NewSuffix}, restarting service",
                            oldEnabled, newEnabled, oldSuffix, newSuffix);
                        
                        // First stop existing service
                        if (_magicDnsService != null)
                        {
                            // A failed stop is only logged; the start below still runs when the
                            // new config is enabled.
                            try
                            {
                                await _magicDnsService.StopAsync();
                                Log.Information("MagicDNS service stopped, preparing to restart to apply new configuration");
                            }
                            catch (Exception stopEx)
                            {
                                Log.Warning(stopEx, "Failed to stop MagicDNS service, forcing rebuild");
                            }
                        }
                        
                        // If MagicDNS should be enabled, restart service
                        if (newEnabled)
                        {
                            // When the new config is disabled, the service is only stopped. The
                            // instance is kept, so a later enable restarts the same object.
                            try
                            {
                                // Create MagicDNS service instance if missing
                                if (_magicDnsService == null)
                                {
                                    // Created lazily. The lambda reads _coordinationClient each
                                    // time it is called, not once here, so the service sees a
                                    // client that is replaced later.
                                    _magicDnsService = new LorroNex.Client.Core.Services.Network.MagicDnsService(
                                        _configService,
                                        () => _coordinationClient);
                                }
                                await _magicDnsService.StartAsync();
                                Log.Information("MagicDNS service restarted to apply new configuration");
                            }
                            catch (Exception startEx)
                            {
                                Log.Warning(startEx, "Failed to restart MagicDNS service");
                            }
                        }
                    }
                }

                // Sync virtual IP/CIDR from server
                // Heartbeat response's VirtualIp and NetworkCidr are authoritative fields from server, representing actually assigned address
                if (!string.IsNullOrEmpty(response.VirtualIp) || !string.IsNullOrEmpty(response.NetworkCidr))
                {
                    // Edits are made in place on the shared config and written out only when
                    // something changed.
                    var config = _configService.Config;
                    var ipv4Updated = false;
                    
                    // Only non-empty server values overwrite the config. An empty VirtualIp or
                    // NetworkCidr in the reply leaves the stored value as it is, so the server
                    // cannot clear an address this way.
                    if (!string.IsNullOrEmpty(response.VirtualIp) && config.Network.VirtualIp != response.VirtualIp)
                    {
                        Log.Information("IPv4 address updated from server: {OldIp} -> {NewIp}", 
                            config.Network.VirtualIp ?? "(null)", response.VirtualIp);
                        config.Network.VirtualIp = response.VirtualIp;
                        ipv4Updated = true;
                    }
                    if (!string.IsNullOrEmpty(response.NetworkCidr) && config.Network.Cidr != response.NetworkCidr)
                    {
                        Log.Information("IPv4 CIDR updated from server: {OldCidr} -> {NewCidr}", 
                            config.Network.Cidr ?? "(null)", response.NetworkCidr);
                        config.Network.Cidr = response.NetworkCidr;
                        ipv4Updated = true;
                    }
                    
                    if (ipv4Updated)
                    {
                        // The config is saved before the interface is touched, so the new address
                        // is stored even if the interface update below fails.
                        await _configService.SaveConfigAsync(config);

                        // Update WireGuard interface IP address (if interface exists)
                        if (!string.IsNullOrEmpty(config.Network.VirtualIp) && _networkManager != null)
                        {
                            try
                            {
                                // With no current interface name, the new address stays only in
                                // the config until the interface is next built.
                                var interfaceName = await _networkManager.GetCurrentInterfaceNameAsync();
                                if (!string.IsNullOrEmpty(interfaceName))
                                {
                                    var (_, prefix) = NetworkConfig.ParseCidr(config.Network.Cidr);
                                    await _routingService.ConfigureInterfaceIPAsync(interfaceName, config.Network.VirtualIp, prefix);
                                    Log.Information("WireGuard interface IPv4 address updated to {Ip}/{Cidr}", 
                                        config.Network.VirtualIp, config.Network.Cidr);

                                    // If the new address did not take effect on the interface, rebuild the interface (at most every 10 minutes)
                                    var hasAddress = await _routingService.InterfaceHasAddressAsync(interfaceName, config.Network.VirtualIp);
                                    // The rebuild is rate-limited by _lastAddressRebuildUtc. With
                                    // a rebuild at minute 0, a missing address found at minute 5
                                    // is skipped, and one at minute 11 triggers another rebuild.
                                    if (!hasAddress && DateTime.UtcNow - _lastAddressRebuildUtc > TimeSpan.FromMinutes(10))
                                    {
                                        // The timestamp is set before the rebuild task starts, so
                                        // another reply handled during the rebuild sees the window
                                        // as used.
                                        _lastAddressRebuildUtc = DateTime.UtcNow;
                                        Log.Warning("Virtual IP {Ip} did not take effect on {Interface} after push (Windows: address is applied at device creation), rebuilding interface to apply it",
                                            config.Network.VirtualIp, interfaceName);
                                        // AutoConnectAsync is not awaited, so the rest of this
                                        // reply is processed while the interface rebuilds. Its
                                        // failures are only logged from inside the task.
                                        _ = Task.Run(async () =>
                                        {
                                            try { await AutoConnectAsync(); } catch (Exception rebEx) { Log.Warning(rebEx, "IPv4 push: interface rebuild failed"); }
                                        });
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Covers the interface name lookup, the address change and the
                                // address check; any of them failing only skips the interface
                                // update.
                                Log.Warning(ex, "Failed to update WireGuard interface IPv4 address");
                            }
                        }
                    }
                }

                // Sync virtual IPv6/CIDR from server
                if (!string.IsNullOrEmpty(response.VirtualIpv6) || !string.IsNullOrEmpty(response.NetworkCidrV6))
                {
                    // Same rule as IPv4: empty server fields never overwrite stored values, and
                    // the config is saved only on change.
                    var config = _configService.Config;
                    var ipv6Updated = false;
                    
                    if (!string.IsNullOrEmpty(response.VirtualIpv6) && config.Network.VirtualIpv6 != response.VirtualIpv6)
                    {
                        Log.Information("IPv6 address updated from server: {OldIpv6} -> {NewIpv6}", 
                            config.Network.VirtualIpv6 ?? "(null)", response.VirtualIpv6);
                        config.Network.VirtualIpv6 = response.VirtualIpv6;
                        ipv6Updated = true;
                    }
                    if (!string.IsNullOrEmpty(response.NetworkCidrV6) && config.Network.CidrV6 != response.NetworkCidrV6)
                    {
                        Log.Information("IPv6 CIDR updated from server: {OldCidr} -> {NewCidr}", 
                            config.Network.CidrV6 ?? "(null)", response.NetworkCidrV6);
                        config.Network.CidrV6 = response.NetworkCidrV6;
                        ipv6Updated = true;
                    }
                    
                    if (ipv6Updated)
                    {
                        // The save happens before the base CIDR, address and route steps; each of
                        // those has its own try, so one can fail while the others still run.
                        await _configService.SaveConfigAsync(config);

                        // Update base IPv6 network CIDR
                        if (!string.IsNullOrEmpty(config.Network.CidrV6))
                        {
                            try
                            {
                                // The base IPv6 network is set before the interface address and
                                // route, so routing has the new CIDR when they are applied.
                                await _routingService.SetBaseNetworkCidrV6Async(config.Network.CidrV6);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, "Failed to update base IPv6 CIDR {CidrV6}", config.Network.CidrV6);
                            }
                        }

                        // Update WireGuard interface IPv6 address
                        if (!string.IsNullOrEmpty(config.Network.VirtualIpv6) && _networkManager != null)
                        {
                            try
                            {
                                // The address is always added as a /128 host address, whatever the
                                // prefix of CidrV6; reaching the rest of the network relies on the
                                // route added below.
                                await _networkManager.UpdateInterfaceIPv6AddressAsync(config.Network.VirtualIpv6, 128);
                                Log.Information("WireGuard interface IPv6 address updated to {Ipv6}/128", 
                                    config.Network.VirtualIpv6);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, "Failed to update WireGuard interface IPv6 address");
                            }
                        }

                        // Update IPv6 route for the virtual network
                        if (!string.IsNullOrEmpty(config.Network.CidrV6) && _networkManager != null)
                        {
                            try
                            {
                                // The route covers the whole CidrV6 through the tunnel interface.
                                // It is skipped when no interface name is available.
                                var interfaceName = await _networkManager.GetCurrentInterfaceNameAsync();
                                if (!string.IsNullOrEmpty(interfaceName))
                                {
                                    await _routingService.AddVirtualNetworkRouteAsync(config.Network.CidrV6, interfaceName);
                                    Log.Information("IPv6 route updated for CIDR {CidrV6}", config.Network.CidrV6);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, "Failed to update IPv6 route for CIDR {CidrV6}", config.Network.CidrV6);
                            }
                        }
                    }
                }

                // Ensure virtual addresses are applied on every heartbeat
                await EnsureVirtualAddressesAppliedAsync("heartbeat");

                // Sync traffic rules (new format - complete TrafficRules list)
                if (response.TrafficRules.Count > 0 || !string.Equals(
                    _trafficRuleEngine.GetCurrentRulesHash(), response.RulesHash, StringComparison.OrdinalIgnoreCase))
                {
                    // Sync runs when the reply carries rules or when its hash differs from the
                    // engine's current hash. An empty list with a different hash still syncs,
                    // which is how an empty rule set reaches the engine. An empty list with a
                    // matching hash does nothing.
                    SyncTrafficRulesFromHeartbeat(response.TrafficRules, response.RulesHash);
                }

                // Handle network changes - sync new peers
                if (response.Changes.Count > 0 && _peerConnectionManager != null)
                {
                    // Changes are ignored completely when _peerConnectionManager is null,
                    // including PeerLeft handling and exit node recovery.
                    Log.Information("Received {Count} network changes", response.Changes.Count);
                    // Despite its name, the list also takes PeerLeft peers with a CIDR. It is
                    // passed once to SyncCrossNetworkRoutesAsync after the loop.
                    var crossNetworkPeersAdded = new List<LorroNex.Coordination.V1.PeerInfo>();
                    foreach (var change in response.Changes)
                    {
                        Log.Information("  - {Type}: {NodeId} ({Hostname})",
                            change.Type, change.Peer.NodeId, change.Peer.Hostname);

                        // Joined and Updated share one branch; they differ only in which WireGuard
                        // call is made further down.
                        if (change.Type == ChangeType.PeerJoined || change.Type == ChangeType.PeerUpdated)
                        {
                            // New peer joined (or existing peer updated), cancel any pending removal timer
                            CancelPendingPeerRemoval(change.Peer.NodeId);

                            // Peers with no NetworkCidr are never queued for cross-network routes
                            // on this path.
                            if (!string.IsNullOrEmpty(change.Peer.NetworkCidr))
                            {
                                // Only treat as cross-network route when peer belongs to another network
                                var cidrIsCrossNetwork = change.Peer.NetworkCidr != (_configService.Config.Network.Cidr ?? "");
                                if (cidrIsCrossNetwork)
                                {
                                    crossNetworkPeersAdded.Add(change.Peer);
                                }
                            }

                            // Check if this is a notification about our own node state update
                            var ourVirtualIp = _configService.Config.Network.VirtualIp;
                            // Our own node is recognised by virtual IP, not by node id. With no
                            // stored virtual IP, no change is treated as our own.
                            var isOurNode = !string.IsNullOrEmpty(ourVirtualIp) &&
                                           change.Peer.VirtualIp == ourVirtualIp;

                            // Changes about our own node never reach the peer manager, MagicDNS or
                            // WireGuard peer calls.
                            if (isOurNode)
                            {
                                Log.Information("Received self node state update: IsExitNode={IsExitNode}",
                                    change.Peer.IsExitNode);
                                // Update self exit node state (exit node state changed)
                                if (change.Peer.IsExitNode != _exitNodeService.IsExitNode)
                                {
                                    try
                                    {
                                        await _exitNodeService.UpdateExitNodeStatusFromServerAsync(change.Peer.IsExitNode);
                                        Log.Information("Updated self exit node state: {IsExitNode}", change.Peer.IsExitNode);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex, "Failed to update self exit node state");
                                    }
                                }
                            }
                            else
                            {
                                // Update peer connection info
                                await _peerConnectionManager.UpdatePeerAsync(change.Peer);

                                // Sync peer information to MagicDNS service
                                _magicDnsService?.UpdatePeer(change.Peer);

                                // Update this peer's configuration in WireGuard (ensure peers know about each other's changes)
                                if (change.Type == LorroNex.Coordination.V1.ChangeType.PeerJoined && _networkManager != null)
                                {
                                    try
                                    {
                                        // Only PeerJoined adds a WireGuard peer; PeerUpdated uses
                                        // the update call below.
                                        await _networkManager.AddPeerAsync(change.Peer);
                                        Log.Information("Added newly joined peer to WireGuard: {NodeId} ({VirtualIp})",
                                            change.Peer.NodeId, change.Peer.VirtualIp);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex, "Failed to add newly joined peer to WireGuard: {NodeId}", change.Peer.NodeId);
                                    }
                                }
                                else if (change.Type == LorroNex.Coordination.V1.ChangeType.PeerUpdated && _networkManager != null)
                                {
                                    try
                                    {
                                        // Failures are logged at Warning while successes are
                                        // logged only at Debug, since updates can be frequent.
                                        await _networkManager.UpdatePeerAsync(change.Peer);
                                        Log.Debug("Updated WireGuard configuration for peer: {NodeId}", change.Peer.NodeId);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex, "Failed to update WireGuard configuration for peer: {NodeId}", change.Peer.NodeId);
                                    }
                                }

                                // If this is an exit node, trigger WireGuard configuration update (ensure AllowedIPs: 0.0.0.0/0, ::/0 applied)
                                if (change.Peer.IsExitNode && _networkManager != null)
                                {
                                    try
                                    {
                                        // This runs for exit-node peers on both Joined and Updated
                                        // changes, after the call above for that change type.
                                        await _networkManager.UpdatePeerAsync(change.Peer);
                                        Log.Information("Updated WireGuard AllowedIPs for exit node {NodeId}", change.Peer.NodeId);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex, "Failed to update WireGuard AllowedIPs for exit node {NodeId}", change.Peer.NodeId);
                                    }

                                    // The exit node in use went offline (possibly transient): try fast recovery first
                                    if (_exitNodeService.IsUsingExitNode
                                        && change.Peer.Status == LorroNex.Coordination.V1.NodeStatus.Offline
                                        && change.Peer.NodeId == _exitNodeService.CurrentExitNode)
                                    {
                                        // This branch needs three conditions: we are routing
                                        // through an exit node, the peer reports Offline, and its
                                        // id is the current exit node. The recovery runs
                                        // unawaited, and whether to disable the route is left to
                                        // AttemptExitNodeFastRecoveryAsync.
                                        Log.Warning("Exit node {NodeId} state changed to Offline (possibly transient), triggering DERP fast recovery + health check first; consecutive failure threshold decides whether to disable", change.Peer.NodeId);
                                        try
                                        {
                                            _ = Task.Run(() => AttemptExitNodeFastRecoveryAsync());
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning(ex, "Failed to trigger exit node fast recovery: {NodeId}", change.Peer.NodeId);
                                        }
                                    }
                                    // When exit node is not offline but client is NOT using it, check if we should auto-enable
                                    else if (!_exitNodeService.IsUsingExitNode
                                        && change.Peer.Status != LorroNex.Coordination.V1.NodeStatus.Offline)
                                    {
                                        // Auto-enable needs four conditions: the peer is not
                                        // Offline, no exit node is in use, UseExitNode is
                                        // configured, and ExitNodeId is empty or equal to this
                                        // peer. With an empty ExitNodeId, the first online exit
                                        // node reported in a change gets enabled.
                                        var exitNodeConfig = _configService.Config.Network.ExitNode;
                                        if (!exitNodeConfig.UseExitNode)
                                        {
                                            Log.Debug("Exit node came online but exit node usage not configured, skipping auto-enable: {NodeId}", change.Peer.NodeId);
                                        }
                                        // Auto-enable if ExitNodeId matches peer or ExitNodeId is empty meaning "use any available"
                                        else if (string.IsNullOrEmpty(exitNodeConfig.ExitNodeId)
                                            || exitNodeConfig.ExitNodeId == change.Peer.NodeId)
                                        {
                                            try
                                            {
                                                // Both address families are passed, so the exit
                                                // route can cover IPv4 and IPv6.
                                                await _exitNodeService.EnableExitNodeAsync(
                                                    change.Peer.NodeId,
                                                    change.Peer.VirtualIp,
                                                    change.Peer.VirtualIpv6);
                                                Log.Information("Exit node came online, auto-enabling exit node route: {NodeId} ({VirtualIp})",
                                                    change.Peer.NodeId, change.Peer.VirtualIp);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Warning(ex, "Failed to auto-enable exit node route: {NodeId}", change.Peer.NodeId);
                                            }
                                        }
                                    }
                                }
                            }

                            // Check if peer's connection quality is poor, trigger endpoint re-selection
                            if (_connectionQualityMonitor != null && change.Type == LorroNex.Coordination.V1.ChangeType.PeerUpdated)
                            {
                                // Quality is checked only for PeerUpdated. Null metrics mean no
                                // data for the peer, and nothing is done.
                                var metrics = _connectionQualityMonitor.GetMetrics(change.Peer.NodeId);
                                if (metrics != null && (metrics.Quality == ConnectionQuality.Poor || metrics.Quality == ConnectionQuality.Unavailable))
                                {
                                    Log.Information("Peer {NodeId} has poor connection quality ({Quality}), triggering endpoint re-selection",
                                        change.Peer.NodeId, metrics.Quality);
                                    // Awaited inside the loop, so re-selection for this peer
                                    // finishes before the next change is handled.
                                    await TriggerEndpointReselectionAsync(change.Peer);
                                }
                            }
                        }
                        else if (change.Type == ChangeType.PeerLeft)
                        {
                            // Peer left - don't remove immediately, schedule removal after grace period
                            SchedulePeerRemoval(change.Peer.NodeId);

                            // Remove MagicDNS record immediately
                            _magicDnsService?.RemovePeer(
                                change.Peer.NodeId,
                                change.Peer.Hostname,
                                change.Peer.DisplayName);

                            // Include removed peer so its cross-network route is synced
                            if (!string.IsNullOrEmpty(change.Peer.NetworkCidr))
                            {
                                // Unlike the joined path, a leaving peer is queued for route sync
                                // whenever it has any CIDR, even one equal to our own network.
                                crossNetworkPeersAdded.Add(change.Peer);
                            }

                            // If it's the exit node we're using, attempt fast recovery before deciding to disable
                            if (_exitNodeService.IsUsingExitNode
                                && change.Peer.NodeId == _exitNodeService.CurrentExitNode)
                            {
                                // This mirrors the Offline case above, but only needs the leaving
                                // peer to be the exit node in use; its status is not checked.
                                Log.Warning("Exit node {NodeId} triggered PeerLeft, attempting DERP fast recovery before deciding to disable", change.Peer.NodeId);
                                try
                                {
                                    // The inner catch handles failures during recovery. The outer
                                    // catch only covers starting the task.
                                    _ = Task.Run(async () =>
                                    {
                                        try
                                        {
                                            await AttemptExitNodeFastRecoveryAsync();
                                        }
                                        catch (Exception recEx)
                                        {
                                            Log.Warning(recEx, "PeerLeft fast recovery thread exception");
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, "Failed to trigger fast recovery on exit node PeerLeft: {NodeId}", change.Peer.NodeId);
                                }
                            }
                        }
                    }

                    // Sync routes of added and removed cross-network peers
                    if (crossNetworkPeersAdded.Count > 0)
                    {
                        // Runs once after all changes, so all queued peers are synced in a single
                        // call.
                        try
                        {
                            await SyncCrossNetworkRoutesAsync(crossNetworkPeersAdded);
                            Log.Information("Synced {Count} cross-network routes", crossNetworkPeersAdded.Count);
                        }
                        catch (Exception ex)
                        {
                            // A failed route sync is only logged; peer and MagicDNS updates made
                            // in the loop are kept.
                            Log.Warning(ex, "Failed to sync cross-network routes");
                        }
                    }
                }

                await Task.CompletedTask;
            }
        });
    }
}
