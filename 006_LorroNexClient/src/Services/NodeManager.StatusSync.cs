/*
 * Brings the local node status in line with the coordination server's GetNodeStatus reply,
 * treating the server as the authority. A missing token, a server reply of node-not-found or an
 * authentication failure that can't be recovered clears the cached tokens and addresses, then
 * starts a background re-registration. A successful reply is mapped to a local NodeStatus,
 * non-empty IP and node-id fields are copied into the cached config, and the status is applied
 * unless the user has chosen to stay disconnected. A status change can then start WireGuard or
 * tear it down in the background.
 */
using Grpc.Core;
using LorroNex.Client.Models;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using LorroNex.Shared.Models.Common;
using LorroNex.Shared.Services;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// 节点管理器 - 管理节点生命周期
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    #region SyncStatusFromServerAsync ----
    /// <summary>
    /// 启动时(以及外部诊断)以 server 的 GetNodeStatus 为唯一权威源,
    /// 立即校准本地 NodeManager.Status。
    /// 校准后, 同步把服务端返回的 VirtualIp / VirtualIpv6 / ServerNodeId 写入配置缓存。
    /// </summary>
    /// <remarks>
    /// 优先级:
    /// - 服务端返回 404 (或 401 且节点不存在) → 清理本地缓存并后台重新注册
    /// - Registered → Registered
    /// - Authorized → Authorized
    /// - Offline → Suspended
    /// - 其他 → Pending
    /// - 用户未要求连接 (UserWantsConnected=false) → 本地保持 Offline
    /// </remarks>
    public async Task<bool> SyncStatusFromServerAsync(CancellationToken cancellationToken = default)
    {
        // Initialization runs before Config is read so the token check sees loaded settings; later
        // steps reread _configService.Config rather than reuse this local.
        await _configService.InitializeAsync();
        var config = _configService.Config;

        var nodeToken = config.Control.NodeToken;
        // Without a token there is nothing to ask the server, so re-registration starts in the
        // background and false is returned, the same result a server failure gives.
        if (string.IsNullOrEmpty(nodeToken))
        {
            Log.Debug("[SyncStatus] no local NodeToken, skipping startup state sync");
            // 静默处理: 仅记录日志, 由 TriggerAutoReRegisterInBackground 后台异步恢复节点, 用户无感。
            TriggerAutoReRegisterInBackground("本地无 NodeToken");
            return false;
        }

        // 确保 ICoordinationClient 可用
        var coord = _coordinationClient ?? (await TryGetCoordinationClientAsync());
        // Uses the existing field first, otherwise tries to obtain a client; a null result returns
        // false and leaves Status unchanged.
        if (coord == null)
        {
            Log.Warning("[SyncStatus] CoordinationClient not instantiated, cannot fetch server truth");
            return false;
        }

        Log.Information("[SyncStatus] fetching node state from server to calibrate local NodeManager.Status");
        try
        {
            // Cancellation or transport errors surface as exceptions handled by the catch below;
            // unless the gRPC status is Unauthenticated or PermissionDenied, that path only logs
            // and returns false.
            var resp = await coord
                .GetNodeStatusAsync(new GetNodeStatusRequest { NodeToken = nodeToken }, cancellationToken)
                .ConfigureAwait(false);

            // A failed response never changes Status; only the not-found cases below touch the
            // configuration.
            if (!resp.Ok)
            {
                // ErrorInfo may be null: logging then falls back to "Unknown" and "(no message)",
                // and a null ErrorInfo matches neither 404 nor 401.
                var code = resp.ErrorInfo?.Code.ToString() ?? "Unknown";
                var serverMsg = resp.ErrorInfo?.Message ?? "(no message)";
                Log.Warning("[SyncStatus] server GetNodeStatus returned failure: Code={Code}, Message={Message}", code, serverMsg);

                // NodeToken 被服务端拒绝（404 / 401）：token 失效、节点被删或 node_token_invalid → 立即清理本地缓存
                if (resp.ErrorInfo?.Code == 404
                    || (resp.ErrorInfo?.Code == 401 && IsNodeNotFoundErrorMsg(serverMsg)))
                {
                    // A 404 clears the cache unconditionally; a 401 does so only when
                    // IsNodeNotFoundErrorMsg accepts the message, so other 401 replies just return
                    // false with the cache intact.
                    Log.Warning("[SyncStatus] node not found on server or token invalid, clearing local cache to trigger re-registration");
                    try
                    {
                        var cfgNotFound = _configService.Config;
                        // Wiping both tokens and the expiry makes the next run take the no-token
                        // branch instead of resending a rejected token.
                        cfgNotFound.Control.NodeToken = string.Empty;
                        cfgNotFound.Control.RefreshToken = string.Empty;
                        cfgNotFound.Control.TokenExpiresAt = null;
                        if (cfgNotFound.Network != null)
                        {
                            cfgNotFound.Network.VirtualIp = string.Empty;
                            cfgNotFound.Network.VirtualIpv6 = null;

                            // NetworkId is cleared only when a LastNetworkCode is recorded; with
                            // an empty LastNetworkCode it is kept.
                            if (!string.IsNullOrEmpty(cfgNotFound.Network.LastNetworkCode))
                            {
                                cfgNotFound.Network.NetworkId = string.Empty;
                            }
                        }
                        // A save failure is logged and swallowed; the in-memory fields are already
                        // cleared and re-registration is still triggered.
                        await _configService.SaveConfigAsync(cfgNotFound);
                    }
                    catch (Exception saveEx)
                    {
                        Log.Warning(saveEx, "[SyncStatus] failed to clear local cache");
                    }
                    TriggerAutoReRegisterInBackground("服务端确认节点不存在或 token 已失效");
                }
                return false;
            }

            // The proto value is first converted to the shared NodeRegistrationStatus before the
            // local mapping.
            var serverStatus = NodeRegistrationStatusMapper.FromProto(resp.Status);
            // Only TempAssigned, Authorized and Rejected get their own local states; every other
            // server value becomes Pending.
            NodeStatus mapped = serverStatus switch
            {
                NodeRegistrationStatus.TempAssigned => NodeStatus.Registered,
                NodeRegistrationStatus.Authorized => NodeStatus.Authorized,
                NodeRegistrationStatus.Rejected     => NodeStatus.Rejected,
                _                                   => NodeStatus.Pending,
            };

            // 复用同一次响应更新配置缓存中的 IP / ServerNodeId, 避免再发一次 GetNodeStatus
            var cfg = _configService.Config;
            var persistNeeded = false;
            // A field is copied only when the server value is non-empty and differs from the
            // cache, so an empty reply never blanks a cached address; cached A and server B
            // overwrites A with B and sets persistNeeded.
            if (!string.IsNullOrEmpty(resp.VirtualIp) && cfg.Network.VirtualIp != resp.VirtualIp)
            {
                Log.Information("[SyncStatus] VirtualIp corrected by server: {Old} -> {New}",
                    cfg.Network.VirtualIp, resp.VirtualIp);
                cfg.Network.VirtualIp = resp.VirtualIp;
                persistNeeded = true;
            }
            // Same rule as VirtualIp, but the change is not logged.
            if (!string.IsNullOrEmpty(resp.VirtualIpv6) && cfg.Network.VirtualIpv6 != resp.VirtualIpv6)
            {
                cfg.Network.VirtualIpv6 = resp.VirtualIpv6;
                persistNeeded = true;
            }
            if (!string.IsNullOrEmpty(resp.ServerNodeId) && cfg.Node.ServerNodeId != resp.ServerNodeId)
            {
                cfg.Node.ServerNodeId = resp.ServerNodeId;
                persistNeeded = true;
            }

            // One save covers all three fields and runs only when one changed; a failed save
            // leaves the updated in-memory config in place.
            if (persistNeeded)
            {
                try
                {
                    await _configService.SaveConfigAsync(cfg);
                }
                catch (Exception saveEx)
                {
                    Log.Warning(saveEx, "[SyncStatus] failed to save synced configuration (in-memory state unaffected)");
                }
            }

            // Captured before SetStatus so the rollback and promotion checks compare the pre-sync
            // status with the mapped one.
            var oldStatus = Status;
            // 用户未要求连接时保持本地 Offline, 不采用服务端状态
            if (!UserWantsConnected)
            {
                // Status becomes Offline whatever the server says, and no rollback or promotion
                // handling runs; the cached IP fields above have still been updated.
                Log.Debug("[SyncStatus] user explicitly disconnected (UserWantsConnected=false), keeping local Offline, ignoring server state {Status}", mapped);
                SetStatus(NodeStatus.Offline);
            }
            else
            {
                SetStatus(mapped);

                // 服务端把节点从 Authorized 回退, 而本地 WireGuard 接口仍在运行时主动拆除, 避免 UI 误显示已连接
                if (oldStatus == NodeStatus.Authorized
                    && (mapped == NodeStatus.Registered || mapped == NodeStatus.Suspended || mapped == NodeStatus.Pending)
                    && IsWireguardUp)
                {
                    // Rollback case: the status was Authorized before, the mapped one is a lower
                    // state, and the tunnel is still up.
                    Log.Warning(
                        "[SyncStatus] server rolled node back from {Old} to {New}, local WireGuard interface still up, 主动触发 StopAsync 拆除以避免 UI 误显示已连接",
                        oldStatus,
                        mapped);
                    try
                    {
                        // The flag is set atomically before the stop task is queued, so it is
                        // already 1 when the background StopAsync begins.
                        System.Threading.Interlocked.Exchange(ref _preserveIntentOnNextStop, 1);
                        // Fire-and-forget: the sync does not wait for teardown, and the catch sees
                        // only failures to queue the task, not failures inside StopAsync.
                        _ = Task.Run(() => StopAsync());
                    }
                    catch (Exception stopEx)
                    {
                        Log.Warning(stopEx, "[SyncStatus] failed to submit regression StopAsync task");
                    }
                }

                Log.Information(
                    "[SyncStatus] state calibration completed: {Old} -> {New} (proto={Proto}, virtualIp={VirtualIp})",
                    oldStatus, mapped, resp.Status, resp.VirtualIp);

                // 状态提升检测: 本地为 Registered/Pending, 服务端确认 Authorized, 且本地 WireGuard 未启动 → 触发启动并确保授权态同步运行
                bool wasPromoted = (oldStatus == NodeStatus.Registered || oldStatus == NodeStatus.Pending)
                    && mapped == NodeStatus.Authorized;
                // Example: old Pending, mapped Authorized, tunnel down, not starting and not
                // disposed starts the core in the background and ensures the authorized sync. If
                // the tunnel is up or a start is in progress, nothing is triggered, and the else
                // branch is skipped because wasPromoted is true.
                if (wasPromoted && !IsWireguardUp && !IsStarting && Volatile.Read(ref _disposed) == 0)
                {
                    Log.Information("[SyncStatus] promotion detected ({Old} -> Authorized) and WireGuard not started, triggering StartCoreAsync", oldStatus);
                    TriggerStartCoreInBackground();
                    EnsureAuthorizedStateSyncRunning();
                }
                else if (!wasPromoted)
                {
                    // 本地已是 Authorized/Online 但 WireGuard 未运行时, 确保授权态同步运行
                    if (Status == NodeStatus.Authorized || Status == NodeStatus.Online)
                    {
                        // Without a promotion, an Authorized or Online status with no tunnel only
                        // ensures the authorized-state sync; no start is triggered.
                        if (!IsWireguardUp && Volatile.Read(ref _disposed) == 0)
                        {
                            EnsureAuthorizedStateSyncRunning();
                        }
                    }
                }
            }

            // True means the server reply was applied, even if the user's disconnected choice
            // overrode the mapped status.
            return true;
        }
        catch (Exception ex)
        {
            // Any exception escaping the try ends here; only gRPC Unauthenticated or
            // PermissionDenied leads to refresh or cache clearing.
            Log.Warning(ex, "[SyncStatus] failed to fetch node state from server, ignored");

            // gRPC 鉴权失败 (Unauthenticated / PermissionDenied) 时尝试刷新 token, 失败则清缓存并触发自动重新注册
            if (ex is RpcException rpcEx && (rpcEx.StatusCode == StatusCode.Unauthenticated || rpcEx.StatusCode == StatusCode.PermissionDenied))
            {
                // Non-recoverable failures skip the refresh and go straight to clearing the cache.
                bool isNonRecoverable = IsNonRecoverableError(rpcEx);
                if (!isNonRecoverable)
                {
                    // Unauthenticated 大概率是 nodeToken 过期，尝试刷新后重试一次
                    Log.Information("[SyncStatus] gRPC authentication failed ({Status}), refreshing token and retrying...", rpcEx.StatusCode);
                    try
                    {
                        // The retry goes through the _coordinationClient field; when that field is
                        // null or the refreshed token is empty, control falls through to the cache
                        // clear below.
                        if (await TryRefreshTokenAsync().ConfigureAwait(false))
                        {
                            Log.Information("[SyncStatus] token refreshed, retrying GetNodeStatus");
                            var newToken = _configService.Config.Control.NodeToken;
                            if (!string.IsNullOrEmpty(newToken) && _coordinationClient != null)
                            {
                                // Hands the refreshed token to the client before the retry request
                                // is sent.
                                _coordinationClient.SetNodeToken(newToken);
                                try
                                {
                                    var retryReq = new GetNodeStatusRequest { NodeToken = newToken };
                                    // If the caller's token is already canceled, the retry uses
                                    // CancellationToken.None instead; either way the linked source
                                    // caps the retry at 10 seconds.
                                    var retryCt = cancellationToken.IsCancellationRequested
                                        ? CancellationToken.None : cancellationToken;
                                    using var retryCts = CancellationTokenSource.CreateLinkedTokenSource(retryCt);
                                    retryCts.CancelAfter(TimeSpan.FromSeconds(10));
                                    var retryResp = await _coordinationClient
                                        .GetNodeStatusAsync(retryReq, retryCts.Token)
                                        .ConfigureAwait(false);

                                    if (retryResp.Ok)
                                    {
                                        var serverStatus = LorroNex.Shared.Models.Common.NodeRegistrationStatusMapper.FromProto(retryResp.Status);
                                        var mapped = serverStatus switch
                                        {
                                            LorroNex.Shared.Models.Common.NodeRegistrationStatus.TempAssigned => NodeStatus.Registered,
                                            LorroNex.Shared.Models.Common.NodeRegistrationStatus.Authorized => NodeStatus.Authorized,
                                            LorroNex.Shared.Models.Common.NodeRegistrationStatus.Rejected => NodeStatus.Rejected,
                                            _ => NodeStatus.Pending,
                                        };

                                        // A successful retry applies the same Offline-or-mapped
                                        // rule but skips the config field update and the rollback
                                        // and promotion handling, and keeps the cache.
                                        SetStatus(UserWantsConnected ? mapped : NodeStatus.Offline);
                                        Log.Information("[SyncStatus] retry succeeded after token refresh, state: {Status} (cache not cleared)", mapped);
                                        return true;
                                    }
                                    else
                                    {
                                        // A failed retry, like an empty token, a failed refresh or
                                        // a refresh exception, falls through to the cache clear
                                        // below.
                                        Log.Warning("[SyncStatus] GetNodeStatus retry still failed: Code={Code}", retryResp.ErrorInfo?.Code);
                                    }
                                }
                                catch (Exception retryEx)
                                {
                                    Log.Warning(retryEx, "[SyncStatus] GetNodeStatus retry exception");
                                }
                            }
                        }
                        else
                        {
                            Log.Warning("[SyncStatus] token refresh failed (RefreshToken may also be expired), clearing local cache");
                        }
                    }
                    catch (Exception refreshEx)
                    {
                        Log.Warning(refreshEx, "[SyncStatus] exception during token refresh, clearing local cache");
                    }
                }
                else
                {
                    Log.Warning("[SyncStatus] unrecoverable authentication failure (RefreshToken expired or node deleted), clearing local cache directly");
                }

                // Reached by every authentication failure that did not return early; the clearing
                // mirrors the 404 branch above.
                Log.Warning("[SyncStatus] clearing local cache to trigger re-registration");
                try
                {
                    var cfg = _configService.Config;
                    cfg.Control.NodeToken = string.Empty;
                    cfg.Control.RefreshToken = string.Empty;
                    cfg.Control.TokenExpiresAt = null;
                    if (cfg.Network != null)
                    {
                        cfg.Network.VirtualIp = string.Empty;
                        cfg.Network.VirtualIpv6 = null;

                        if (!string.IsNullOrEmpty(cfg.Network.LastNetworkCode))
                        {
                            cfg.Network.NetworkId = string.Empty;
                        }
                    }
                    await _configService.SaveConfigAsync(cfg);
                }
                catch (Exception saveEx)
                {
                    Log.Warning(saveEx, "[SyncStatus] failed to clear local cache");
                }
                // Re-registration starts even if the save above failed.
                TriggerAutoReRegisterInBackground("鉴权不可恢复（refresh token 过期），缓存已清理");
            }

            // Other exceptions, such as network errors or timeouts, leave both the config and
            // Status untouched.
            return false;
        }
    }
    #endregion
}
