using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using Grpc.Core;
using Grpc.Net.Client;
using Serilog;
using LorroNex.Shared;
using LorroNex.Coordination.V1;
using LorroNex.Client.Core.Services;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Derp;
using ServerStatus = LorroNex.Client.Models.NodeStatus;

namespace LorroNex.Client.Services;

// Main class - implements INodeManager interface
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    private void EnsureAuthorizedStateSyncRunning()
    {
        // Does nothing after disposal or while a previous loop is still running, so repeated calls
        // start at most one loop.
        if (Volatile.Read(ref _disposed) != 0) return;
        if (_authorizedStateSyncTask != null && !_authorizedStateSyncTask.IsCompleted)
            return;

        // Cancel and Dispose of the previous source can throw, for example on a source that is
        // already disposed. That must not stop a new loop from starting.
        try { _authorizedStateSyncCts?.Cancel(); } catch { }
        try { _authorizedStateSyncCts?.Dispose(); } catch { }
        // Linked to the main token, so cancelling the main token also ends this loop.
        _authorizedStateSyncCts = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource?.Token ?? CancellationToken.None);
        // The token is kept in a local so the running loop holds on to its own token even if the
        // field is later replaced. Passing ct to Task.Run means a token that is already cancelled
        // here never starts the loop.
        var localCts = _authorizedStateSyncCts;
        var ct = localCts.Token;
        _authorizedStateSyncTask = Task.Run(() => AuthorizedStateSyncLoopAsync(ct), ct);
    }

    /// <summary>
    /// After disconnect or failed start, Status becomes Pending/Authorized/etc.
    /// but _coreInternalRunning remains stuck.
    /// This background loop periodically syncs server state, detects real Authorized and triggers StartCore.
    /// Stops when Degraded/Revoked/Unhealthy or explicit disconnect.
    /// </summary>
    private async Task AuthorizedStateSyncLoopAsync(CancellationToken ct)
    {
        Log.Information("[AuthStateSync] starting low-frequency state sync loop after Authorized ({Sec}s interval)", AuthorizedStateSyncInterval.TotalSeconds);
        var staleFlagCount = 0;
        var healthySyncSkipCount = 0;
        while (!ct.IsCancellationRequested && Volatile.Read(ref _disposed) == 0)
        {
            // The delay comes first, so the first sync happens one interval after the loop starts.
            // Cancellation during the wait ends the loop.
            try { await Task.Delay(AuthorizedStateSyncInterval, ct).ConfigureAwait(false); }
            catch (OperationCanceledException) { break; }

            if (!UserWantsConnected)
            {
                Log.Information("[AuthStateSync] user explicitly disconnected (UserWantsConnected=false), exiting loop");
                break;
            }

            // Only Authorized and Active keep the loop alive. Any other status ends it, and
            // EnsureAuthorizedStateSyncRunning must be called again to restart it.
            if (Status != ServerStatus.Authorized && Status != ServerStatus.Active)
            {
                Log.Information("[AuthStateSync] state degraded to {Status}, exiting loop", Status);
                break;
            }

            if (IsWireguardUp)
            {
                staleFlagCount = 0;
                // The value is compared as a count of loop rounds. With a value of 6, only every
                // sixth round calls the server; the other rounds just reset the stale-flag count.
                if (++healthySyncSkipCount >= QuickStatusSyncIntervalSeconds)
                {
                    healthySyncSkipCount = 0;
                    try
                    {
                        await SyncStatusFromServerAsync(ct).ConfigureAwait(false);
                        Log.Debug("[AuthStateSync] periodic reconcile completed while WireGuard up");
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "[AuthStateSync] periodic reconcile failed while WireGuard up");
                    }
                }
                continue;
            }

            // CompareExchange with 0 and 0 is an atomic read that never changes the flag.
            if (Interlocked.CompareExchange(ref _coreInternalRunning, 0, 0) == 1)
            {
                staleFlagCount++;
                Log.Warning("[AuthStateSync] _coreInternalRunning=1 but WireGuard not started ({Count}/{Max} consecutive rounds)", staleFlagCount, 3);
                // The flag counts as stale only after three consecutive rounds in which it was set
                // while WireGuard stayed down. A round with WireGuard up, or with the flag clear,
                // resets the count. With a 10s interval, for example, that is about 30s.
                if (staleFlagCount >= 3)
                {
                    Log.Error("[AuthStateSync] lingering task has held _coreInternalRunning for over {Max} rounds, force resetting to unblock", 3);
                    Interlocked.Exchange(ref _coreInternalRunning, 0);
                    staleFlagCount = 0;
                }
            }
            else
            {
                staleFlagCount = 0;
            }

            try
            {
                Log.Debug("[AuthStateSync] WireGuard not started, syncing server state to detect changes");
                var response = await SyncStatusFromServerAsync(ct).ConfigureAwait(false);
                // Status and IsWireguardUp are read again after the await because the sync can
                // change them. IsStarting keeps this from starting a second core while one is
                // already coming up.
                if (response && !IsWireguardUp && !IsStarting && (Status == ServerStatus.Authorized || Status == ServerStatus.Active))
                {
                    // Disposal is checked again because the object may have been disposed during
                    // the awaited sync.
                    if (Volatile.Read(ref _disposed) == 0)
                    {
                        Log.Information("[AuthStateSync] server confirmed Authorized but WireGuard not started, triggering StartCoreAsync");
                        // Run in thread background, do not block loop (blocking causes stale-flag detection to misfire - starting state by 30s+ is not a residual)
                        TriggerStartCoreInBackground();
                    }
                }
            }
            catch (OperationCanceledException) { break; }
            catch (Exception ex)
            {
                Log.Debug(ex, "[AuthStateSync] sync failed, retrying next round");
            }
        }

        Log.Information("[AuthStateSync] loop exited");
    }

    private void OnWireGuardPeerAdded(object? sender, WireGuardPeerAddedEventArgs e)
    {
        // WireGuard peer added event - immediately register to DERP relay (no need to wait for ApplyPeersConfigurationAsync)
        if (_derpPacketRelay != null && !string.IsNullOrEmpty(e.PublicKey))
        {
            _derpPacketRelay.RegisterPeer(e.PublicKey);
            // Logs at most the first 20 characters; Math.Min keeps the range valid for shorter
            // keys.
            Log.Debug("WireGuard peer registered to DERP relay immediately: {PublicKey}",
                e.PublicKey[..Math.Min(20, e.PublicKey.Length)] + "...");
        }
    }

    #region Network change handling

    /// <summary>
    /// Accept a network change event from an external source (frontend) and proactively trigger ICE repair.
    /// </summary>
    public void ReportExternalNetworkChange(string? source = null)
    {
        _networkChangeDetector?.ReportExternalChange(source);
    }

    public void SetPowerSaveMode(bool enabled)
    {
        _powerSaveMode = enabled;
        _derpClient?.SetPowerSaveMode(enabled);
    }

    /// <summary>
    /// Network change event handler
    /// </summary>
    private void OnSystemNetworkChanged(object? sender, NetworkChangedEventArgs e)
    {
        Log.Information("System network change detected: {ChangeType} interface={Interface} gateway={Gateway}",
            e.ChangeType, e.InterfaceName ?? "N/A", e.DefaultGateway ?? "N/A");

        // Process asynchronously to avoid blocking event thread
        _ = Task.Run(async () =>
        {
            // Nothing awaits this background task, so every exception must be caught here.
            try
            {
                await HandleNetworkChangeAsync(e);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error processing network changes");
            }
        });
    }

    /// <summary>
    /// Handle network change events: re-evaluate connection path
    /// </summary>
    private async Task HandleNetworkChangeAsync(NetworkChangedEventArgs e)
    {
        // coalescing: 同一突发内的多个网络变化 event 只让最新那个落地执行，
        // 序号竞争检查 + 全局锁串行化。
        var mySeq = Interlocked.Increment(ref _networkChangeSeq);
        // If the lock is not gained within 15s, the event is dropped, whether or not it is the
        // newest.
        if (!await _networkChangeLock.WaitAsync(TimeSpan.FromSeconds(15)))
        {
            Log.Warning("Network change handler busy, dropping event {ChangeType}", e.ChangeType);
            return;
        }
        try
        {
            // Only the latest event in a burst is handled. The sequence is bumped before waiting
            // on the lock, so if the value has changed by the time this handler holds the lock, a
            // newer event is queued behind it and this one is dropped. Example: event 1 takes the
            // lock, then events 2 and 3 bump the sequence to 3 and wait. Event 2 then sees 3 and
            // returns, so only event 3 runs. The event that took the lock first still runs even if
            // newer ones follow.
            if (mySeq != Volatile.Read(ref _networkChangeSeq))
            {
                Log.Debug("Network change coalesced (newer event pending): {ChangeType}", e.ChangeType);
                return;
            }
            await HandleNetworkChangeCoreAsync(e);
        }
        finally
        {
            // Reached only after a successful WaitAsync, so every release matches a slot that was
            // taken.
            _networkChangeLock.Release();
        }
    }

    private async Task HandleNetworkChangeCoreAsync(NetworkChangedEventArgs e)
    {
        // Invalidate netmap cache: 网络切换后本地网关/ChainProxy 地址
        // 可能变化，UDP 也可能隔一会儿再通，cache 在这里失效最稳。
        InvalidateNetmapCache("network change");

        // 重置重试计数：新一轮网络通知视为新会话，从 0 开始重试
        Interlocked.Exchange(ref _retryCount, 0);

        // Immediately wake the background reconnect loop so it stops waiting and re-evaluates.
        WakeBackgroundReconnectLoop();

        // 无论网络是否真的有 IP 切换，都强制刷新 MagicDNS 上游解析。
        // 允许厂商在相同源/目的地址下改变 DNS 策略，权威 UDP DNS 栈的本地行为不变。
        _magicDnsService?.RefreshUpstreamDnsAsync($"network-change:{e.ChangeType}");

        // The key is loaded up front because the DERP connects below need it. An empty key skips
        // those connects.
        var identity = await _keyManager.GenerateOrLoadKeysAsync();
        var nodePublicKey = identity.PublicKey;

        // 如果正在连接中（IP 地址变化会破坏 TCP 握手），
        // 通知 JS 侧 heartbeat 服务跳过本次心跳，避免重复 connect 竞态。
        NotifyHeartbeatStaleIfNeeded();

        // 探测状态机可能在"切网前"积累了秒级退避(如 LinkChangeState:229s)，
        // 意味着探针在切网后要等数百秒才会首次发送候选包 → 自愈等同于失效。
        // 在网络切换后强制重置双侧探测状态，让下一轮 allocation→探测立即重新规划 punch，
        // 这是"P2P 自愈"最关键的一环（只重置探测状态机，不重置握手与保活）。
        ResetDirectPathProbeStates();

        // 先让 PeerConnectionManager 把所有对端降级到 Relay
        // 并清掉探测状态，之后 DERP Connect 回来的新 RX 事件会被当成
        // "从 Relay 恢复"，原有升级触发条件才会触发。否则 Direct 对端
        // 会因 DERP 只做 Drain 不做 Reset 的修复被永久卡死。
        // Debounce: when NotifyNetworkStabilityChanged already reset for the same network change,
        // the HandleNetworkChange path would clear the recovery bootstrap cooldown, causing
        // another immediate candidate struct-regen even with recent UDP punch success.
        // Skip the redundant reset if one just happened within 5s.
        if (_peerConnectionManager != null
            && DateTime.UtcNow - _lastNetworkBackoffResetAt >= TimeSpan.FromSeconds(5))
        {
            // Stamped before the await, so the 5s window counts from the start of this reset even
            // if the reset fails.
            _lastNetworkBackoffResetAt = DateTime.UtcNow;
            try
            {
                // A failed reset is only logged; the per-type handling below still runs.
                await _peerConnectionManager.ResetForNetworkChangeAsync($"network-change:{e.ChangeType}");
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "ResetForNetworkChange failed");
            }
        }

        // Change types without a case here get only the common steps above.
        switch (e.ChangeType)
        {
            case NetworkChangeType.AddressChanged:
                Log.Information("IP address changed: interface={Interface}, new IP={NewIp}, old IP={OldIp}",
                    e.InterfaceName, e.NewIpAddress, e.OldIpAddress);

                // Trigger connection path re-evaluation for direct peers
                if (_peerConnectionManager != null)
                {
                    var allPeerStates = _peerConnectionManager.GetAllPeerStates();
                    foreach (var state in allPeerStates)
                    {
                        if (state.ConnectionMode == ConnectionMode.Direct)
                        {
                            Log.Information("Re-evaluating P2P connection after IP change: {NodeId}", state.Peer.NodeId);
                            await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false);
                        }
                    }
                }

                // Notify NAT traversal orchestrator to retest (incrementing instance ID invalidates old STUN cache)
                if (_orchestrator != null)
                {
                    try
                    {
                        _orchestrator.NotifyNetworkChanged();
                        Log.Information("NAT traversal network change notification sent");
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "Failed to notify NAT traversal of network change");
                    }
                }
                break;

            case NetworkChangeType.GatewayChanged:
                Log.Information("Default gateway changed: interface={Interface}, new gateway={Gateway}",
                    e.InterfaceName, e.DefaultGateway);

                // Gateway change may mean network switch (WiFi->Ethernet), DERP connection may need rebuild
                if (_derpClient != null)
                {
                    // Primary: ForceReconnectAsync tears down and immediately rebuilds.
                    // If it fails (Task.Run race / network slow), fall back to Connect directly.
                    await _derpClient.ForceReconnectAsync($"network-change:gateway");
                    if (!_derpClient.IsConnected)
                    {
                        Log.Information("Gateway changed and DERP disconnected, attempting DERP reconnect");
                        try
                        {
                            if (!string.IsNullOrEmpty(nodePublicKey))
                                await _derpClient.ConnectAsync(nodePublicKey);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, "DERP reconnect after gateway change failed");
                        }
                    }
                }

                // Trigger connection re-evaluation for all peers
                if (_peerConnectionManager != null)
                {
                    // Unlike the address-change case, every peer is re-evaluated here, not only
                    // Direct ones.
                    var allPeerStates = _peerConnectionManager.GetAllPeerStates();
                    foreach (var state in allPeerStates)
                    {
                        await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false);
                    }
                }
                break;

            case NetworkChangeType.InterfaceDown:
                Log.Warning("Network interface down: {Interface}", e.InterfaceName);
                // Interface down: immediately wake background loop so it stops waiting
                // and starts reconnect-polling. The backends detect socket death on their own.
                if (_derpClient != null && _derpClient.IsConnected && !string.IsNullOrEmpty(nodePublicKey))
                    _derpClient.StartBackgroundReconnect(nodePublicKey);

                // P2P direct connection may be affected, but don't immediately disconnect - wait for InterfaceUp
                if (_peerConnectionManager != null)
                {
                    var directPeers = _peerConnectionManager.GetAllPeerStates()
                        .Where(s => s.ConnectionMode == ConnectionMode.Direct);
                    foreach (var state in directPeers)
                    {
                        await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false);
                    }
                }
                break;

            case NetworkChangeType.InterfaceUp:
                Log.Information("Network interface restored: {Interface}", e.InterfaceName);

                // Network restored: proactively try to restore DERP connection and P2P connection
                var derpRecovery = RecoverDerpAfterInterfaceUpAsync(nodePublicKey);
                var peerRecovery = ReselectPeerEndpointsAfterInterfaceUpAsync();
                await Task.WhenAll(derpRecovery, peerRecovery);
                break;

            case NetworkChangeType.ConnectivityChanged:
                Log.Information("Internet connectivity state changed");
                if (_peerConnectionManager != null)
                {
                    var directPeers = _peerConnectionManager.GetAllPeerStates()
                        .Where(s => s.ConnectionMode == ConnectionMode.Direct);
                    foreach (var state in directPeers)
                    {
                        await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// After interface recovery: DERP aggressively tears down and reconnects (DNS/ICE may still be settling
    /// so ECONNRESET is expected). On failure falls back to standard Connect.
    /// </summary>
    private async Task RecoverDerpAfterInterfaceUpAsync(string? nodePublicKey)
    {
        if (_derpClient == null) return;
        await _derpClient.ForceReconnectAsync($"network-change:interface-up");
        if (_derpClient.IsConnected) return;
        try
        {
            if (!string.IsNullOrEmpty(nodePublicKey))
            {
                // The 2s wait applies only to the fallback connect, after ForceReconnectAsync has
                // left DERP disconnected.
                await Task.Delay(2000); // wait for network routes to stabilize
                await _derpClient.ConnectAsync(nodePublicKey);
                Log.Information("DERP reconnect succeeded after interface recovery");
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "DERP reconnect failed after interface recovery");
        }
    }

    /// <summary>
    /// After interface recovery: delay then re-evaluate peer connection paths (old P2P Endpoint may be invalidated).
    /// </summary>
    private async Task ReselectPeerEndpointsAfterInterfaceUpAsync()
    {
        if (_peerConnectionManager == null) return;
        await Task.Delay(3000); // wait for network stabilization before re-evaluating

        // Re-evaluate all peers (may need upgrading from DERP to Direct, or old Endpoint was unavailable)
        var allPeers = _peerConnectionManager.GetAllPeerStates();
        foreach (var state in allPeers)
        {
            // Only non-Direct peers are handled here, the reverse of the address and connectivity
            // cases. Force is false, so a peer reselected within EndpointReselectionMinInterval is
            // skipped.
            if (state.ConnectionMode != ConnectionMode.Direct)
            {
                Log.Information("Attempting connection upgrade after interface recovery: {NodeId}", state.Peer.NodeId);
                await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false);
            }
        }
    }

    #region Proactive quality monitoring

    /// <summary>
    /// Proactive quality check callback: periodically evaluates connection quality for all peers.
    /// Discovers degraded links before traffic loss, reducing probability of "killed by user" perception.
    /// </summary>
    private void OnProactiveQualityCheck(object? state)
    {
        // Exceptions are caught because an unhandled one on a timer thread would end the process.
        // Each Poor or Unavailable peer gets its own background task, so one slow reselection does
        // not hold up the rest. Repeated checks are throttled per node by
        // EndpointReselectionMinInterval.
        if (_connectionQualityMonitor == null || _peerConnectionManager == null)
            return;

        try
        {
            var allMetrics = _connectionQualityMonitor.GetAllMetrics();
            foreach (var metrics in allMetrics)
            {
                if (metrics.Quality == ConnectionQuality.Poor || metrics.Quality == ConnectionQuality.Unavailable)
                {
                    // Fire and forget - don't block the check loop
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await TriggerEndpointReselectionByNodeIdAsync(metrics.NodeId, force: false);
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "Endpoint re-selection triggered by proactive quality check failed: {NodeId}", metrics.NodeId);
                        }
                    });
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Proactive quality check error");
        }
    }
    #endregion

    /// <summary>
    /// Applies one peer change on top of the last applied peer list. True means the change was
    /// handled (or was the local node); false means the caller falls back to a full sync.
    /// </summary>
    private async Task<bool> ApplyPeerDeltaAsync(string changeType, PeerInfo? changed)
    {
        try
        {
            if (changed is null || string.IsNullOrEmpty(changed.NodeId))
            {
                return false;
            }

            // A match with the local address counts as applied, with no change made. If both the
            // peer's VirtualIp and the local VirtualIp are null, string.Equals returns true and
            // the peer is treated as self.
            if (string.Equals(changed.VirtualIp, _configService.Config.Network?.VirtualIp, StringComparison.Ordinal))
            {
                return true;
            }

            List<PeerInfo> effectivePeers;
            lock (_appliedPeersLock)
            {
                // With no applied baseline there is nothing to patch. Returning false sends the
                // caller to a full sync, as does any exception below.
                if (_appliedPeers.Count == 0)
                {
                    return false;
                }

                // Any existing entry for the node is dropped. Unless the type is "removed"
                // (case-insensitive), the new entry is then appended, so every other type acts as
                // an upsert. The list is copied under the lock and applied outside it.
                effectivePeers = _appliedPeers
                    .Where(x => !string.Equals(x.NodeId, changed.NodeId, StringComparison.Ordinal))
                    .ToList();
                if (!string.Equals(changeType, "removed", StringComparison.OrdinalIgnoreCase))
                {
                    effectivePeers.Add(changed);
                }
            }

            var applied = await UpdateWireGuardPeersAsync(effectivePeers).ConfigureAwait(false);
            if (applied)
            {
                Log.Information("[PeerDelta] applied {ChangeType} for node {NodeId} without full sync", changeType, changed.NodeId);
            }
            return applied;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[PeerDelta] apply failed, falling back to full sync");
            return false;
        }
    }

    public IReadOnlyList<PeerConnectionState> GetPeerConnectionStates()
    {
        IReadOnlyList<PeerConnectionState>? states = _peerConnectionManager?.GetAllPeerStates();
        // Never returns null; returns an empty array when there is no manager.
        return states ?? Array.Empty<PeerConnectionState>();
    }

    #endregion

    /// <summary>
    /// Upstream Tailscale disco CallMeMaybe equivalent: when an inbound encrypted packet
    /// arrives from peerPublicKeyBase64 (evidence the peer's traffic reaches us — via DERP relay
    /// or direct UDP), trigger an immediate endpoint re-selection to try establishing a direct path.
    /// Rate-limited by CallMeMaybeMinInterval to avoid hammering.
    /// </summary>
    private void TryCallMeMaybe(string peerPublicKeyBase64)
    {
        try
        {
            if (string.IsNullOrEmpty(peerPublicKeyBase64) || _peerConnectionManager == null)
                return;

            // Rate limit
            var now = DateTime.UtcNow.Ticks;
            // A value of 0 marks a key not seen before, so the first packet from a peer always
            // passes. The timestamp is written before the peer lookup, so a key with no matching
            // peer is also throttled for CallMeMaybeMinInterval.
            var last = _callMeMaybeTicks.GetOrAdd(peerPublicKeyBase64, 0L);
            if (last != 0L && now - last < CallMeMaybeMinInterval.Ticks)
                return;
            _callMeMaybeTicks[peerPublicKeyBase64] = now;

            // Look up peer node id by public key.
            var state = _peerConnectionManager.GetAllPeerStates()
                .FirstOrDefault(s => string.Equals(s.Peer?.PublicKey, peerPublicKeyBase64, StringComparison.Ordinal));
            if (state?.Peer == null) return;

            // Only re-evaluate when peer is currently Relay or NotConnected (Direct has its own path).
            if (state.ConnectionMode == ConnectionMode.Direct || state.ConnectionMode == ConnectionMode.DirectTcp)
                return;

            Log.Debug("[CMM] relayed packet from {NodeId} (mode={Mode}), triggering endpoint re-selection",
                state.Peer.NodeId, state.ConnectionMode);
            // The reselection also applies its own per-node EndpointReselectionMinInterval, so a
            // packet that passes the limit here can still be skipped there.
            _ = Task.Run(async () =>
            {
                try
                {
                    await TriggerEndpointReselectionByNodeIdAsync(state.Peer.NodeId, force: false).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[CMM] immediate reselection failed for {NodeId}", state.Peer.NodeId);
                }
            });
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[CMM] call-me-maybe failed");
        }
    }

    /// <summary>
    /// Trigger endpoint re-selection by nodeId
    /// </summary>
    /// <param name="nodeId">Node ID</param>
    /// <param name="force">Force re-selection (skip rate limiting)</param>
    private async Task TriggerEndpointReselectionByNodeIdAsync(string nodeId, bool force = false)
    {
        // Rate limit: prevent continuous manual refresh causing connection misjudgment
        if (!force && _lastEndpointReselectionTime.TryGetValue(nodeId, out var lastTime))
        {
            if (DateTime.UtcNow - lastTime < EndpointReselectionMinInterval)
            {
                Log.Debug("Skipping endpoint re-selection: node {NodeId} re-selected within {Seconds}s (minimum interval: {MinInterval}s)",
                    nodeId, (DateTime.UtcNow - lastTime).TotalSeconds, EndpointReselectionMinInterval.TotalSeconds);
                return;
            }
        }
        // The time is recorded before the null check and the peer lookup. So a call for an unknown
        // node, or a forced call, still restarts the interval for that node.
        _lastEndpointReselectionTime[nodeId] = DateTime.UtcNow;

        if (_peerConnectionManager == null)
        {
            return;
        }

        var state = _peerConnectionManager.GetAllPeerStates()
            .FirstOrDefault(s => s.Peer.NodeId == nodeId);
        if (state != null)
        {
            Log.Debug("Triggering endpoint re-selection: node {NodeId} (current mode: {Mode})",
                nodeId, state.ConnectionMode);
            await TriggerEndpointReselectionAsync(state.Peer);
        }
        else
        {
            Log.Debug("Cannot trigger endpoint re-selection: node {NodeId} not found in peer connection manager", nodeId);
        }
    }

    #region NAT traversal initialization

    private async Task InitializeNatTraversalAsync(ClientConfig config)
    {
        if (_orchestrator == null)
        {
            Log.Warning("NAT traversal orchestrator not injected via DI, NAT traversal unavailable");
            return;
        }

        // orchestrator 初始化（首次探测、ClientNat topology 注册、
        // STUN controller 启动）需要拉 STUN binding，串行阻塞会把主序列卡
        // 5–10s。configService.AutoConnectAsync 不依赖 orchestrator 的结果；
        // 调用方应当用 ConfigureAwait(false) 包裹，让主序列不要等。
        await _orchestrator.InitializeAsync();

        // Subscribe to transport mode changes to update peer health check transport selection
        // (assignment removed by decoupling; explicit -= for idempotency)
        _orchestrator.TransportModeChanged -= OnTransportModeChanged;
        // Paired with the -= above, so a repeat call does not subscribe twice; removing a handler
        // that is not attached does nothing. Handlers are attached only after InitializeAsync
        // completes, so a failed initialization leaves them detached.
        _orchestrator.TransportModeChanged += OnTransportModeChanged;
        _orchestrator.AddressFamilyChanged -= OnAddressFamilyChanged;
        _orchestrator.AddressFamilyChanged += OnAddressFamilyChanged;

        Log.Information("NAT traversal orchestrator initialization completed");
    }

    private async Task InitializeNatTraversalInBackgroundAsync(ClientConfig config)
    {
        try
        {
            await InitializeNatTraversalAsync(config).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // The failure is logged at Debug and not rethrown.
            Log.Debug(ex, "NAT traversal background initialization failed (does not affect the main connection flow, lazy retry on hole punching)");
        }
    }

    /// <summary>
    /// Handle transport mode change events
    /// </summary>
    private void OnTransportModeChanged(object? sender, TransportModeChangedEventArgs e)
    {
        Log.Information("Transport mode changed: {OldMode} -> {NewMode} ({Reason})",
            e.OldMode, e.NewMode, e.Reason);

        // Without a hard dependency on live sessions, update all current peer connection modes.
        // TCP mode does not require session updates, health check will try both ICE + TCP automatically
        var peerConnectionManager = _peerConnectionManager;
        if (peerConnectionManager != null)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    var connectedPeers = await _peerConnectionManager!.GetConnectedPeersAsync();
                    foreach (var peer in connectedPeers)
                    {
                        peerConnectionManager.UpdatePeerTransportMode(peer.NodeId, e.NewMode);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to update peer mode after transport mode change");
                }
            });
        }
    }

    /// <summary>
    /// Handle address family change events (dual-stack switching)
    /// </summary>
    private void OnAddressFamilyChanged(object? sender, AddressFamilySwitchEventArgs e)
    {
        Log.Information("Address family changed: {OldFamily} -> {NewFamily} for peer {PeerId} ({Reason})",
            e.OldFamily, e.NewFamily, e.PeerId ?? "全局", e.Reason);

        // A global change, with no PeerId, is only logged; no reselection runs.
        if (!string.IsNullOrEmpty(e.PeerId))
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    await TriggerEndpointReselectionByNodeIdAsync(e.PeerId, force: false);
                    Log.Debug("Endpoint re-selection triggered after address family change: {PeerId}", e.PeerId);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Endpoint re-selection after address family change failed: {PeerId}", e.PeerId);
                }
            });
        }
    }

    #endregion

    /// <summary>
    /// 端口预测探测器：在配置启用端口预测时为本客户端生成
    /// 生日悖论预测端口集合，供 endpoint 上报补充。结果按 TTL 缓存、互斥构建，
    /// 失败时返回空数组（上报不附带预测候选）；不影响主连接流程。
    /// </summary>
    private async Task<IReadOnlyList<string>> GetHardNatCandidatesAsync(CancellationToken cancellationToken)
    {
        var nat = _configService.Config.NatTraversal;
        if (nat == null || !nat.HardNatPortPredictionEnabled)
            return Array.Empty<string>();

        // Cache lifetime is 10 minutes after a successful build and 5 minutes after a failure.
        // During the failure cooldown this returns the last successful list, even though the
        // failing call itself returned empty.
        if (DateTime.UtcNow < _hardNatCandidatesExpiryUtc)
            return _hardNatCandidates;

        // 构建/刷新互斥：避免多路并发触发上报导致的端口预测风暴。
        if (!await _hardNatGate.WaitAsync(0, cancellationToken).ConfigureAwait(false))
            return _hardNatCandidates; // 刷新进行中，沿用上一轮候选。

        // The gate is tried with a zero timeout, so concurrent callers get the previous list
        // instead of waiting or starting a second prediction.
        try
        {
            // Checked again because another call may have finished a refresh between the first
            // check and taking the gate.
            if (DateTime.UtcNow < _hardNatCandidatesExpiryUtc)
                return _hardNatCandidates;

            var server = nat.StunServers?.FirstOrDefault();
            // Only the first configured STUN server is used. A missing or unparsable server
            // returns empty without setting an expiry, so each later call tries again.
            if (string.IsNullOrWhiteSpace(server))
                return Array.Empty<string>();

            if (!TryParseStunEndpoint(server, out var remote))
            {
                Log.Warning("[D1] 无法解析 STUN 地址 {Url}，跳过端口预测", server);
                return Array.Empty<string>();
            }

            // Built only when the field is null, from the settings at that moment. SocketCount is
            // clamped to 16–1024; for example, 8 becomes 16 and 4096 becomes 1024.
            if (_hardNatPredictor == null)
            {
                _hardNatPredictor = new BirthdayPortPredictor(
                    new BirthdayProbeOptions
                    {
                        Enabled = true,
                        SocketCount = Math.Clamp(nat.HardNatPredictionSocketCount, 16, 1024)
                    });
            }

            var pred = await _hardNatPredictor.CreateCandidatesAsync(remote, cancellationToken).ConfigureAwait(false);
            // The report cap is clamped to 0–256. A cap of 0 yields an empty list that is still
            // cached for 10 minutes.
            var cap = Math.Clamp(nat.HardNatPredictionMaxReported, 0, 256);

            _hardNatCandidates = pred.Candidates
                .Take(cap)
                .Select(c => c.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
                    ? $"[{c.Address}]:{c.Port}"
                    : $"{c.Address}:{c.Port}")
                .ToList();
            _hardNatCandidatesExpiryUtc = DateTime.UtcNow.AddMinutes(10);

            Log.Information("[D1] 硬 NAT 端口预测完成：{Attempted} socket / {Success} 成功 / 候选 {Count}（上报上限 {Max}）",
                pred.AttemptedSockets, pred.SuccessfulSockets, _hardNatCandidates.Count, cap);
            return _hardNatCandidates;
        }
        catch (OperationCanceledException)
        {
            // Cancellation returns the previous list and leaves the expiry unchanged, so the next
            // call retries.
            return _hardNatCandidates;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[D1] 硬 NAT 端口预测失败，本轮不附带预测候选");
            // 失败后短期冷静期，避免反复触发
            _hardNatCandidatesExpiryUtc = DateTime.UtcNow.AddMinutes(5);
            return Array.Empty<string>();
        }
        finally
        {
            // Reached only on paths that took the gate, because a failed acquire returns before
            // the try.
            _hardNatGate.Release();
        }
    }

    private static bool TryParseStunEndpoint(string url, out IPEndPoint endpoint)
    {
        endpoint = null!;
        try
        {
            var hostPort = url.StartsWith("stun://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            var idx = hostPort.LastIndexOf(':');
            // An index of 0 means an empty host; -1 means there is no port.
            if (idx <= 0) return false;
            var host = hostPort.Substring(0, idx);
            if (!int.TryParse(hostPort.Substring(idx + 1), out var port) || port <= 0 || port > 65535)
                return false;
            // 仅取第一个 IPv4 地址
            var addr = System.Net.Dns.GetHostAddresses(host)
                .FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            if (addr == null)
                return false;
            endpoint = new IPEndPoint(addr, port);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
