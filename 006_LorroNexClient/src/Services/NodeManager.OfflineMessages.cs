/*
 * Applies server-driven changes to the node. Remote state events come either from the streaming
 * watcher or from offline messages, and both end in HandleRemoteNodeStateChangeAsync, which
 * updates the stored virtual IPs, the disabled flags and the registration status.
 * StartOfflineMessagePollingAsync fetches queued messages in batches of up to 50, runs diagnostic
 * commands at once, hands other types to the local queue, and acknowledges each message that was
 * handled without an exception. ProcessOfflineMessageAsync routes queued messages by a normalized
 * type name to force update, diagnostics, state change, deletion or a config sync from the server.
 * Diagnostic commands send results through ReportDiagnosticResultAsync, streaming partial ping
 * replies before a final summary, and force updates acknowledge their outcome through
 * ReportUpdateStatusAsync; these paths share, mutate and save the config held by _configService.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Serilog;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text.Json;
using LorroNex.Client.Exceptions;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Network;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using LorroNex.Shared.Models.Common;
using System.Text;

namespace LorroNex.Client.Services;

/// <summary>
/// Node Manager - Core business orchestration service.
/// Composes INetworkManager and ICoordinationClient for node lifecycle management.
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// 远端状态变更处理。
    /// <para>fromServerStreaming：true=B 流(WatchNodeEvents / Sync watcher)，
    /// false=C 流(OfflineMessagePoller dispatch，ApplyNodeStateChangeFromOfflineMessageAsync)。
    /// 日志 Source 字段区分 B / C 便于双流独立观测。</para>
    /// </summary>
    private async Task HandleRemoteNodeStateChangeAsync(NodeStateEvent evt, bool fromServerStreaming)
    {
        // A null event is dropped before any logging or config change, so callers need not check
        // for a missing event.
        if (evt == null)
            return;

        // peers-changed 特殊通道：evt.Status fallback 不适用。
        // v=2 客户端检测 Reason == "peers-changed" 时跳过 status 解析；
        // 维持当前 Status 不变；只触发 TriggerImmediatePeerSync。
        if (string.Equals(evt.Reason, "peers-changed", StringComparison.OrdinalIgnoreCase))
        {
            // 应用 server 增量推送，秒级收敛
            if (evt.ChangedPeer != null && !string.IsNullOrEmpty(evt.ChangeType))
            {
                // Runs only when both the changed peer and the change type are present; otherwise
                // only the full sync below runs.
                await ApplyPeerDeltaAsync(evt.ChangeType, evt.ChangedPeer).ConfigureAwait(false);
            }
            // 同时触发一次 full sync 兜底（delta 解析失败/丢包时 full sync 兜底）
            TriggerImmediatePeerSync();
            // Returning here leaves the virtual IPs, the disabled flags and Status untouched for
            // peers-changed events, whatever their Status field holds.
            return;
        }

        var config = _configService.Config;
        // oldStatus is read before any change and only feeds the log line; the switch further down
        // compares against the in-memory Status, not this stored value.
        var oldStatus = config.Node.LastRegistrationStatus;
        var newStatus = NodeRegistrationStatusMapper.ToDomainString(
            NodeRegistrationStatusMapper.FromProto(evt.Status));
        Log.Information(
            "[StateSub] state change received ({Source}) status={Status} enabled={Enabled} reason={Reason} oldStatus={Old}",
            fromServerStreaming ? "B" : "C",
            evt.Status,
            evt.Enabled,
            evt.Reason,
            oldStatus);

        // Update Network Config regardless of status
        string? previousVirtualIp = null;
        if (config.Network != null)
        {
            // The old IP is captured before being overwritten so the check below can tell whether
            // the interface needs a new address. An empty event IPv4 becomes an empty string, and
            // an empty IPv6 becomes null.
            previousVirtualIp = config.Network.VirtualIp;
            config.Network.VirtualIp = string.IsNullOrEmpty(evt.VirtualIp) ? string.Empty : evt.VirtualIp;
            config.Network.VirtualIpv6 = string.IsNullOrEmpty(evt.VirtualIpv6) ? null : evt.VirtualIpv6;
        }

        // 当 VirtualIp 变化时，刷新接口的 IPv4 地址（否则持续用旧地址）
        if (!string.IsNullOrEmpty(config.Network?.VirtualIp)
            && config.Network.VirtualIp != previousVirtualIp
            && _networkManager != null)
        {
            try
            {
                // Config is saved before the interface is touched, so the new IP is persisted even
                // if the interface lookup or the address assignment throws; such failures are only
                // logged.
                await _configService.SaveConfigAsync(config);
                var interfaceName = await _networkManager.GetCurrentInterfaceNameAsync();
                if (!string.IsNullOrEmpty(interfaceName))
                {
                    // Only the prefix length parsed from the network CIDR is used; the address
                    // itself comes from the event.
                    var (_, prefixLength) = LorroNex.Client.Models.Config.NetworkConfig.ParseCidr(config.Network.Cidr);
                    await _routingService.ConfigureInterfaceIPAsync(interfaceName, config.Network.VirtualIp, prefixLength);
                    Log.Information("[StateSub] interface IPv4 refreshed via state event: {OldIp} -> {NewIp}",
                        previousVirtualIp, config.Network.VirtualIp);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[StateSub] failed to refresh interface IPv4 address");
            }
        }

        // Enabled=false 置顶判断（先于 status 分支）—
        // Enabled=false → 立即进入 EnterDisabledWaitingMode。
        if (!evt.Enabled)
        {
            // This check runs before the status switch and does not return, so the switch still
            // applies the event's status after entering disabled-wait mode.
            EnterDisabledWaitingMode();
        }
        else if (_isNodeDisabled)
        {
            // 解除禁用
            _isNodeDisabled = false;
            // Both the disabled and deleted flags are cleared, and only when the node was marked
            // disabled; an enabled event on a node that is not disabled changes neither flag.
            _isNodeDeleted = false;
            Log.Information("[StateSub] server re-enabled node, exiting disabled-wait mode");
        }

        // The protocol status is cast to the client NodeStatus by numeric value, so the cases only
        // line up while both enums keep matching numbers. Any value without a case, such as
        // unspecified, is only logged.
        switch ((NodeStatus)evt.Status)
        {
            case NodeStatus.Approved:
            case NodeStatus.Authorized:
                // 服务端终态：客户端跳 Authorized 中间档（保留 enum，不再消费）
                if (Status != NodeStatus.Approved && Status != NodeStatus.Authorized)
                {
                    // Approved and Authorized both map to the single Approved client status.
                    // SetStatus is skipped when Status is already either one, so a repeated event
                    // does not call it again.
                    SetStatus(NodeStatus.Approved);
                    Log.Information("[StateSub] state advanced to Authorized");
                }
                // 与 RecheckRegistrationStatus 共享同一套"审批后启动"语义：
                // IP 已分配且尚未启动时，主动调用 StartNode，避免依赖 ErrandService
                // 5s 兜底周期。断线恢复后跃迁到 Authorized 也会经此补发。
                if (!IsWireguardUp && !IsStarting && Volatile.Read(ref _disposed) == 0)
                {
                    Log.Information("[StateSub] received Authorized event but WireGuard not started, triggering StartCoreAsync");
                    // The start is fired in the background so this handler returns without waiting
                    // for the tunnel. The three checks keep a running, starting or disposed node
                    // from being started again.
                    TriggerStartCoreInBackground();
                }
                // Called on every Approved or Authorized event, including repeats, after the start
                // decision.
                EnsureAuthorizedStateSyncRunning();
                // Persist config after processing the Authorized event
                try
                {
                    // This save also persists the IP values taken from the event above, even when
                    // the refresh block did not run because the IP was unchanged.
                    await _configService.SaveConfigAsync(config);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[StateSub] failed to save configuration");
                }
                break;
            case NodeStatus.Rejected:
                // Rejection sets the status and wipes both virtual IPs in memory before saving;
                // the address already configured on the interface is not changed here.
                SetStatus(NodeStatus.Rejected);
                // 清除 IP 缓存
                if (config.Network != null)
                {
                    config.Network.VirtualIp = string.Empty;
                    config.Network.VirtualIpv6 = null;
                }
                // Persist updated config with cleared IP
                try
                {
                    await _configService.SaveConfigAsync(config);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[StateSub] failed to save configuration (Rejected)");
                }
                break;
            // Pending and Disabled only set the status and do not save, so IP values from this
            // event stay in memory unless the refresh block above already saved them.
            case NodeStatus.Pending:
                SetStatus(NodeStatus.Pending);
                break;
            case NodeStatus.Disabled:
                SetStatus(NodeStatus.Disabled);
                break;
            default:
                Serilog.Log.Debug("[StateSub] received Unspecified state event, ignoring");
                break;
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// 应用 OfflineMessage 路径下的节点状态变更（路径 C 继续推送侧）。
    /// <para>根据 OfflineMessage.Type=NodeStateChanged 调用。</para>
    /// <para>语义与 <see cref="HandleRemoteNodeStateChangeAsync"/> 完全一致，
    /// 仅复用 OfflineMessage.Payload JSON 中的字段（NodeStateChangedPayload 结构）。</para>
    /// </summary>
    internal async Task ApplyNodeStateChangeFromOfflineMessageAsync(string payloadJson)
    {
        // 从 Payload JSON 中直接取出协议层字段构造 NodeStateEvent，
        // 与 B 流共用 HandleRemoteNodeStateChangeAsync 处理。
        var status = NodeRegistrationStatusMapper.ToProto(NodeRegistrationStatusMapper.FromWireString(ExtractString(payloadJson, "status")));
        // enabled defaults to true when the payload has no "enabled" field, so such a message
        // never enters disabled-wait mode. The status string is mapped through the domain value
        // back to the proto enum, so both paths feed the handler the same type.
        var enabled = ExtractBool(payloadJson, "enabled", true);
        // Missing IPs become empty strings, which the handler turns into an empty IPv4 and a null
        // IPv6. A missing changedAt falls back to the current UTC time, and the kind is forced to
        // UTC because Timestamp.FromDateTime rejects other kinds.
        var ev = new NodeStateEvent
        {
            Status = status,
            Enabled = enabled,
            VirtualIp = ExtractString(payloadJson, "virtualIp") ?? string.Empty,
            VirtualIpv6 = ExtractString(payloadJson, "virtualIpv6") ?? string.Empty,
            OccurredAt = Timestamp.FromDateTime(DateTime.SpecifyKind(
                ExtractDateTime(payloadJson, "changedAt", DateTime.UtcNow),
                DateTimeKind.Utc)),
            Reason = ExtractString(payloadJson, "reason") ?? string.Empty,
        };
        // Passing false tags the log source as C. A "peers-changed" reason arriving here reaches
        // only the full peer sync, because this event never carries a changed peer.
        await HandleRemoteNodeStateChangeAsync(ev, fromServerStreaming: false);
    }

    /// <summary>
    /// 启动离线消息轮询（C流）。
    /// 独立于 SyncService，确保 SSE 不可用时仍能接收服务器推送。
    /// </summary>
    private async Task StartOfflineMessagePollingAsync()
    {
        // 首次延迟：让注册/同步先完成，减少启动瞬间的消息洪峰
        var initialDelay = TimeSpan.FromSeconds(_configService.Config.Control.OfflineMessageInitialDelaySeconds);
        // Cancellation during the first wait ends polling before any request is sent; with a null
        // cancellation source the wait uses CancellationToken.None and runs to the end.
        try
        {
            await Task.Delay(initialDelay, _cancellationTokenSource?.Token ?? CancellationToken.None);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        // The two counters choose the delay at the end of each round: a completed fetch resets
        // failures, and a non-empty batch resets the empty-round count.
        var consecutiveFailures = 0;
        var basePollSeconds = _configService.Config.Control.OfflineMessagePollIntervalSeconds;
        var consecutiveEmptyResponses = 0;

        // With a null _cancellationTokenSource the lifted comparison yields false, so the loop
        // runs only while a source exists, is not cancelled and the manager is not disposed.
        while (_cancellationTokenSource?.IsCancellationRequested == false && Volatile.Read(ref _disposed) == 0)
        {
            try
            {
                // Without a client or a node token the round sends nothing and changes no counter,
                // so the loop waits the base interval and checks again.
                if (_coordinationClient != null && !string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
                {
                    var request = new GetOfflineMessagesRequest
                    {
                        NodeToken = _configService.Config.Control.NodeToken,
                        Limit = 50
                    };
                    var response = await _coordinationClient.GetOfflineMessagesAsync(
                        request,
                        _cancellationTokenSource?.Token ?? CancellationToken.None);

                    // Any completed fetch, empty or not, resets the failure count, which ends
                    // exponential backoff on the next delay.
                    consecutiveFailures = 0;

                    if (response.Messages.Count > 0)
                    {
                        consecutiveEmptyResponses = 0; // 重置，恢复正常轮询频率
                        Log.Information("Received {Count} offline messages from server", response.Messages.Count);

                        // 消息 ID 去重：过滤掉重复 Id 的消息，避免误以为重复处理
                        var seenIds = new HashSet<string>();
                        // Deduplication keeps the first message with each Id in server order; for
                        // example, Ids a, b, a leave a, b and log "Kept 2/3".
                        var deduplicatedMessages = new List<LorroNex.Coordination.V1.OfflineMessage>();
                        foreach (var msg in response.Messages)
                        {
                            if (seenIds.Add(msg.Id))
                            {
                                deduplicatedMessages.Add(msg);
                            }
                        }
                        if (deduplicatedMessages.Count < response.Messages.Count)
                        {
                            Log.Information("Kept {DedupCount}/{TotalCount} offline messages after dedup",
                                deduplicatedMessages.Count, response.Messages.Count);
                        }

                        // 将消息存入本地队列并处理
                        foreach (var msg in deduplicatedMessages)
                        {
                            var processed = false;
                            try
                            {
                                // ExpiresAt stays null when the server sends no expiry. Building
                                // this object inside the try means a bad timestamp only fails this
                                // message.
                                var pendingMessage = new PendingMessage
                                {
                                    MessageId = msg.Id,
                                    Type = msg.Type,
                                    Payload = msg.Payload,
                                    CreatedAt = msg.CreatedAt.ToDateTime(),
                                    ExpiresAt = msg.ExpiresAt?.ToDateTime()
                                };

                                // diagnosticCommand 直接处理，不入本地队列
                                var normalized = msg.Type.ToLowerInvariant().Replace("_", "");
                                // Types are compared lowercased with underscores removed, so
                                // "DIAGNOSTIC_COMMAND" and "diagnosticCommand" both match.
                                if (normalized == "diagnosticcommand")
                                {
                                    // Diagnostic commands run inline, so a long ping delays the
                                    // rest of the batch and the next poll.
                                    // ProcessDiagnosticCommandAsync catches its own exceptions, so
                                    // such a message reaches processed = true.
                                    await ProcessDiagnosticCommandAsync(pendingMessage);
                                }
                                else
                                {
                                    // The ack below confirms only the enqueue, not any later
                                    // handling of the message. A null queue throws here, is caught
                                    // below, and leaves the message unacknowledged.
                                    await _offlineMessageQueue!.EnqueueMessageAsync(pendingMessage);
                                    Log.Information("Offline message enqueued: {MessageId}, Type={Type}", msg.Id, msg.Type);
                                }
                                // Set only after dispatch finishes without throwing; any exception
                                // leaves it false, and the message stays on the server for the
                                // next poll.
                                processed = true;
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, "Failed to process offline message {MessageId} (Type={Type})", msg.Id, msg.Type);
                            }

                            // 仅消息被客户端真实处理成功时才发送 ack。
                            // 处理失败时不 ack，让消息留在服务端等待下次重试，
                            // 避免"误以为重复处理"；服务端按幂等(消息Id)预期容忍重发。
                            if (processed)
                            {
                                try
                                {
                                    // Each ack is sent without the cancellation token and always
                                    // reports Success = true; a failed ack is only logged, so the
                                    // server may deliver the message again.
                                    await _coordinationClient.AcknowledgeMessageAsync(new AcknowledgeMessageRequest
                                    {
                                        NodeToken = _configService.Config.Control.NodeToken,
                                        MessageId = msg.Id,
                                        Success = true
                                    });
                                    Log.Debug("Acknowledged offline message: {MessageId}", msg.Id);
                                }
                                catch (Exception ackEx)
                                {
                                    Log.Warning(ackEx, "Failed to acknowledge offline message {MessageId}", msg.Id);
                                }
                            }
                            else
                            {
                                Log.Warning(
                                    "Offline message {MessageId} (Type={Type}) processing failed, not acknowledging for retry",
                                    msg.Id, msg.Type);
                            }
                        }
                    }
                    else
                    {
                        // The empty-round count keeps growing until a batch arrives: rounds 1 and
                        // 2 wait the base interval, and from round 3 on the delay below is 300 s.
                        consecutiveEmptyResponses++;
                        if (consecutiveEmptyResponses >= 3)
                        {
                            // 连续3次或以上返回空消息，退避到5分钟轮询
                            Log.Debug("{Count} consecutive rounds with 0 offline messages, backing off to {Backoff}s",
                                consecutiveEmptyResponses, 300);
                        }
                        else
                        {
                            Log.Debug("Received 0 offline messages this round ({Count} consecutive)", consecutiveEmptyResponses);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Log.Information("Offline message polling canceled");
                // Cancellation of the fetch or of an ack leaves the loop directly and skips the
                // delay below.
                break;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to poll offline messages");
                consecutiveFailures++;

                // 如果是 401 认证失败，尝试刷新 token
                if (ex is RpcException rpcEx && rpcEx.StatusCode == StatusCode.Unauthenticated)
                {
                    // The token refresh is tried once per failed round; the failure count has
                    // already risen, so repeated auth failures also feed the backoff.
                    Log.Information("Offline message polling hit authentication failure, attempting token refresh...");
                    try
                    {
                        var refreshed = await TryRefreshTokenAsync();
                        if (!refreshed)
                        {
                            Log.Warning("Token refresh failed, waiting longer before retry");
                            // 刷新失败，等待较长时间再重试
                            try
                            {
                                // After a failed refresh the loop waits two minutes and then still
                                // waits the normal computed delay before the next request. A
                                // refresh that throws is logged and gets no extra wait.
                                await Task.Delay(TimeSpan.FromMinutes(2), _cancellationTokenSource?.Token ?? CancellationToken.None);
                            }
                            catch (OperationCanceledException)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception refreshEx)
                    {
                        Log.Warning(refreshEx, "Error during token refresh");
                    }
                }
            }

            // 计算下次轮询延迟
            int nextIntervalSeconds;
            // Failure backoff takes precedence over the empty-round interval. The attempt index is
            // 0 on the third consecutive failure, the base poll interval in milliseconds is the
            // start value, 300000 ms is the cap, and the result is truncated to whole seconds.
            if (consecutiveFailures >= 3)
            {
                // 连续3次以上失败，指数退避，上限5分钟
                nextIntervalSeconds = (int)ExponentialBackoffCalculator.Calculate(
                    consecutiveFailures - 3,
                    basePollSeconds * 1000,
                    300000,
                    basePollSeconds * 1000).TotalSeconds;
            }
            else if (consecutiveEmptyResponses >= 3)
            {
                nextIntervalSeconds = 300; // 5分钟
            }
            else
            {
                // The configured interval is used while there are fewer than three failures and
                // fewer than three empty rounds in a row.
                nextIntervalSeconds = basePollSeconds;
            }

            try
            {
                // This wait is cancellable, so shutdown ends the loop between rounds without
                // starting another request.
                await Task.Delay(TimeSpan.FromSeconds(nextIntervalSeconds), _cancellationTokenSource?.Token ?? CancellationToken.None);
            }
            catch (OperationCanceledException)
            {
                Log.Information("Offline message polling canceled");
                break;
            }
        }
    }

    /// <summary>
    /// 处理离线消息事件 - 由 OfflineMessagePoller 触发
    /// </summary>
    private void OnOfflineMessageReceived(object? sender, LorroNex.Client.Models.OfflineMessageEventArgs e)
    {
        Log.Information("Received offline message event: {MessageId}, type: {Type}", e.Message.MessageId, e.Message.Type);

        // The handler returns at once and the message is processed on the thread pool. The token
        // only stops the task from starting when it is already cancelled, and errors are logged
        // without reaching the event raiser.
        _ = Task.Run(async () =>
        {
            try
            {
                await ProcessOfflineMessageAsync(e.Message);
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to process offline message {MessageId}", e.Message.MessageId);
            }
        }, _cancellationTokenSource?.Token ?? CancellationToken.None);
    }

    /// <summary>
    /// 处理离线消息
    /// </summary>
    private async Task ProcessOfflineMessageAsync(PendingMessage message)
    {
        // 统一转小写后比较，兼容下划线与无下划线两种格式
        var normalizedType = message.Type.ToLowerInvariant().Replace("_", "");
        // Matching uses the lowercased type with underscores removed, so "Force_Update" becomes
        // "forceupdate"; unknown types are logged and dropped without further action.
        switch (normalizedType)
        {
            case "forceupdate":
                Log.Information("Processing force update command from offline messages");
                await ProcessForceUpdateAsync(message);
                break;

            case "diagnosticcommand":
                Log.Information("Processing diagnostic command from offline messages");
                await ProcessDiagnosticCommandAsync(message);
                break;

            case "nodestatechanged":
                // 路径 C（C 流）节点状态变更
                Log.Information("Processing node state change from offline messages (path C)");
                // Shares the streaming path's handler, with the JSON payload rebuilt into a
                // NodeStateEvent first.
                await ApplyNodeStateChangeFromOfflineMessageAsync(message.Payload);
                break;

            case "virtualipchanged":
                // 兼容旧路径：仅触发配置同步
                Log.Information("Processing virtual IP change notification from offline messages (VirtualIpChanged)");
                // The payload is not read; the new address arrives through the full config sync.
                await SyncConfigFromServerAsync();
                break;

            case "nodedeleted":
                // 节点被删除（v=3：NodeDeleted 保留，禁用语义由 NodeStatus=4 表达）
                Log.Information("Processing node deletion command from offline messages (NodeDeleted)");
                // The Deleted variant is passed as a value describing the cause, not thrown.
                await HandleNodeDeletedAsync(NodeDisabledOrDeletedException.Deleted());
                break;

            // 配置变更类消息：统一通过 SyncConfigFromServerAsync 处理
            case "networkconfigupdate":
            // All six config-type messages ignore their payload and run one full sync each, so
            // several such messages in a row each trigger a sync.
            case "peerconfigupdate":
            case "dnsconfigupdate":
            case "nodetagupdate":
            case "networkswitch":
            case "networktopologyupdate":
                Log.Information("Processing configuration update from offline messages: {Type}", message.Type);
                await SyncConfigFromServerAsync();
                break;

            case "trafficruleupdate":
                Log.Information("Processing traffic rule update from offline messages");
                // Traffic rules use the same full sync as the config-type messages above.
                await SyncConfigFromServerAsync();
                break;

            default:
                Log.Warning("Unknown offline message type: {Type}", message.Type);
                break;
        }
    }

    /// <summary>
    /// 处理配置同步请求事件
    /// </summary>
    private void OnConfigSyncRequired(object? sender, ConfigSyncEventArgs e)
    {
        Log.Information("Configuration sync required: {OldVersion} -> {NewVersion}", e.OldVersion, e.NewVersion);

        // The version numbers are only logged; the sync always pulls the full config.
        _ = Task.Run(async () =>
        {
            try
            {
                await SyncConfigFromServerAsync();
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to sync configuration from server");
            }
        }, _cancellationTokenSource?.Token ?? CancellationToken.None);
    }

    /// <summary>
    /// 处理强制更新消息
    /// </summary>
    private async Task ProcessForceUpdateAsync(PendingMessage message)
    {
        Log.Information("Starting to process force update message: {MessageId}", message.MessageId);

        try
        {
            // The update service gets a callback that reports success for this message id, so
            // success can be reported from inside the update as well as after it returns.
            var updateService = new ClientUpdateService(
                _configService,
                async () => await ReportUpdateStatusAsync(message.MessageId, true));

            // A false result reports failure with a fixed message, and an exception reports its
            // own message; both go through ReportUpdateStatusAsync with Success = false.
            var result = await updateService.ProcessForceUpdateAsync(message.Payload);

            if (result)
            {
                Log.Information("Force update started, node will restart automatically");
                // 报告更新成功（不会真正到达这里，因为进程会退出）
                await ReportUpdateStatusAsync(message.MessageId, true);
            }
            else
            {
                Log.Warning("Force update execution failed");
                await ReportUpdateStatusAsync(message.MessageId, false, "更新执行失败");
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to process force update message");
            await ReportUpdateStatusAsync(message.MessageId, false, ex.Message);
        }
    }

    /// <summary>
    /// 报告更新状态
    /// </summary>
    private async Task ReportUpdateStatusAsync(string messageId, bool success, string? errorMessage = null)
    {
        // 向服务端确认离线消息已处理（处理成功状态累积到客户端无效，
        // 必须通过 ack 通道上报，否则服务端 poller 按周期盲重发同一条消息，
        // 导致同一条 diagnosticCommand / forceUpdate 被反复处理、误以为重复）。
        //
        // 失败仅日志记录，不影响后续 ack；下次 heartbeat 状态仍会自然带回。
        try
        {
            // A failure is logged here and still acknowledged below, carrying Success = false and
            // the error text.
            if (!success)
            {
                Log.Warning("Update failed: {Error}, status will be reported on next heartbeat", errorMessage);
            }

            // 向服务端确认消息已处理，避免 poller 按周期盲重发。
            // 注意：自我更新路径下此调用可能不会到达（进程会退出）。
            // 失败时服务端按幂等(消息Id)预期容忍重发，不阻塞后续流程。
            if (_coordinationClient != null && !string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
            {
                try
                {
                    // On success ErrorMessage is empty; on failure a null errorMessage falls back
                    // to the fixed text. The ack needs both a client and a node token; without
                    // them nothing is sent and nothing is logged.
                    await _coordinationClient.AcknowledgeMessageAsync(new AcknowledgeMessageRequest
                    {
                        NodeToken = _configService.Config.Control.NodeToken,
                        MessageId = messageId,
                        Success = success,
                        ErrorMessage = success ? string.Empty : (errorMessage ?? "更新执行失败")
                    });

                    Log.Information("Update status acknowledged: MessageId={MessageId}, success={Success}", messageId, success);
                }
                catch (Exception ackEx)
                {
                    Log.Warning(ackEx, "Failed to acknowledge update message: MessageId={MessageId}", messageId);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to report update status: MessageId={MessageId}", messageId);
        }
    }

    /// <summary>
    /// 处理诊断命令消息
    /// </summary>
    private async Task ProcessDiagnosticCommandAsync(PendingMessage message)
    {
        Log.Information("Starting to process diagnostic command: {MessageId}", message.MessageId);

        try
        {
            var payloadJson = message.Payload;
            // An empty payload returns without any report, since there is no diagnosticId to
            // report against.
            if (string.IsNullOrEmpty(payloadJson))
            {
                Log.Warning("Diagnostic command message payload empty: {MessageId}", message.MessageId);
                return;
            }

            // parse command
            var command = JsonSerializer.Deserialize<JsonElement>(payloadJson);
            // Invalid JSON or a non-string "type" throws and is only logged by the catch below, so
            // no result reaches the server. A missing "type" becomes empty and falls into the
            // unknown branch.
            var commandType = command.TryGetProperty("type", out var typeElem) ? typeElem.GetString() ?? "" : "";
            var diagnosticId = command.TryGetProperty("diagnosticId", out var didElem) ? didElem.GetString() ?? "" : "";

            // Every result report is keyed by diagnosticId, so a command without one is dropped
            // with only a warning.
            if (string.IsNullOrEmpty(diagnosticId))
            {
                Log.Warning("Diagnostic command missing diagnosticId: {MessageId}", message.MessageId);
                return;
            }

            // Matching ignores case but keeps underscores, unlike the message-type matching, so
            // "UPLOAD_LOGS" matches while "uploadlogs" does not.
            switch (commandType.ToLowerInvariant())
            {
                case "ping":
                    await ExecuteDiagnosticPingAsync(diagnosticId, command);
                    break;

                case "update_logging_config":
                    await ExecuteUpdateLoggingConfigAsync(diagnosticId, command);
                    break;

                case "upload_logs":
                    await ExecuteLogUploadAsync(diagnosticId, command);
                    break;

                default:
                    Log.Warning("Unknown diagnostic command type: {Type}", commandType);
                    // Unknown types are reported as failed with isComplete: false.
                    await ReportDiagnosticResultAsync(diagnosticId, false, null, $"未知的诊断命令类型: {commandType}", isPartial: false, isComplete: false);
                    break;
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to process diagnostic command: {MessageId}", message.MessageId);
        }
    }

    /// <summary>
    /// 执行诊断 Ping
    /// - PingRequest contains TargetIp for network diagnosis
    /// - 客户端需要实际发送ping请求并回传结果
    /// - 支持多次 ping 请求（count），实时回传每次 reply 给服务端（缓存流）
    /// </summary>
    private async Task ExecuteDiagnosticPingAsync(string diagnosticId, JsonElement command)
    {
        // Defaults are 10 pings, a 4000 ms timeout and 32-byte packets. These reads happen outside
        // the try below, so a non-numeric count throws out to ProcessDiagnosticCommandAsync, which
        // only logs it.
        var targetIp = command.TryGetProperty("targetIp", out var ipElem) ? ipElem.GetString() ?? "" : "";
        var count = command.TryGetProperty("count", out var cntElem) ? cntElem.GetInt32() : 10;
        var timeoutMs = command.TryGetProperty("timeoutMs", out var toElem) ? toElem.GetInt32() : 4000;
        var packetSize = command.TryGetProperty("packetSize", out var psElem) ? psElem.GetInt32() : 32;

        // 限制 count 和 timeoutMs 合理范围
        count = Math.Clamp(count, 1, 100);
        // Clamping happens after reading, so count 0 becomes 1, 500 becomes 100, and a 50 ms
        // timeout becomes 100 ms.
        timeoutMs = Math.Clamp(timeoutMs, 100, 30000);

        if (string.IsNullOrEmpty(targetIp))
        {
            // An empty target ends the diagnostic as a completed failure without probing.
            await ReportDiagnosticResultAsync(diagnosticId, false, null, "目标IP为空", isPartial: false, isComplete: true);
            return;
        }

        // 如果目标IP是本机自身IP，直接返回成功（Windows上无法对自身执行ping）
        var localIpv4 = _configService.Config.Network?.VirtualIp ?? "";
        var localIpv6 = _configService.Config.Network?.VirtualIpv6 ?? "";
        // The target is compared as text against both virtual IPs, ignoring case so IPv6 text in
        // either case matches.
        if (string.Equals(targetIp, localIpv4, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(targetIp, localIpv6, StringComparison.OrdinalIgnoreCase))
        {
            Log.Information("Target IP {TargetIp} is local virtual IP, returning reachable directly", targetIp);
            // The self path builds count synthetic replies with 0 ms and TTL 64, streams each one,
            // then sends a no-loss summary marked isSelf.
            var replies = new List<object>();
            for (int i = 0; i < count; i++)
            {
                var reply = new
                {
                    sequence = i + 1,
                    success = true,
                    address = targetIp,
                    roundtripTime = 0L, // 本地回环 ~0ms
                    ttl = 64,
                    status = "Success",
                    packetSize = packetSize
                };
                replies.Add(reply);

                var replyData = JsonSerializer.Serialize(new { type = "reply", reply });
                // Each reply is sent as its own report with isPartial: true, isComplete: false; the
                // closing summary uses isPartial: false, isComplete: true.
                await ReportDiagnosticResultAsync(diagnosticId, true, replyData, isPartial: true, isComplete: false);
            }
            var localSummary = new
            {
                targetIp = targetIp,
                resolvedAddress = targetIp,
                sent = count,
                received = count,
                lost = 0,
                lossPercent = 0.0,
                minMs = 0L,
                maxMs = 0L,
                avgMs = 0.0,
                isSelf = true
            };
            // The final report repeats every reply together with the summary, so a reader that
            // only gets the last report still has all results.
            var localResult = JsonSerializer.Serialize(new { replies = replies, summary = localSummary });
            await ReportDiagnosticResultAsync(diagnosticId, true, localResult, isPartial: false, isComplete: true);
            Log.Information("Diagnostic ping completed (self): {TargetIp}, Sent={Sent}, Received={Received}, Loss=0%", 
                targetIp, count, count);
            return;
        }

        Log.Information("Running diagnostic ping: {TargetIp}, Count={Count}, Timeout={Timeout}ms", targetIp, count, timeoutMs);

        try
        {
            var replies = new List<object>();
            var sent = 0;
            var received = 0;

            // 钳制 packetSize 到合法范围 1~1024
            packetSize = Math.Clamp(packetSize, 1, 1024);

            // packetSize is clamped to 1–1024 only on this probe path, so 0 becomes 1 and 2000
            // becomes 1024.
            for (int i = 0; i < count; i++)
            {
                // sent counts every attempt, including ones that throw, so lost = sent - received
                // covers both timeouts and errors.
                sent++;
                object reply;
                try
                {
                    // Probes are awaited one after another, so a silent target can keep the run
                    // going for about count × timeoutMs; with the defaults that is 10 × 4000 ms =
                    // 40 s.
                    var res = await IcmpEchoProbe.SendAsync(targetIp, timeoutMs, packetSize, 64).ConfigureAwait(false);
                    if (res.Success)
                    {
                        received++;
                        reply = new
                        {
                            sequence = i + 1,
                            success = true,
                            address = res.Address ?? "",
                            roundtripTime = res.RoundtripTime,
                            ttl = res.Ttl,
                            status = "Success",
                            packetSize = packetSize
                        };
                    }
                    else
                    {
                        // Any unsuccessful result that does not throw is reported as TimedOut,
                        // whatever the cause.
                        reply = new
                        {
                            sequence = i + 1,
                            success = false,
                            address = "",
                            roundtripTime = 0,
                            ttl = 0,
                            status = "TimedOut",
                            packetSize = packetSize
                        };
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Ping attempt {Sequence} failed for {TargetIp}", i + 1, targetIp);
                    reply = new
                    {
                        sequence = i + 1,
                        success = false,
                        address = "",
                        roundtripTime = 0L,
                        ttl = 0,
                        status = "Error",
                        packetSize = packetSize
                    };
                }

                replies.Add(reply);
                var replyData = JsonSerializer.Serialize(new { type = "reply", reply = reply });
                // Each reply is streamed as soon as its probe finishes, before the next probe is
                // sent.
                await ReportDiagnosticResultAsync(diagnosticId, true, replyData, isPartial: true, isComplete: false);
            }

            var lost = sent - received;
            // Only successful replies feed min, max and average, and dynamic reads the
            // anonymous-type properties at run time. For example, replies of 12 ms, 18 ms and one
            // timeout give sent 3, received 2, lost 1, lossPercent 33.3, min 12, max 18 and avg
            // 15.0.
            var validTimes = replies.Where(r => r != null && ((dynamic)r).success == true).ToList();
            var summary = new
            {
                targetIp = targetIp,
                resolvedAddress = "",
                sent = sent,
                received = received,
                lost = lost,
                lossPercent = sent > 0 ? Math.Round((double)lost / sent * 100, 1) : 0.0,
                minMs = validTimes.Count > 0 ? validTimes.Min(r => (long)((dynamic)r).roundtripTime) : 0L,
                maxMs = validTimes.Count > 0 ? validTimes.Max(r => (long)((dynamic)r).roundtripTime) : 0L,
                avgMs = validTimes.Count > 0 ? Math.Round(validTimes.Average(r => (double)((dynamic)r).roundtripTime), 1) : 0.0
            };

            var finalResult = JsonSerializer.Serialize(new { replies = replies, summary = summary });
            await ReportDiagnosticResultAsync(diagnosticId, true, finalResult, isPartial: false, isComplete: true);

            Log.Information("Diagnostic ping completed: {TargetIp}, Sent={Sent}, Received={Received}, Loss={Loss}%",
                targetIp, sent, received, summary.lossPercent);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Diagnostic ping execution failed: {TargetIp}", targetIp);
            // An exception that escapes the per-probe catch, such as one from reporting, ends the
            // run with a completed failure report.
            await ReportDiagnosticResultAsync(diagnosticId, false, null, ex.Message, isPartial: false, isComplete: true);
        }
    }

    /// <summary>
    /// 执行 update_logging_config 指令：应用服务器推送的日志配置 + 持久化本地配置。
    /// </summary>
    /// <remarks>
    /// payload 结构：
    /// { "type": "update_logging_config", "managed": true,
    ///   "config": { "level": "Debug", "retainedDays": 14, ... } }
    /// managed=false 时仅清除 ManagedByServer 标记（不喂 LoggingReloader）。
    /// 热应用失败时不持久化，上报失败原因。
    /// </remarks>
    private async Task ExecuteUpdateLoggingConfigAsync(string diagnosticId, JsonElement command)
    {
        try
        {
            // managed is true unless the payload sets "managed" to JSON false: absent gives true,
            // false gives false, and the string "false" gives true.
            var managed = !command.TryGetProperty("managed", out var managedEl) || managedEl.ValueKind != JsonValueKind.False;

            LoggingConfig? newLogging = null;
            // config is parsed with case-insensitive property names, and only when it is a JSON
            // object; any other kind leaves newLogging null.
            if (command.TryGetProperty("config", out var cfgEl) && cfgEl.ValueKind == JsonValueKind.Object)
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                newLogging = JsonSerializer.Deserialize<LoggingConfig>(cfgEl.GetRawText(), options);
            }

            // Managed mode without a config object is reported as a failure before any local
            // setting changes.
            if (managed && newLogging == null)
            {
                await ReportDiagnosticResultAsync(diagnosticId, false, null, "payload 缺少 config 对象", isPartial: false, isComplete: true);
                return;
            }

            if (!managed)
            {
                // 清除服务端管控标记（不改本地日志级别）
                var cfg = _configService.Config;
                if (cfg.Logging != null)
                {
                    // The unmanaged path only clears the flag and keeps the current logging level;
                    // if Logging is null, the config is saved unchanged.
                    cfg.Logging.ManagedByServer = false;
                }
                await _configService.SaveConfigAsync(cfg);
                await ReportDiagnosticResultAsync(diagnosticId, true, JsonSerializer.Serialize(new { managed = false }), isPartial: false, isComplete: true);
                return;
            }

            // 喂 LoggingReloader：验证在 Apply 内部完成，失败时上报，不持久化
            newLogging!.ManagedByServer = true;
            // The flag is set before Apply, so the applied object and the persisted object both
            // carry it. A non-null error returns before anything is saved.
            var error = LorroNex.Client.Services.Logging.LoggingReloader.Apply(newLogging);
            if (error != null)
            {
                await ReportDiagnosticResultAsync(diagnosticId, false, null, $"热应用失败: {error}", isPartial: false, isComplete: true);
                return;
            }

            // 持久化到本地配置（验证通过后才写，避免脏数据）
            var config = _configService.Config;
            // The whole Logging section is replaced, so fields absent from the payload take the
            // values of a freshly built LoggingConfig.
            config.Logging = newLogging;
            await _configService.SaveConfigAsync(config);

            await ReportDiagnosticResultAsync(diagnosticId, true,
                JsonSerializer.Serialize(new { applied = true, level = newLogging.Level, retainedDays = newLogging.RetainedDays }),
                isPartial: false, isComplete: true);
            Log.Information("Server-pushed logging config applied and persisted: Level={Level}, RetainedDays={Days}",
                newLogging.Level, newLogging.RetainedDays);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to execute update_logging_config command");
            // Any exception, including malformed config JSON, is reported as a completed failure.
            await ReportDiagnosticResultAsync(diagnosticId, false, null, ex.Message, isPartial: false, isComplete: true);
        }
    }
}
