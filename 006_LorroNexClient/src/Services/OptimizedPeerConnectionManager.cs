/*
 * Queues connection requests for peers and runs them through a background reader that allows at
 * most maxConcurrentConnections attempts at once. UpdatePeerAsync records the peer's state and
 * writes a request to an unbounded channel. The single reader takes a semaphore slot and starts
 * ProcessConnectionAsync without awaiting it. That method tries each available strategy until one
 * succeeds and updates the shared PeerConnectionState. _activeAttempts allows one attempt per node
 * at a time, and a timer clears entries older than 10 minutes; DisposeAsync cancels the loop,
 * closes the channel and waits for the reader.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using LorroNex.Client.Services.Network.Strategies;
using LorroNex.Coordination.V1;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;

namespace LorroNex.Client.Services;

/// <summary>
/// Optimized peer connection manager with event-driven architecture and bounded concurrency
/// </summary>
public class OptimizedPeerConnectionManager : IAsyncDisposable
{
    private readonly NetworkManager _networkManager;
    private readonly ConnectionStrategyFactory _strategyFactory;
    /// <summary>
    /// Per-node state shared by callers and in-flight attempts; entries are changed in place, not
    /// replaced.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerConnectionState> _peerStates;
    /// <summary>
    /// A key's presence marks an attempt in progress for that node and blocks duplicates.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConnectionAttempt> _activeAttempts;
    /// <summary>
    /// The processing task is the single reader; any number of callers may write.
    /// </summary>
    private readonly Channel<ConnectionRequest> _connectionChannel;
    private readonly Task _processingTask;
    private readonly Timer _cleanupTimer;
    private readonly CancellationTokenSource _cts = new();
    private readonly int _maxConcurrentConnections;
    /// <summary>
    /// A slot is held from before an attempt starts until the finally in
    /// SafeProcessConnectionAsync.
    /// </summary>
    private readonly SemaphoreSlim _connectionSemaphore;
    private bool _disposed;

    public OptimizedPeerConnectionManager(
        NetworkManager networkManager,
        INatTraversalOrchestrator? orchestrator = null,
        DerpClient? derpClient = null,
        IPeerConnectionManager? peerConnectionManager = null,
        int maxConcurrentConnections = 10)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));

        // Strategies are built once here; the attempt loop runs whatever the factory's
        // GetAvailableStrategies returns, in that order.
        var strategies = new List<IConnectionStrategy>
        {
            new P2PDirectStrategy(networkManager, orchestrator),
            new PeerRelayStrategy(networkManager, orchestrator, peerConnectionManager, orchestrator?.GetAddressFamilySelector()), // PeerRelayStrategyにAddressFamilySelectorを渡す
            new DerpRelayStrategy(networkManager, derpClient, orchestrator?.GetDerpServerSelector(), null)
        };
        _strategyFactory = new ConnectionStrategyFactory(strategies);

        _peerStates = new ConcurrentDictionary<string, PeerConnectionState>();
        _activeAttempts = new ConcurrentDictionary<string, ConnectionAttempt>();

        _maxConcurrentConnections = maxConcurrentConnections;
        // A maxConcurrentConnections of zero or less makes this constructor throw, since
        // SemaphoreSlim requires a positive maximum.
        _connectionSemaphore = new SemaphoreSlim(maxConcurrentConnections, maxConcurrentConnections);

        _connectionChannel = Channel.CreateUnbounded<ConnectionRequest>(new UnboundedChannelOptions
        {
            SingleReader = true,
            SingleWriter = false
        });

        // The reader loop starts at construction, so requests can be queued as soon as the
        // constructor returns.
        _processingTask = Task.Run(ProcessConnectionRequestsAsync);

        // First cleanup runs one minute after construction and then every minute on a thread-pool
        // thread.
        _cleanupTimer = new Timer(CleanupExpiredAttempts, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
    }

    public async Task UpdatePeerAsync(PeerInfo peer)
    {
        // The update delegate changes the existing object in place; ConcurrentDictionary may call
        // it more than once under contention, which only repeats the same assignments.
        var state = _peerStates.AddOrUpdate(peer.NodeId,
            _ => new PeerConnectionState
            {
                Peer = peer,
                ConnectionMode = ConnectionMode.Unknown,
                AddedAt = DateTime.UtcNow
            },
            (_, existing) =>
            {
                existing.Peer = peer;
                existing.LastUpdatedAt = DateTime.UtcNow;
                return existing;
            });

        // Example: a Direct connection made 90 seconds ago skips the request; one made 3 minutes
        // ago, or a peer in Failed or Unknown mode, gets a request queued.
        if (state.ConnectionMode != ConnectionMode.Unknown &&
            state.ConnectionMode != ConnectionMode.Failed)
        {
            if (state.LastConnectedAt.HasValue &&
                DateTime.UtcNow - state.LastConnectedAt.Value < TimeSpan.FromMinutes(2))
            {
                Log.Debug("Peer {NodeId} already connected ({Mode}), skipping connection request",
                    peer.NodeId, state.ConnectionMode);
                return;
            }
        }

        // The channel is unbounded, so the write does not wait for space; it throws once
        // DisposeAsync has cancelled the token or completed the writer. Requests are read in write
        // order, and Priority is used here only for logging.
        await _connectionChannel.Writer.WriteAsync(new ConnectionRequest
        {
            NodeId = peer.NodeId,
            Priority = CalculatePriority(state)
        }, _cts.Token);
    }

    public async Task RemovePeerAsync(string nodeId)
    {
        if (_peerStates.TryRemove(nodeId, out var state))
        {
            // Removing the marker lets a new attempt for this id start; an attempt already past
            // its lookup keeps using the state object it holds.
            _activeAttempts.TryRemove(nodeId, out _);

            // The network manager is told only when the peer has a public key.
            if (!string.IsNullOrEmpty(state.Peer.PublicKey))
            {
                await _networkManager.RemovePeerAsync(state.Peer.PublicKey);
            }

            Log.Information("Removed peer {NodeId} from connection manager", nodeId);
        }
    }

    private async Task ProcessConnectionRequestsAsync()
    {
        // Completing the writer ends this loop normally; cancelling the token while waiting for
        // the next item throws out of the foreach, outside the try below, and ends the task that
        // way.
        await foreach (var request in _connectionChannel.Reader.ReadAllAsync(_cts.Token))
        {
            try
            {
                // Waiting here before starting the attempt means the loop stops reading while all
                // slots are busy, so pending requests stay in the channel.
                await _connectionSemaphore.WaitAsync(_cts.Token);

#pragma warning disable CS4014
                // Not awaited, so attempts run in parallel; SafeProcessConnectionAsync catches
                // every exception and returns the slot, so a fault cannot keep a slot held.
                SafeProcessConnectionAsync(request);
#pragma warning restore CS4014
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error processing connection request");
            }
        }
    }

    private async Task SafeProcessConnectionAsync(ConnectionRequest request)
    {
        try
        {
            await ProcessConnectionAsync(request);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Connection processing task exception (NodeId: {NodeId})", request.NodeId);
        }
        finally
        {
            try
            {
                // DisposeAsync can dispose the semaphore while attempts are still running, which
                // is why that exception is ignored.
                _connectionSemaphore.Release();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    private async Task ProcessConnectionAsync(ConnectionRequest request)
    {
        var nodeId = request.NodeId;
        var attempt = new ConnectionAttempt
        {
            AttemptId = Guid.NewGuid().ToString(),
            NodeId = nodeId,
            StartTime = DateTime.UtcNow
        };

        // The early return sits outside the try, so its finally does not remove the marker that
        // belongs to the attempt already running.
        if (!_activeAttempts.TryAdd(nodeId, attempt))
        {
            Log.Debug("Connection already in progress for {NodeId}", nodeId);
            return;
        }

        try
        {
            if (!_peerStates.TryGetValue(nodeId, out var state))
                return;

            // Example: requests at 0 s and 20 s for the same peer run once; one at 35 s proceeds.
            // The timestamp is set before any strategy runs, so a failing attempt also starts the
            // 30-second window.
            if (state.LastConnectionAttempt.HasValue &&
                DateTime.UtcNow - state.LastConnectionAttempt.Value < TimeSpan.FromSeconds(30))
            {
                return;
            }

            state.LastConnectionAttempt = DateTime.UtcNow;

            Log.Information("Attempting to connect to peer {NodeId} (Priority: {Priority})",
                nodeId, request.Priority);

            var strategies = _strategyFactory.GetAvailableStrategies();
            // Holds the latest strategy's result so the failure message comes from the last one
            // tried; it stays null when no strategy is available.
            ConnectionResult? result = null;

            foreach (var strategy in strategies)
            {
                attempt.AttemptedStrategies.Add(strategy.Name);

                // An exception here skips the remaining strategies and the failure bookkeeping;
                // only the catch below logs it.
                var strategyResult = await strategy.TryConnectAsync(state.Peer);
                result = strategyResult;

                if (strategyResult.Success)
                {
                    UpdateConnectionSuccess(state, strategy.Name, strategyResult.Endpoint ?? string.Empty);

                    attempt.Success = true;
                    attempt.SuccessfulStrategy = strategy.Name;
                    Log.Information("Successfully connected to {NodeId} using {Strategy} (Success rate: {Rate:F1}%)",
                        nodeId, strategy.Name, state.P2PSuccessRate);
                    return;
                }

                Log.Debug("Strategy {Strategy} failed for {NodeId}: {Error}",
                    strategy.Name, nodeId, strategyResult.ErrorMessage);
            }

            UpdateConnectionFailure(state, result?.ErrorMessage ?? "All strategies failed");

            attempt.Success = false;
            attempt.ErrorMessage = result?.ErrorMessage ?? "All strategies failed";

            Log.Warning("Failed to connect to {NodeId} after trying {StrategyCount} strategies",
                nodeId, attempt.AttemptedStrategies.Count);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error connecting to peer {NodeId}", nodeId);
        }
        finally
        {
            attempt.EndTime = DateTime.UtcNow;
            _activeAttempts.TryRemove(nodeId, out _);
        }
    }

    /// <summary>
    /// Example: Unknown mode with a 60% rate and no earlier attempt scores 10; Failed mode at 40%
    /// with the last attempt 6 minutes ago scores 5 + 3 = 8.
    /// </summary>
    private int CalculatePriority(PeerConnectionState state)
    {
        var priority = 0;
        if (state.ConnectionMode == ConnectionMode.Unknown) priority += 10;
        if (state.P2PSuccessRate < 50) priority += 5;
        if (state.LastConnectionAttempt.HasValue &&
            DateTime.UtcNow - state.LastConnectionAttempt.Value > TimeSpan.FromMinutes(5))
            priority += 3;
        return priority;
    }

    private void UpdateConnectionSuccess(PeerConnectionState state, string strategyName, string endpoint)
    {
        // An unrecognised strategy name maps to Unknown, so UpdatePeerAsync will not treat the
        // peer as already connected.
        state.ConnectionMode = MapStrategyToConnectionMode(strategyName);
        state.ConnectionSuccessCount++;
        // Resetting here means failures are counted only since the last success.
        state.FailedAttempts = 0;
        state.LastSuccessfulStrategy = strategyName;
        state.LastSuccessfulEndpoint = endpoint; // 記録する
        state.LastConnectedAt = DateTime.UtcNow;
        UpdateSuccessRate(state);
    }

    private void UpdateConnectionFailure(PeerConnectionState state, string errorMessage)
    {
        state.ConnectionMode = ConnectionMode.Failed;
        state.FailedAttempts++;
        state.LastErrorMessage = errorMessage;
        UpdateSuccessRate(state);
    }

    /// <summary>
    /// The rate counts a success by any strategy, relay ones included. Example: 3 successes then 2
    /// failures give 3/5 = 60%; the next success resets failures, giving 4/4 = 100%.
    /// </summary>
    private void UpdateSuccessRate(PeerConnectionState state)
    {
        var totalAttempts = state.ConnectionSuccessCount + state.FailedAttempts;
        if (totalAttempts > 0)
        {
            state.P2PSuccessRate = (state.ConnectionSuccessCount / (double)totalAttempts) * 100;
        }
    }

    /// <summary>
    /// Each name must match a strategy's Name exactly for the mode to be recorded.
    /// </summary>
    private ConnectionMode MapStrategyToConnectionMode(string strategyName) => strategyName switch
    {
        "P2P-Direct" => ConnectionMode.Direct,
        "Peer-Relay" => ConnectionMode.PeerRelay,
        "TURN-Relay" => ConnectionMode.TurnRelay,
        "DERP-Relay" => ConnectionMode.Derp,
        "WireGuard-Fallback" => ConnectionMode.Fallback,
        _ => ConnectionMode.Unknown
    };

    /// <summary>
    /// Drops markers older than 10 minutes so a hung attempt cannot block new ones for that node
    /// indefinitely; the hung task itself keeps running.
    /// </summary>
    private void CleanupExpiredAttempts(object? state)
    {
        var cutoff = DateTime.UtcNow.AddMinutes(-10);
        var expiredAttempts = _activeAttempts
            .Where(x => x.Value.StartTime < cutoff)
            .Select(x => x.Key)
            .ToList();
        foreach (var nodeId in expiredAttempts)
        {
            _activeAttempts.TryRemove(nodeId, out _);
            Log.Debug("Cleaned up expired connection attempt for {NodeId}", nodeId);
        }
    }

    public PeerConnectionState? GetPeerState(string nodeId)
        => _peerStates.TryGetValue(nodeId, out var state) ? state : null;

    public IReadOnlyCollection<PeerConnectionState> GetAllPeerStates()
        => _peerStates.Values.ToList();

    public OptimizedP2PStatistics GetP2PStatistics()
    {
        var peers = _peerStates.Values.ToList();
        var totalPeers = peers.Count;

        // Returning early avoids Average, which throws on an empty sequence.
        if (totalPeers == 0)
        {
            return new OptimizedP2PStatistics();
        }

        // Peers in PeerRelay or TurnRelay mode fall into none of the mode counts, so the counts
        // can sum to less than TotalPeers.
        return new OptimizedP2PStatistics
        {
            TotalPeers = totalPeers,
            DirectConnections = peers.Count(s => s.ConnectionMode == ConnectionMode.Direct),
            DerpConnections = peers.Count(s => s.ConnectionMode == ConnectionMode.Derp),
            FallbackConnections = peers.Count(s => s.ConnectionMode == ConnectionMode.Fallback),
            FailedConnections = peers.Count(s => s.ConnectionMode == ConnectionMode.Failed),
            UnknownConnections = peers.Count(s => s.ConnectionMode == ConnectionMode.Unknown),
            AverageSuccessRate = peers.Average(s => s.P2PSuccessRate),
            ActiveConnectionAttempts = _activeAttempts.Count,
            QueueLength = _connectionChannel.Reader.Count
        };
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed)
            return;

        _disposed = true;

        // Cancelling first stops the reader's waits on the channel and semaphore; completing the
        // writer makes later UpdatePeerAsync writes fail.
        _cts.Cancel();

        _connectionChannel.Writer.Complete();

        _cleanupTimer.Dispose();

        // Disposed before in-flight attempts finish, which is why SafeProcessConnectionAsync
        // tolerates ObjectDisposedException on release.
        _connectionSemaphore.Dispose();

        try
        {
            // Waits up to 10 seconds; a timeout, or the cancellation that ended the loop, surfaces
            // here as an exception and is only logged.
            await _processingTask.WaitAsync(TimeSpan.FromSeconds(10));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error waiting for connection processing task completion");
        }

        _cts.Dispose();
        Log.Information("Optimized peer connection manager disposed");
    }
}

/// <summary>
/// Snapshot built by GetP2PStatistics; every field is zero when no peers are tracked.
/// </summary>
public class OptimizedP2PStatistics
{
    public int TotalPeers { get; set; }
    public int DirectConnections { get; set; }
    public int DerpConnections { get; set; }
    public int FallbackConnections { get; set; }
    public int FailedConnections { get; set; }
    public int UnknownConnections { get; set; }
    public double AverageSuccessRate { get; set; }
    public int ActiveConnectionAttempts { get; set; }
    public int QueueLength { get; set; }
}

/// <summary>
/// Same counters as OptimizedP2PStatistics without UnknownConnections and QueueLength.
/// </summary>
public class P2PStatistics
{
    public int TotalPeers { get; set; }
    public int DirectConnections { get; set; }
    public int DerpConnections { get; set; }
    public int FallbackConnections { get; set; }
    public int FailedConnections { get; set; }
    public double AverageSuccessRate { get; set; }
    public int ActiveConnectionAttempts { get; set; }
}
