/*
 * Opens a server-streaming node-state subscription on the coordination client and hands it to a
 * loop task running on the thread pool. Nothing starts if the manager is disposed, the node token
 * is empty, the client is null or a previous loop is still running. A finished loop's call and
 * token source are disposed first, and start failures are logged, not thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Claims;
using System.Security.Principal;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Polly;
using Serilog;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using LorroNex.Shared;

namespace LorroNex.Client.Services
{
    public partial class NodeManager : INodeManager, IAsyncDisposable
    {
        private async Task StartNodeStateSubscriptionAsync(ClientConfig config)
        {
            // A nonzero value means disposal has begun; Volatile.Read makes a write from another
            // thread visible here.
            if (Volatile.Read(ref _disposed) != 0)
            {
                return;
            }

            var nodeToken = config.Control.NodeToken;
            if (string.IsNullOrEmpty(nodeToken))
            {
                Log.Debug("[StateSub] NodeToken missing, skipping subscription start");
                return;
            }

            if (_coordinationClient == null)
            {
                Log.Debug("[StateSub] coordination client not ready, skipping subscription start");
                return;
            }

            // Starting again here would replace the call and token source fields of the running
            // subscription.
            if (_nodeStateSubscriptionLoopTask != null && !_nodeStateSubscriptionLoopTask.IsCompleted)
            {
                Log.Debug("[StateSub] active subscription exists, skipping duplicate start");
                return;
            }

            // Each leftover resource is disposed in its own try, so a failing dispose neither
            // stops the other nor blocks the restart.
            if (_nodeStateSubscriptionLoopTask != null && _nodeStateSubscriptionLoopTask.IsCompleted)
            {
                try
                {
                    _nodeStateSubscriptionCall?.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[StateSub] error cleaning up residual call");
                }
                _nodeStateSubscriptionCall = null;
                try
                {
                    _nodeStateSubscriptionCts?.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[StateSub] error cleaning up residual CTS");
                }
                _nodeStateSubscriptionCts = null;
                _nodeStateSubscriptionLoopTask = null;
            }

            try
            {
                // The call gets CancellationToken.None, so cancelling the token source created
                // below does not cancel this call directly.
                var call = _coordinationClient.SubscribeNodeStateAsync(
                    new SubscribeNodeStateRequest { NodeToken = nodeToken },
                    CancellationToken.None);
                if (call == null)
                {
                    Log.Warning("[StateSub] SubscribeNodeStateAsync returned null, not starting subscription loop");
                    return;
                }
                // Both fields are assigned before Task.Run, so they already hold these values when
                // the loop task begins.
                _nodeStateSubscriptionCall = call;
                _nodeStateSubscriptionCts = new CancellationTokenSource();
                _nodeStateSubscriptionLoopTask = Task.Run(RunNodeStateSubscriptionLoopAsync);
                Log.Information("[StateSub] node state subscription started");
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so callers always see this method complete.
                Log.Warning(ex, "[StateSub] failed to start node state subscription, path C still backstops");
            }

            // Nothing else is awaited, so the method runs synchronously and returns a completed
            // task.
            await Task.CompletedTask;
        }
    }
}
