/*
 * Handles admin diagnostic commands and server-driven configuration for the node manager. Log
 * upload zips recent local log files and posts them to the control plane. Every diagnostic outcome
 * goes through ReportDiagnosticResultAsync, which tries gRPC first, falls back to HTTP and never
 * throws. SyncConfigFromServerAsync lets only one sync run at a time; the core fetches the netmap
 * using the last known version, then passes the peers to cross-network routes, the peer connection
 * manager, WireGuard, MagicDNS, exit-node and traffic-rule sync in that order. The shared state is
 * _lastNetmapVersion/_lastNetmapNetworkId, which advance only after a full apply, and the
 * _crossNetworkRoutes cache, which is guarded by _crossNetworkRoutesLock.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using Google.Protobuf;
using Serilog;
using LorroNex.Client.Core.Services;
using LorroNex.Client.Core.Services.Auth;
using LorroNex.Client.Core.Services.Network;
using LorroNex.Client.Core.Utilities;
using LorroNex.Client.Models;
using LorroNex.Coordination.V1;
using Grpc.Core;

namespace LorroNex.Client.Services;

/// <summary>
/// Node manager service - coordinates all client operations
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// 处理抓取日志文件指令（管理后台发起，客户端打包“最近 N 天”本地日志上传并上报结果）。
    /// </summary>
    private async Task ExecuteLogUploadAsync(string diagnosticId, JsonElement command)
    {
        // A missing requestId becomes an empty string rather than null, so the check below turns
        // it into a reported failure instead of an upload.
        var requestId = command.TryGetProperty("requestId", out var r) ? r.GetString() ?? "" : "";
        // When "days" is absent the window is 3 days. It is then clamped to 1..30, so 0 or -5
        // becomes 1 and 45 becomes 30.
        var days = command.TryGetProperty("days", out var d) ? d.GetInt32() : 3;
        if (days < 1) days = 1;   // 防 0/负数
        if (days > 30) days = 30;
        try
        {
            // The trailing slash is trimmed so that appending "/api/v1/..." later produces a
            // single slash.
            var serverUrl = ControlPlaneRuntime.ResolveServerUrl(_configService.Config.Control.ServerUrl)?.TrimEnd('/');
            var nodeToken = _configService.Config.Control.NodeToken;
            // The URL is the upload target, the token goes into the X-Node-Token header and the
            // requestId ties the upload to the admin request; without any one of them the command
            // ends as a complete failure.
            if (string.IsNullOrEmpty(serverUrl) || string.IsNullOrEmpty(nodeToken) || string.IsNullOrEmpty(requestId))
            {
                await ReportDiagnosticResultAsync(diagnosticId, false, null, "缺少 serverUrl/nodeToken/requestId", isComplete: true);
                return;
            }

            // 只打包最近 N 天的日志文件
            var dataDir = LorroNex.Client.Services.Logging.LoggingReloader.DataDirectory
                          ?? ClientPaths.ResolveDataDirectory();
            // The data directory comes from LoggingReloader first and ClientPaths second. If
            // neither yields a directory, or the log directory is not on disk, the command is
            // reported as failed.
            var logDir = dataDir != null ? LorroNex.Client.Services.Logging.LoggingReloader.GetLogDirectory(dataDir) : null;
            if (logDir == null || !Directory.Exists(logDir))
            {
                await ReportDiagnosticResultAsync(diagnosticId, false, null, "本地日志目录不存在", isComplete: true);
                return;
            }
            // The cutoff is relative to the current UTC time and compared with LastWriteTimeUtc,
            // so days=3 keeps files written within the last 72 hours. The "*.log*" pattern also
            // matches rolled names that carry a suffix after ".log".
            var cutoff = DateTime.UtcNow.AddDays(-days);
            // Files are ordered by name before the 200-file cap, so when more qualify, the ones
            // sorting last by name are left out.
            var files = Directory.EnumerateFiles(logDir, "*.log*")
                .Select(f => new FileInfo(f))
                .Where(f => f.LastWriteTimeUtc >= cutoff)
                .OrderBy(f => f.Name)
                .Take(200) // 单次最多 200 个文件
                .ToList();
            // An empty window is reported as a failure, so no empty zip is ever uploaded.
            if (files.Count == 0)
            {
                await ReportDiagnosticResultAsync(diagnosticId, false, null, $"最近 {days} 天无本地日志文件", isComplete: true);
                return;
            }

            // 压缩到临时 zip
            var zipPath = Path.Combine(Path.GetTempPath(), $"vm-logs-{Guid.NewGuid():N}.zip");
            try
            {
                // The archive must be disposed before the size is read and the file is uploaded,
                // because the zip's central directory is written only on dispose.
                using (var archive = System.IO.Compression.ZipFile.Open(zipPath, System.IO.Compression.ZipArchiveMode.Create))
                {
                    // FileShare.ReadWrite|Delete：Serilog File sink 写当前活动日志文件时独占，直接 File.OpenRead 会 IOException
                    foreach (var f in files)
                    {
                        try
                        {
                            // These sharing flags allow opening a file that another writer still
                            // holds open for writing or deletion.
                            using var src = new FileStream(f.FullName, FileMode.Open, FileAccess.Read,
                                FileShare.Read | FileShare.Write | FileShare.Delete);
                            // Entries use the bare file name, so the zip is flat. Each entry
                            // stream is disposed before the next entry is created.
                            using var dst = archive.CreateEntry(f.Name, System.IO.Compression.CompressionLevel.Optimal).Open();
                            src.CopyTo(dst);
                        }
                        catch (IOException)
                        {
                            // A skipped file is left out of the zip, but fileCount in the result
                            // still counts it because that value uses files.Count.
                            Log.Warning("Skip log file that is still exclusively locked while packing: {File}", f.Name);
                        }
                    }
                }

                // The FileInfo is created after the archive is closed, so Length is the final
                // compressed size.
                var zipInfo = new FileInfo(zipPath);
                // The limit is 104,857,600 bytes. The message uses whole MB, so 150,000,000 bytes
                // is shown as 143MB.
                if (zipInfo.Length > 100L * 1024 * 1024)
                {
                    await ReportDiagnosticResultAsync(diagnosticId, false, null,
                        $"打包后 {zipInfo.Length / 1024 / 1024}MB 超过 100MB 上限，请缩小天数范围", isComplete: true);
                    return;
                }

                // 上传到 /api/v1/logging-management/upload
                using var httpClient = CreateControlPlaneHttpClient(TimeSpan.FromMinutes(5));
                using var form = new MultipartFormDataContent();
                // The zip file stream belongs to fileContent, which is disposed when this try
                // block ends and before the finally deletes the file.
                using var fileContent = new StreamContent(zipInfo.OpenRead());
                fileContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/zip");
                // The server receives a multipart form with the zip in field "file" and the admin
                // request id in field "requestId".
                form.Add(fileContent, "file", zipInfo.Name);
                form.Add(new StringContent(requestId), "requestId");

                using var request = new HttpRequestMessage(HttpMethod.Post, serverUrl + "/api/v1/logging-management/upload");
                request.Content = form;
                // The node authenticates this upload with its node token in a header rather than
                // in the body.
                request.Headers.Add("X-Node-Token", nodeToken);
                using var response = await httpClient.SendAsync(request);
                // On a non-success status the response body is read and cut to 300 characters by
                // TruncateForReport before it is sent back as the error.
                if (!response.IsSuccessStatusCode)
                {
                    var bodyErr = await response.Content.ReadAsStringAsync();
                    await ReportDiagnosticResultAsync(diagnosticId, false, null,
                        $"上传失败 HTTP {(int)response.StatusCode}: {TruncateForReport(bodyErr)}", isComplete: true);
                    return;
                }

                // The success payload echoes requestId and days and adds the zip name, its size in
                // bytes and the number of selected files.
                var resultJson = JsonSerializer.Serialize(new
                {
                    requestId,
                    zipName = zipInfo.Name,
                    zipSize = zipInfo.Length,
                    fileCount = files.Count,
                    days
                });
                // This is the only success path, and it is always sent with isComplete set.
                await ReportDiagnosticResultAsync(diagnosticId, true, resultJson, null, isComplete: true);
                Log.Information("Log upload completed: RequestId={RequestId}, Files={Count}, Size={Size}KB",
                    requestId, files.Count, zipInfo.Length / 1024);
            }
            finally
            {
                // Cleanup is best effort and also runs after the oversize and HTTP-failure early
                // returns.
                try { if (File.Exists(zipPath)) File.Delete(zipPath); } catch { /* 忽略清理失败 */ }
            }
        }
        catch (Exception ex)
        {
            // Any exception inside the try, including an HTTP timeout, is reported to the server
            // with its message text.
            Log.Error(ex, "Failed to execute upload_logs command");
            await ReportDiagnosticResultAsync(diagnosticId, false, null, ex.Message, isComplete: true);
        }
    }

    /// <summary>上报内容截断：避免把超长输出或异常文本发回服务端。</summary>
    private static string? TruncateForReport(string? s, int max = 300)
        => string.IsNullOrEmpty(s) ? s : (s.Length <= max ? s : s[..max] + "...");

    /// <summary>
    /// Report diagnostic results to server
    /// </summary>
    private async Task ReportDiagnosticResultAsync(string diagnosticId, bool success, string? resultJson, 
        string? errorMessage = null, bool isPartial = false, bool isComplete = false)
    {
        // The whole body is wrapped so that reporting never throws. The catch blocks in the
        // command handlers rely on this when they report their own failures.
        try
        {
            // Without a client or token nothing is sent at all, not even through the HTTP
            // fallback.
            if (_coordinationClient == null || string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
            {
                Log.Warning("Cannot report diagnostic results: coordination client not connected or token empty");
                return;
            }

            // Try gRPC first
            try
            {
                // DiagnosticType is sent as "ping" for every report. Null strings become ""
                // because Google.Protobuf string setters reject null.
                await _coordinationClient.ReportDiagnosticResultAsync(new LorroNex.Coordination.V1.ReportDiagnosticResultRequest
                {
                    NodeToken = _configService.Config.Control.NodeToken,
                    DiagnosticId = diagnosticId,
                    DiagnosticType = "ping",
                    Success = success,
                    ResultJson = resultJson ?? "",
                    ErrorMessage = errorMessage ?? "",
                    IsPartial = isPartial,
                    IsComplete = isComplete
                });

                // Partial reports are logged at Debug level so streaming progress does not fill
                // the Information log.
                if (isPartial)
                {
                    Log.Debug("Diagnostic partial results reported: DiagnosticId={DiagnosticId}", diagnosticId);
                }
                else
                {
                    Log.Information("Diagnostic results reported: DiagnosticId={DiagnosticId}, Success={Success}", diagnosticId, success);
                }
            }
            catch (Exception grpcEx)
            {
                // Any gRPC exception, not only connectivity errors, switches this report to the
                // HTTP endpoint.
                Log.Warning(grpcEx, "Failed to report diagnostic results via gRPC, trying HTTP API fallback");
                
                // Fallback to HTTP API
                var serverUrl = ControlPlaneRuntime.ResolveServerUrl(_configService.Config.Control.ServerUrl);
                // With no resolvable server URL, the report is dropped after the warning above.
                if (!string.IsNullOrEmpty(serverUrl))
                {
                    var baseUrl = serverUrl.TrimEnd('/');
                    // The short 10-second timeout keeps a failed control plane from blocking the
                    // caller for long.
                    using var httpClient = CreateControlPlaneHttpClient(TimeSpan.FromSeconds(10));

                    // The HTTP payload identifies the node by the NodeId from config, whereas the
                    // gRPC request uses the node token.
                    var payload = JsonSerializer.Serialize(new
                    {
                        diagnosticId = diagnosticId,
                        type = "ping",
                        nodeId = _configService.Config.Node.NodeId,
                        success = success,
                        resultJson = resultJson ?? "",
                        errorMessage = errorMessage ?? "",
                        isPartial = isPartial,
                        isComplete = isComplete
                    });

                    var content = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
                    // The response status is not inspected, so the log line below is written
                    // whenever PostAsync returns without throwing.
                    await httpClient.PostAsync($"{baseUrl}/api/v1/diagnostics/diagnostic-result", content);
                    
                    Log.Information("Diagnostic results reported via HTTP API: DiagnosticId={DiagnosticId}", diagnosticId);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors here, including failures in the HTTP fallback, end as a warning and are never
            // rethrown.
            Log.Warning(ex, "Failed to report diagnostic results: DiagnosticId={DiagnosticId}", diagnosticId);
        }
    }

    /// <summary>
    /// Sync configuration from server response
    /// </summary>
    private async Task<bool> SyncConfigFromServerAsync()
    {
        // single-flight: heartbeat (DERP fast path) and the 60s fallback loop can call
        // this concurrently. If a sync is already in flight, skip this request — the
        // in-flight one will deliver the newer netmap, and a stale/no-change answer must
        // never race ahead of a fresh one.
        if (!await _syncConfigLock.WaitAsync(0).ConfigureAwait(false))
        {
            // WaitAsync(0) does not wait, so a concurrent caller returns at once. A false result
            // here means that this caller did not sync, not that the running sync failed.
            Log.Debug("SyncConfigFromServerAsync skipped: another sync is already running");
            return false;
        }
        try
        {
            // The result passes straight through, so callers see the core's true/false meaning.
            return await SyncConfigFromServerCoreAsync().ConfigureAwait(false);
        }
        finally
        {
            // Release sits in finally so that an exception from the core cannot leave the
            // semaphore held and block every later sync.
            _syncConfigLock.Release();
        }
    }

    /// <summary>
    /// Returns true when the netmap was unchanged or fully applied. Returns false when
    /// prerequisites are missing, an exception occurred or WireGuard did not apply, and in those
    /// cases _lastNetmapVersion is not advanced.
    /// </summary>
    private async Task<bool> SyncConfigFromServerCoreAsync()
    {
        // Sync needs a gRPC client and a node token; before both exist this is a quiet no-op.
        if (_coordinationClient == null ||
            string.IsNullOrEmpty(_configService.Config.Control.NodeToken))
        {
            Log.Debug("SyncConfigFromServerAsync skipped: coordination client or node token not ready yet");
            return false;
        }

        try
        {
            // The network id is read once per sync and used both to invalidate the cached version
            // and in the request.
            var currentNetworkId = _configService.Config.Network.NetworkId;
            // Switching networks invalidates the cached netmap version: the new network's
            // netmap has a different version lineage, so sending the old one back makes the
            // server answer "unchanged" and peers stay frozen.
            if (!string.Equals(_lastNetmapNetworkId, currentNetworkId, StringComparison.Ordinal))
            {
                // After switching from network A to B, the version is cleared so the request sends
                // an empty KnownNetmapVersion and the server returns B's full netmap.
                _lastNetmapVersion = null;
                _lastNetmapNetworkId = currentNetworkId;
            }

            // An empty KnownNetmapVersion means no netmap is known yet and asks for the full peer
            // list.
            var response = await _coordinationClient.GetNetworkPeersAsync(new GetNetworkPeersRequest
            {
                NodeToken = _configService.Config.Control.NodeToken,
                NetworkId = currentNetworkId,
                KnownNetmapVersion = _lastNetmapVersion ?? string.Empty
            });

            // In the unchanged case only the version is adopted. Peers, routes, DNS and rules keep
            // their current state.
            if (response.Unchanged)
            {
                // Netmap unchanged, skip sync
                _lastNetmapVersion = response.NetmapVersion;
                Log.Debug("Netmap unchanged ({Version}), sync skipped", response.NetmapVersion);
                return true;
            }



            // From here on, response.Peers is taken as the full current netmap.
            Log.Debug("Synced {Count} peers from server (netmap {Version})", response.Peers.Count, response.NetmapVersion);

            // Get our own virtual IP to skip syncing ourselves
            var myVirtualIp = _configService.Config.Network.VirtualIp;

            // Sync cross-network routes (for accessing nodes in other networks)
            await SyncCrossNetworkRoutesAsync(response.Peers);

            // Update peer configurations in PeerConnectionManager
            if (_peerConnectionManager != null)
            {
                // The server's online status is recorded before UpdatePeerAsync, so the status is
                // already set when the peer update runs.
                foreach (var peer in response.Peers)
                {
                    // 把服务端权威在线判定带给 EffectiveStatus：失连但服务端仍视为在线的
                    // 节点要保留“重连中”而非直接被判为离线。
                    _peerConnectionManager.MarkServerPeerStatus(peer.NodeId, peer.Status == LorroNex.Coordination.V1.NodeStatus.Online);

                    // Update in PeerConnectionManager
                    await _peerConnectionManager.UpdatePeerAsync(peer);
                    // Every peer is given to the connection manager, including this node itself;
                    // only the WireGuard and DNS steps filter out self.
                    Log.Debug("Updated peer: {NodeId} ({VirtualIp})", peer.NodeId, peer.VirtualIp);

                    // Also sync to WireGuard if this is not us
                    if (_networkManager != null &&
                        !string.IsNullOrEmpty(peer.PublicKey) &&
                        peer.VirtualIp != myVirtualIp)
                    {
                        // Per-peer WireGuard updates run only for peers that have a public key and
                        // are not this node. One peer's failure is logged and the loop moves on.
                        try
                        {
                            await _networkManager.UpdatePeerAsync(peer);
                            Log.Debug("SyncConfig: synced peer to WireGuard: {NodeId} ({VirtualIp})", peer.NodeId, peer.VirtualIp);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, "SyncConfig: failed to sync peer to WireGuard: {NodeId}", peer.NodeId);
                        }
                    }
                }
            }

            // Sync peer DNS records to MagicDNS
            if (_magicDnsService != null)
            {
                // Self is skipped only when the local virtual IP is known; with an empty VirtualIp
                // every peer is passed to MagicDNS.
                foreach (var peer in response.Peers)
                {
                    if (!string.IsNullOrEmpty(myVirtualIp) && peer.VirtualIp == myVirtualIp)
                    {
                        continue;
                    }

                    // Records are added or updated one peer at a time.
                    _magicDnsService.UpdatePeer(peer);
                }

                // The logged count is the full peer count and includes any self entry that was
                // skipped.
                Log.Information("MagicDNS: synced DNS records for {Count} peers from server", response.Peers.Count);
            }

            // Apply to WireGuard configuration
            if (!await UpdateWireGuardPeersAsync(response.Peers))
            {
                // 本次未真正应用，且 _lastNetmapVersion 尚未推进——返回 false 让调用者不要把这一周期计为成功。
                return false;
            }

            // Sync exit-node config against the peer list just synced.
            await SyncExitNodeConfigAsync(response.Peers);

            // Sync traffic rules to the firewall engine (管理端「流量规则」下发)
            SyncTrafficRules(response.TrafficRules);

            // The version advances only after routes, peers, WireGuard, exit node and rules have
            // all been applied. An earlier return or exception keeps the old version, so the next
            // sync asks again.
            _lastNetmapVersion = response.NetmapVersion;

            return true;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to sync configuration from server");
            // Any exception makes this cycle count as unsuccessful and leaves the netmap version
            // unchanged.
            return false;
        }
    }

    /// <summary>
    /// 同步服务端下发的流量规则到 TrafficRuleEngine。
    /// 注意：Linux 内核 WireGuard 下规则被接收但不会执行。
    /// </summary>
    private void SyncTrafficRules(Google.Protobuf.Collections.RepeatedField<LorroNex.Coordination.V1.TrafficRuleInfo>? trafficRules)
    {
        // Rule sync failures are logged and swallowed so they cannot abort the netmap sync that
        // calls this.
        try
        {
            // A null or empty rule list clears the engine with an empty list, so rules removed on
            // the server stop applying here.
            if (trafficRules == null || trafficRules.Count == 0)
            {
                _trafficRuleEngine.UpdateRules(new List<Middleware.Traffic.TrafficRuleEntry>());
                Log.Debug("Synced traffic rules from server: no active rules");
                return;
            }

            // Empty CIDR strings, an empty or "all" protocol and a port of 0 or less are all
            // mapped to null before they reach the engine.
            var entries = trafficRules.Select(r => new Middleware.Traffic.TrafficRuleEntry
            {
                Id = r.Id,
                Name = r.Name,
                Action = r.Action,
                SourceCidr = string.IsNullOrEmpty(r.SourceCidr) ? null : r.SourceCidr,
                DestinationCidr = string.IsNullOrEmpty(r.DestinationCidr) ? null : r.DestinationCidr,
                Protocol = string.IsNullOrEmpty(r.Protocol) || r.Protocol == "all" ? null : r.Protocol,
                DestinationPort = r.DestinationPort > 0 ? r.DestinationPort : null,
                Priority = r.Priority,
                Enabled = r.Enabled
            }).ToList();

            // The engine is given the whole list in one call, replacing the previous set rather
            // than merging into it.
            _trafficRuleEngine.UpdateRules(entries);

            // 内核 WireGuard 模式下规则被引擎接收但不会执行 — 给一条明确告警
            if (entries.Count > 0 && _wireGuardService is LinuxKernelWireGuardService)
            {
                // The check uses the runtime type of _wireGuardService, so the warning appears
                // only in Linux kernel WireGuard mode and only when at least one rule arrived.
                Log.Warning("Linux 内核 WireGuard 模式不支持流量规则：{Count} 条规则已接收但不会生效（内核设备无用户态包过滤器）。如需 ACL 生效，请将 network.wireguard_mode 设为 userspace",
                    entries.Count);
            }
        }
        catch (Exception ex)
        {
            // A mapping or engine error leaves whatever rules the engine held before.
            Log.Warning(ex, "Failed to sync traffic rules");
        }
    }

    /// <summary>
    /// 心跳路径：流量规则未变（服务端哈希 == 引擎当前哈希）时跳过下发；哈希不同才同步
    /// </summary>
    private void SyncTrafficRulesFromHeartbeat(
        Google.Protobuf.Collections.RepeatedField<LorroNex.Coordination.V1.TrafficRuleInfo>? trafficRules,
        string? serverRulesHash)
    {
        try
        {
            // The hash of the engine's current rules is compared with the hash the heartbeat
            // supplied.
            var currentHash = _trafficRuleEngine.GetCurrentRulesHash();

            // 服务端哈希与引擎当前哈希一致 → 规则未变化，跳过解析与下发
            if (!string.IsNullOrEmpty(serverRulesHash) &&
                string.Equals(currentHash, serverRulesHash, StringComparison.OrdinalIgnoreCase))
            {
                // Rules are skipped only when the server hash is non-empty and equals the current
                // hash, ignoring case. Only the first 8 characters of the hash are logged.
                Log.Debug("Traffic rules unchanged, skipping sync (hash={Hash})", currentHash[..Math.Min(8, currentHash.Length)]);
                return;
            }

            // A missing server hash or a mismatch leads to a full replacement through
            // SyncTrafficRules, which also clears the rules when the list is empty.
            SyncTrafficRules(trafficRules);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to sync traffic rules");
        }
    }

    /// <summary>
    /// 清空跨网段路由缓存（_crossNetworkRoutes）。
    /// 清空缓存后，下一轮 SyncCrossNetworkRoutesAsync 会以当前活动接口为基准重新安装全部跨网段路由。
    /// </summary>
    /// <param name="reason">清空原因，仅用于日志。</param>
    private void ResetCrossNetworkRouteCache(string reason)
    {
        // The count is taken inside the same lock as Clear so the log reports exactly what was
        // removed.
        int cleared;
        // Only the cache is cleared; OS routes are left alone. The next sync then sees every
        // wanted CIDR as missing and calls AddVirtualNetworkRouteAsync for each of them again.
        lock (_crossNetworkRoutesLock)
        {
            cleared = _crossNetworkRoutes.Count;
            _crossNetworkRoutes.Clear();
        }

        // Clearing an already empty cache is silent.
        if (cleared > 0)
        {
            Log.Information("[Route] Cleared cross-network route cache ({Count} entries) because {Reason}; routes will be re-installed on next peer sync",
                cleared, reason);
        }
    }

    /// <summary>
    /// 把逻辑隧道接口名解析为真实可用的 OS 接口名。
    /// 解析结果与逻辑名相同且该接口不存在时记一条告警。
    /// </summary>
    private async Task<string> ResolveRoutableInterfaceNameAsync(string logicalName)
    {
        // The virtual IP is handed to the locator together with the WireGuard service's
        // interface-name lookup.
        var virtualIp = _configService.Config.Network.VirtualIp;
        // The logical name is resolved to a real OS interface name, using the local virtual IP and
        // the WireGuard service's lookup of the actual name.
        var resolved = await LorroNex.Client.Core.Utilities.TunnelInterfaceLocator.ResolveAsync(
            logicalName, virtualIp, _wireGuardService.GetActualInterfaceNameAsync);

        // The comparison ignores case, so a resolved name that differs only in case is taken as
        // the logical name itself.
        if (string.Equals(resolved, logicalName, StringComparison.OrdinalIgnoreCase))
        {
            // 逻辑名本身即为解析结果；不存在则记一条告警。
            if (!LorroNex.Client.Core.Utilities.TunnelInterfaceLocator.Exists(logicalName, out _))
            {
                // The name is still returned, so route commands go ahead and fail with it, and
                // this warning explains why.
                Log.Warning("Cannot resolve a real OS interface name for {Logical}: route commands with this name will fail", logicalName);
            }
            return resolved;
        }

        // A different name means the OS uses another interface name than the configured one, and
        // routing commands must use the resolved name.
        Log.Information("Interface name {Logical} is not a real OS interface, using {Actual} for system routing commands", logicalName, resolved);
        return resolved;
    }

    /// <summary>
    /// 同步跨网段路由
    /// 当子网路由器属于其他网络时，需要在当前网络添加路由规则
    /// </summary>
    private async Task SyncCrossNetworkRoutesAsync(IList<PeerInfo> peers)
    {
        // Route sync failures are only logged, so the caller's netmap sync continues.
        try
        {
            var config = _configService.Config;
            // A missing local CIDR becomes "", so every non-empty peer CIDR counts as
            // cross-network.
            var currentCidr = config.Network.Cidr ?? "";
            var currentCidrV6 = config.Network.CidrV6 ?? "";

            // 逻辑名（ClientConfig.Network.InterfaceName）。
            var logicalInterfaceName = config.Network.InterfaceName ?? "lorronex";

            // 接口必须存在才装/拆路由（Android 除外）。
            if (!await _wireGuardService.InterfaceExistsAsync(logicalInterfaceName) && !OperatingSystem.IsAndroid())
            {
                // Because the round is skipped entirely, the route cache stays exactly as it was.
                Log.Debug("WireGuard interface {Interface} does not exist (disconnect/stop in progress), skipping this round of cross-network route sync",
                    logicalInterfaceName);
                return;
            }

            // 实际接口名（作为路由命令的操作对象）。
            var interfaceName = await ResolveRoutableInterfaceNameAsync(logicalInterfaceName);

            // 收集需要添加路由的跨网段CIDR
            // 注意：必须包含子网路由器的子网网段（subnet_cidr / subnet_cidrs）
            var crossNetworkCidrs = new HashSet<string>();
            void AddPeerCidrs(PeerInfo peer)
            {
                if (!string.IsNullOrEmpty(peer.NetworkCidr) && peer.NetworkCidr != currentCidr)
                    crossNetworkCidrs.Add(peer.NetworkCidr);
                if (!string.IsNullOrEmpty(peer.NetworkCidrV6) && peer.NetworkCidrV6 != currentCidrV6)
                    crossNetworkCidrs.Add(peer.NetworkCidrV6);
                if (peer.IsSubnetRouter)
                {
                    if (!string.IsNullOrEmpty(peer.SubnetCidr) && peer.SubnetCidr != currentCidr)
                        crossNetworkCidrs.Add(peer.SubnetCidr);
                    foreach (var sc in peer.SubnetCidrs)
                    {
                        if (!string.IsNullOrEmpty(sc) && sc != currentCidr)
                            crossNetworkCidrs.Add(sc);
                    }
                }
            }

            // The peers from the current netmap response are the main source of wanted routes.
            foreach (var peer in peers)
            {
                AddPeerCidrs(peer);
            }

            // 也包含已连接节点的 CIDR
            if (_peerConnectionManager != null)
            {
                try
                {
                    // Connected peers add to the wanted set. If they cannot be fetched, only the
                    // server list is used.
                    var connectedPeers = await _peerConnectionManager.GetConnectedPeersAsync();
                    foreach (var peer in connectedPeers)
                    {
                        AddPeerCidrs(peer);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to get connected peers for cross-network route sync");
                }
            }

            // 可信局域网网段（物理接口的物理LAN，不含TUN/WG/VPN虚拟接口）
            var localCidrs = CidrHelper.GetTrustedLanCidrs();

            // 与本地 LAN 重叠的网段：仅当子网路由器的端点在该网段内、且本机没有地址落在该网段时，才经隧道安装路由。
            var crossRoutesToInstall = new List<string>();
            var crossRoutesSkipped = new List<string>();
            // Only CIDRs that overlap the local LAN need a decision; all other CIDRs stay in the
            // wanted set unchanged.
            foreach (var cidr in crossNetworkCidrs)
            {
                var overlapsWithLocal = localCidrs.Any(local => CidrHelper.CidrsOverlap(cidr, local));
                if (!overlapsWithLocal) continue; // 不冲突，照常装路由

                // 找承认这个 CIDR 的 peer；查这个 peer 的物理 IP 是否在此 CIDR 内
                var subnetRouterRouteable = false;
                // A subnet router matches only if it advertises exactly this CIDR string in
                // SubnetCidr or SubnetCidrs.
                foreach (var peer in peers)
                {
                    if (!peer.IsSubnetRouter) continue;
                    if (!string.Equals(peer.SubnetCidr, cidr, StringComparison.Ordinal) &&
                        !peer.SubnetCidrs.Contains(cidr)) continue;

                    var candidates = new List<string>();
                    // The peer's advertised endpoints are the candidates for finding a physical
                    // address inside the CIDR.
                    candidates.AddRange(peer.Endpoints);
                    foreach (var candidate in candidates)
                    {
                        var addr = candidate;
                        // candidate 可能带 ":port"（IPv4:port / [v6]:port），取 host 部分
                        var lastColon = addr.LastIndexOf(':');
                        if (lastColon > 0) addr = addr[..lastColon];
                        addr = addr.Trim('[', ']');
                        // Endpoints that do not parse as IP addresses are ignored.
                        if (IPAddress.TryParse(addr, out var peerAddr) && CidrHelper.CidrContains(cidr, peerAddr))
                        {
                            // One endpoint inside the CIDR is enough to mark it routable via the
                            // mesh.
                            subnetRouterRouteable = true;
                            break;
                        }
                    }
                    if (subnetRouterRouteable) break;
                }

                // 本机有地址落在此 CIDR 内 → 这是本机物理 LAN，不经隧道路由。
                var localIpInCidr = CidrHelper.AnyLocalAddressInsideCidr(cidr);
                if (localIpInCidr)
                {
                    Log.Warning("Route {Cidr} contains this machine's own LAN address — it is our physical LAN, never routing it via the tunnel (peer advertised its own LAN segment)", cidr);
                }

                // An overlapping CIDR is installed only when a router endpoint lies inside it and
                // no local address does; every other case is skipped.
                if (subnetRouterRouteable && !localIpInCidr)
                {
                    // 装路由
                    crossRoutesToInstall.Add(cidr);
                }
                else
                {
                    // 跳过：要么因为子网路由器不可路由，要么因为本机有 IP 落在此 CIDR 段
                    crossRoutesSkipped.Add(cidr);
                }
            }
            // This list is only logged; those CIDRs were never removed from crossNetworkCidrs.
            if (crossRoutesToInstall.Count > 0)
            {
                Log.Information("Cross-network route(s) [{Routes}] overlap local LAN but their subnet router is on that LAN: keeping routes via mesh",
                    string.Join(", ", crossRoutesToInstall));
            }
            if (crossRoutesSkipped.Count > 0)
            {
                Log.Warning("Cross-network route(s) [{Routes}] overlap local LAN [{Lan}], not installing (local LAN keeps priority)",
                    string.Join(", ", crossRoutesSkipped), string.Join(", ", localCidrs));
                // 把被跳过的 CIDR 从"应该装"的集合中剔除，避免后续误判为"新增"
                crossNetworkCidrs = crossNetworkCidrs.Except(crossRoutesSkipped).ToHashSet();
            }

            // 线程安全地获取需要移除的路由列表
            List<string> routesToRemove;
            lock (_crossNetworkRoutesLock)
            {
                // The stale list is snapshotted under the lock, because the awaited OS calls below
                // cannot run inside a lock.
                routesToRemove = _crossNetworkRoutes.Except(crossNetworkCidrs).ToList();
            }
            
            foreach (var route in routesToRemove)
            {
                try
                {
                    // The cache entry is dropped only after the OS removal succeeds. On failure
                    // the route stays cached and is retried next round.
                    await _routingService.RemoveVirtualNetworkRouteAsync(route);
                    lock (_crossNetworkRoutesLock)
                    {
                        _crossNetworkRoutes.Remove(route);
                    }
                    Log.Information("Removed cross-network route: {Route}", route);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Failed to remove cross-network route: {Route}", route);
                }
            }

            // 添加新的跨网段路由
            foreach (var route in crossNetworkCidrs)
            {
                bool needsAdd;
                lock (_crossNetworkRoutesLock)
                {
                    // The membership check is locked separately for each route, and the route is
                    // added to the cache only after the OS call succeeds.
                    needsAdd = !_crossNetworkRoutes.Contains(route);
                }
                
                if (needsAdd)
                {
                    try
                    {
                        // A failed add is not cached, so the next sync tries it again.
                        await _routingService.AddVirtualNetworkRouteAsync(route, interfaceName);
                        lock (_crossNetworkRoutesLock)
                        {
                            _crossNetworkRoutes.Add(route);
                        }
                        Log.Information("Added cross-network route: {Route} via {Interface}", route, interfaceName);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to add cross-network route: {Route}", route);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An unexpected error ends this round; the routes already changed and their cache
            // entries stay as they are.
            Log.Warning(ex, "Failed to sync cross-network routes");
        }
    }
}
