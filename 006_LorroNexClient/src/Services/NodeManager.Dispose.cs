/*
 * Holds the synchronous teardown of the node manager, some shared timing constants, and a few
 * small helpers used elsewhere in the class. Dispose runs at most once, guarded by the _disposed
 * flag. It first cancels token sources and waits a bounded time for background tasks. It then
 * closes the gRPC subscription call, the heartbeat stream and the coordination connection. Only
 * after that does it release the timer, pending peer removals, the semaphores and the reconnect
 * wake source. Each step has its own try/catch that only logs at debug level, so a failing step
 * never stops the ones after it. The helpers classify license rejections, stop the node without
 * rethrowing, compare DERP server lists, and hold per-endpoint quality data.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Linq;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.Extensions.Hosting;
using Polly;
using Polly.Retry;
using Serilog;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Core.Services;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;
using LorroNex.Shared.Models;
using WireGuard.NET;
using DerpServerConfig = LorroNex.Client.Models.Config.DerpServerConfig;
using DerpServerInfo = LorroNex.Client.Models.DerpServerInfo;
using TurnServerConfig = LorroNex.Client.Models.Config.TurnServerConfig;
using AddressFamily = System.Net.Sockets.AddressFamily;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// 节点管理器
    /// 实现节点生命周期：注册 → 心跳 → 配置更新
    /// </summary>
    public partial class NodeManager : INodeManager, IAsyncDisposable
    {
        private static readonly TimeSpan AuthorizedStateSyncInterval = TimeSpan.FromSeconds(60);

        /// <summary>全局共享 HttpClient。Lazy 线程安全初始化，复用连接池。</summary>
        private static readonly System.Lazy<System.Net.Http.HttpClient> _sharedHttpClient = new(() => new System.Net.Http.HttpClient
        {
            Timeout = TimeSpan.FromSeconds(10)
        });

        // 主动质量检测间隔
        private static readonly TimeSpan ProactiveQualityCheckInterval = TimeSpan.FromSeconds(30);

        // 端点重选节流（防止公网IP短时间内快速变化时反复重选导致路径抖动）
        private static readonly TimeSpan EndpointReselectionMinInterval = TimeSpan.FromSeconds(30);

        private static readonly TimeSpan CallMeMaybeMinInterval = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan LocalEndpointFailureLogInterval = TimeSpan.FromMinutes(30);
        private static readonly TimeSpan DerpListRefreshInterval = TimeSpan.FromMinutes(2);
        private static readonly TimeSpan PeerGoneDebounceInterval = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan PeerGoneExpiry = TimeSpan.FromMinutes(5);

        private static readonly TimeSpan AutoReRegisterMinInterval = TimeSpan.FromSeconds(30);
        private static readonly TimeSpan PendingApprovalReRegisterCooldown = TimeSpan.FromMinutes(3);

        /// <summary>
        /// 节点被授权后立即触发对等配置同步的去抖间隔。
        /// </summary>
        private static readonly TimeSpan ImmediatePeerSyncDebounce = TimeSpan.FromSeconds(5);

        private static readonly TimeSpan RefreshTokenCircuitBreakDuration = TimeSpan.FromMinutes(30);
        private static readonly TimeSpan PeerRemovalGracePeriod = TimeSpan.FromMinutes(2);


        /// <summary>
        /// Blocks the calling thread: each bounded Wait below can take up to 3 seconds, so a full
        /// teardown can take several times that when tasks or the server are slow.
        /// </summary>
        public void Dispose()
        {
            // 使用 Interlocked 确保 Dispose 只被执行一次
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                // A second or concurrent call sees the flag already at 1 and returns here, so no
                // resource below is released twice.
                return;
            }

            // 取消所有异步操作
            try
            {
                // Cancelling before disposing lets code watching the token see the cancellation;
                // clearing the field makes the later null-conditional calls skip it.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
            }
            catch (Exception ex)
            {
                // CancellationTokenSource.Dispose 可能抛出异常，忽略
                Log.Debug(ex, "Error disposing CancellationTokenSource in sync Dispose");
            }

            // 清理自动重注册任务（防止 Dispose 后仍有重注册发起）
            try
            {
                _autoReRegisterCts?.Cancel();
                try
                {
                    // The wait is capped at 3 seconds so Dispose cannot hang. A task that ends by
                    // cancellation or error throws from Wait, which the empty catch absorbs. If
                    // the wait times out, the source is still disposed.
                    _autoReRegisterTask?.Wait(TimeSpan.FromSeconds(3));
                }
                catch
                {
                }
                _autoReRegisterCts?.Dispose();
                _autoReRegisterCts = null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing auto re-register task in sync Dispose");
            }

            // 停止 NodeState 订阅 backchannel
            try
            {
                // This source is cancelled here, but the subscription call it drove is only
                // disposed at the later step, after the sync task has been stopped.
                _nodeStateSubscriptionCts?.Cancel();
                _nodeStateSubscriptionCts?.Dispose();
                _nodeStateSubscriptionCts = null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing node state subscription in sync Dispose");
            }

            // 停止全量兜底轮转
            try
            {
                _authorizedStateSyncCts?.Cancel();
                try
                {
                    // Same bounded wait as for re-registration. The task field is also cleared
                    // here, so nothing later reuses a finished or abandoned task.
                    _authorizedStateSyncTask?.Wait(TimeSpan.FromSeconds(3));
                }
                catch
                {
                }
                _authorizedStateSyncCts?.Dispose();
                _authorizedStateSyncCts = null;
                _authorizedStateSyncTask = null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing authorized state sync task in sync Dispose");
            }

            // 确保 gRPC call 也被清理（避免泄漏）
            try
            {
                _nodeStateSubscriptionCall?.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing node state subscription call in sync Dispose");
            }

            // 断开心跳流
            try
            {
                if (_heartbeatStream != null)
                {
                    // Sync-over-async: the ValueTask is turned into a Task only so it can be
                    // waited on with a 3-second cap. The field itself is left set.
                    _heartbeatStream.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(3));
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing heartbeat stream in sync Dispose");
            }

            // 断开协调服务器连接
            try
            {
                if (_coordinationClient != null)
                {
                    // Same pattern as the heartbeat stream. The disconnect is attempted only after
                    // the heartbeat stream has been closed, and it is capped at 3 seconds.
                    _coordinationClient.DisconnectAsync().Wait(TimeSpan.FromSeconds(3));
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disconnecting coordination client in sync Dispose");
            }

            // 释放定时器
            try
            {
                _proactiveQualityCheckTimer?.Dispose();
                _proactiveQualityCheckTimer = null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing timer in sync Dispose");
            }

            // 取消所有待处理的peer移除任务
            CancelAllPendingPeerRemovals();

            // 释放信号量（防止资源泄漏和竞态条件）
            try
            {
                // The locks are released only after every task and call above has been cancelled.
                // Each lock gets its own try block, so if one throws the rest are still disposed.
                _operationLock.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing operation lock in sync Dispose");
            }

            try
            {
                _tokenRefreshExecuteLock.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing token refresh lock in sync Dispose");
            }

            try
            {
                _networkChangeLock.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing network change lock in sync Dispose");
            }

            try
            {
                _hardNatGate.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing hard NAT gate in sync Dispose");
            }

            try
            {
                _syncConfigLock.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing sync config lock in sync Dispose");
            }

            // 释放 reconnect wake CTS：CTS 持有 timer 资源，未释放导致泄漏。
            // 用 Interlocked.Exchange 取走字段并清零，防止 Dispose 后被迟到的调用误访问。
            try
            {
                // Exchange takes the source and nulls the field in one atomic step, so a late
                // caller reading the field finds null instead of a disposed object.
                var wakeCts = Interlocked.Exchange(ref _reconnectWakeCts, null);
                // Cancel throws ObjectDisposedException if the source was already disposed
                // elsewhere. That case is ignored so that Dispose still runs.
                try { wakeCts?.Cancel(); } catch (ObjectDisposedException) { }
                wakeCts?.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing reconnect wake CTS in sync Dispose");
            }

            // Marks the object as already cleaned up, so the runtime does not run a finalizer for
            // it.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 判定 Register / Heartbeat 响应是否表示许可证被拒绝。
        /// 主信号：code 包含 "LICENSE"（LICENSE_INVALID / LICENSE_EXPIRED / LICENSE_MISSING）。
        /// 兜底信号：message 命中 "许可证" 或 "license"（大小写不敏感）。
        /// </summary>
        private static bool IsLicenseRejection(string code, string message)
        {
            // Checks the code first, then the message. For example, code "" with message "License
            // has expired" fails the first two tests and passes the last, case-insensitive one.
            // Both arguments must be non-null, or Contains throws.
            if (code.Contains("LICENSE", StringComparison.OrdinalIgnoreCase))
                return true;

            if (message.Contains("许可证", StringComparison.Ordinal))
                return true;

            return message.Contains("license", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 状态同步后停止节点，失败只记录日志
        /// </summary>
        private async Task StopForSyncStatusAsync()
        {
            try
            {
                // Any exception from StopAsync is logged as a warning and not rethrown, so the
                // caller's sync result stands even if stopping fails.
                await StopAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "[SyncStatus] regression StopAsync failed (does not affect state sync result)");
            }
        }

        /// <summary>
        /// 判断服务器下发的 DERP 列表与本地配置是否一致（数量、顺序及各字段均相同）
        /// </summary>
        private static bool DerpServersMatch(
            ICollection<LorroNex.Coordination.V1.DerpServer> servers,
            ICollection<DerpServerConfig> configured)
        {
            // Zip stops at the shorter list, so without this count check a server list [A, B]
            // would match a configured list [A]. Two empty lists match, because All over no pairs
            // is true.
            if (servers.Count != configured.Count)
                return false;

            // Items are compared pairwise by position. The same servers in a different order
            // therefore count as a mismatch.
            return servers
                .Zip(configured, (s, c) =>
                    s.Id == c.Id &&
                    s.Hostname == c.Hostname &&
                    s.Port == c.Port &&
                    s.WebsocketPort == c.WebSocketPort &&
                    s.StunPort == c.StunPort &&
                    s.PublicKey == c.PublicKey)
                .All(x => x);
        }

        private ICoordinationClient GetCoordinationClientSafe()
        {
            // Returns the field as it is. Callers must handle null, as Dispose itself checks for
            // it.
            return _coordinationClient;
        }

        /// <summary>
        /// 端点质量跟踪数据
        /// </summary>
        private class PeerEndpointQuality
        {
            /// <summary>
            /// SuccessCount and FailureCount only add up, while ConsecutiveFailures is the count
            /// that IsDegraded reads. For example, three failures in a row make the endpoint
            /// degraded, whatever its success total.
            /// </summary>
            public int SuccessCount { get; set; }
            public int FailureCount { get; set; }
            public int ConsecutiveFailures { get; set; }
            public AddressFamily AddressFamily { get; set; }
            public bool IsPublic { get; set; }
            public bool IsSameSubnet { get; set; }

            /// <summary>连续失败 3 次及以上视为降级</summary>
            public bool IsDegraded => ConsecutiveFailures >= 3;

            public string Endpoint { get; set; } = "";
            /// <summary>
            /// A new entry starts with a score of 50. Timestamps start at DateTime.MinValue and RTT
            /// and jitter start at -1 until a measurement sets them.
            /// </summary>
            public double Score { get; set; } = 50d;
            public DateTime LastSuccessAt { get; set; } = DateTime.MinValue;
            public DateTime LastFailureAt { get; set; } = DateTime.MinValue;
            public double AverageRttMs { get; set; } = -1d;
            public double JitterMs { get; set; } = -1d;
            public DateTime LastProbeAt { get; set; } = DateTime.MinValue;
        }
    }
}
