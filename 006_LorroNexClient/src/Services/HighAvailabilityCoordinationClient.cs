/*
 * Keeps one gRPC channel open to one of several configured control-plane servers and sends
 * coordination, auth, offline-message and diagnostic calls over it. ConnectAsync first probes
 * every server in parallel, each on its own short-lived channel, and records health and latency in
 * a dictionary keyed by URL. It then connects to the healthy server with the lowest priority
 * number, using latency to break ties, and starts a background loop that re-probes every 30
 * seconds and fails over when the current server turns unhealthy. Public calls other than the
 * node-state subscription require a prior successful ConnectAsync. DisconnectAsync stops that loop
 * before closing the channel.
 */
using System.Collections.Concurrent;
using Grpc.Core;
using Grpc.Net.Client;
using Polly;
using Polly.Retry;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 高可用协调服务客户端
/// 支持多服务器连接、自动故障切换和健康检查
/// </summary>
public class HighAvailabilityCoordinationClient : ICoordinationClient, IDisposable
{
    /// <summary>
    /// Configured servers in caller order; SelectBestServer maps a chosen health entry back to the
    /// first config here with the same Url.
    /// </summary>
    private readonly List<ControlServerConfig> _servers;
    private readonly bool _skipSslCertificateValidation;
    /// <summary>
    /// Null until SetNodeToken is called; a null or empty value means no node-token header is sent.
    /// </summary>
    private string? _nodeToken;

    /// <summary>
    /// 连接状态变化事件
    /// </summary>
    public event EventHandler<bool>? ConnectionStateChanged;

    /// <summary>
    /// 每个服务器的健康状态
    /// </summary>
    private readonly ConcurrentDictionary<string, ServerHealthInfo> _serverHealth;

    /// <summary>
    /// 当前使用的服务器
    /// </summary>
    private ControlServerConfig? _currentServer;

    /// <summary>
    /// 当前连接的 gRPC 通道
    /// </summary>
    private GrpcChannel? _channel;

    /// <summary>
    /// 协调服务 gRPC 客户端
    /// </summary>
    private CoordinationService.CoordinationServiceClient? _client;

    /// <summary>
    /// 认证服务 gRPC 客户端
    /// </summary>
    private AuthService.AuthServiceClient? _authClient;

    /// <summary>
    /// 健康检查任务
    /// </summary>
    private CancellationTokenSource? _healthCheckCts;
    /// <summary>
    /// Task running the health loop; StopHealthCheckLoopAsync waits on it for at most 5 seconds.
    /// </summary>
    private Task? _healthCheckTask;

    /// <summary>
    /// 重试策略
    /// </summary>
    private readonly AsyncRetryPolicy _retryPolicy;

    /// <summary>
    /// 锁对象
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// 上次连接状态
    /// </summary>
    private volatile bool _wasConnected = false;

    /// <summary>
    /// 是否已连接
    /// </summary>
    public bool IsConnected => _channel != null && _client != null && _authClient != null;

    /// <summary>
    /// 当前API版本
    /// </summary>
    public string CurrentApiVersion => "v1";

    /// <summary>
    /// 设置节点认证Token
    /// </summary>
    public void SetNodeToken(string nodeToken)
    {
        // Not validated. It applies to every later call, including retry attempts already in
        // progress, because metadata is rebuilt from this field on each attempt.
        _nodeToken = nodeToken;
    }

    /// <summary>
    /// 获取 gRPC 请求的认证元数据
    /// </summary>
    private Metadata GetAuthMetadata()
    {
        // A new Metadata is built on every call, so a token changed by SetNodeToken takes effect
        // on the next attempt.
        var metadata = new Metadata();
        if (!string.IsNullOrEmpty(_nodeToken))
        {
            metadata.Add("node-token", _nodeToken);
        }
        return metadata;
    }

    /// <summary>
    /// 当前服务器
    /// </summary>
    public ControlServerConfig? CurrentServer => _currentServer;

    /// <summary>
    /// 服务器列表
    /// </summary>
    public IReadOnlyList<ControlServerConfig> Servers => _servers.AsReadOnly();

