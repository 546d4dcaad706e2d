/*
 * Keeps the local WireGuard interface in step with the peer list sent by the control plane. For
 * each peer except this node, it builds the AllowedIPs, picks an endpoint, and then either updates
 * an existing peer (through NetworkManager when one is present) or adds a new one. It then
 * registers the peer with the DERP relay and installs its subnet routes, leaving out any that
 * clash with the local LAN. After the loop it removes peers and subnet routes the server no longer
 * lists; _crossNetworkRoutes, guarded by _crossNetworkRoutesLock, records installed routes and is
 * used both to skip reinstalling a route and to find stale ones. A separate token monitor, started
 * at most once at a time, checks token expiry every five minutes until cancellation or disposal.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Text.Json;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.Extensions.Hosting;
using Polly;
using Serilog;
using LorroNex.Client.Core.Utilities;
using LorroNex.Client.Services.Derp;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// 节点管理器
    /// </summary>
    public partial class NodeManager : INodeManager, IAsyncDisposable
    {
        #region APIs
        /// <summary>
        /// Returns false when the interface is missing or when an error escapes into the outer
        /// catch, and true after a full pass with cleanup. Errors for a single peer or a single
        /// route are logged and skipped, so true does not mean every peer was applied. The order
        /// matters: all peers are applied first, and only then are stale peers and routes removed,
        /// using the key and subnet sets gathered during the loop.
        /// </summary>
        private async Task<bool> UpdateWireGuardPeersAsync(IList<LorroNex.Coordination.V1.PeerInfo> peers)
        {
            // 网络封控开启但无法生效时生成一条安全告警（非阻塞，幂等）
            WarnIfFailClosedIneffective();

            var interfaceName = _configService.Config.Network.InterfaceName;
            if (string.IsNullOrEmpty(interfaceName))
            {
                // An empty configured name falls back to this default, so every later WireGuard
                // call gets a non-empty interface name.
                interfaceName = "lorronex";
            }

            // 【关键前置守卫】先确认接口仍存在。重连/断连会拆掉并重建 WireGuard 接口，
            // 接口被拆后本来就无 peer 可配，跳过即可。
            if (!await _wireGuardService.InterfaceExistsAsync(interfaceName))
            {
                Log.Debug("WireGuard interface {Interface} does not exist (disconnect/stop in progress), skipping this round of peer sync", interfaceName);
                return false;
            }

            // 解析可用于路由的真实适配器名
            var routableInterfaceName = await ResolveRoutableInterfaceNameAsync(interfaceName);

            // 空 peer 集合仍需清理本地陈旧 peer 与子网路由
            if (peers == null || peers.Count == 0)
            {
                Log.Information("Server returned no peers, cleaning up residual local peers");
                // Empty sets make every recorded route, and every interface peer that fail-closed
                // does not retain, count as stale. On this path _appliedPeers is left unchanged.
                await CleanupStalePeersAsync(interfaceName, new HashSet<string>());
                await CleanupStaleSubnetRoutesAsync(interfaceName, new HashSet<string>());
                return true;
            }

            try
            {
                // 【安全】服务端公钥基线 = 本次 peer 集合中除自身外的全部公钥。
                // 此处既不解析也不合并 NetworkCidr。
                var serverPublicKeys = new HashSet<string>(
                    peers.Where(p => p.VirtualIp != _configService.Config.Network.VirtualIp)
                         .Select(p => p.PublicKey)
                         .Where(k => !string.IsNullOrEmpty(k)),
                    StringComparer.Ordinal);

                // 本轮控制面明确广播的子网全集，用于清理陈旧子网路由
                var serverAdvertisedSubnets = new HashSet<string>(StringComparer.Ordinal);

                Log.Debug("Starting to update {Count} WireGuard peers (server-side valid public key count: {KeyCount})", peers.Count, serverPublicKeys.Count);

                // 预读已存在 peer
                var existingPeersRaw = await _wireGuardService.GetPeersAsync(interfaceName);
                // A duplicate public key in the interface listing makes ToDictionary throw, which
                // lands in the outer catch and fails the whole round. A null listing gives an
                // empty map, so every server peer is then treated as new.
                var existingPeersMap = existingPeersRaw
                    ?.ToDictionary(p => p.PublicKey, p => p)
                    ?? new Dictionary<string, LorroNex.Client.Models.WireGuardPeer>();

                // 按虚拟IP建立已存在peer的索引（用于检测密钥轮换）
                var existingPeersByVirtualIp = new Dictionary<string, LorroNex.Client.Models.WireGuardPeer>(StringComparer.Ordinal);
                if (existingPeersRaw != null)
                {
                    foreach (var ep in existingPeersRaw)
                    {
                        var hostIp = ep.AllowedIps?.FirstOrDefault(ip => ip.EndsWith("/32") || ip.EndsWith("/128"));
                        if (!string.IsNullOrEmpty(hostIp))
                        {
                            existingPeersByVirtualIp[hostIp] = ep;
                        }
                    }
                }

                // Each peer has its own try, so a failure while adding or routing one peer does
                // not stop the others from being processed.
                foreach (var peer in peers)
                {
                    try
                    {
                        // 跳过自己
                        if (peer.VirtualIp == _configService.Config.Network.VirtualIp)
                        {
                            Log.Debug("Skipping self: {VirtualIp}", peer.VirtualIp);
                            continue;
                        }

                        Log.Debug(
                            "Peer from server: NodeId={NodeId}, VirtualIp={VirtualIp}, IsSubnetRouter={IsSubnetRouter}, SubnetCidr={SubnetCidr}, NetworkCidr={NetworkCidr}, SubnetCidrs=[{SubnetCidrs}], Endpoints={Endpoints}",
                            peer.NodeId,
                            peer.VirtualIp,
                            peer.IsSubnetRouter,
                            peer.SubnetCidr,
                            peer.NetworkCidr,
                            string.Join(",", peer.SubnetCidrs),
                            string.Join(",", peer.Endpoints));

                        var allowedIps = new List<string> { $"{peer.VirtualIp}/32" };
                        if (!string.IsNullOrEmpty(peer.VirtualIpv6))
                        {
                            allowedIps.Add($"{peer.VirtualIpv6}/128");
                        }

                        // NetworkCidrV6 is added only inside this block, so it is ignored when the
                        // IPv4 NetworkCidr is empty. The Contains checks keep duplicates out of
                        // the list.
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

                        // SubnetCidr is added without a duplicate check, while the SubnetCidrs
                        // entries below are deduplicated against everything already in the list.
                        if (peer.IsSubnetRouter && !string.IsNullOrEmpty(peer.SubnetCidr))
                        {
                            allowedIps.Add(peer.SubnetCidr);
                        }

                        foreach (var subnet in peer.SubnetCidrs)
                        {
                            if (!string.IsNullOrEmpty(subnet) && !allowedIps.Contains(subnet))
                            {
                                allowedIps.Add(subnet);
                            }
                        }

                        var selectedExitNodeId = _configService.Config.Network.ExitNode.ExitNodeId;
                        var selectedExitNodeVirtualIp = _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
                        // The exit-node ranges are added only when this peer is an exit node,
                        // exit-node use is enabled, a selected id is configured, and the peer
                        // matches that id or the configured exit-node virtual IP. The four /1
                        // ranges split the whole IPv4 and IPv6 address spaces into two halves
                        // each.
                        if (peer.IsExitNode
                            && _configService.Config.Network.ExitNode.UseExitNode
                            && !string.IsNullOrEmpty(selectedExitNodeId)
                            && (selectedExitNodeId == peer.NodeId
                                || (!string.IsNullOrEmpty(selectedExitNodeVirtualIp) && peer.VirtualIp == selectedExitNodeVirtualIp)))
                        {
                            allowedIps.Add("0.0.0.0/1");
                            allowedIps.Add("128.0.0.0/1");
                            allowedIps.Add("::/1");
                            allowedIps.Add("8000::/1");
                        }

                        Log.Information(
                            "Peer {NodeId} ({VirtualIp}) allowed IPs: [{AllowedIps}]",
                            peer.NodeId,
                            peer.VirtualIp,
                            string.Join(", ", allowedIps));

                        // An empty endpoint means no direct path is known. The subnet overlap
                        // check further down also reads this value.
                        var endpoint = "";

                        if (peer.Endpoints != null && peer.Endpoints.Count > 0)
                        {
                            // A non-empty Endpoints list is handed to SelectBestEndpointForPeer to
                            // choose one of them.
                            endpoint = SelectBestEndpointForPeer(peer);
                        }
                        else
                        {
                            // With no advertised endpoints, a fallback is derived from the allowed
                            // IPs. A non-empty result is also appended to peer.Endpoints, so the
                            // later NetworkManager.UpdatePeerAsync(peer) call sees it too.
                            var hubEndpointFallback = GetHubEndpointFallback(allowedIps);
                            if (!string.IsNullOrEmpty(hubEndpointFallback))
                            {
                                endpoint = hubEndpointFallback;
                                peer.Endpoints?.Add(hubEndpointFallback);
                                Log.Information(
                                    "Peer {NodeId} ({VirtualIp}) has no endpoints but carries hub routes; falling back to control-plane endpoint {Endpoint}",
                                    peer.NodeId,
                                    peer.VirtualIp,
                                    hubEndpointFallback);
                            }
                            else
                            {
                                Log.Debug("No available endpoint for peer, will connect via DERP relay");
                            }
                        }

                        // hasEndpoint sets the keepalive for wgPeer: 20 seconds with an endpoint,
                        // QuickStatusSyncIntervalSeconds without one.
                        var hasEndpoint = !string.IsNullOrEmpty(endpoint);

                        // 创建 WireGuard peer 配置
                        var wgPeer = new LorroNex.Client.Models.WireGuardPeer
                        {
                            PublicKey = peer.PublicKey,
                            AllowedIps = allowedIps,
                            // 默认先走 DERP 回退路径，优先稳定握手；获得良好直连证据后再尝试 P2P。
                            Endpoint = "",
                            PersistentKeepalive = hasEndpoint ? 20 : QuickStatusSyncIntervalSeconds
                        };

                        // 检查是否正在通过 DERP 中继传输
                        var hasDerpOnlyPeer = false;
                        // Connection state is looked up by public key. A Derp or PeerRelay mode
                        // marks the peer as currently relayed.
                        if (_peerConnectionManager != null)
                        {
                            var peerState = _peerConnectionManager.GetAllPeerStates()
                                .FirstOrDefault(s => s.Peer.PublicKey == peer.PublicKey);
                            if (peerState != null && (peerState.ConnectionMode == ConnectionMode.Derp ||
                                peerState.ConnectionMode == ConnectionMode.PeerRelay))
                            {
                                hasDerpOnlyPeer = true;
                                Log.Debug("Peer {NodeId} connected via {Mode}, will attempt P2P upgrade if endpoint available",
                                    peer.NodeId, peerState.ConnectionMode);
                            }
                        }

                        // 已走中继且无 P2P 端点时保持 DERP
                        if (hasDerpOnlyPeer && !hasEndpoint)
                        {
                            Log.Debug("Peer {NodeId} on DERP relay and no P2P endpoint available, keeping DERP", peer.NodeId);
                        }

                        // 检查是否已存在 peer
                        existingPeersMap.TryGetValue(peer.PublicKey, out var existingPeer);
                        // An existing peer takes one of three update paths: downgraded through
                        // NetworkManager, updated normally through NetworkManager, or updated
                        // directly through WireGuardService when NetworkManager is absent.
                        if (existingPeer != null)
                        {
                            // 检测 WireGuard 握手超时 → 从直连退回 DERP
                            var downgradedToDerp = false;
                            // The handshake check runs only for peers that currently have a direct
                            // endpoint. For example, a last handshake 200 s ago is more than 180
                            // s, so the endpoint is recorded as failed and the peer is downgraded.
                            if (!string.IsNullOrEmpty(existingPeer.Endpoint))
                            {
                                var transportStatus = _wireGuardService.GetPeerTransportStatus(interfaceName, peer.PublicKey);
                                if (transportStatus != null && transportStatus.HasTransport
                                    && DateTime.UtcNow - transportStatus.LastHandshake > TimeSpan.FromMinutes(3)) // 3分钟无握手
                                {
                                    // 本地与 NetworkManager 同时记录端点失败
                                    RecordPeerEndpointFailure(existingPeer.Endpoint);
                                    _networkManager?.RecordEndpointFailure(existingPeer.Endpoint);
                                    Log.Warning("Direct handshake timed out ({Age}s), falling back to DERP: {NodeId} (endpoint={Endpoint})",
                                        (int)(DateTime.UtcNow - transportStatus.LastHandshake).TotalSeconds, peer.NodeId, existingPeer.Endpoint);
                                    downgradedToDerp = true;
                                }
                            }

                            if (_networkManager != null)
                            {
                                // 握手超时：以清空端点的副本更新，退回 DERP
                                if (downgradedToDerp)
                                {
                                    // The clone with its Endpoints cleared is what NetworkManager
                                    // receives. The received peer object itself goes to
                                    // NetworkManager only in the non-downgraded branch below.
                                    var downgradedPeer = peer.Clone();
                                    downgradedPeer.Endpoints.Clear();
                                    await _networkManager.UpdatePeerAsync(downgradedPeer);
                                    Log.Debug("Updating existing peer (via NetworkManager, downgraded to DERP): {PublicKey}", peer.PublicKey.Length > 20 ? peer.PublicKey.Substring(0, 20) + "..." : peer.PublicKey);
                                }
                                else
                                {
                                    // 检测 DERP → P2P 端点升级：旧 peer 没有 Endpoint（靠 DERP），新 peer 有
                                    if (string.IsNullOrEmpty(existingPeer.Endpoint) && !string.IsNullOrEmpty(endpoint))
                                    {
                                        Log.Information("Peer {NodeId} upgrading from DERP relay to P2P endpoint {Endpoint}", peer.NodeId, endpoint);
                                    }
                                    // This path hands over the whole received peer, including any
                                    // hub fallback endpoint appended above.
                                    await _networkManager.UpdatePeerAsync(peer);
                                    Log.Debug("Updating existing peer (via NetworkManager): {PublicKey}", peer.PublicKey.Length > 20 ? peer.PublicKey.Substring(0, 20) + "..." : peer.PublicKey);
                                }
                            }
                            else
                            {
                                // 无 NetworkManager 时直接通过 WireGuardService 更新
                                wgPeer.Endpoint = downgradedToDerp ? "" : endpoint;
                                // Only in this branch does an existing peer get its endpoint set
                                // directly on wgPeer; a downgrade forces it back to empty.
                                await _wireGuardService.UpdatePeerAsync(interfaceName, wgPeer);
                                Log.Debug("Updating existing peer: {PublicKey}, Endpoint: {Endpoint}", peer.PublicKey.Length > 20 ? peer.PublicKey.Substring(0, 20) + "..." : peer.PublicKey, string.IsNullOrEmpty(wgPeer.Endpoint) ? "(DERP)" : wgPeer.Endpoint);
                            }
                        }
                        else
                        {
                            // 检查是否存在同一虚拟IP但不同公钥的旧peer（密钥轮换场景）。
                            // WireGuard不允许同一AllowedIps被多个peer共享，必须先清理旧peer。
                            if (existingPeersByVirtualIp.TryGetValue($"{peer.VirtualIp}/32", out var stalePeer)
                                && !string.IsNullOrEmpty(stalePeer.PublicKey)
                                && !string.Equals(stalePeer.PublicKey, peer.PublicKey, StringComparison.Ordinal))
                            {
                                Log.Information(
                                    "Detected key rotation for node {VirtualIp}: old public key={OldKey}, new public key={NewKey}, removing old peer first",
                                    peer.VirtualIp,
                                    stalePeer.PublicKey.Length > 20 ? stalePeer.PublicKey.Substring(0, 20) + "..." : stalePeer.PublicKey,
                                    peer.PublicKey.Length > 20 ? peer.PublicKey.Substring(0, 20) + "..." : peer.PublicKey);

                                try
                                {
                                    // A failed removal is only logged, and the new key is still
                                    // added below, so the old entry may remain on the interface
                                    // until a later cleanup.
                                    await _wireGuardService.RemovePeerAsync(interfaceName, stalePeer.PublicKey);
                                }
                                catch (Exception rex)
                                {
                                    Log.Warning(rex, "Failed to remove old peer after key rotation: {PublicKey}",
                                        stalePeer.PublicKey.Length > 20 ? stalePeer.PublicKey.Substring(0, 20) + "..." : stalePeer.PublicKey);
                                }

                                // 清理旧peer连接状态
                                if (_peerConnectionManager != null)
                                {
                                    // The old connection state is found by the stale public key
                                    // and removed by its NodeId. A failure here is also only
                                    // logged.
                                    var staleState = _peerConnectionManager.GetAllPeerStates()
                                        .FirstOrDefault(s => s.Peer.PublicKey == stalePeer.PublicKey);
                                    if (staleState != null)
                                    {
                                        try { await _peerConnectionManager.RemovePeerAsync(staleState.Peer.NodeId); }
                                        catch (Exception cleanupEx)
                                        {
                                            Log.Warning(cleanupEx, "Failed to clean up old peer connection state after key rotation: {NodeId}", staleState.Peer.NodeId);
                                        }
                                    }
                                }
                                if (_derpPacketRelay != null)
                                {
                                    // The stale key is unregistered from the relay, and the new
                                    // key is registered after this block.
                                    _derpPacketRelay.UnregisterPeer(stalePeer.PublicKey);
                                }
                            }

                            // A new peer is always added with an empty endpoint and the quick-sync
                            // keepalive, whatever hasEndpoint says. The candidate endpoint only
                            // appears in the log, and a later round can move the peer to P2P
                            // through the update paths above.
                            wgPeer.Endpoint = "";
                            wgPeer.PersistentKeepalive = QuickStatusSyncIntervalSeconds;
                            await _wireGuardService.AddPeerAsync(interfaceName, wgPeer);
                            Log.Information(
                                "Added WireGuard peer: {PublicKey} ({VirtualIp}) - DERP fallback first (candidate direct endpoint: {Endpoint})",
                                wgPeer.PublicKey.Length > 20 ? wgPeer.PublicKey.Substring(0, 20) + "..." : wgPeer.PublicKey,
                                peer.VirtualIp,
                                string.IsNullOrEmpty(endpoint) ? "(无)" : endpoint);
                        }

                        // 【数据平面】为 peer 注册公钥到 DERP 中继，使远程节点的数据包可以转发过来
                        if (_derpPacketRelay != null && !string.IsNullOrEmpty(peer.PublicKey))
                        {
                            // Registration runs on every round for every non-self peer with a key,
                            // whether the peer was just added or updated.
                            _derpPacketRelay.RegisterPeer(peer.PublicKey);
                            Log.Debug("Registered peer to DERP relay: {PublicKey}",
                                peer.PublicKey.Length > 20 ? peer.PublicKey.Substring(0, 20) + "..." : peer.PublicKey);
                        }

                        // 为 peer 的子网段添加路由，跳过自己配置的虚拟网络网段，避免路由冲突
                        var ourCidr = _configService.Config.Network.Cidr ?? "";
                        // The comparison with ourCidr is an exact string match, so a subnet
                        // written identically to this node's configured Cidr is never routed.
                        var subnetsToRoute = new List<string>();

                        // subnetCidr 是路由器节点暴露的物理子网（如 192.168.1.0/24）
                        if (peer.IsSubnetRouter && !string.IsNullOrEmpty(peer.SubnetCidr)
                            && peer.SubnetCidr != ourCidr)
                        {
                            subnetsToRoute.Add(peer.SubnetCidr);
                            // A subnet is recorded as advertised only when it passes the filters.
                            // A SubnetCidr equal to ourCidr is therefore left out of the set, and
                            // any recorded route for it counts as stale in cleanup.
                            serverAdvertisedSubnets.Add(peer.SubnetCidr);
                        }

                        // NetworkCidr 不做本地路由：它只是对端虚拟 IP 所在的网段，并非需要转发的子网。
                        foreach (var subnet in peer.SubnetCidrs)
                        {
                            if (!string.IsNullOrEmpty(subnet) && subnet != ourCidr && !subnetsToRoute.Contains(subnet)
                                && !subnet.EndsWith("/32")    // 单主机路由已由 AllowedIPs 处理
                                && !subnet.EndsWith("/128"))  // IPv6 单主机路由同样跳过
                            {
                                subnetsToRoute.Add(subnet);
                                // A subnet later skipped for LAN overlap is still in the
                                // advertised set, so stale cleanup keeps it; the overlap branch
                                // removes such a route itself.
                                serverAdvertisedSubnets.Add(subnet);
                            }
                        }

                        // 添加每个子网的路由（跳过与本地 LAN 有重叠的网段，避免抢走本地 LAN 流量）
                        var localNetworkCidrs = CidrHelper.GetTrustedLanCidrs();
                        // The trusted LAN list is fetched once per peer and reused for all of that
                        // peer's subnets.
                        foreach (var subnet in subnetsToRoute)
                        {
                            try
                            {
                                // 检测与本地 LAN 的重叠：本地 LAN 优先；仅当对端路由端点位于该重叠局域网内，
                                // 且本机自身 LAN 地址不在该子网内时，才仍经 mesh 安装路由。
                                var overlapping = localNetworkCidrs
                                    .Where(local => CidrHelper.CidrsOverlap(subnet, local))
                                    .ToList();
                                if (overlapping.Count > 0)
                                {
                                    var reachableFromEndpoint = false;
                                    if (!string.IsNullOrEmpty(endpoint))
                                    {
                                        // The port is cut at the last colon and brackets are
                                        // trimmed, so "[fd00::1]:51820" becomes "fd00::1". A
                                        // hostname, or an empty endpoint, leaves
                                        // reachableFromEndpoint false.
                                        var epColon = endpoint.LastIndexOf(':');
                                        var epHost = epColon > 0 ? endpoint[..epColon] : endpoint;
                                        epHost = epHost.Trim('[', ']');
                                        if (IPAddress.TryParse(epHost, out var epIp))
                                        {
                                            reachableFromEndpoint = overlapping.Any(cidr => CidrHelper.CidrContains(cidr, epIp));
                                        }
                                    }

                                    // Asks CidrHelper whether any local address falls inside the
                                    // subnet. A true result cancels the endpoint exception above.
                                    var ownLanInsideSubnet = CidrHelper.AnyLocalAddressInsideCidr(subnet, null);
                                    if (reachableFromEndpoint && ownLanInsideSubnet)
                                    {
                                        Log.Information(
                                            "Subnet route {Subnet} contains this machine's own LAN address — ignoring the \"router endpoint is on that LAN\" relaxation (it is our physical LAN)",
                                            subnet);
                                        reachableFromEndpoint = false;
                                    }

                                    if (!reachableFromEndpoint)
                                    {
                                        Log.Warning(
                                            "Subnet route {Subnet} overlaps local LAN [{Local}]: route NOT installed (local LAN keeps priority; remote LAN stays reachable only via its mesh IP). 建议调整一侧地址规划",
                                            subnet,
                                            string.Join(", ", overlapping));
                                        // 从已安装集合中清除该网段，使冲突解除后下一轮能重新安装
                                        bool wasInstalled;
                                        // The record is updated under the lock, but the route
                                        // removal awaits outside it. Only a route this code
                                        // recorded as installed is removed.
                                        lock (_crossNetworkRoutesLock)
                                        {
                                            wasInstalled = _crossNetworkRoutes.Remove(subnet);
                                        }
                                        if (wasInstalled)
                                        {
                                            try
                                            {
                                                await _routingService.RemoveVirtualNetworkRouteAsync(subnet);
                                                Log.Information("Removed overlapping subnet route: {Subnet}", subnet);
                                            }
                                            catch (Exception rmEx)
                                            {
                                                Log.Debug(rmEx, "Failed to remove overlapping subnet route {Subnet}", subnet);
                                            }
                                        }
                                        // Skips installing this subnet and moves on to the peer's
                                        // next one.
                                        continue;
                                    }

                                    Log.Information(
                                        "Subnet route {Subnet} overlaps local LAN [{Local}] but router endpoint {Endpoint} is on that LAN: installing route via mesh (local devices stay reachable through the same router)",
                                        subnet,
                                        string.Join(", ", overlapping),
                                        endpoint);
                                }

                                // 仅添加一次路由，避免连续 peer 更新时重复尝试
                                bool needAddRoute;
                                // The route is recorded only after AddVirtualNetworkRouteAsync
                                // returns, so a failed add stays unrecorded and is tried again
                                // next round. Because the check and the record are separate lock
                                // sections around an await, both can run for the same subnet if
                                // two updates overlap.
                                lock (_crossNetworkRoutesLock)
                                {
                                    needAddRoute = !_crossNetworkRoutes.Contains(subnet);
                                }
                                if (needAddRoute)
                                {
                                    await _routingService.AddVirtualNetworkRouteAsync(subnet, routableInterfaceName);
                                    lock (_crossNetworkRoutesLock)
                                    {
                                        _crossNetworkRoutes.Add(subnet);
                                    }
                                    Log.Information("Added subnet route: {Subnet} via {Interface}",
                                        subnet, routableInterfaceName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed route is logged and the loop continues with the peer's
                                // remaining subnets.
                                Log.Warning(ex, "Failed to add subnet route: {Subnet}", subnet);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the failure and goes on to the next peer. Such a peer's key is
                        // still in serverPublicKeys, so cleanup does not remove it.
                        Log.Error(ex, "Failed to add peer {VirtualIp}", peer.VirtualIp);
                    }
                }

                // 清理幽灵 peer：对比服务端返回的 peer 列表，删除不在其中的
                await CleanupStalePeersAsync(interfaceName, serverPublicKeys);
                // 清理陈旧子网路由：删除本机曾记录但服务端已不再广播的子网
                await CleanupStaleSubnetRoutesAsync(interfaceName, serverAdvertisedSubnets);

                // The stored list is a copy of everything received, including this node's own
                // entry and any peers that failed above.
                lock (_appliedPeersLock)
                {
                    _appliedPeers = peers.ToList();
                }

                Log.Debug("WireGuard peer update completed");
                return true;
            }
            catch (Exception ex)
            {
                // Reached for errors outside the per-peer try, such as reading existing peers or
                // the cleanup calls. The round then reports false and _appliedPeers is not
                // replaced.
                Log.Error(ex, "Failed to update WireGuard peers");
                return false;
            }
        }

        /// <summary>
        /// 清理陈旧的子网路由
        /// 对比本机曾记录的跨网路由（_crossNetworkRoutes）与当前服务端广播的子网
        /// （serverAdvertisedSubnets）；二者之差即为陈旧路由，逐条 RemoveVirtualNetworkRouteAsync。
        /// 删除失败的路由保留在记录中，下次重试。
        /// </summary>
        private async Task CleanupStaleSubnetRoutesAsync(string interfaceName, HashSet<string> serverAdvertisedSubnets)
        {
            // 仅在持有锁时拷贝快照，缩小临界区
            List<string> routesToCheck;
            // Snapshots the record under the lock so the awaits below run without holding it. An
            // empty record returns at once.
            lock (_crossNetworkRoutesLock)
            {
                if (_crossNetworkRoutes.Count == 0)
                {
                    return;
                }
                routesToCheck = _crossNetworkRoutes.ToList();
            }

            // StringComparer.Ordinal：CIDR 为 ASCII 串
            var serverSet = new HashSet<string>(serverAdvertisedSubnets, StringComparer.Ordinal);
            // A recorded route is stale when the server no longer advertises it. For example,
            // recorded {A,B} and advertised {B,C} remove A only; C is not installed here.
            var staleRoutes = routesToCheck.Where(route => !serverSet.Contains(route)).ToList();

            if (staleRoutes.Count == 0)
            {
                return;
            }

            Log.Information("Found {Count} stale subnet routes to clean up", staleRoutes.Count);

            var successCount = 0;
            var failCount = 0;

            foreach (var route in staleRoutes)
            {
                try
                {                    await _routingService.RemoveVirtualNetworkRouteAsync(route);
                    // The route leaves the record only after its removal succeeds, so a failed
                    // removal is retried in the next cleanup.
                    lock (_crossNetworkRoutesLock)
                    {
                        // 删除持锁；清除成功路由，保留失败路由以便下次重试
                        _crossNetworkRoutes.Remove(route);
                    }
                    successCount++;
                    Log.Information("Removed stale subnet route: {Route}", route);
                }
                catch (Exception ex)
                {
                    failCount++;
                    Log.Warning(ex, "Failed to remove stale subnet route: {Route}", route);
                }
            }

            if (staleRoutes.Count > 0)
            {
                Log.Information("Stale subnet route cleanup completed: {Success} succeeded, {Fail} failed",
                    successCount, failCount);
            }
        }

        /// <summary>
        /// 阻断外部访问"应当生效却无效"时的单次安全告警。
        /// 场景：网络封控开启 + 未使用出口节点 → WireGuard 隧道内无默认路由，
        /// 流量仍走物理网卡，封控并未生效。
        /// </summary>
        private void WarnIfFailClosedIneffective()
        {
            // Once the flag is set, later calls return immediately, so the warning is logged only
            // once.
            if (_failClosedIneffectiveWarned)
            {
                return;
            }

            var network = _configService.Config.Network;
            if (!network.BlockOutsideAccess)
            {
                return;
            }

            // Whether the setting actually takes effect is decided by FailClosedPolicy from the
            // block flag and exit-node use. An effective policy produces no warning and leaves the
            // flag unset.
            if (LorroNex.Client.Core.Services.Security.FailClosedPolicy.IsEffective(network.BlockOutsideAccess, network.ExitNode.UseExitNode))
            {
                return;
            }

            _failClosedIneffectiveWarned = true;
            Log.Warning(
                "[FailClosed] network.blockOutsideAccess is enabled but exit node is not in use, so the switch cannot take effect. " +
                "Enable an exit node (or turn blockOutsideAccess off) — without a tunnel default route the OS keeps using the physical NIC.");
        }

        /// <summary>
        /// 清理幽灵 peer：删除接口上存在但不在服务端列表中的 peer。
        /// 开启网络封控时保留携带默认路由的 peer，使流量留在隧道内而不明文泄露。
        /// </summary>
        private async Task CleanupStalePeersAsync(string interfaceName, HashSet<string> serverPublicKeys)
        {
            // The helper always appends "...", even to keys shorter than 20 characters, unlike the
            // inline truncation in the update method.
            static string ShortKey(string key) => key.Substring(0, Math.Min(20, key.Length)) + "...";

            try
            {
                // The interface is read again rather than reusing the earlier snapshot, so peers
                // added in this round are seen and matched by key.
                var existingPeers = await _wireGuardService.GetPeersAsync(interfaceName);

                if (existingPeers == null || existingPeers.Count == 0)
                    return;

                foreach (var existingPeer in existingPeers)
                {
                    if (serverPublicKeys.Contains(existingPeer.PublicKey))
                    {
                        continue;
                    }

                    // FailClosedPolicy decides from the block flag and the peer's AllowedIps
                    // whether an unlisted peer must stay. A retained peer is skipped on every
                    // round until that decision changes.
                    if (LorroNex.Client.Core.Services.Security.FailClosedPolicy.MustRetainPeer(_configService.Config.Network.BlockOutsideAccess, existingPeer.AllowedIps))
                    {
                        Log.Warning(
                            "[FailClosed] Retaining peer {PublicKey} that carries the default route although it left the netmap; traffic stays tunnelled (blackholed) instead of leaking in plaintext. Turn off network.blockOutsideAccess to allow direct fallback.",
                            ShortKey(existingPeer.PublicKey));
                        continue;
                    }

                    try
                    {
                        Log.Information("Cleaning up ghost peer: {PublicKey} (not in server list, AllowedIPs=[{AllowedIps}])",
                            ShortKey(existingPeer.PublicKey),
                            string.Join(", ", existingPeer.AllowedIps));

                        var removed = false;
                        // NetworkManager removal is tried first. If NetworkManager is absent or
                        // throws, the peer is removed directly from the WireGuard interface.
                        if (_networkManager != null)
                        {
                            try
                            {
                                await _networkManager.RemovePeerAsync(existingPeer.PublicKey);
                                removed = true;
                            }
                            catch (Exception nmEx)
                            {
                                Log.Warning(nmEx, "NetworkManager.RemovePeerAsync failed for ghost peer {PublicKey}, falling back to direct WG removal",
                                    ShortKey(existingPeer.PublicKey));
                            }
                        }

                        if (!removed)
                        {
                            await _wireGuardService.RemovePeerAsync(interfaceName, existingPeer.PublicKey);
                        }

                        // Connection state and relay registration are cleared only after the
                        // removal succeeds. If the removal throws, the catch below skips both for
                        // that peer, and a later round retries.
                        if (_peerConnectionManager != null)
                        {
                            var ghostState = _peerConnectionManager.GetAllPeerStates()
                                .FirstOrDefault(s => s.Peer.PublicKey == existingPeer.PublicKey);
                            if (ghostState != null)
                            {
                                await _peerConnectionManager.RemovePeerAsync(ghostState.Peer.NodeId);
                            }
                        }

                        if (_derpPacketRelay != null)
                        {
                            _derpPacketRelay.UnregisterPeer(existingPeer.PublicKey);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to clean up ghost peer: {PublicKey}", ShortKey(existingPeer.PublicKey));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from listing peers end up here. Cleanup never throws to its caller.
                Log.Warning(ex, "Error cleaning up ghost peers");
            }
        }

        /// <summary>
        /// 启动令牌刷新监控（已在运行时不重复启动）
        /// </summary>
        private void StartTokenRefreshMonitor()
        {
            // The lock makes the check and the start one step. A finished task, for example after
            // cancellation, allows a new monitor to be started.
            lock (_tokenRefreshLock)
            {
                if (_tokenRefreshTask != null && !_tokenRefreshTask.IsCompleted)
                {
                    return;
                }

                // The returned task is stored without being awaited; the monitor keeps running in
                // the background.
                _tokenRefreshTask = TokenRefreshMonitorAsync();
            }
        }

        /// <summary>
        /// 每 5 分钟检查一次令牌有效期：30 分钟内到期时尝试刷新；
        /// 已过期时强制刷新，成功后重建心跳。
        /// </summary>
        private async Task TokenRefreshMonitorAsync()
        {
            Log.Information("Token refresh monitor started");
            var tokenExpiredNotified = false;

            while (true)
            {
                // The cancellation source is read again on each pass. The loop ends when it is
                // null, cancelled, or the disposed flag is non-zero.
                var cts = _cancellationTokenSource;
                if (cts == null || cts.IsCancellationRequested || Volatile.Read(ref _disposed) != 0)
                {
                    break;
                }

                var expiresAt = _configService.Config.Control.TokenExpiresAt;
                if (expiresAt.HasValue)
                {
                    var timeUntilExpiry = expiresAt.Value - DateTime.UtcNow;
                    // With 0 < remaining ≤ 30 minutes, for example 12 minutes,
                    // TryRefreshTokenAsync is called. An expiry more than 30 minutes away, or none
                    // at all, does nothing this pass.
                    if (timeUntilExpiry <= TimeSpan.FromMinutes(30) && timeUntilExpiry > TimeSpan.Zero)
                    {
                        Log.Information("Token expires in {TimeUntilExpiry}, attempting refresh", timeUntilExpiry);
                        if (await TryRefreshTokenAsync())
                        {
                            tokenExpiredNotified = false;
                        }
                    }
                    else if (timeUntilExpiry <= TimeSpan.Zero)
                    {
                        // For an expired token, the warning is logged once and re-armed only after
                        // a successful refresh, while a forced refresh is tried on every pass.
                        if (!tokenExpiredNotified)
                        {
                            Log.Warning("Token expired, attempting refresh");
                            tokenExpiredNotified = true;
                        }

                        if (await RefreshTokenCoreAsync(true))
                        {
                            tokenExpiredNotified = false;
                            Log.Information("Token refreshed, re-establishing heartbeat");
                            // After a forced refresh succeeds, the heartbeat-disconnected handler
                            // is called directly so that the heartbeat is set up again.
                            OnHeartbeatDisconnected(null, EventArgs.Empty);
                        }
                        else
                        {
                            Log.Warning("Token refresh failed, keeping existing connection and waiting for next attempt");
                        }
                    }
                }

                try
                {
                    // The wait uses this pass's token, so cancellation during the five-minute
                    // delay ends the loop at once.
                    await Task.Delay(TimeSpan.FromMinutes(5), cts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }

            Log.Information("Token refresh monitor stopped");
        }
        #endregion
    }
}
