/*
 * Part of the node manager that rebuilds its network monitoring helpers, reacts to an expired node
 * token, turns offline JSON state messages into state events, and tears everything down on
 * disposal. When the token expires, the stored credentials are wiped and a delayed re-registration
 * is started as a background task. That task runs on a cancellation source linked to the manager's
 * main source. DisposeAsync cancels that task first, then awaits StopAsync, then awaits the task
 * before disposing its source. An Interlocked flag makes the teardown run only once.
 */
using System.Text.Json;
using LorroNex.Coordination.V1;
using LorroNex.Client.Core.Services.NatTraversal;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Node manager implementation - orchestrates node registration and lifecycle
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// Each helper is replaced by a fresh instance, and the old one is disposed first. Calling this
    /// more than once therefore leaves no old detector, timer or extra event subscription behind.
    /// </summary>
    private async Task InitializeNetworkServicesAsync()
    {
        // Dispose previous instance to prevent memory leak
        if (_networkManager != null)
        {
            try
            {
                _networkManager.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing old NetworkManager instance");
            }
        }

        // Initialize NetworkManager
        _networkManager = new NetworkManager(_wireGuardService, _configService, _routingService, _keyManager);

        // Initialize connection quality monitor
        _connectionQualityMonitor = new ConnectionQualityMonitor();

        // Initialize network change detector
        try
        {
            // Stopping and disposing sit in separate try blocks, so a failure while stopping the
            // old detector does not skip the attempt to dispose it.
            _networkChangeDetector?.StopMonitoring();
        }
        catch { } // already stopped — ignore stale state

        try
        {
            (_networkChangeDetector as IDisposable)?.Dispose();
        }
        catch { } // old instance may already be disposed

        _networkChangeDetector = new NetworkChangeDetector();
        // The handler is attached before StartMonitoring, so a change raised as soon as monitoring
        // begins still reaches OnSystemNetworkChanged.
        _networkChangeDetector.NetworkChanged += OnSystemNetworkChanged;
        _networkChangeDetector.StartMonitoring();

        // Dispose old timer before replacing to prevent timer leak
        try
        {
            _proactiveQualityCheckTimer?.Dispose();
        }
        catch { } // timer already disposed - nothing to release
        // The due time and the period are both ProactiveQualityCheckInterval. The first quality
        // check therefore fires one full interval after creation, not at once.
        _proactiveQualityCheckTimer = new Timer(
            OnProactiveQualityCheck,
            null,
            ProactiveQualityCheckInterval,
            ProactiveQualityCheckInterval);

        // Monitor WireGuard peer addition and re-establish Handshake monitoring
        _wireGuardService.PeerAdded -= OnWireGuardPeerAdded;
        // The handler is removed before it is added, so exactly one subscription remains however
        // often this method runs. Removing a handler that is not attached has no effect.
        _wireGuardService.PeerAdded += OnWireGuardPeerAdded;

        Serilog.Log.Information("Network service initialization completed");
    }

    /// <summary>
    /// Clears the expired token and virtual IP from the configuration, then schedules
    /// an automatic re-registration with the last known network code or network ID.
    /// </summary>
    private async Task HandleTokenExpiredAsync()
    {
        try
        {
            var config = _configService.Config;
            // The node token, refresh token and expiry are cleared together, so the saved config
            // keeps no part of the expired credentials.
            config.Control.NodeToken = string.Empty;
            config.Control.RefreshToken = string.Empty;
            config.Control.TokenExpiresAt = null;
            if (config.Network != null)
            {
                config.Network.VirtualIp = string.Empty;
                config.Network.VirtualIpv6 = null;
                if (!string.IsNullOrEmpty(config.Network.LastNetworkCode))
                {
                    // NetworkId is cleared only when a network code exists, which leaves
                    // re-registration to use the code. With no code, the ID is kept as the only
                    // way back into the network.
                    config.Network.NetworkId = string.Empty;
                }
            }

            // The config is saved before any re-registration is scheduled. A later load therefore
            // sees the cleared token even if the background task never runs.
            await _configService.SaveConfigAsync(config);
            Log.Information("Cleared expired token and virtual IP configuration, will attempt auto re-registration");

            if (!string.IsNullOrEmpty(config.Control.ServerUrl))
            {
                // The code and ID are copied into locals here, and the background task uses these
                // copies.
                var networkCode = config.Network?.LastNetworkCode;
                var networkId = config.Network?.NetworkId;
                var hasCode = !string.IsNullOrEmpty(networkCode);
                var hasId = !string.IsNullOrEmpty(networkId);

                // At least one of the two is needed. For example, an empty code with a set ID
                // gives hasCode false and hasId true, so the task registers by ID.
                if (hasCode | hasId)
                {
                    // An earlier pending re-registration is cancelled and its source disposed, so
                    // only the most recent expiry drives a retry.
                    _autoReRegisterCts?.Cancel();
                    _autoReRegisterCts?.Dispose();
                    // The source is linked to the manager's main cancellation source, so
                    // cancelling that source also cancels a pending re-registration.
                    _autoReRegisterCts = CancellationTokenSource.CreateLinkedTokenSource(
                        _cancellationTokenSource?.Token ?? CancellationToken.None);
                    var regToken = _autoReRegisterCts.Token;

                    _autoReRegisterTask = Task.Run(async () =>
                    {
                        try
                        {
                            // The task waits five seconds before registering. A cancellation
                            // during the wait throws OperationCanceledException, which the cancel
                            // branch below logs.
                            await Task.Delay(TimeSpan.FromSeconds(5), regToken);
                            if (regToken.IsCancellationRequested)
                            {
                                return;
                            }

                            Log.Information("Auto re-registering node (networkCode={Code}, networkId={Id})...",
                                networkCode ?? "(空)", networkId ?? "(空)");

                            // When both a code and an ID are present, the code takes priority.
                            if (hasCode)
                            {
                                await RegisterAsync(config.Control.ServerUrl, null, networkCode, null);
                            }
                            else
                            {
                                await RegisterAsync(config.Control.ServerUrl, networkId, null, null);
                            }

                            Log.Information("Auto re-registration completed");
                        }
                        catch (OperationCanceledException) when (regToken.IsCancellationRequested)
                        {
                            Log.Information("Auto re-registration canceled (NodeManager is stopping)");
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex, "Auto re-registration failed, degrading to regular reconnect retry");
                            // On failure, the auth-failed state and the retry counter are reset.
                            // The regular reconnect loop then starts fresh instead of treating the
                            // node as permanently failed.
                            _authenticationPermanentlyFailed = false;
                            Volatile.Write(ref _authFailedFlag, 0);
                            _retryCount = 0;
                            EnsureBackgroundReconnectRunning();
                        }
                    }, regToken);
                }
                else
                {
                    Log.Warning("Cannot auto re-register: neither LastNetworkCode nor NetworkId available, run the register command manually");
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to clear expired token configuration");
        }
    }

    /// <summary>
    /// Parses a node state change delivered as an offline message and applies it.
    /// </summary>
    private async Task HandleOfflineStateChangeAsync(string payloadJson)
    {
        try
        {
            using var document = JsonDocument.Parse(payloadJson);
            var root = document.RootElement;

            var statusText = root.TryGetProperty("status", out var statusElement) ? statusElement.GetString() : null;
            // A missing enabled property reads as false. A value that is not a JSON boolean makes
            // GetBoolean throw, and the catch below then drops the whole message.
            var enabled = root.TryGetProperty("enabled", out var enabledElement) && enabledElement.GetBoolean();
            var virtualIp = root.TryGetProperty("virtualIp", out var virtualIpElement)
                ? virtualIpElement.GetString() ?? string.Empty
                : string.Empty;
            var virtualIpv6 = root.TryGetProperty("virtualIpv6", out var virtualIpv6Element) ? virtualIpv6Element.GetString() : null;
            var reason = root.TryGetProperty("reason", out var reasonElement)
                ? reasonElement.GetString() ?? string.Empty
                : string.Empty;

            // Matching ignores surrounding whitespace and case, so " Online " becomes
            // NodeStatus.Online. A missing or unrecognised status becomes Unspecified.
            var status = statusText?.Trim().ToLowerInvariant() switch
            {
                "pending" => NodeStatus.Pending,
                "authorized" => NodeStatus.Authorized,
                "online" => NodeStatus.Online,
                "offline" => NodeStatus.Offline,
                "rejected" => NodeStatus.Rejected,
                _ => NodeStatus.Unspecified
            };

            // A missing IPv6 address is turned into an empty string, so both address fields of the
            // event always hold non-null text.
            var stateEvent = new NodeStateEvent
            {
                Status = status,
                Enabled = enabled,
                VirtualIp = virtualIp,
                VirtualIpv6 = virtualIpv6 ?? string.Empty,
                Reason = reason
            };

            await HandleRemoteNodeStateChangeAsync(stateEvent, false);
        }
        catch (Exception ex)
        {
            // Any failure while parsing or applying the message is logged together with the raw
            // payload and then swallowed, so the exception never reaches the caller.
            Log.Warning(ex, "[StateSub] failed to parse OfflineMessages state change payload: {Payload}", payloadJson);
        }
    }

    public async ValueTask DisposeAsync()
    {
        // Exchange returns the previous flag value, so only the first call goes on. Repeated or
        // concurrent calls return at once.
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
        {
            return;
        }

        // Each cleanup step has its own try block, so one failure still lets every later step run.
        try
        {
            // Re-registration is cancelled before StopAsync, so a delayed re-registration does not
            // start a new registration while the manager is stopping.
            _autoReRegisterCts?.Cancel();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error cancelling auto re-register CTS before StopAsync");
        }

        try
        {
            // StopAsync is awaited before the main cancellation source and all the locks are
            // disposed.
            await StopAsync();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error during StopAsync in DisposeAsync");
        }

        try
        {
            if (_autoReRegisterTask != null)
            {
                try
                {
                    // The task is awaited before its source is disposed, so it never runs against
                    // a disposed token. Its exceptions, including the expected cancellation, are
                    // ignored.
                    await _autoReRegisterTask;
                }
                catch { }
            }
            _autoReRegisterCts?.Dispose();
            _autoReRegisterCts = null;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing auto re-register task in DisposeAsync");
        }

        try
        {
            // The authorized state sync task follows the same order: cancel, await, dispose, then
            // clear the fields.
            _authorizedStateSyncCts?.Cancel();
            if (_authorizedStateSyncTask != null)
            {
                try
                {
                    await _authorizedStateSyncTask;
                }
                catch { }
            }
            _authorizedStateSyncCts?.Dispose();
            _authorizedStateSyncCts = null;
            _authorizedStateSyncTask = null;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing authorized state sync task in DisposeAsync");
        }

        try
        {
            _cancellationTokenSource?.Cancel();
            // The field is set to null before Dispose, so code that reads the field afterwards
            // sees null rather than a disposed source.
            var cts = _cancellationTokenSource;
            _cancellationTokenSource = null;
            cts?.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing CancellationTokenSource");
        }

        // Pending peer removals are cancelled here, after the main cancellation source has been
        // cancelled.
        CancelAllPendingPeerRemovals();

        try
        {
            _tokenRefreshExecuteLock.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing token refresh lock in DisposeAsync");
        }

        try
        {
            _operationLock.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing operation lock in DisposeAsync");
        }

        try
        {
            _networkChangeLock.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing network change lock in DisposeAsync");
        }

        try
        {
            _hardNatGate.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing hard NAT gate in DisposeAsync");
        }

        try
        {
            _syncConfigLock.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing sync config lock in DisposeAsync");
        }

        try
        {
            // Exchange takes the source out of the field atomically, so only this call cancels and
            // disposes it. Cancel on a source that was already disposed elsewhere is tolerated.
            var wakeCts = Interlocked.Exchange(ref _reconnectWakeCts, null);
            try { wakeCts?.Cancel(); }
            catch (ObjectDisposedException) { }
            wakeCts?.Dispose();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error disposing reconnect wake CTS in DisposeAsync");
        }

        GC.SuppressFinalize(this);
    }
}
