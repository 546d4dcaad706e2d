using System.Text.Json;
using System.Text.Json.Nodes;
using Grpc.Core;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;
using VersionInfo = LorroNex.Client.Core.Infrastructure.VersionInfo;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Node Manager: the members that the other pieces call but none of them defines
/// (automatic re-registration, background reconnect, node state feed, offline queue start-up,
/// diagnostic commands from the heartbeat, exit node recovery, payload helpers).
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>Consecutive failed exit node recoveries before the exit node is turned off.</summary>
    private const int ExitNodeRecoveryFailureThreshold = 3;

    private Task? _offlineMessagePollingTask;
    private int _exitNodeRecoveryRunning;
    private int _exitNodeRecoveryFailures;

    /// <summary>
    /// Stops automatic re-registration until RegisterAsync next succeeds (which clears the flag).
    /// Used when the user or the server removed this node on purpose.
    /// </summary>
    public void DisableAutoReRegisterUntilNextRegistration()
    {
        if (Interlocked.Exchange(ref _suppressAutoReRegister, 1) == 0)
        {
            Log.Information("Automatic re-registration disabled until the next successful registration");
        }
    }

    /// <summary>
    /// Why an automatic re-registration may not run now, or null when it may.
    /// Order: suppressed (node deleted / user unregistered) → nothing to register with →
    /// throttled (at most one attempt per AutoReRegisterMinInterval) → a Pending registration
    /// younger than PendingApprovalReRegisterCooldown (re-registering would only restart the approval).
    /// </summary>
    internal string? GetAutoReRegisterBlockReason(DateTime utcNow)
    {
        if (Volatile.Read(ref _suppressAutoReRegister) != 0)
            return "auto re-registration is disabled until the next explicit registration";

        var config = _configService.Config;
        if (string.IsNullOrEmpty(config.Control.ServerUrl))
            return "no control server URL";
        if (string.IsNullOrEmpty(config.Network.LastNetworkCode) && string.IsNullOrEmpty(config.Network.NetworkId))
            return "neither LastNetworkCode nor NetworkId is known";

        if (utcNow - _lastAutoReRegisterAttemptUtc < AutoReRegisterMinInterval)
            return $"last attempt less than {AutoReRegisterMinInterval.TotalSeconds:0}s ago";

        if (Status == NodeStatus.Pending && utcNow - _pendingApprovalRegisteredUtc < PendingApprovalReRegisterCooldown)
            return "registration is pending approval";

        return null;
    }

    /// <summary>
    /// Registers again with the stored keys and the last network (join code first, else network id),
    /// without taking _operationLock, so it can run inside StartAsync and the heartbeat handler.
    /// Returns true when the server accepted the node and a node token is stored.
    /// </summary>
    private async Task<bool> TryAutoReRegisterAsync()
    {
        if (Volatile.Read(ref _disposed) != 0)
            return false;

        if (Interlocked.CompareExchange(ref _autoReRegisterRunning, 1, 0) != 0)
        {
            Log.Debug("Auto re-registration already running, skipping");
            return false;
        }

        try
        {
            var now = DateTime.UtcNow;
            var blockReason = GetAutoReRegisterBlockReason(now);
            if (blockReason != null)
            {
                Log.Information("Auto re-registration skipped: {Reason}", blockReason);
                return false;
            }
            _lastAutoReRegisterAttemptUtc = now;

            var config = _configService.Config;
            // network_id carries either the network id or a join code; the code wins when both exist.
            var networkRef = !string.IsNullOrEmpty(config.Network.LastNetworkCode)
                ? config.Network.LastNetworkCode
                : config.Network.NetworkId;

            var client = _coordinationClient;
            if (client == null)
            {
                client = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync(config.Control.ServerUrl);
                await ReplaceCoordinationClientAsync(client);
            }

            var identity = await _keyManager.GenerateOrLoadKeysAsync();
            var request = new RegisterNodeRequest
            {
                NetworkId = networkRef,
                NodeId = identity.NodeId,
                PublicKey = identity.PublicKey,
                Hostname = config.Node.Hostname,
                Platform = !string.IsNullOrEmpty(config.Node.Platform) ? config.Node.Platform : GetPlatform(),
                Version = VersionInfo.Version,
                OsName = !string.IsNullOrEmpty(config.Node.OsName) ? config.Node.OsName : VersionInfo.GetOsName(),
                OsVersion = !string.IsNullOrEmpty(config.Node.OsVersion) ? config.Node.OsVersion : VersionInfo.GetOsVersion(),
                ClientVersion = VersionInfo.Version,
                PreviousClientKey = config.Control.ClientKey ?? string.Empty,
                IsSubnetRouter = CollectSubnetRouterConfig(config, out var subnetCidrs) && subnetCidrs.Count > 0,
                ManagesSubnetRoutes = config.Network.SubnetRouter.Managed,
            };
            foreach (var cidr in subnetCidrs) request.SubnetCidrs.Add(cidr);
            request.Endpoints.AddRange(await GetLocalEndpointsAsync());

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            var response = await client.RegisterNodeAsync(request, cts.Token);
            if (!response.Success)
            {
                Log.Warning("Auto re-registration rejected by server: Code={Code}, Message={Message}",
                    response.ErrorInfo?.Code, response.ErrorInfo?.Message);
                return false;
            }

            await SyncNetworkInfoFromRegistrationResponseAsync(config, response);
            if (!string.IsNullOrEmpty(config.Control.NodeToken))
            {
                client.SetNodeToken(config.Control.NodeToken);
            }

            SetStatus((NodeStatus)response.Status);
            if (response.Status == LorroNex.Coordination.V1.NodeStatus.Pending)
            {
                _pendingApprovalRegisteredUtc = DateTime.UtcNow;
            }
            _authenticationPermanentlyFailed = false;
            Volatile.Write(ref _authFailedFlag, 0);
            _refreshTokenFailedAt = DateTime.MinValue;

            Log.Information("Auto re-registration succeeded (status {Status}, virtual IP {VirtualIp})",
                response.Status, config.Network.VirtualIp);
            return !string.IsNullOrEmpty(config.Control.NodeToken);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Auto re-registration failed");
            return false;
        }
        finally
        {
            Volatile.Write(ref _autoReRegisterRunning, 0);
        }
    }

    /// <summary>
    /// Runs TryAutoReRegisterAsync on a background task (one at a time); on success the node is
    /// started again if the user still wants it connected.
    /// </summary>
    private void TriggerAutoReRegisterInBackground(string reason)
    {
        if (Volatile.Read(ref _disposed) != 0)
            return;

        var running = _autoReRegisterTask;
        if (running != null && !running.IsCompleted)
        {
            Log.Debug("Auto re-registration already scheduled ({Reason})", reason);
            return;
        }

        _autoReRegisterCts?.Dispose();
        _autoReRegisterCts = CancellationTokenSource.CreateLinkedTokenSource(
            _cancellationTokenSource?.Token ?? CancellationToken.None);
        var token = _autoReRegisterCts.Token;

        Log.Information("Scheduling auto re-registration in background: {Reason}", reason);
        _autoReRegisterTask = Task.Run(async () =>
        {
            if (token.IsCancellationRequested)
                return;
            if (await TryAutoReRegisterAsync() && !token.IsCancellationRequested
                && UserWantsConnected && !IsWireguardUp
                && (Status == NodeStatus.Authorized || Status == NodeStatus.Online))
            {
                TriggerStartCoreInBackground();
            }
        }, token);
    }

    /// <summary>
    /// A node without a token cannot be Authorized: the status is reset and, when the last network is
    /// known, a re-registration is attempted before the caller goes on.
    /// </summary>
    private async Task TryRepairMissingNodeTokenAsync(string caller)
    {
        var config = _configService.Config;
        if (!string.IsNullOrEmpty(config.Control.NodeToken))
            return;

        if (Status is NodeStatus.Authorized or NodeStatus.Online or NodeStatus.Active or NodeStatus.Approved)
        {
            Log.Warning("[{Caller}] node token missing while status is {Status}, resetting status", caller, Status);
            SetStatus(NodeStatus.Unspecified);
        }

        if (GetAutoReRegisterBlockReason(DateTime.UtcNow) == null)
        {
            Log.Information("[{Caller}] node token missing, attempting auto re-registration", caller);
            await TryAutoReRegisterAsync();
        }
    }

    /// <summary>Swaps in a connected client and disposes the one it replaces.</summary>
    private Task ReplaceCoordinationClientAsync(ICoordinationClient newClient)
    {
        var old = Interlocked.Exchange(ref _coordinationClient, newClient);
        if (old != null && !ReferenceEquals(old, newClient))
        {
            try
            {
                old.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing replaced coordination client");
            }
        }
        return Task.CompletedTask;
    }

    /// <summary>The heartbeat stream died: reconnect in the background (or wake a loop that waits).</summary>
    private Task HandleHeartbeatDisconnectedAsync()
    {
        if (Volatile.Read(ref _disposed) != 0 || !UserWantsConnected || _isNodeDeleted || _authenticationPermanentlyFailed)
            return Task.CompletedTask;

        Log.Warning("Heartbeat disconnected, starting reconnect");
        lock (_reconnectLock)
        {
            if (_isReconnecting && _backgroundReconnectTask != null && !_backgroundReconnectTask.IsCompleted)
            {
                WakeBackgroundReconnectLoop();
                return Task.CompletedTask;
            }
        }
        EnsureBackgroundReconnectRunning();
        return Task.CompletedTask;
    }

    /// <summary>Starts the background reconnect loop unless one is running.</summary>
    private void EnsureBackgroundReconnectRunning()
    {
        if (Volatile.Read(ref _disposed) != 0)
            return;

        lock (_reconnectLock)
        {
            if (_backgroundReconnectTask != null && !_backgroundReconnectTask.IsCompleted)
                return;
            if (_retryCount == int.MaxValue)
                _retryCount = 0;
            _isReconnecting = true;
            _backgroundReconnectTask = Task.Run(BackgroundReconnectLoopAsync);
        }
    }

    /// <summary>
    /// Retries with backoff (1 s doubling for the first attempts, then MaxRetryDelaySeconds; a
    /// disabled node waits DisabledRetryIntervalSeconds) until the heartbeat runs again. A network
    /// change wakes the wait early; StopBackgroundReconnect or a stop ends the loop.
    /// </summary>
    private async Task BackgroundReconnectLoopAsync()
    {
        Log.Information("Background reconnect loop started");
        try
        {
            while (Volatile.Read(ref _disposed) == 0 && _isReconnecting && UserWantsConnected)
            {
                var cts = _cancellationTokenSource;
                if (cts == null || cts.IsCancellationRequested)
                    break;

                var attempt = _retryCount;
                if (attempt == int.MaxValue)
                    break;

                var delay = _isNodeDisabled
                    ? TimeSpan.FromSeconds(DisabledRetryIntervalSeconds)
                    : attempt < MaxExponentialBackoffAttempts
                        ? TimeSpan.FromSeconds(Math.Min(MaxRetryDelaySeconds, BaseRetryDelaySeconds * Math.Pow(2, attempt)))
                        : TimeSpan.FromSeconds(MaxRetryDelaySeconds);
                var sinceLast = DateTime.UtcNow - _lastReconnectAttempt;
                if (delay < TimeSpan.FromSeconds(MinReconnectIntervalSeconds) && sinceLast < TimeSpan.FromSeconds(MinReconnectIntervalSeconds))
                    delay = TimeSpan.FromSeconds(MinReconnectIntervalSeconds);

                CancellationToken wakeToken;
                lock (_reconnectWakeLock)
                {
                    wakeToken = _reconnectWakeCts.Token;
                }
                using (var waitCts = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, wakeToken))
                {
                    try
                    {
                        await Task.Delay(delay, waitCts.Token);
                    }
                    catch (OperationCanceledException) when (!cts.IsCancellationRequested)
                    {
                        // Woken early (network change): wait the short race-avoidance delay and retry now.
                        await Task.Delay(QuickReconnectDelayMs, cts.Token);
                    }
                }

                if (!_isReconnecting || Volatile.Read(ref _disposed) != 0)
                    break;

                _lastReconnectAttempt = DateTime.UtcNow;
                Interlocked.Increment(ref _retryCount);
                Log.Information("Reconnect attempt {Attempt}", attempt + 1);

                if (await ReconnectHeartbeatAsync(cts.Token))
                {
                    Log.Information("Reconnected to control plane");
                    break;
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Background reconnect loop failed");
        }
        finally
        {
            lock (_reconnectLock)
            {
                _isReconnecting = false;
            }
            Log.Information("Background reconnect loop stopped");
        }
    }

    /// <summary>
    /// One reconnect: refresh (or re-register) an expired token, connect a new coordination client,
    /// start a new heartbeat stream and the node state feed. When the tunnel is down, the full start
    /// runs instead.
    /// </summary>
    private async Task<bool> ReconnectHeartbeatAsync(CancellationToken ct)
    {
        try
        {
            var config = _configService.Config;
            if (string.IsNullOrEmpty(config.Control.NodeToken))
            {
                if (!await TryAutoReRegisterAsync())
                    return false;
            }

            var client = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync(config.Control.ServerUrl, ct);
            await ReplaceCoordinationClientAsync(client);
            client.SetNodeToken(config.Control.NodeToken);

            var expiresAt = config.Control.TokenExpiresAt;
            if (expiresAt.HasValue && expiresAt.Value <= DateTime.UtcNow + TimeSpan.FromMinutes(30)
                && !await TryRefreshTokenAsync())
            {
                if (!await TryAutoReRegisterAsync())
                    return false;
                client.SetNodeToken(config.Control.NodeToken);
            }

            if (!IsWireguardUp)
            {
                TriggerStartCoreInBackground();
                return true;
            }

            var heartbeatCall = client.StartHeartbeatAsync(_cancellationTokenSource?.Token ?? ct);
            if (heartbeatCall == null)
                return false;

            var old = _heartbeatStream;
            if (old != null)
            {
                old.HeartbeatDisconnected -= OnHeartbeatDisconnected;
                try { await old.DisposeAsync(); } catch (Exception ex) { Log.Debug(ex, "Error disposing old heartbeat stream"); }
            }

            var stream = new HeartbeatStream(
                heartbeatCall,
                config.Control.NodeToken,
                GetTrafficStatsForHeartbeat,
                () => _trafficRuleEngine.GetCurrentRulesHash(),
                VersionInfo.Version,
                VersionInfo.GetOsName(),
                VersionInfo.GetOsVersion());
            stream.HeartbeatDisconnected += OnHeartbeatDisconnected;
            _heartbeatStream = stream;
            _ = stream.StartSendingHeartbeatsAsync(GetAllEndpointsAsync,
                r => { OnHeartbeatResponseReceived(stream, r); return Task.CompletedTask; },
                _cancellationTokenSource?.Token ?? ct);

            _offlineMessageQueue?.SetOnlineStatus(true);
            await StartNodeStateSubscriptionAsync(config);
            TriggerImmediatePeerSync();
            return true;
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Reconnect attempt failed");
            return false;
        }
    }

    /// <summary>Forgets the netmap version so the next GetNetworkPeers returns the full peer list.</summary>
    private void InvalidateNetmapCache(string reason)
    {
        if (_lastNetmapVersion != null)
        {
            Log.Debug("Netmap cache invalidated ({Reason})", reason);
        }
        _lastNetmapVersion = null;
    }

    /// <summary>
    /// Pulls the peer list now (in the background). Calls closer together than
    /// ImmediatePeerSyncDebounce are dropped.
    /// </summary>
    private void TriggerImmediatePeerSync()
    {
        if (Volatile.Read(ref _disposed) != 0)
            return;

        var now = DateTime.UtcNow.Ticks;
        var last = Interlocked.Read(ref _lastImmediatePeerSyncTicks);
        if (now - last < ImmediatePeerSyncDebounce.Ticks)
            return;
        if (Interlocked.CompareExchange(ref _lastImmediatePeerSyncTicks, now, last) != last)
            return;

        _ = SafeExecuteAsync(async () => await SyncConfigFromServerAsync(), "ImmediatePeerSync");
    }

    /// <summary>Reads the node state stream until it ends or the subscription is cancelled.</summary>
    private async Task RunNodeStateSubscriptionLoopAsync()
    {
        var call = _nodeStateSubscriptionCall;
        var cts = _nodeStateSubscriptionCts;
        if (call == null || cts == null)
            return;

        try
        {
            await foreach (var evt in call.ResponseStream.ReadAllAsync(cts.Token))
            {
                try
                {
                    await HandleRemoteNodeStateChangeAsync(evt, fromServerStreaming: true);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[StateSub] failed to apply node state event");
                }
            }
            Log.Information("[StateSub] node state stream ended by server");
        }
        catch (OperationCanceledException) when (cts.IsCancellationRequested)
        {
        }
        catch (RpcException ex) when (ex.StatusCode == StatusCode.Cancelled)
        {
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[StateSub] node state stream failed, path C still backstops");
        }
    }

    /// <summary>Creates and starts the offline message queue (once) and the polling loop (path C).</summary>
    private void InitializeOfflineMessageQueue()
    {
        if (_offlineMessageQueue == null)
        {
            var queue = new OfflineMessageQueue(_configService);
            queue.OfflineMessageReceived += OnOfflineMessageReceived;
            queue.ConfigSyncRequired += OnConfigSyncRequired;
            queue.Start();
            _offlineMessageQueue = queue;
        }

        var polling = _offlineMessagePollingTask;
        if (polling == null || polling.IsCompleted)
        {
            _offlineMessagePollingTask = Task.Run(StartOfflineMessagePollingAsync);
        }
    }

    /// <summary>
    /// Runs a diagnostic command pushed in a heartbeat through the same handler as the ones that
    /// arrive as offline messages (payload JSON plus "type" and "diagnosticId").
    /// </summary>
    private async Task ExecuteDiagnosticCommandAsync(DiagnosticCommand command)
    {
        JsonObject payload;
        try
        {
            payload = string.IsNullOrWhiteSpace(command.Payload)
                ? new JsonObject()
                : JsonNode.Parse(command.Payload) as JsonObject ?? new JsonObject();
        }
        catch (JsonException)
        {
            payload = new JsonObject();
        }
        payload["type"] = command.CommandType;
        payload["diagnosticId"] = command.DiagnosticId;

        await ProcessDiagnosticCommandAsync(new PendingMessage
        {
            MessageId = command.DiagnosticId,
            Type = "DiagnosticCommand",
            Payload = payload.ToJsonString(),
            CreatedAt = DateTime.UtcNow
        });
    }

    /// <summary>Rebuilds the interface: stop (keeping the user's intent to be connected) and start.</summary>
    private async Task AutoConnectAsync()
    {
        if (Volatile.Read(ref _disposed) != 0 || !UserWantsConnected)
            return;

        Interlocked.Exchange(ref _preserveIntentOnNextStop, 1);
        await StopAsync();
        await StartAsync();
    }

    /// <summary>
    /// A DERP relay reported the peer gone: hold off reconnecting to it (cooldown), mark it offline
    /// and re-read the peer list.
    /// </summary>
    private Task HandleDerpPeerGoneAsync(string publicKey, bool isRepeat)
    {
        _peerConnectionManager?.SetDerpGoneCooldown(publicKey, isRepeat);

        PeerInfo? peer;
        lock (_appliedPeersLock)
        {
            peer = _appliedPeers.FirstOrDefault(p => string.Equals(p.PublicKey, publicKey, StringComparison.Ordinal));
        }
        if (peer != null && !string.IsNullOrEmpty(peer.NodeId))
        {
            _peerConnectionManager?.MarkServerPeerStatus(peer.NodeId, false);
        }

        if (!isRepeat)
        {
            TriggerImmediatePeerSync();
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// The exit node in use looks offline: reconnect DERP, then check that the exit node answers.
    /// After ExitNodeRecoveryFailureThreshold failures in a row the exit node is turned off (the
    /// service then tells the server through OnAutoDisabledNotifyServerAsync).
    /// </summary>
    private async Task AttemptExitNodeFastRecoveryAsync()
    {
        if (!_exitNodeService.IsUsingExitNode)
            return;
        if (Interlocked.CompareExchange(ref _exitNodeRecoveryRunning, 1, 0) != 0)
            return;

        try
        {
            var exitNodeIp = _configService.Config.Network.ExitNode.ExitNodeVirtualIp;
            if (_derpClient != null)
            {
                try
                {
                    await _derpClient.ForceReconnectAsync("exit node offline");
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "DERP reconnect during exit node recovery failed");
                }
            }

            var reachable = false;
            if (!string.IsNullOrEmpty(exitNodeIp))
            {
                for (var i = 0; i < 3 && !reachable; i++)
                {
                    reachable = await _networkManager.PingAsync(exitNodeIp) >= 0;
                    if (!reachable)
                        await Task.Delay(TimeSpan.FromSeconds(2));
                }
            }

            if (reachable)
            {
                Interlocked.Exchange(ref _exitNodeRecoveryFailures, 0);
                Log.Information("Exit node {Ip} reachable again after fast recovery", exitNodeIp);
                return;
            }

            var failures = Interlocked.Increment(ref _exitNodeRecoveryFailures);
            Log.Warning("Exit node {Ip} still unreachable after fast recovery ({Failures}/{Threshold})",
                exitNodeIp, failures, ExitNodeRecoveryFailureThreshold);
            if (failures >= ExitNodeRecoveryFailureThreshold)
            {
                Interlocked.Exchange(ref _exitNodeRecoveryFailures, 0);
                Log.Warning("Disabling exit node after {Failures} failed recoveries", failures);
                await _exitNodeService.DisableExitNodeAsync();
            }
        }
        finally
        {
            Volatile.Write(ref _exitNodeRecoveryRunning, 0);
        }
    }

    /// <summary>
    /// String property of a JSON payload; empty when absent, not a string, or the payload is not JSON
    /// (the results go into protobuf string fields, which reject null).
    /// </summary>
    private static string ExtractString(string? json, string name)
    {
        if (!TryGetProperty(json, name, out var value))
            return string.Empty;
        return value.ValueKind == JsonValueKind.String ? value.GetString() ?? string.Empty : string.Empty;
    }

    /// <summary>Boolean property of a JSON payload (true/false or "true"/"false"); fallback otherwise.</summary>
    private static bool ExtractBool(string? json, string name, bool fallback)
    {
        if (!TryGetProperty(json, name, out var value))
            return fallback;
        return value.ValueKind switch
        {
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.String when bool.TryParse(value.GetString(), out var b) => b,
            _ => fallback
        };
    }

    /// <summary>ISO 8601 date property of a JSON payload, as UTC; fallback when absent or unparsable.</summary>
    private static DateTime ExtractDateTime(string? json, string name, DateTime fallback)
    {
        if (!TryGetProperty(json, name, out var value) || value.ValueKind != JsonValueKind.String)
            return fallback;
        return DateTimeOffset.TryParse(value.GetString(), System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AssumeUniversal, out var parsed)
            ? parsed.UtcDateTime
            : fallback;
    }

    private static bool TryGetProperty(string? json, string name, out JsonElement value)
    {
        value = default;
        if (string.IsNullOrWhiteSpace(json))
            return false;
        try
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
                return false;
            foreach (var property in doc.RootElement.EnumerateObject())
            {
                if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = property.Value.Clone();
                    return true;
                }
            }
            return false;
        }
        catch (JsonException)
        {
            return false;
        }
    }
}