    /// <summary>
    /// 初始化协调客户端
    /// </summary>
    public HighAvailabilityCoordinationClient(List<ControlServerConfig> servers, bool skipSslCertificateValidation = false)
    {
        // A null list throws; an empty list is accepted, but ConnectAsync then finds no healthy
        // server and throws.
        _servers = servers ?? throw new ArgumentNullException(nameof(servers));
        _skipSslCertificateValidation = skipSslCertificateValidation;
        _serverHealth = new ConcurrentDictionary<string, ServerHealthInfo>();
        _retryPolicy = RetryPolicyFactory.CreateDefaultRetryPolicy();

        // 初始化服务器健康状态
        foreach (var server in _servers)
        {
            // Every entry starts unhealthy, so SelectBestServer returns null until a probe
            // succeeds. Two configs with the same Url share one entry, and the later one
            // overwrites the earlier.
            _serverHealth[server.Url] = new ServerHealthInfo
            {
                Url = server.Url,
                Region = server.Region,
                Priority = server.Priority,
                IsHealthy = false, // 初始状态为不健康，等待连接验证
                LastCheck = null,
                LatencyMs = null
            };
        }
    }

    /// <summary>
    /// 连接到控制平面（使用最佳服务器）
    /// </summary>
    public async Task ConnectAsync(CancellationToken cancellationToken = default)
    {
        Serilog.Log.Information("Connecting to control plane in high-availability mode...");

        // 首先检查所有服务器健康状态
        await CheckAllServersHealthAsync();

        // 选择最佳服务器并连接
        var bestServer = SelectBestServer();
        // Null means every probe failed. The state is set to false, which raises
        // ConnectionStateChanged only if the client was previously connected.
        if (bestServer == null)
        {
            SetConnectionState(false);
            throw new InvalidOperationException("没有可用的健康控制平面服务器");
        }

        // Closes any existing channel before opening the new one, so only one live channel exists
        // at a time.
        await ConnectToServerAsync(bestServer);

        // 标记为已连接
        SetConnectionState(true);

        // 启动后台健康检查循环
        StartHealthCheckLoop();
    }

    /// <summary>
    /// 选择最佳服务器
    /// </summary>
    private ControlServerConfig? SelectBestServer()
    {
        // Lower Priority wins first and latency only breaks ties, with a null latency sorted last.
        // Example: A (priority 1, 80 ms), B (priority 1, 20 ms) and C (priority 0, unhealthy)
        // gives B.
        var healthyServers = _serverHealth.Values
            .Where(h => h.IsHealthy)
            .OrderBy(h => h.Priority)
            .ThenBy(h => h.LatencyMs ?? int.MaxValue)
            .ToList();

        if (healthyServers.Count == 0)
        {
            return null;
        }

        var bestHealth = healthyServers.First();
        return _servers.FirstOrDefault(s => s.Url == bestHealth.Url);
    }

    /// <summary>
    /// 连接到指定服务器
    /// </summary>
    private async Task ConnectToServerAsync(ControlServerConfig server)
    {
        // This also clears _currentServer, which is assigned again just below.
        await DisconnectInternalAsync();

        // The server and both clients over the new channel are assigned together under _lock.
        lock (_lock)
        {
            _currentServer = server;
            Serilog.Log.Information("Connecting to control plane server {Url} (region: {Region}, priority: {Priority})",
                server.Url, server.Region, server.Priority);

            // 创建 gRPC 通道
            _channel = GrpcChannelFactory.CreateChannel(server.Url, _skipSslCertificateValidation);
            _client = new CoordinationService.CoordinationServiceClient(_channel);
            _authClient = new AuthService.AuthServiceClient(_channel);
        }

        // Reachability here comes from the earlier probe, not from this step, which only builds
        // the channel and client objects.
        Serilog.Log.Information("Connected to control plane server {Url}", server.Url);
    }

