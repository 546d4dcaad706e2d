/*
 * Shuts a node down in an order that matters. A cheap duplicate check runs first, then the call is
 * serialized through _operationLock, and the user's connect intent is cleared unless a one-shot
 * preserve flag was set. Background work is cancelled and given a bounded wait, and each component
 * is then detached from its events and stopped or disposed one by one. Failures inside this
 * sequence are logged and counted rather than rethrown, and the node ends in the Offline status.
 * StopNodeStateSubscriptionAsync is one of those teardown steps and can also be called on its own.
 */
using System.Net.Sockets;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Models;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Client.Models.NodeStatus;

namespace LorroNex.Client.Services;

/// <summary>
/// 节点管理器实现
/// 负责管理节点的整体运行状态，协调各个组件
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// The _isStopping flag is true while teardown runs and is reset in a finally block, so it goes
    /// back to false even if something escapes.
    /// </summary>
    public async Task StopAsync()
    {
        // Lets a redundant stop return without touching the lock, so it never waits up to 60
        // seconds behind another Start or Stop.
        if (IsStopFastPathDeduplicable())
        {
            Log.Debug("Node already stopped or stopping");
            return;
        }

        // A timeout throws instead of continuing unlocked. The try/finally that releases the lock
        // starts only after the wait succeeds, so a failed wait never releases a lock it does not
        // hold.
        if (!await _operationLock.WaitAsync(TimeSpan.FromSeconds(60)))
        {
            throw new InvalidOperationException("无法获取节点操作锁，另一个 Start/Stop 操作正在进行中，请稍后再试");
        }
        try
        {
            // Checked again because another stop may have finished while this call was waiting for
            // the lock.
            if (IsStopFastPathDeduplicable())
            {
                Log.Debug("Post-lock recheck: node already stopped or stopping");
                return;
            }

            Volatile.Write(ref _isStopping, true);
            // Exchange reads and clears the preserve flag in one step, so it applies to exactly
            // one stop. When it was 0, the connect intent is cleared. When it was set, the intent
            // survives and auto-connect can resume later.
            if (Interlocked.Exchange(ref _preserveIntentOnNextStop, 0) == 0)
            {
                Interlocked.Exchange(ref _userWantsConnected, 0);
            }
            else
            {
                Log.Information("[StopAsync] preserve user intent (auto teardown due to authorization rollback), auto-connect will resume after re-approval");
            }
            // The WireGuard up state and the internal running flag are reset before any component
            // is touched.
            _wireguardUpSinceUtc = DateTime.MinValue;
            Volatile.Write(ref _isWireguardUp, false);
            Interlocked.Exchange(ref _coreInternalRunning, 0);
            try
            {
                Log.Information("Stopping node...");

                // Cancelling first lets the background loops see cancellation before their tasks
                // are awaited below.
                try { _cancellationTokenSource?.Cancel(); }
                catch (ObjectDisposedException) { Log.Debug("CancellationTokenSource already disposed"); }
                catch (Exception ex) { Log.Debug(ex, "Error canceling CancellationTokenSource"); }

                try
                {
                    // The field is copied to a local so the awaited task cannot change underneath.
                    // WhenAny with a 5 second delay bounds the wait and does not rethrow the
                    // task's own exception. With the two similar waits after it, this can add up
                    // to about 15 seconds in the worst case.
                    var bgTask = _backgroundReconnectTask;
                    if (bgTask != null && !bgTask.IsCompleted)
                    {
                        try { await Task.WhenAny(bgTask, Task.Delay(TimeSpan.FromSeconds(5))); }
                        catch (Exception ex) { Log.Debug(ex, "Error waiting for background reconnect task completion"); }
                    }
                }
                catch (Exception ex) { Log.Debug(ex, "Error waiting for background reconnect task"); }

                try
                {
                    var tokenRefresh = _tokenRefreshTask;
                    if (tokenRefresh != null && !tokenRefresh.IsCompleted)
                    {
                        try { await Task.WhenAny(tokenRefresh, Task.Delay(TimeSpan.FromSeconds(5))); }
                        catch (Exception ex) { Log.Debug(ex, "Error waiting for token refresh task completion"); }
                    }
                }
                catch (Exception ex) { Log.Debug(ex, "Error waiting for token refresh task"); }

                try
                {
                    var derpListRefresh = _derpListRefreshTask;
                    if (derpListRefresh != null && !derpListRefresh.IsCompleted)
                    {
                        await Task.WhenAny(derpListRefresh, Task.Delay(TimeSpan.FromSeconds(5)));
                    }
                }
                catch (Exception ex) { Log.Debug(ex, "Error waiting for DERP list refresh task"); }

                // Collects failures from the component teardown below. Only their count is logged
                // at the end; none are rethrown to the caller.
                List<Exception>? shutdownErrors = new();
                if (_heartbeatStream != null)
                {
                    try
                    {
                        // The handler is detached before disposal so that a disconnect raised
                        // while the stream shuts down does not reach OnHeartbeatDisconnected.
                        _heartbeatStream.HeartbeatDisconnected -= OnHeartbeatDisconnected;
                        await _heartbeatStream.DisposeAsync();
                    }
                    catch (Exception ex)
                    {
                        shutdownErrors.Add(ex);
                        Log.Debug(ex, "Error disposing heartbeat stream");
                    }
                    // Cleared even when disposal failed, so a later stop does not try to dispose
                    // it again.
                    _heartbeatStream = null;
                }
                try
                {
                    await StopNodeStateSubscriptionAsync();
                }
                catch (Exception ex)
                {
                    shutdownErrors.Add(ex);
                    Log.Debug(ex, "Error stopping node state subscription");
                }
                try
                {
                    // Cancels the sync loop, waits at most 2 seconds, then disposes and clears
                    // both the CTS and the task. Errors from the wait itself are ignored.
                    _authorizedStateSyncCts?.Cancel();
                    if (_authorizedStateSyncTask != null)
                    {
                        try { await Task.WhenAny(_authorizedStateSyncTask, Task.Delay(TimeSpan.FromSeconds(2))); }
                        catch { }
                    }
                    _authorizedStateSyncCts?.Dispose();
                    _authorizedStateSyncCts = null;
                    _authorizedStateSyncTask = null;
                }
                catch (Exception ex)
                {
                    shutdownErrors.Add(ex);
                    Log.Debug(ex, "Error stopping the Authorized state sync loop");
                }
                // Event handlers are removed, then the queue is stopped before it is disposed. The
                // field itself is not cleared here.
                if (_offlineMessageQueue != null)
                {
                    try
                    {
                        _offlineMessageQueue.OfflineMessageReceived -= OnOfflineMessageReceived;
                        _offlineMessageQueue.ConfigSyncRequired -= OnConfigSyncRequired;
                        await _offlineMessageQueue.StopAsync();
                        await _offlineMessageQueue.DisposeAsync();
                    }
                    catch (Exception ex)
                    {
                        shutdownErrors.Add(ex);
                        Log.Debug(ex, "Error stopping offline message queue");
                    }
                }
                if (_peerConnectionManager != null)
                {
                    try { _peerConnectionManager.Dispose(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disposing peer connection manager"); }
                    _peerConnectionManager = null;
                }
                if (_smartPathSelector != null)
                {
                    try { _smartPathSelector.Dispose(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disposing smart path selector"); }
                    _smartPathSelector = null;
                }
                // The started flag is reset together with clearing the relay field, even if
                // StopAsync threw.
                if (_derpPacketRelay != null)
                {
                    try
                    {
                        await _derpPacketRelay.StopAsync();
                    }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error stopping DERP packet forwarder"); }
                    _derpPacketRelay = null;
                    Interlocked.Exchange(ref _derpForwarderStarted, 0);
                }
                // The TCP and WebSocket services are unhooked and stopped, but their fields are
                // kept rather than set to null.
                if (_tcpTransportService != null)
                {
                    try { _tcpTransportService.PacketReceived -= OnTcpPacketReceived; _tcpTransportService.ConnectionClosed -= OnTcpConnectionClosed; _tcpTransportService.Stop(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error stopping TCP transport service"); }
                }
                if (_webSocketTransportService != null)
                {
                    try { _webSocketTransportService.PacketReceived -= OnWebSocketPacketReceived; _webSocketTransportService.Disconnect(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error stopping WebSocket transport service"); }
                }
                // After the client is disposed, ExitNodeService is given null so it no longer
                // holds the old client. A failure there is logged but not counted.
                if (_derpClient != null)
                {
                    try { _derpClient.MessageReceived -= OnDerpMessageReceived; _derpClient.ConnectionChanged -= OnDerpConnectionChanged; _derpClient.PeerGone -= OnDerpPeerGone; await _derpClient.DisposeAsync(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disconnecting DERP client"); }
                    _derpClient = null;
                    try
                    {
                        _exitNodeService.SetDerpClient(null);
                    }
                    catch (Exception ex) { Log.Debug(ex, "Failed to clear DERP client reference in ExitNodeService during shutdown"); }
                }
                if (_magicDnsService != null)
                {
                    try { await _magicDnsService.DisposeAsync(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error stopping MagicDNS"); }
                    _magicDnsService = null;
                }
                // The interface is deleted before the manager is disposed. The route cache is
                // reset whether or not the delete succeeded.
                if (_networkManager != null)
                {
                    try { await _networkManager.DeleteInterfaceAsync(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error deleting network interface"); }
                    ResetCrossNetworkRouteCache("interface deleted on stop");
                    try { _networkManager.Dispose(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disposing network manager"); }
                    _networkManager = null;
                }
                if (_connectionQualityMonitor != null)
                {
                    try { _connectionQualityMonitor.Dispose(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disposing connection quality monitor"); }
                    _connectionQualityMonitor = null;
                }
                // Handler removal, StopMonitoring and an optional IDisposable dispose share one
                // try block, so a throw in an earlier step skips the later ones.
                if (_networkChangeDetector != null)
                {
                    try
                    {
                        _networkChangeDetector.NetworkChanged -= OnSystemNetworkChanged;
                        _networkChangeDetector.StopMonitoring();
                        (_networkChangeDetector as IDisposable)?.Dispose();
                    }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disposing network change detector"); }
                    _networkChangeDetector = null;
                }
                if (_proactiveQualityCheckTimer != null)
                {
                    try { _proactiveQualityCheckTimer.Dispose(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); }
                    _proactiveQualityCheckTimer = null;
                }
                // The client is only disconnected here; the field is cleared further down.
                if (_coordinationClient != null)
                {
                    try { await _coordinationClient.DisconnectAsync(); }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disconnecting coordination client"); }
                }
                // Disabling runs only when an exit node is actually in use.
                if (_exitNodeService != null && _exitNodeService.IsUsingExitNode)
                {
                    try
                    {
                        await _exitNodeService.DisableExitNodeAsync();
                        Log.Information("Exit node disabled");
                    }
                    catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error disabling exit node"); }
                }
                try
                {
                    await CleanupFirewallAsync();
                }
                catch (Exception ex) { shutdownErrors.Add(ex); Log.Debug(ex, "Error cleaning up firewall rules"); }
                // The count and a copy of the routes are each taken under the lock. Removal runs
                // on the copy outside the lock because C# does not allow await inside a lock
                // block.
                int crossRouteCount;
                lock (_crossNetworkRoutesLock)
                {
                    crossRouteCount = _crossNetworkRoutes.Count;
                }
                if (crossRouteCount > 0)
                {
                    List<string> routeSnapshot;
                    lock (_crossNetworkRoutesLock)
                    {
                        routeSnapshot = _crossNetworkRoutes.ToList();
                    }
                    // Each failed removal is logged and skipped, not counted. The set is cleared
                    // afterwards no matter how many removals failed.
                    foreach (var route in routeSnapshot)
                    {
                        try
                        {
                            await _routingService.RemoveVirtualNetworkRouteAsync(route);
                            Log.Debug("Removed cross-network route during shutdown: {Route}", route);
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "Failed to remove cross-network route during shutdown: {Route}", route);
                        }
                    }
                    lock (_crossNetworkRoutesLock)
                    {
                        _crossNetworkRoutes.Clear();
                    }
                }
                // Event handlers and pending removal work are dropped, and the per-peer caches are
                // emptied, so a later start begins with no leftover peer state.
                _wireGuardService.PeerAdded -= OnWireGuardPeerAdded;
                CancelAllPendingPeerRemovals();
                if (_orchestrator != null)
                {
                    _orchestrator.TransportModeChanged -= OnTransportModeChanged;
                    _orchestrator.AddressFamilyChanged -= OnAddressFamilyChanged;
                }
                _lastEndpointReselectionTime.Clear();
                _peerEndpointQualities.Clear();
                _peerGoneTimestamps.Clear();
                // Exchange takes the source out of the field atomically and cancels it a second
                // time. It is not disposed here.
                var cts = Interlocked.Exchange(ref _cancellationTokenSource, null);
                try { cts?.Cancel(); }
                catch (Exception ex) { Log.Debug(ex, "Error canceling CancellationTokenSource during stop"); }
                _networkManager = null;
                _coordinationClient = null;
                // Offline is set only after every teardown step above has run.
                SetStatus(NodeStatus.Offline);
                if (shutdownErrors.Count > 0)
                {
                    Log.Warning("{Count} non-fatal errors during node shutdown", shutdownErrors.Count);
                }
                Log.Information("Node stopped");
            }
            finally
            {
                // Runs even if teardown throws, so the node is never left marked as stopping.
                Volatile.Write(ref _isStopping, false);
            }
        }
        finally
        {
            // Reached only after the wait succeeded, so each Release matches exactly one
            // acquisition.
            _operationLock.Release();
        }
    }

    /// <summary>
    /// Cancels the token first so the subscription loop sees cancellation, then disposes the call,
    /// waits up to 2 seconds for the loop, and clears the fields. Calling it again finds everything
    /// null and does nothing.
    /// </summary>
    public async Task StopNodeStateSubscriptionAsync()
    {
        try { _nodeStateSubscriptionCts?.Cancel(); }
        catch (Exception ex) { Log.Debug(ex, "[StateSub] Error cancelling subscription CTS"); }
        // The call is cleared only when Dispose succeeds. A failed disposal leaves the field set
        // and is logged as a warning.
        try { _nodeStateSubscriptionCall?.Dispose(); _nodeStateSubscriptionCall = null; }
        catch (Exception ex) { Log.Warning(ex, "[StateSub] error disposing subscription call"); }
        var loop = _nodeStateSubscriptionLoopTask;
        if (loop != null)
        {
            try { await Task.WhenAny(loop, Task.Delay(TimeSpan.FromSeconds(2))); }
            catch (Exception ex) { Log.Debug(ex, "[StateSub] Error waiting for subscription loop task"); }
        }
        _nodeStateSubscriptionLoopTask = null;
        // The token source is disposed only after the bounded wait, so the loop can finish
        // observing cancellation before its token source goes away.
        _nodeStateSubscriptionCts?.Dispose();
        _nodeStateSubscriptionCts = null;
    }
}
