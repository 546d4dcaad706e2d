using Grpc.Core;
using Grpc.Net.Client;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using Serilog;
using WireGuardDevice = WireGuard.NET.WireGuardDevice;

namespace LorroNex.Client.Services;

/// <summary>
/// 节点管理器实现
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// 触发 peer endpoint 重新选择，用于切网后自动切换路径
    /// </summary>
    private async Task TriggerEndpointReselectionAsync(PeerInfo peer)
    {
        // Every failure in this method is logged as a warning and swallowed, so callers never see
        // an exception from reselection.
        try
        {
            var interfaceName = _configService.Config.Network.InterfaceName;
            if (string.IsNullOrEmpty(interfaceName))
            {
                interfaceName = "lorronex";
            }

            // 防止短时间内频繁切换端点导致 DERP 连接不稳定
            // 如果 peer 已经通过 DERP 连通且最近有握手（30s 内），跳过此轮交换
            var transportStatus = _wireGuardService.GetPeerTransportStatus(interfaceName, peer.PublicKey);
            // The skip needs all three to be true: a DERP connection, a live transport and a
            // handshake younger than 30s. Example: a handshake 12s ago skips this round, while one
            // 45s ago goes on to reselect.
            if (transportStatus != null && transportStatus.IsDerpConnected && transportStatus.HasTransport)
            {
                var recencyThreshold = TimeSpan.FromSeconds(30);
                var handshakeAge = DateTime.UtcNow - transportStatus.LastHandshake;
                if (handshakeAge < recencyThreshold)
                {
                    Serilog.Log.Debug("Endpoint re-selection: peer {NodeId} has a very recent DERP session (last handshake {Age}s ago), skipping P2P endpoint switch",
                        peer.NodeId, (int)handshakeAge.TotalSeconds);
                    return;
                }
                else
                {
                    Serilog.Log.Debug("Endpoint re-selection: peer {NodeId} DERP session older than 30s (last handshake {Age}s ago), allowing switch to P2P endpoint",
                        peer.NodeId, (int)handshakeAge.TotalSeconds);
                }
            }

            // 获取当前最优端点
            var newEndpoint = SelectBestEndpointForPeer(peer);

            // 切网后旧私网作废：若选出的端点是本机已离开子网的私网 IP，
            // 退回到空字符串，本轮不切换端点。
            if (!string.IsNullOrEmpty(newEndpoint))
            {
                // A private address that is in none of the currently active subnets is blanked.
                // The empty check below then returns, so the peer keeps whatever path it has now.
                // Public hosts are never blanked here.
                var selectedHost = ExtractHostFromEndpoint(newEndpoint);
                if (!string.IsNullOrEmpty(selectedHost)
                    && IsPrivateIpAddress(selectedHost)
                    && !IsHostInActiveSubnet(selectedHost))
                {
                    Serilog.Log.Information("切网后旧私网端点作废回 DERP: peer {NodeId} endpoint {Endpoint}",
                        peer.NodeId, newEndpoint);
                    newEndpoint = string.Empty;
                }
            }

            // 强制热切换前检查：若针对此 peer 的直连路径处于切网抑制期，拒绝本次切换，
            // 保持当前传输路径。
            if (!string.IsNullOrEmpty(newEndpoint))
            {
                var newHost = ExtractHostFromEndpoint(newEndpoint);
                // Suppression is only consulted for public hosts, or when no host can be
                // extracted. A private LAN candidate that passed the active-subnet check above is
                // never held back by suppression.
                if (string.IsNullOrEmpty(newHost) || !IsPrivateIpAddress(newHost))
                {
                    var suppression = GetDirectPathSuppression(interfaceName, peer.PublicKey);
                    if (suppression > TimeSpan.Zero)
                    {
                        Serilog.Log.Debug("Endpoint re-selection: peer {NodeId} direct path suppressed for another {Seconds:F0}s, keeping current path (candidate {Endpoint})",
                            peer.NodeId, suppression.TotalSeconds, newEndpoint);
                        return;
                    }
                }

                var currentEndpoint = GetCurrentPeerEndpoint(interfaceName, peer.PublicKey);
                // The compare ignores case. A null current endpoint, which comes back when the
                // device, the key or the lookup is missing, never matches, so the update goes
                // ahead.
                if (string.Equals(currentEndpoint, newEndpoint, StringComparison.OrdinalIgnoreCase))
                {
                    Serilog.Log.Debug("Endpoint re-selection: peer {NodeId} already uses {Endpoint}, skip", peer.NodeId, newEndpoint);
                    return;
                }
            }

            if (string.IsNullOrEmpty(newEndpoint))
            {
                Serilog.Log.Debug("Endpoint re-selection: peer {NodeId} has no available endpoint", peer.NodeId);
                return;
            }

            // 通过 NetworkManager 统一热更新，保证 AllowedIps/Keepalive/Endpoint 与正常路径一致。
            if (_networkManager != null)
            {
                // Here the candidate is only logged. UpdatePeerAsync receives the peer itself, not
                // newEndpoint.
                Serilog.Log.Debug("Endpoint re-selection delegated to NetworkManager: peer {NodeId} (candidate {Endpoint})",
                    peer.NodeId, newEndpoint);
                await _networkManager.UpdatePeerAsync(peer);
                return;
            }

            // 兜底：未初始化 NetworkManager 时退回原始构造逻辑
            var allowedIps = new List<string> { $"{peer.VirtualIp}/32" };
            if (!string.IsNullOrEmpty(peer.VirtualIpv6))
            {
                allowedIps.Add($"{peer.VirtualIpv6}/128");
            }
            if (!string.IsNullOrEmpty(peer.NetworkCidr))
            {
                if (!string.IsNullOrEmpty(peer.NetworkCidr) && !allowedIps.Contains(peer.NetworkCidr))
                {
                    allowedIps.Add(peer.NetworkCidr);
                }
                if (!string.IsNullOrEmpty(peer.NetworkCidrV6) && !allowedIps.Contains(peer.NetworkCidrV6))
                {
                    allowedIps.Add(peer.NetworkCidrV6);
                }
            }
            foreach (var subnet in peer.SubnetCidrs)
            {
                if (!string.IsNullOrEmpty(subnet) && !allowedIps.Contains(subnet))
                {
                    allowedIps.Add(subnet);
                }
            }
            if (peer.IsSubnetRouter && !string.IsNullOrEmpty(peer.SubnetCidr))
            {
                if (!allowedIps.Contains(peer.SubnetCidr))
                {
                    allowedIps.Add(peer.SubnetCidr);
                }
            }

            var exitNodeId = _configService.Config.Network.ExitNode.ExitNodeId;
            var exitNodeVirtualIp = _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
            // The peer must be flagged as an exit node, exit-node use must be on, and a non-empty
            // exit node id must be configured. It must then match either by node id or by a
            // non-empty configured virtual IP. A virtual IP match alone is not enough when the id
            // is empty.
            if (peer.IsExitNode && _configService.Config.Network.ExitNode.UseExitNode
                && !string.IsNullOrEmpty(exitNodeId)
                && (exitNodeId == peer.NodeId
                    || !string.IsNullOrEmpty(exitNodeVirtualIp) && peer.VirtualIp == exitNodeVirtualIp))
            {
                // The two /1 halves together cover the whole IPv4 space, and ::/1 plus 8000::/1
                // cover all of IPv6. This routes all traffic to this peer.
                allowedIps.Add("0.0.0.0/1");
                allowedIps.Add("128.0.0.0/1");
                allowedIps.Add("::/1");
                allowedIps.Add("8000::/1");
            }

            var newPeer = new WireGuardPeer
            {
                PublicKey = peer.PublicKey,
                AllowedIps = allowedIps,
                Endpoint = newEndpoint,
                PersistentKeepalive = string.IsNullOrEmpty(newEndpoint) ? QuickStatusSyncIntervalSeconds : 20
            };

            await _wireGuardService.UpdatePeerAsync(interfaceName, newPeer);
            Serilog.Log.Information("Endpoint re-selection completed: peer {NodeId} switched to {Endpoint}",
                peer.NodeId, newEndpoint);

            // 重建后刷新质量监控的端点映射，避免监控继续探旧端点
            if (_connectionQualityMonitor != null && !string.IsNullOrEmpty(newEndpoint))
            {
                _connectionQualityMonitor.UpdateEndpoint(peer.NodeId, newEndpoint);
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Endpoint re-selection failed: peer {NodeId}", peer.NodeId);
        }
    }

    /// <summary>
    /// 读取 wgcf 设备上针对某 peer 公钥的直连路径剩余抑制时间。
    /// </summary>
    private TimeSpan GetDirectPathSuppression(string interfaceName, string publicKey)
    {
        try
        {
            var device = _wireGuardService.GetDevice(interfaceName);
            if (device is null || string.IsNullOrEmpty(publicKey))
                return TimeSpan.Zero;
            // The key is Base64-decoded here. Malformed Base64 throws, is caught below and reads
            // as zero, which means no suppression.
            return device.GetDirectPathSuppression(Convert.FromBase64String(publicKey));
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "GetDirectPathSuppression failed for peer key {Key}", publicKey);
            return TimeSpan.Zero;
        }
    }

    /// <summary>
    /// 读取 wgcf 设备上当前 peer 的 endpoint 字符串，用于和候选 endpoint 比较。
    /// </summary>
    private string? GetCurrentPeerEndpoint(string interfaceName, string publicKey)
    {
        try
        {
            var device = _wireGuardService.GetDevice(interfaceName);
            if (device is null || string.IsNullOrEmpty(publicKey))
                return null;
            // Malformed Base64 or a failed lookup falls to the catch and returns null, which the
            // caller treats as "different from the candidate".
            var peer = device.GetPeer(Convert.FromBase64String(publicKey));
            return peer?.Endpoint?.ToString();
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "GetCurrentPeerEndpoint failed for peer key {Key}", publicKey);
            return null;
        }
    }

    /// <summary>
    /// 从控制平面获取 DERP 服务器列表并更新本地配置
    /// </summary>
    private async Task FetchAndApplyDerpServersAsync(ClientConfig config)
    {
        try
        {
            Log.Debug("Calling GetDerpServersAsync...");
            using var derpCts = new CancellationTokenSource(TimeSpan.FromSeconds(15));
            // If _coordinationClient is null, this throws and is handled by the catch below. In
            // that case the cached DERP list and config stay untouched.
            var derpResponse = await _coordinationClient!.GetDerpServersAsync(new GetDerpServersRequest(), derpCts.Token);

            Log.Debug("Got DERP servers successfully, count: {Count}", derpResponse.Servers.Count);

            // An empty server list leaves the config untouched and nothing is saved.
            if (derpResponse.Servers.Count > 0)
            {
                Log.Information("Received {Count} DERP servers from control plane", derpResponse.Servers.Count);

                // 清空旧的DERP服务器列表，使用控制平面推送的
                config.Derp.Servers.Clear();
                var serverProvidedStunServers = new System.Collections.Generic.List<string>();

                foreach (var server in derpResponse.Servers)
                {
                    // 诊断日志：输出服务端返回的所有字段
                    Log.Information("[DIAG] gRPC DERP server: id={Id} hostname={Host} port={Port} websocketPort={WsPort} stunPort={StunPort}",
                        server.Id, server.Hostname, server.Port, server.WebsocketPort, server.StunPort);

                    config.Derp.Servers.Add(new LorroNex.Client.Models.Config.DerpServerConfig
                    {
                        Id = server.Id,
                        Name = server.Name,
                        Hostname = server.Hostname,
                        Port = server.Port,
                        WebSocketPort = server.WebsocketPort,
                        StunPort = server.StunPort,
                        Region = server.Region,
                        IsRelayAnchor = server.IsRelayAnchor,
                        PublicKey = server.PublicKey,
                        Score = server.Score,
                        CurrentConnections = server.CurrentConnections,
                        MaxConnections = server.MaxConnections,
                        LatencyAvg = server.LatencyAvg,
                        LatencyP95 = server.LatencyP95,
                        Healthy = server.Healthy,
                        UseHttps = server.Port == 443 || server.Port == 8443
                    });

                    // 从 DERP 服务器构造 STUN URL 并添加到动态服务器列表
                    if (server.StunPort > 0 && !string.IsNullOrEmpty(server.Hostname))
                    {
                        var stunUrl = $"stun://{server.Hostname}:{server.StunPort}";
                        serverProvidedStunServers.Add(stunUrl);
                        Log.Information("Adding server-provided STUN server: {StunUrl}", stunUrl);
                    }
                }

                // 将服务器提供的 STUN URL 与配置的回退 STUN 服务器合并（服务器提供的优先）
                if (serverProvidedStunServers.Count > 0)
                {
                    // Server-provided URLs go first. Existing entries not in the new set follow in
                    // their old order. Example: old [A, B] with server [B, C] gives [B, C, A].
                    // URLs from servers that have since been dropped are kept as fallback entries.
                    var existingFallbackStun = config.NatTraversal.StunServers
                        .Where(s => !serverProvidedStunServers.Contains(s))
                        .ToList();
                    config.NatTraversal.StunServers.Clear();
                    config.NatTraversal.StunServers.AddRange(serverProvidedStunServers);
                    config.NatTraversal.StunServers.AddRange(existingFallbackStun);

                    Log.Information("STUN server list updated: {Count} total ({ServerProvided} from server, {Fallback} fallback)",
                        config.NatTraversal.StunServers.Count, serverProvidedStunServers.Count, existingFallbackStun.Count);

                    // STUN 服务器变化了，需要让编排器按新的 STUN 服务器列表重新探测
                    if (_orchestrator != null)
                    {
                        Log.Information("Re-initializing NAT traversal orchestrator with updated STUN server list...");
                        // 只失效内存快照并重新探测，不需要断开任何连接
                        _orchestrator.NotifyNetworkChanged();
                        // 立即重新探测一次，为下次连接准备
                        var orch = await _orchestrator.GetContextAsync(forceRefresh: true);
                        Log.Information("NAT traversal orchestrator re-initialized, candidate count: {Count}", orch.LocalCandidates.Count);
                    }
                }

                // 保存更新后的配置
                await _configService.SaveConfigAsync(config);
            }
        }
        catch (Exception ex)
        {
            // 如果无法从控制平面获取DERP列表，使用本地缓存配置
            Log.Warning(ex, "Failed to get DERP servers from control plane, using cached configuration");
        }
    }

    /// <summary>
    /// 快速连接模式下，后台静默拉取最新 DERP 列表并更新配置（不阻塞连接流程）。
    /// 这样断线重连时总能尝试新列表，同时又不会因为获取失败而拖延连接。
    /// </summary>
    private async Task RefreshDerpServersInBackgroundAsync(ClientConfig config)
    {
        try
        {
            if (_coordinationClient == null)
            {
                return;
            }

            var derpResponse = await _coordinationClient.GetDerpServersAsync(new GetDerpServersRequest(), CancellationToken.None);
            if (derpResponse.Servers.Count == 0)
            {
                return;
            }

#if LEGACY_PROTO
            // 版本化校验：服务端返回 version 与本地缓存一致则跳过（DERP 服务器列表很少变化）
            var cachedVersion = config.Derp.ServersVersion ?? 0;
            // A stored version of null or 0 never counts as a match, so such a cache is always
            // refreshed. Example: cached 7 and server 7 returns early, while cached 0 and server 7
            // continues.
            if (derpResponse.Version == cachedVersion && cachedVersion > 0)
            {
                Log.Information("[FastConnect] DERP server list unchanged (version match, {Count} servers), cache still valid",
                    config.Derp.Servers.Count);
                return;
            }
#endif

            Log.Information("[FastConnect] DERP server list changed on control plane ({Cached} -> {Server}), updating config for next connect",
                config.Derp.Servers.Count, derpResponse.Servers.Count);

            // The one-argument overload fetches the list again itself and swallows its own errors.
            await FetchAndApplyDerpServersAsync(config);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[FastConnect] background DERP refresh failed (non-fatal, keeping cached list)");
        }
    }

    /// <summary>
    /// 初始化 DERP 客户端
    /// </summary>
    private async Task InitializeDerpAsync(ClientConfig config, NodeIdentity identity)
    {
        var nodePublicKey = identity.PublicKey;

        // 从配置构建 DERP 服务器列表
        var derpServers = config.Derp.Servers.Select(s => new LorroNex.Client.Models.DerpServerInfo
        {
            Id = s.Id,
            Name = s.Name,
            Hostname = s.Hostname,
            Port = s.Port,
            WebSocketPort = s.WebSocketPort,
            StunPort = s.StunPort,
            Region = s.Region,
            IsRelayAnchor = s.IsRelayAnchor,
            PublicKey = s.PublicKey,
            Score = s.Score,
            CurrentConnections = s.CurrentConnections,
            MaxConnections = s.MaxConnections,
            LatencyAvg = s.LatencyAvg > 0 ? s.LatencyAvg : null,
            LatencyP95 = s.LatencyP95 > 0 ? s.LatencyP95 : null,
            IsHealthy = s.Healthy,
            UseHttps = s.UseHttps
        }).ToList();

        // 如果配置中没有 DERP 服务器，尝试从控制平面获取
        if (derpServers.Count == 0 && config.Derp.UseControlPlaneServers)
        {
            Log.Information("Fetching DERP server list from control plane...");
            try
            {
                var controlPlaneServers = await FetchDerpServersFromControlPlaneAsync(config);
                if (controlPlaneServers.Count > 0)
                {
                    derpServers = controlPlaneServers;
                    Log.Information("Got {Count} DERP servers from control plane", derpServers.Count);
                }
                else
                {
                    Log.Warning("Control plane returned no DERP servers");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to get DERP servers from control plane, using local configuration");
            }
        }

        if (derpServers.Count > 0)
        {
            // 解析自定义 DERP 中继服务器并创建选择器
            var customDerpSelector = new Core.Services.Derp.CustomDerpServerSelector(config.NatTraversal.CustomDerpServers);
            if (customDerpSelector.HasServers)
            {
                Log.Information("Configured {Count} self-hosted DERP servers, will try them first", customDerpSelector.Servers.Count);
            }

            // 释放旧的 DERP 客户端（如果存在）
            if (_derpClient != null)
            {
                // 先注销事件处理器以避免资源泄漏
                _derpClient.MessageReceived -= OnDerpMessageReceived;
                _derpClient.ConnectionChanged -= OnDerpConnectionChanged;
                _derpClient.PeerGone -= OnDerpPeerGone;
                // 清理静态注册，避免指向已释放的 DERP 客户端
                if (ReferenceEquals(ActiveDerpClientRegistry.Active, _derpClient))
                {
                    ActiveDerpClientRegistry.Active = null;
                }
                try
                {
                    // A dispose failure is logged and ignored so that re-initialisation always
                    // goes on to create the new client.
                    await _derpClient.DisposeAsync();
                }
                catch (Exception disposeEx)
                {
                    Log.Debug(disposeEx, "Failed to dispose old DERP client before re-initialization");
                }
            }

            // 创建新的 DERP 客户端
            _derpClient = new Core.Services.Derp.RedundantDerpClient(derpServers, config.Control.SkipSslCertificateValidation, config.Derp.Subprotocols, customDerpSelector);
            // 注册到静态注册表
            ActiveDerpClientRegistry.Active = _derpClient;
            // 设置客户端节点私钥，确保与公钥匹配
            _derpClient.SetNodePrivateKey(identity.PrivateKey);

            // 应用低功耗模式状态
            _derpClient.SetPowerSaveMode(_powerSaveMode);

            _derpClient.MessageReceived += OnDerpMessageReceived;
            _derpClient.ConnectionChanged += OnDerpConnectionChanged;
            _derpClient.PeerGone += OnDerpPeerGone;

            // 将 DERP 客户端注入到退出节点服务（用于快速故障重试）
            try
            {
                _exitNodeService.SetDerpClient(_derpClient);
                Log.Debug("ExitNodeService got DERP client injected via NodeManager");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to inject DERP client into ExitNodeService, fast recovery will be disabled");
            }

            // 创建并设置智能服务器选择器
            if (derpServers.Count > 1)
            {
                _derpServerSelector = new Core.Services.NatTraversal.DerpServerSelector();
                _derpClient.SetServerSelector(_derpServerSelector);
                Log.Information("DERP smart server selector enabled ({Count} servers)", derpServers.Count);
            }

            // 带重试的连接逻辑
            var maxRetries = 3;
            var retryDelayMs = 1000;
            var derpConnected = false;

            // There are at most 3 attempts, with waits of 1000 ms after the first failure and 2000
            // ms after the second. The third failure skips the when-filter and lands in the final
            // catch, which stops retrying without throwing.
            for (var attempt = 1; attempt <= maxRetries; attempt++)
            {
                try
                {
                    Log.Information("DERP client initialization attempt {Attempt}/{MaxAttempts}", attempt, maxRetries);

                    // 使用 DERP 专用超时控制（10秒）
                    using var derpConnectCts = CancellationTokenSource.CreateLinkedTokenSource(
                        _cancellationTokenSource?.Token ?? CancellationToken.None);
                    derpConnectCts.CancelAfter(TimeSpan.FromSeconds(10));

                    await _derpClient.ConnectAsync(nodePublicKey, derpConnectCts.Token);

                    var derpStatus = _derpClient.GetStatus();
                    Log.Information("DERP client connected (server: {ServerId})", derpStatus.CurrentServerId);
                    derpConnected = true;
                    break;
                }
                catch (Exception ex) when (attempt < maxRetries)
                {
                    Log.Warning(ex, "DERP connection failed (attempt {Attempt}/{MaxAttempts}), retrying in {Delay}ms...",
                        attempt, maxRetries, retryDelayMs);
                    // A shutdown during this delay throws OperationCanceledException out of the
                    // catch and out of this method.
                    await Task.Delay(retryDelayMs, _cancellationTokenSource?.Token ?? CancellationToken.None);
                    retryDelayMs *= 2; // 指数退避
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "DERP connection ultimately failed ({MaxAttempts} attempts), starting background reconnect", maxRetries);
                    // 不抛出异常，继续初始化流程
                    break;
                }
            }

            // 已连接则启动 DERP 报文转发，否则启动 DERP 后台重连
            if (derpConnected || _derpClient.GetStatus().IsConnected)
            {
                TryStartDerpPacketForwarder(config);
            }
            else
            {
                Log.Information("Starting DERP background reconnect mechanism...");
                _derpClient.StartBackgroundReconnect(nodePublicKey);
            }

            // 启动运行期 DERP 服务器列表定期刷新（1 小时一次），
            // 让长时间运行的节点也能发现新上线的 DERP 服务器（不需要重连才生效）。
            _derpListRefreshTask = Task.Run(() => StartBackgroundDerpListRefreshAsync(config, _cancellationTokenSource!.Token), _cancellationTokenSource!.Token);
        }
        else
        {
            Log.Information("No DERP server configured, skipping DERP initialization");
        }

        // 接入 TCP/WebSocket 传输
        try
        {
            _transportInterfaceName = config.Network?.InterfaceName ?? "lorronex";

            // 注入并启动 TCP 传输服务
            if (_tcpTransportService != null)
            {
                // 设置 TCP 报文发送处理器
                _wireGuardService.SetTcpPacketHandler(_transportInterfaceName,
                    (endpoint, publicKey, rawPacket) => OnTcpSendRequested(endpoint, publicKey, rawPacket));

                // 订阅入向 TCP 报文
                _tcpTransportService.PacketReceived += OnTcpPacketReceived;
                _tcpTransportService.ConnectionClosed += OnTcpConnectionClosed;
                Log.Information("TCP transport packet handler set");

                // 启动 TCP 监听服务（允许对端主动连接我们）
                if (!_tcpTransportService.IsRunning)
                {
                    // The TCP transport listens two ports above the WireGuard listen port.
                    // Example: 51820 gives 51822, and a missing listen port also gives 51822.
                    var tcpPort = (config.Network?.ListenPort ?? 51820) + 2;
                    try
                    {
                        // A failed listener start is non-fatal. The service can still dial out,
                        // and the packet handlers above stay set.
                        await _tcpTransportService.StartAsync(tcpPort);
                        Log.Information("TCP transport service started (listening port: {Port})", tcpPort);
                    }
                    catch (Exception tcpEx)
                    {
                        Log.Warning(tcpEx, "TCP transport service failed to start (port: {Port}), only active connection mode available", tcpPort);
                    }
                }
            }

            // 注入并启动 WebSocket 传输服务
            if (_webSocketTransportService != null)
            {
                // 设置 WebSocket 报文发送处理器
                _wireGuardService.SetWebSocketPacketHandler(_transportInterfaceName,
                    (endpoint, publicKey, rawPacket) => OnWebSocketSendRequested(endpoint, publicKey, rawPacket));

                // 订阅入向 WebSocket 报文
                _webSocketTransportService.PacketReceived += OnWebSocketPacketReceived;
                Log.Information("WebSocket transport packet handler set");
            }

            // 关闭数据包压缩
            _wireGuardService.EnablePacketCompression(_transportInterfaceName, false);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "TCP/WebSocket transport wiring failed, corresponding transport modes may not work properly");
        }
    }

    /// <summary>
    /// 启动后台 DERP 列表定期刷新任务（1 小时一次），
    /// 在后台调度连续运行，保证长时间不重连的节点也能发现新上线的 DERP 服务器并写回配置。
    /// </summary>
    private async Task StartBackgroundDerpListRefreshAsync(ClientConfig config, CancellationToken ct)
    {
        var initialDelay = TimeSpan.FromMinutes(1);
        try
        {
            Log.Information("[DERP-LIST-REFRESH] starting DERP list periodic refresh task, interval={Interval} (first delay={FirstDelay})",
                DerpListRefreshInterval, initialDelay);
            // The first refresh waits one minute. A shutdown during that wait exits quietly
            // without any fetch.
            await Task.Delay(initialDelay, ct);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        // token 刷新失败计数器：连续 3 次失败后触发后台重连以恢复 token
        var consecutiveTokenRefreshFailures = 0;
        var nextDelay = DerpListRefreshInterval;

        // Each pass calls the three-argument FetchAndApplyDerpServersAsync, which lets exceptions
        // escape, unlike the one-argument overload that logs and swallows them. That is what lets
        // this loop tell a shutdown, a timeout and an Unauthenticated reply apart.
        while (!ct.IsCancellationRequested)
        {
            try
            {
                await FetchAndApplyDerpServersAsync(config, ct, applyToDerpClient: true);
                consecutiveTokenRefreshFailures = 0;
                nextDelay = DerpListRefreshInterval;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                break;
            }
            catch (OperationCanceledException)
            {
                Log.Warning("[DERP-LIST-REFRESH] GetDerpServers timed out (15s), retrying next cycle");
                nextDelay = DerpListRefreshInterval;
            }
            catch (Exception ex)
            {
                // Unauthenticated 在“刷新 DERP 列表”阶段：先尝试刷新 token。
                // 如果 token 刷新连续失败 3 次，才触发后台重连以恢复 token。
                if (ex is Grpc.Core.RpcException rex &&
                    rex.StatusCode == Grpc.Core.StatusCode.Unauthenticated)
                {
                    Log.Warning("[DERP-LIST-REFRESH] GetDerpServers returned Unauthenticated, trying token refresh");
                    bool refreshed = false;
                    try
                    {
                        refreshed = await TryRefreshTokenAsync().ConfigureAwait(false);
                    }
                    catch (Exception tryEx)
                    {
                        Log.Warning(tryEx, "[DERP-LIST-REFRESH] exception during token refresh");
                    }
                    if (refreshed)
                    {
                        consecutiveTokenRefreshFailures = 0;
                        nextDelay = DerpListRefreshInterval;
                        Log.Information("[DERP-LIST-REFRESH] token refreshed, continuing DERP list refresh next cycle");
                    }
                    else
                    {
                        // The counter is only reset by a successful fetch or a successful token
                        // refresh. Once it reaches 3, every later failed refresh triggers the
                        // background reconnect again and waits 5 minutes. Example: the 3rd, 4th
                        // and 5th failures in a row each reconnect and back off 5 minutes.
                        consecutiveTokenRefreshFailures++;
                        if (consecutiveTokenRefreshFailures >= 3)
                        {
                            Log.Warning("[DERP-LIST-REFRESH] token refresh failed {Count} consecutive times, triggering background reconnect with 5-minute backoff", consecutiveTokenRefreshFailures);
                            EnsureBackgroundReconnectRunning();
                            // 冷却 5 分钟，限制 refresh 频率
                            nextDelay = TimeSpan.FromMinutes(5);
                        }
                        else
                        {
                            Log.Warning("[DERP-LIST-REFRESH] token refresh failed (attempt {Count}), retrying next cycle", consecutiveTokenRefreshFailures);
                            nextDelay = DerpListRefreshInterval;
                        }
                    }
                }
                else
                {
                    Log.Warning(ex, "[DERP-LIST-REFRESH] periodic refresh failed, retrying next cycle");
                    nextDelay = DerpListRefreshInterval;
                }
            }

            try
            {
                await Task.Delay(nextDelay, ct);
            }
            catch (OperationCanceledException)
            {
                break;
            }
        }

        Log.Information("[DERP-LIST-REFRESH] DERP list periodic refresh task exited");
    }

    /// <summary>
    /// 运行期刷新 DERP 列表：拉取服务端列表，比对差异并更新配置 + 运行中的 DERP 客户端选择列表。
    /// </summary>
    /// <param name="config">客户端配置</param>
    /// <param name="ct">取消令牌</param>
    /// <param name="applyToDerpClient">是否将新列表写入运行中的 DERP 客户端</param>
    private async Task FetchAndApplyDerpServersAsync(ClientConfig config, CancellationToken ct, bool applyToDerpClient)
    {
        if (_coordinationClient is null)
        {
            Log.Debug("[DERP-LIST-REFRESH] coordinationClient is null, skipping");
            return;
        }

        GetDerpServersResponse derpResponse;
        // The linked source stops the call on shutdown or after 15 seconds, whichever comes first.
        // It is disposed before the reply is processed.
        using (var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct))
        {
            timeoutCts.CancelAfter(TimeSpan.FromSeconds(15));
            derpResponse = await _coordinationClient.GetDerpServersAsync(new GetDerpServersRequest(), timeoutCts.Token);
        }

        Log.Debug("[DERP-LIST-REFRESH] gRPC GetDerpServers returned {Count} DERP servers", derpResponse.Servers.Count);

        // An empty reply is treated as "no information" and keeps the current DERP and STUN lists.
        if (derpResponse.Servers.Count == 0)
        {
            return;
        }

        // 构建新的 DERP 服务器列表（转换为两种模型）
        var newDerpServerInfos = new System.Collections.Generic.List<LorroNex.Client.Models.DerpServerInfo>(derpResponse.Servers.Count);
        var newDerpServerConfigs = new System.Collections.Generic.List<LorroNex.Client.Models.Config.DerpServerConfig>(derpResponse.Servers.Count);
        var newStunServers = new System.Collections.Generic.List<string>();

        foreach (var server in derpResponse.Servers)
        {
            newDerpServerInfos.Add(new LorroNex.Client.Models.DerpServerInfo
            {
                Id = server.Id,
                Name = server.Name,
                Hostname = server.Hostname,
                Port = server.Port,
                WebSocketPort = server.WebsocketPort,
                StunPort = server.StunPort,
                Region = server.Region,
                PublicKey = server.PublicKey,
                Score = server.Score,
                CurrentConnections = server.CurrentConnections,
                MaxConnections = server.MaxConnections,
                LatencyAvg = server.LatencyAvg > 0 ? server.LatencyAvg : null,
                LatencyP95 = server.LatencyP95 > 0 ? server.LatencyP95 : null,
                IsHealthy = server.Healthy,
                UseHttps = server.Port == 443 || server.Port == 8443,
                IsRelayAnchor = server.IsRelayAnchor
            });

            newDerpServerConfigs.Add(new LorroNex.Client.Models.Config.DerpServerConfig
            {
                Id = server.Id,
                Name = server.Name,
                Hostname = server.Hostname,
                Port = server.Port,
                WebSocketPort = server.WebsocketPort,
                StunPort = server.StunPort,
                Region = server.Region,
                PublicKey = server.PublicKey,
                Score = server.Score,
                CurrentConnections = server.CurrentConnections,
                MaxConnections = server.MaxConnections,
                LatencyAvg = server.LatencyAvg,
                LatencyP95 = server.LatencyP95,
                Healthy = server.Healthy,
                UseHttps = server.Port == 443 || server.Port == 8443
            });

            // 从 DERP 服务器构造 STUN URL
            if (server.StunPort > 0 && !string.IsNullOrEmpty(server.Hostname))
            {
                newStunServers.Add($"stun://{server.Hostname}:{server.StunPort}");
            }
        }

        // 比对 DERP/STUN 列表是否变化
        var derpChanged = !AreDerpServerConfigsEqual(config.Derp.Servers, newDerpServerConfigs);
        // The merged STUN list, not just the new server URLs, is compared against the current one.
        // Because of this, an unchanged merge does not count as a change.
        var mergedStun = MergeStunServers(newStunServers, config.NatTraversal.StunServers);
        var stunChanged = !AreStunServersEqual(config.NatTraversal.StunServers, mergedStun);

        // When neither list changed, nothing is written to disk and the running client is not
        // touched.
        if (!derpChanged && !stunChanged)
        {
            Log.Debug("[DERP-LIST-REFRESH] DERP/STUN lists unchanged, skipping update");
            return;
        }

        // 更新内存中的配置
        if (derpChanged)
        {
            Log.Information("[DERP-LIST-REFRESH] DERP list changed: old={OldCount}, new={NewCount}",
                config.Derp.Servers.Count, newDerpServerConfigs.Count);
            // The list is replaced in place, so anyone holding config.Derp.Servers sees the new
            // entries.
            config.Derp.Servers.Clear();
            config.Derp.Servers.AddRange(newDerpServerConfigs);
        }

        if (stunChanged)
        {
            Log.Information("[DERP-LIST-REFRESH] STUN list changed");
            config.NatTraversal.StunServers.Clear();
            config.NatTraversal.StunServers.AddRange(mergedStun);

            // The orchestrator is re-probed only when STUN changed. A DERP-only change does not
            // trigger a probe.
            if (_orchestrator != null)
            {
                _orchestrator.NotifyNetworkChanged();
                // 立即预拉取新网关的探测结果
                await _orchestrator.GetContextAsync(forceRefresh: true);
            }
        }

        // 写盘
        try
        {
            // A failed save is only logged. The in-memory config and the running client are still
            // updated.
            await _configService.SaveConfigAsync(config);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[DERP-LIST-REFRESH] failed to save config");
        }

        // 应用到运行中的 DERP 客户端（仅在选择列表层面更新）
        if (applyToDerpClient && _derpClient is not null)
        {
            // The client receives the runtime models, where non-positive latencies are already
            // null.
            _derpClient.UpdateServers(newDerpServerInfos);

            // 边缘情况：当前连接的 DERP 服务器被移除/标记不健康时，
            // 由 health monitor 触发切换，这里只记录日志。
            var currentServer = _derpClient.GetCurrentServer();
            if (currentServer is not null)
            {
                // Servers are matched by Id only, so a changed hostname or port under the same Id
                // still counts as present.
                var stillPresent = newDerpServerInfos.FirstOrDefault(x => x.Id == currentServer.Id);
                if (stillPresent is null)
                {
                    Log.Information("[DERP-LIST-REFRESH] currently connected DERP {Id} removed from server list, 等待 health monitor 触发自动切换", currentServer.Id);
                }
                else if (!stillPresent.IsHealthy)
                {
                    Log.Information("[DERP-LIST-REFRESH] currently connected DERP {Id} marked unhealthy on server, 等待 health monitor 触发自动切换", currentServer.Id);
                }
            }
        }
    }
}