    /// <summary>
    /// 启动健康检查循环
    /// </summary>
    private void StartHealthCheckLoop()
    {
        // A new token source is created on each start; StopHealthCheckLoopAsync cancels it and
        // clears it.
        _healthCheckCts = new CancellationTokenSource();
        _healthCheckTask = Task.Run(async () =>
        {
            // Each round probes first, so the failover decision uses fresh health data.
            while (!_healthCheckCts.Token.IsCancellationRequested)
            {
                try
                {
                    await CheckAllServersHealthAsync();
                    await CheckFailoverAsync();
                }
                catch (Exception ex)
                {
                    // Any error in a round is logged and the loop continues to the next round.
                    Serilog.Log.Warning(ex, "Health check loop error");
                }

                try
                {
                    // The delay observes the token, so cancellation ends the wait at once and the
                    // loop exits through the break below.
                    await Task.Delay(TimeSpan.FromSeconds(30), _healthCheckCts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }, _healthCheckCts.Token);
    }

    /// <summary>
    /// 检查所有服务器健康状态
    /// </summary>
    private async Task CheckAllServersHealthAsync()
    {
        // All probes run at once, so a round takes about as long as the slowest probe, each of
        // which has a 5-second deadline.
        var checks = _servers.Select(server => CheckServerHealthAsync(server)).ToList();
        await Task.WhenAll(checks);
    }

    /// <summary>
    /// 检查单个服务器健康状态
    /// </summary>
    private async Task CheckServerHealthAsync(ControlServerConfig server)
    {
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        var isHealthy = false;

        // 使用独立的健康检查通道
        GrpcChannel? healthChannel = null;
        try
        {
            // A separate channel means probing never touches the live channel; it is disposed in
            // the finally block.
            healthChannel = GrpcChannelFactory.CreateHealthCheckChannel(server.Url, _skipSslCertificateValidation);
            var healthClient = new CoordinationService.CoordinationServiceClient(healthChannel);
            // A GetDerpServers call with no auth metadata serves as the liveness probe. Any
            // exception, including an RPC error status, marks the server unhealthy.
            var request = new GetDerpServersRequest();
            await healthClient.GetDerpServersAsync(request, deadline: DateTime.UtcNow.AddSeconds(5));
            isHealthy = true;
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug("Server {Url} health check failed: {Error}", server.Url, ex.Message);
        }
        finally
        {
            stopwatch.Stop();
            healthChannel?.Dispose();
        }

        // 更新健康状态
        if (_serverHealth.TryGetValue(server.Url, out var health))
        {
            health.IsHealthy = isHealthy;
            health.LastCheck = DateTime.UtcNow;
            // Latency covers channel creation plus the RPC, for example 42 ms. A failed probe sets
            // it back to null so the server drops out of selection.
            health.LatencyMs = isHealthy ? (int)stopwatch.ElapsedMilliseconds : null;
        }
    }

    /// <summary>
    /// 检查并执行故障切换
    /// </summary>
    private async Task CheckFailoverAsync()
    {
        // Before the first connect, and after a disconnect or reset, there is nothing to fail over
        // from.
        if (_currentServer == null) return;

        // 检查当前服务器是否健康
        if (!_serverHealth.TryGetValue(_currentServer.Url, out var health) || !health.IsHealthy)
        {
            Serilog.Log.Warning("Current server {Url} unhealthy, attempting failover", _currentServer.Url);

            // 尝试切换到最佳服务器
            var bestServer = SelectBestServer();
            // If no server is healthy, or the current server is still the best, the current
            // channel is kept. Example: current A is unhealthy and B is healthy, so the client
            // moves to B.
            if (bestServer != null && bestServer.Url != _currentServer.Url)
            {
                Serilog.Log.Information("Failing over to server {Url}", bestServer.Url);
                // A switch does not call SetConnectionState, so ConnectionStateChanged is not
                // raised on failover.
                await ConnectToServerAsync(bestServer);
            }
        }
    }

    /// <summary>
    /// 注册节点
    /// </summary>
    public async Task<RegisterNodeResponse> RegisterNodeAsync(RegisterNodeRequest request, CancellationToken cancellationToken = default)
    {
        // Throws InvalidOperationException before any RPC if ConnectAsync has not succeeded.
        EnsureConnected();

        Serilog.Log.Information("Registering node {NodeId} to network {NetworkId}",
            request.NodeId, request.NetworkId);

        // Polly passes its own token ct, linked to the caller's cancellationToken, into each
        // attempt. Registration sends no node-token metadata.
        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.RegisterNodeAsync(request, cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 发送心跳（双向流）
    /// </summary>
    public AsyncDuplexStreamingCall<HeartbeatRequest, HeartbeatResponse> StartHeartbeatAsync(
        CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        Serilog.Log.Information("Starting heartbeat stream");

        // The stream is not retried and carries no node-token metadata. The caller owns the
        // returned call and must dispose it.
        return _client!.Heartbeat(cancellationToken: cancellationToken);
    }

    /// <summary>
    /// 获取网络对端
    /// </summary>
    public async Task<GetNetworkPeersResponse> GetNetworkPeersAsync(GetNetworkPeersRequest request,
        CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        // GetAuthMetadata is called inside the lambda, so each retry attempt reads the current
        // token.
        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.GetNetworkPeersAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 获取 DERP 服务器列表
    /// </summary>
    public async Task<GetDerpServersResponse> GetDerpServersAsync(GetDerpServersRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.GetDerpServersAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 报告端点
    /// </summary>
    public async Task<ReportEndpointsResponse> ReportEndpointsAsync(ReportEndpointsRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.ReportEndpointsAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 上报 MagicDNS 解析结果
    /// </summary>
    public async Task<ReportMagicDnsResolvesResponse> ReportMagicDnsResolvesAsync(ReportMagicDnsResolvesRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.ReportMagicDnsResolvesAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 获取节点状态
    /// </summary>
    public async Task<GetNodeStatusResponse> GetNodeStatusAsync(GetNodeStatusRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.GetNodeStatusAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 注销节点
    /// </summary>
    public async Task<UnregisterNodeResponse> UnregisterNodeAsync(UnregisterNodeRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        return await _retryPolicy.ExecuteAsync(async ct =>
            await _client!.UnregisterNodeAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 订阅设备节点状态事件（流式推送）
    /// 使用主服务器通道，避免 HA 场景下连接问题
    /// </summary>
    public AsyncServerStreamingCall<NodeStateEvent>? SubscribeNodeStateAsync(
        SubscribeNodeStateRequest request, CancellationToken cancellationToken = default)
    {
        // Unlike the other calls, this one returns null instead of throwing, so callers must check
        // for null.
        if (!IsConnected || _client == null)
        {
            Serilog.Log.Warning("[HA] SubscribeNodeStateAsync not connected, returning null");
            return null;
        }

        // The subscription needs a node token and returns null without one.
        if (string.IsNullOrEmpty(_nodeToken))
        {
            Serilog.Log.Warning("[HA] SubscribeNodeStateAsync without NodeToken set, returning null");
            return null;
        }

        try
        {
            Serilog.Log.Information("[HA] starting node state subscription stream (primary node {Url})", _currentServer?.Url);
            // The catch only covers starting the call; errors raised while reading the stream
            // reach the caller.
            return _client.SubscribeNodeState(request, GetAuthMetadata(), cancellationToken: cancellationToken);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "[HA] failed to start node state subscription stream");
            return null;
        }
    }

    /// <summary>
    /// 认证节点
    /// </summary>
    public async Task<AuthenticateNodeResponse> AuthenticateNodeAsync(AuthenticateNodeRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        // Authentication goes through the auth client on the same channel, with retries and no
        // node-token metadata.
        return await _retryPolicy.ExecuteAsync(async ct =>
            await _authClient!.AuthenticateNodeAsync(request, cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 刷新JWT Token
    /// 刷新失败不重试（Bootstrap Token已失效），直接透传异常给调用方
    /// </summary>
    public async Task<RefreshTokenResponse> RefreshTokenAsync(RefreshTokenRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        // 不走重试策略：刷新失败说明服务端拒绝了Token（已消耗/过期/无效），
        // 重试无意义且会产生大量无用请求
        try
        {
            // A single attempt with no retry policy.
            return await _authClient!.RefreshTokenAsync(request, cancellationToken: cancellationToken);
        }
        catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated || ex.StatusCode == StatusCode.PermissionDenied)
        {
            Serilog.Log.Warning("RefreshToken failed ({Code}): {Detail}, no more retries", ex.StatusCode, ex.Status.Detail);
            throw;
        }
    }

    /// <summary>
    /// 获取离线消息（Pull模式，客户端上线时调用）
    /// </summary>
    public async Task<GetOfflineMessagesResponse> GetOfflineMessagesAsync(GetOfflineMessagesRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        // A service client is built per call on the current channel; _channel is non-null because
        // EnsureConnected checked it.
        var offlineClient = new OfflineMessageService.OfflineMessageServiceClient(_channel!);

        return await _retryPolicy.ExecuteAsync(async ct =>
            await offlineClient.GetOfflineMessagesAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 确认消息送达（删除离线队列中的消息）
    /// </summary>
    public async Task<AcknowledgeMessageResponse> AcknowledgeMessageAsync(AcknowledgeMessageRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        var offlineClient = new OfflineMessageService.OfflineMessageServiceClient(_channel!);

        return await _retryPolicy.ExecuteAsync(async ct =>
            await offlineClient.AcknowledgeMessageAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 获取待处理消息数量
    /// </summary>
    public async Task<GetPendingMessageCountResponse> GetPendingMessageCountAsync(GetPendingMessageCountRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        var offlineClient = new OfflineMessageService.OfflineMessageServiceClient(_channel!);

        return await _retryPolicy.ExecuteAsync(async ct =>
            await offlineClient.GetPendingMessageCountAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }

    /// <summary>
    /// 上报诊断结果到服务器
    /// </summary>
    public async Task<ReportDiagnosticResultResponse> ReportDiagnosticResultAsync(ReportDiagnosticResultRequest request, CancellationToken cancellationToken = default)
    {
        EnsureConnected();

        // Same pattern as the offline-message calls: a per-call client on the current channel,
        // with retries and auth metadata.
        var diagnosticClient = new DiagnosticService.DiagnosticServiceClient(_channel!);

        return await _retryPolicy.ExecuteAsync(async ct =>
            await diagnosticClient.ReportDiagnosticResultAsync(request, GetAuthMetadata(), cancellationToken: ct), cancellationToken);
    }
    /// <summary>
    /// 测试连接
    /// </summary>
    public async Task<bool> TestConnectionAsync()
    {
        try
        {
            // EnsureConnected sits inside the try, so an unconnected client returns false rather
            // than throwing.
            EnsureConnected();
            await GetDerpServersAsync(new GetDerpServersRequest());
            return true;
        }
        catch
        {
            // Any failure, including one after all retries are used up, is reported as false.
            return false;
        }
    }

    /// <summary>
    /// 获取服务器健康状态列表
    /// </summary>
    public List<ServerHealthInfo> GetServerHealthStatus()
    {
        // Returns a new list of the current entries in dictionary order, not sorted by priority.
        return _serverHealth.Values.ToList();
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public async Task DisconnectAsync()
    {
        // The loop is stopped first so that it cannot fail over and reopen a channel after the
        // disconnect.
        await StopHealthCheckLoopAsync();
        await DisconnectInternalAsync();
        SetConnectionState(false);
    }

    /// <summary>
    /// 停止健康检查循环
    /// </summary>
    private async Task StopHealthCheckLoopAsync()
    {
        if (_healthCheckCts != null)
        {
            _healthCheckCts.Cancel();
            if (_healthCheckTask != null)
            {
                try
                {
                    // Waits at most 5 seconds; the loop handles its own cancellation, so this wait
                    // normally ends early.
                    await Task.WhenAny(_healthCheckTask, Task.Delay(TimeSpan.FromSeconds(5)));
                }
                catch (Exception ex)
                {
                    Serilog.Log.Warning(ex, "Error waiting for health check task completion");
                }
            }
            _healthCheckCts.Dispose();
            // Clearing these fields lets a later ConnectAsync start a new loop.
            _healthCheckCts = null;
            _healthCheckTask = null;
        }
    }

    /// <summary>
    /// 重置连接到最佳服务器
    /// </summary>
    public async Task ResetConnectionAsync(CancellationToken cancellationToken = default)
    {
        // The health loop keeps running, but CheckFailoverAsync returns early once _currentServer
        // is null, so ConnectAsync must be called to reconnect.
        await DisconnectInternalAsync();
        SetConnectionState(false);
    }

    /// <summary>
    /// 内部断开连接实现
    /// </summary>
    private async Task DisconnectInternalAsync()
    {
        if (_channel != null)
        {
            try
            {
                // Task.WhenAny 超时保护，避免 ShutdownAsync 无限等待
                await Task.WhenAny(_channel.ShutdownAsync(), Task.Delay(TimeSpan.FromSeconds(5)));
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Error closing channel");
            }
            _channel.Dispose();
            _channel = null;
        }

        // These are cleared even when no channel existed, so IsConnected is false afterwards.
        _client = null;
        _authClient = null;
        _currentServer = null;
    }

    /// <summary>
    /// 确保已连接
    /// </summary>
    private void EnsureConnected()
    {
        if (!IsConnected)
        {
            throw new InvalidOperationException("未连接到控制平面。请先调用 ConnectAsync。");
        }
    }

    /// <summary>
    /// 设置连接状态并触发事件
    /// </summary>
    private void SetConnectionState(bool isConnected)
    {
        // The event fires only on a change: false to true raises it, true to true does not.
        // Handlers run on the calling thread, which can be the health loop.
        var wasConnected = _wasConnected;
        _wasConnected = isConnected;

        if (wasConnected != isConnected)
        {
            Serilog.Log.Information("Control plane connection state changed to {State}",
                isConnected ? "connected" : "disconnected");
            ConnectionStateChanged?.Invoke(this, isConnected);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        try
        {
            // Runs DisconnectAsync on the thread pool and blocks for up to 10 seconds. A timeout
            // returns without an error, and a failure surfaces as an exception that is caught and
            // logged.
            Task.Run(() => DisconnectAsync()).Wait(TimeSpan.FromSeconds(10));
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Error disposing high-availability coordination client");
        }
    }

    /// <summary>
    /// 异步释放资源
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        // Awaits the full disconnect with no outer time limit; only the internal 5-second waits
        // bound it.
        await DisconnectAsync();
    }
}
