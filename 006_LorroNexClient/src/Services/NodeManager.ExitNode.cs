/*
 * Keeps three things in agreement: the local exit-node setting, the exit-node service's active
 * route, and the control server's usage record. SyncExitNodeConfigAsync matches the configured
 * exit node against the peer list. It tries the exact id first, then the saved virtual IP (for
 * GUID ids), then any peer flagged IsExitNode, and enables the match if no route is active.
 * ProcessExitNodeConfigAsync applies a server-pushed ExitNodeConfig, letting the server's record
 * overwrite local config, saving it, and then enabling the route and notifying the server in a
 * background task. The two notify methods POST or DELETE the usage record, and all four methods
 * catch and log exceptions instead of throwing.
 */
using System.Buffers.Binary;
using System.Net.Http.Json;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using Polly;
using LorroNex.Client.Models;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Coordination.V1.NodeStatus;

namespace LorroNex.Client.Services;

/// <summary>
/// 节点管理器
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// 同步出口节点配置
    /// </summary>
    private async Task SyncExitNodeConfigAsync(IList<PeerInfo> peers)
    {
        // The whole sync is guarded, so a failure while matching or logging ends the sync with a
        // warning and nothing reaches the caller.
        try
        {
            var config = _configService.Config;

            // 检查配置的出口节点是否在 peers 列表中
            if (config.Network.ExitNode.UseExitNode && !string.IsNullOrEmpty(config.Network.ExitNode.ExitNodeId))
            {
                // 直接用字符串精确匹配 NodeId
                var exitNodePeer = peers.FirstOrDefault(p =>
                    p.NodeId == config.Network.ExitNode.ExitNodeId && p.IsExitNode);

                // Fallback 1：ID 为 GUID 格式但未匹配时，按本地保存的虚拟 IP 匹配
                if (exitNodePeer == null && Guid.TryParse(config.Network.ExitNode.ExitNodeId, out _)
                    && !string.IsNullOrEmpty(config.Network.ExitNode.ExitNodeVirtualIp))
                {
                    // This fallback runs only when the saved id parses as a GUID and a virtual IP
                    // was saved. For example, a saved GUID that no peer reports as its NodeId, but
                    // whose saved IP equals an exit-capable peer's VirtualIp, selects that peer.
                    exitNodePeer = peers.FirstOrDefault(p =>
                        p.IsExitNode && p.VirtualIp == config.Network.ExitNode.ExitNodeVirtualIp);
                    // On a match the saved id is overwritten in memory only; this method never
                    // saves the config.
                    if (exitNodePeer != null)
                    {
                        Serilog.Log.Information("Exit node matched by virtual IP: {NodeId} ({Ip})",
                            exitNodePeer.NodeId, exitNodePeer.VirtualIp);
                        // 把本地保存的 ID 更新成服务端实际值
                        config.Network.ExitNode.ExitNodeId = exitNodePeer.NodeId;
                    }
                }

                // Fallback 2：任意 IsExitNode 的 peer（兜底，让客户端真正能用到出口节点）
                if (exitNodePeer == null)
                {
                    // Picks the first exit-capable peer in list order, so with several exit nodes
                    // the choice follows the order the peers arrive in. Writing its id back means
                    // the next sync matches it exactly by id.
                    exitNodePeer = peers.FirstOrDefault(p => p.IsExitNode);
                    if (exitNodePeer != null)
                    {
                        Serilog.Log.Warning("Exit node not found by saved ExitNodeId, falling back to first isExitNode peer: {NodeId}",
                            exitNodePeer.NodeId);
                        // 更新为服务端实际对应的 ID
                        config.Network.ExitNode.ExitNodeId = exitNodePeer.NodeId;
                    }
                }

                if (exitNodePeer != null)
                {
                    // An offline node is only logged; enabling is still attempted below.
                    if (exitNodePeer.Status == NodeStatus.Offline)
                    {
                        Serilog.Log.Warning("Configured exit node {NodeId} is currently offline", exitNodePeer.NodeId);
                    }

                    // 如果还没有启用出口节点，尝试自动启用
                    if (!_exitNodeService.IsUsingExitNode)
                    {
                        // Enabling is attempted only when no exit route is active, so a different
                        // matched peer never replaces a route that is already in use.
                        try
                        {
                            // Passes the peer's IPv4 and IPv6 virtual addresses; a failure is
                            // logged and the sync continues to the summary log.
                            await _exitNodeService.EnableExitNodeAsync(exitNodePeer.NodeId, exitNodePeer.VirtualIp, exitNodePeer.VirtualIpv6);
                            Serilog.Log.Information("Auto-enabled exit node: {NodeId} ({VirtualIp})",
                                exitNodePeer.NodeId, exitNodePeer.VirtualIp);
                        }
                        catch (Exception ex)
                        {
                            Serilog.Log.Warning(ex, "Failed to auto-enable exit node: {NodeId}", exitNodePeer.NodeId);
                        }
                    }
                }
                else
                {
                    // Reached only when no peer is flagged IsExitNode at all, because the last
                    // fallback accepts any such peer.
                    Serilog.Log.Warning("Configured exit node {ExitNodeId} not found in network or not an exit node",
                        config.Network.ExitNode.ExitNodeId);
                }
            }
            else if (!config.Network.ExitNode.UseExitNode && _exitNodeService.IsUsingExitNode)
            {
                // 用户主动关闭了出口节点 → 本地禁用
                try
                {
                    // Runs only when the setting is off and a route is active; with UseExitNode
                    // true but an empty ExitNodeId, neither branch runs and nothing changes.
                    await _exitNodeService.DisableExitNodeAsync();
                    Serilog.Log.Information("Exit node disabled (configuration requires no exit node)");
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Failed to disable exit node");
                }
            }

            // 记录可用的出口节点
            var availableExitNodes = peers.Where(p => p.IsExitNode).ToList();
            if (availableExitNodes.Count > 0)
            {
                Serilog.Log.Debug("Network has {Count} available exit nodes: {Nodes}",
                    availableExitNodes.Count,
                    string.Join(", ", availableExitNodes.Select(p => $"{p.NodeId}({p.VirtualIp})")));
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to sync exit node configuration");
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// 处理出口节点配置（从服务器推送）
    /// </summary>
    private async Task ProcessExitNodeConfigAsync(ExitNodeConfig config)
    {
        try
        {
            // Local values are read once up front, so the comparisons below see the state from
            // before this push changes it.
            var localUseExitNode = _configService.Config.Network.ExitNode.UseExitNode;
            var localExitNodeId = _configService.Config.Network.ExitNode.ExitNodeId;

            // A push with UseExitNode true but an empty ExitNodeId matches neither this branch nor
            // the else-if, so it is ignored.
            if (config.UseExitNode && !string.IsNullOrEmpty(config.ExitNodeId))
            {
                // A push without a virtual IP is dropped whole and leaves local config untouched.
                if (string.IsNullOrEmpty(config.ExitNodeVirtualIp))
                {
                    Serilog.Log.Warning("Server sent exit node configuration but virtual IP missing, skipping: ExitNodeId={ExitNodeId}",
                        config.ExitNodeId);
                    return;
                }

                // 覆盖场景：本地已有不同记录 → 采纳服务器（严禁客户端覆盖服务器事实源）
                if (localUseExitNode && !string.IsNullOrEmpty(localExitNodeId)
                    && localExitNodeId != config.ExitNodeId)
                {
                    // Conflict case: local is enabled with a different non-empty id. The server's
                    // id and IP replace the local values.
                    Serilog.Log.Information(
                        "Server-recorded exit node ({Server}) differs from local ({Local}), adopting server setting locally",
                        config.ExitNodeId, localExitNodeId);

                    _configService.Config.Network.ExitNode.UseExitNode = true;
                    _configService.Config.Network.ExitNode.ExitNodeId = config.ExitNodeId;
                    _configService.Config.Network.ExitNode.ExitNodeVirtualIp = config.ExitNodeVirtualIp;

                    try
                    {
                        // If saving fails, the in-memory config still holds the server values, so
                        // the running client behaves as if the save had succeeded.
                        await _configService.SaveConfigAsync(_configService.Config);
                    }
                    catch (Exception saveEx)
                    {
                        Serilog.Log.Warning(saveEx, "Failed to persist exit node configuration: {NodeId}", config.ExitNodeId);
                    }

                    // Only the node id is passed to EnableExitNodeAsync here, unlike the
                    // peer-based path, which also passes virtual addresses. The notify call runs
                    // even if enabling threw, because each step has its own empty catch.
                    var nodeIdForBackground = config.ExitNodeId;
                    _ = Task.Run(async () =>
                    {
                        try { await _exitNodeService.EnableExitNodeAsync(nodeIdForBackground); } catch { }
                        // 通知服务器记录客户端当前使用的出口节点
                        try
                        {
                            await NotifyServerOfExitNodeUsageAsync(nodeIdForBackground);
                        }
                        catch { }
                    });
                    // Returns without awaiting the background task, so the caller continues before
                    // the route is up.
                    return;
                }

                // 本地未启用但服务器已有记录 → 同步服务器状态
                if (!localUseExitNode)
                {
                    // Local exit node is off while the server has a record, so the server record
                    // is adopted and applied the same way as in the conflict case.
                    Serilog.Log.Information("Server-recorded exit node ({NodeId}) differs from local, adopting server setting locally",
                        config.ExitNodeId);

                    _configService.Config.Network.ExitNode.UseExitNode = true;
                    _configService.Config.Network.ExitNode.ExitNodeId = config.ExitNodeId;
                    _configService.Config.Network.ExitNode.ExitNodeVirtualIp = config.ExitNodeVirtualIp;

                    try
                    {
                        await _configService.SaveConfigAsync(_configService.Config);
                    }
                    catch (Exception saveEx)
                    {
                        Serilog.Log.Warning(saveEx, "Failed to persist exit node configuration: {NodeId}", config.ExitNodeId);
                    }

                    var nodeIdForBackground = config.ExitNodeId;
                    _ = Task.Run(async () => {
                        try { await _exitNodeService.EnableExitNodeAsync(nodeIdForBackground); } catch { }
                        // 通知服务器记录客户端当前使用的出口节点
                        try
                        {
                            await NotifyServerOfExitNodeUsageAsync(nodeIdForBackground);
                        }
                        catch { }
                    });
                    return;
                }

                // Reached when local is enabled with the same id, or enabled with an empty id; in
                // both cases nothing is changed.
                Serilog.Log.Debug("Server exit node configuration matches local, nothing to do: {NodeId}",
                    config.ExitNodeId);
            }
            else if (!config.UseExitNode)
            {
                // 服务器返回『无出口节点』← 关键场景：本地残留过期配置
                if (localUseExitNode && !string.IsNullOrEmpty(localExitNodeId))
                {
                    // Local still holds an exit node the server no longer records, so the route is
                    // torn down and the saved fields are cleared.
                    Serilog.Log.Information(
                        "Server has no exit node usage record (local {NodeId}), disabling local route following server",
                        localExitNodeId);

                    try
                    {
                        // Disabling is skipped when no route is active, so a stale config without
                        // a live route is still cleared below.
                        if (_exitNodeService.IsUsingExitNode)
                        {
                            await _exitNodeService.DisableExitNodeAsync();
                        }

                        // Fields are cleared only after disabling succeeds. If
                        // DisableExitNodeAsync throws, the catch returns first, and the old id
                        // stays set for the next push without an exit node.
                        _configService.Config.Network.ExitNode.UseExitNode = false;
                        _configService.Config.Network.ExitNode.ExitNodeId = string.Empty;
                        _configService.Config.Network.ExitNode.ExitNodeVirtualIp = string.Empty;

                        try
                        {
                            await _configService.SaveConfigAsync(_configService.Config);
                        }
                        catch (Exception saveEx)
                        {
                            Serilog.Log.Warning(saveEx, "Failed to persist exit node configuration (disabling locally)");
                        }

                        Serilog.Log.Information("Disabling local exit node route following server setting");
                        return;
                    }
                    catch (Exception ex)
                    {
                        Serilog.Log.Warning(ex, "Failed to disable local exit node following server");
                        return;
                    }
                }

                // Also reached when local is enabled but its id is empty.
                Serilog.Log.Debug("Server has no exit node configured, matches local, nothing to do");
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to process exit node configuration");
        }
    }

    /// <summary>
    /// 通知服务器：客户端当前正在使用某个出口节点（启用时）
    /// </summary>
    private async Task NotifyServerOfExitNodeUsageAsync(string exitNodeId)
    {
        try
        {
            // ServerNodeId becomes the URL path segment and must parse as a GUID; otherwise the
            // call is skipped at debug level.
            var serverNodeId = _configService.Config.Node?.ServerNodeId;
            if (string.IsNullOrEmpty(serverNodeId) || !Guid.TryParse(serverNodeId, out _))
            {
                Serilog.Log.Debug("Local ServerNodeId (GUID) missing or invalid, skip notify server");
                return;
            }

            // The 8-second token bounds only SendAsync; reading an error body below uses no token.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(8));
            var serverUrl = ControlPlaneRuntime.ResolveServerUrl(_configService.Config.Control.ServerUrl)?.TrimEnd('/') ?? string.Empty;
            if (string.IsNullOrEmpty(serverUrl))
            {
                return;
            }

            var nodeToken = _configService.Config.Control.NodeToken;
            if (string.IsNullOrEmpty(nodeToken))
            {
                Serilog.Log.Debug("NodeToken missing, skip notify server of exit node usage");
                return;
            }

            // The body is a JSON object with one property, {"exitNodeId":"…"}, named after the
            // parameter.
            using var msg = new HttpRequestMessage(
                HttpMethod.Post,
                $"{serverUrl}/api/v1/exit-nodes/client/use/{serverNodeId}");
            // The node token from config is sent as a header on each request.
            msg.Headers.Add("X-Node-Token", nodeToken);
            msg.Content = new StringContent(
                System.Text.Json.JsonSerializer.Serialize(new { exitNodeId }),
                System.Text.Encoding.UTF8,
                "application/json");

            // A non-success status does not throw; its body is read and logged as a warning
            // instead.
            using var resp = await _sharedHttpClient.Value.SendAsync(msg, cts.Token);
            if (resp.IsSuccessStatusCode)
            {
                Serilog.Log.Information("Successfully notified server: use exit node {NodeId}", exitNodeId);
            }
            else
            {
                var body = await resp.Content.ReadAsStringAsync();
                Serilog.Log.Warning("Server returned {Status} when notifying exit node usage: {Body}",
                    resp.StatusCode, body);
            }
        }
        catch (Exception ex)
        {
            // Every exception, including the timeout cancellation, is logged here, so callers
            // never see one from this method.
            Serilog.Log.Warning(ex, "NotifyServerOfExitNodeUsageAsync failed");
        }
    }

    /// <summary>
    /// 通知服务器：客户端已断开/禁用出口节点
    /// </summary>
    private async Task ClearServerExitNodeUsageAsync()
    {
        try
        {
            // Uses the same GUID, URL and token guards as the notify method, in the same order.
            var serverNodeId = _configService.Config.Node?.ServerNodeId;
            if (string.IsNullOrEmpty(serverNodeId) || !Guid.TryParse(serverNodeId, out _))
            {
                Serilog.Log.Debug("Local ServerNodeId (GUID) missing or invalid, skip clear server exit node usage");
                return;
            }

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(8));
            var serverUrl = ControlPlaneRuntime.ResolveServerUrl(_configService.Config.Control.ServerUrl)?.TrimEnd('/') ?? string.Empty;
            if (string.IsNullOrEmpty(serverUrl))
            {
                return;
            }

            var nodeToken = _configService.Config.Control.NodeToken;
            if (string.IsNullOrEmpty(nodeToken))
            {
                Serilog.Log.Debug("NodeToken missing, skip clear server exit node usage");
                return;
            }

            // DELETE on the same path as the notify POST, with no body; the server node id in the
            // path selects the record to clear.
            using var msg = new HttpRequestMessage(
                HttpMethod.Delete,
                $"{serverUrl}/api/v1/exit-nodes/client/use/{serverNodeId}");
            msg.Headers.Add("X-Node-Token", nodeToken);

            // A non-success status is reported through the response, not an exception, and is
            // handled below.
            using var resp = await _sharedHttpClient.Value.SendAsync(msg, cts.Token);
            if (resp.IsSuccessStatusCode)
            {
                Serilog.Log.Information("Successfully cleared server exit node usage");
            }
            else
            {
                // The error body is read without the timeout token, so only the send itself is
                // bounded to 8 seconds.
                var body = await resp.Content.ReadAsStringAsync();
                Serilog.Log.Warning("Server returned {Status} when clearing exit node usage: {Body}",
                    resp.StatusCode, body);
            }
        }
        catch (Exception ex)
        {
            // Any failure, including the timeout, ends here as a warning, so the caller is never
            // interrupted.
            Serilog.Log.Warning(ex, "ClearServerExitNodeUsageAsync failed");
        }
    }
}
