/*
 * Tracks peers by last-seen time and decides whether the client has entered or left a partition. A
 * background loop started by Start classifies peers as online or offline every 10 seconds.
 * RegisterPeer and UpdatePeerLastSeen feed the shared dictionaries, and the monitor reads them,
 * switches state under _lock, logs a report and raises PartitionStateChanged on a transition. On
 * detection the online peers are snapshotted. Recovery compares the current online peers against
 * that snapshot, then refreshes the snapshot peers' timestamps. StopAsync must finish before Start
 * can launch a new loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Serilog;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// Polls peer last-seen times every 10 seconds. A peer silent for more than 5 minutes counts as
/// offline. A partition is declared when at least half of the registered peers, and at least two,
/// are offline. It ends once every peer that was still online at detection is online again and
/// the offline peers no longer meet the partition condition.
/// </summary>
public class NetworkPartitionManager
{
    private readonly ConfigService _configService;
    private CancellationTokenSource? _monitorCts;
    private Task? _monitorTask;
    /// <summary>
    /// Volatile so readers outside the monitor loop see the latest value without taking _lock; it
    /// holds the enum's default value until the first transition.
    /// </summary>
    private volatile NetworkPartitionState _currentState;
    /// <summary>
    /// Copy of the node ids that were online when the partition was detected; null whenever the
    /// state is not Partitioned.
    /// </summary>
    private List<string>? _partitionPeers;
    private DateTime? _partitionDetectedAt;
    /// <summary>
    /// Filled only by RegisterPeer; its count is the denominator of the offline ratio and it is the
    /// lookup for merge and GetOnlinePeersInPartition.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerInfo> _knownPeers = new();
    /// <summary>
    /// Written by the registration, update and merge methods but read only for debug logging in
    /// ReportPartitionStateAsync; the online/offline split never consults it.
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerAvailabilityStatus> _peerStatus = new();
    /// <summary>
    /// Source of the online/offline split; UpdatePeerLastSeen can add ids here that RegisterPeer
    /// never put in _knownPeers.
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _lastSeenPeers = new();
    /// <summary>
    /// Guards the state, snapshot and detection time together so GetPartitionReport never sees them
    /// half-updated.
    /// </summary>
    private readonly object _lock = new();

    public bool IsRunning => _monitorTask != null && !_monitorTask.IsCompleted;
    public NetworkPartitionState CurrentState => _currentState;
    public bool IsInPartition => _currentState == NetworkPartitionState.Partitioned;
    /// <summary>
    /// Returns a copy so callers cannot change the snapshot the recovery check compares against.
    /// </summary>
    public List<string>? PartitionPeers => _partitionPeers != null ? new List<string>(_partitionPeers) : null;

    public event EventHandler<PartitionStateChangedEventArgs>? PartitionStateChanged;

    public NetworkPartitionManager(ConfigService configService)
    {
        _configService = configService;
    }

    public void Start()
    {
        // A second call while the loop runs is ignored; after StopAsync clears the task, Start
        // creates a fresh token source and loop.
        if (IsRunning)
        {
            return;
        }

        Log.Information("Starting network partition manager...");

        _monitorCts = new CancellationTokenSource();
        _monitorTask = Task.Run(async () =>
        {
            while (!_monitorCts.Token.IsCancellationRequested)
            {
                // An exception from one pass is logged and the loop still waits and polls again,
                // so a single failure does not end monitoring.
                try
                {
                    await MonitorPartitionStateAsync();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error in partition monitor loop");
                }

                try
                {
                    // Passing the token lets StopAsync interrupt the 10-second wait at once
                    // instead of letting it run out.
                    await Task.Delay(TimeSpan.FromSeconds(10), _monitorCts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }, _monitorCts.Token);

        Log.Information("Network partition manager started");
    }

    public async Task StopAsync()
    {
        if (!IsRunning)
        {
            return;
        }

        Log.Information("Stopping network partition manager...");

        if (_monitorCts != null)
        {
            _monitorCts.Cancel();
            if (_monitorTask != null)
            {
                try
                {
                    // Waits at most 10 seconds; WhenAny does not rethrow the loop's exception, and
                    // if the loop is still running the manager drops its reference anyway.
                    await Task.WhenAny(_monitorTask, Task.Delay(TimeSpan.FromSeconds(10)));
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error waiting for monitor task to complete");
                }
            }
            // Clearing these fields makes IsRunning false so a later Start can begin again.
            _monitorCts.Dispose();
            _monitorCts = null;
            _monitorTask = null;
        }

        Log.Information("Network partition manager stopped");
    }

    public void RegisterPeer(PeerInfo peer)
    {
        // Registering again with the same NodeId replaces the stored info and marks it just seen,
        // so the peer counts as online on the next pass.
        _knownPeers[peer.NodeId] = peer;
        _lastSeenPeers[peer.NodeId] = DateTime.UtcNow;
        _peerStatus[peer.NodeId] = PeerAvailabilityStatus.Online;
    }

    public void UpdatePeerLastSeen(string nodeId)
    {
        // Refreshes the timestamp the monitor uses; an id never passed to RegisterPeer is still
        // tracked here and in the status map, but not in _knownPeers.
        _lastSeenPeers[nodeId] = DateTime.UtcNow;
        _peerStatus[nodeId] = PeerAvailabilityStatus.Online;
    }

    public void MarkPeerOffline(string nodeId)
    {
        // Changes only the status map, so the peer still counts as online until its last-seen time
        // is more than 5 minutes old.
        _peerStatus[nodeId] = PeerAvailabilityStatus.Offline;
    }

    private async Task MonitorPartitionStateAsync()
    {
        var now = DateTime.UtcNow;
        var config = _configService.Config;
        // Example: a peer last seen 5 min 30 s ago lands in offlinePeers; one seen exactly 5
        // minutes ago does not, since the comparison is strictly greater.
        var partitionTimeout = TimeSpan.FromMinutes(5);

        var onlinePeers = new List<string>();
        var offlinePeers = new List<string>();

        foreach (var kvp in _lastSeenPeers)
        {
            var nodeId = kvp.Key;
            var lastSeen = kvp.Value;

            if (now - lastSeen > partitionTimeout)
            {
                offlinePeers.Add(nodeId);
            }
            else
            {
                onlinePeers.Add(nodeId);
            }
        }

        // Captured before the branch so a transition made by either handler is detected and
        // announced below.
        var previousState = _currentState;

        // Only one branch runs per pass, so detection and recovery cannot both happen in the same
        // 10-second cycle.
        if (IsInPartition)
        {
            if (CheckPartitionRecovery(onlinePeers))
            {
                await HandlePartitionRecoveryAsync();
            }
        }
        else
        {
            if (CheckPartitionDetected(offlinePeers, onlinePeers))
            {
                await HandlePartitionDetectedAsync(onlinePeers);
            }
        }

        if (_currentState != previousState)
        {
            // Raised on the monitor's thread after the handlers finish; on detection the args
            // carry the manager's own snapshot list rather than a copy, and on recovery they carry
            // null.
            PartitionStateChanged?.Invoke(this, new PartitionStateChangedEventArgs
            {
                OldState = previousState,
                NewState = _currentState,
                PartitionPeers = _partitionPeers
            });
        }
    }

    private bool CheckPartitionDetected(List<string> offlinePeers, List<string> onlinePeers)
    {
        var config = _configService.Config;
        // The ratio divides by the number of registered peers, while the offline list comes from
        // the last-seen map.
        var totalPeers = _knownPeers.Count;
        var offlineRatio = totalPeers > 0 ? (double)offlinePeers.Count / totalPeers : 0;

        if (totalPeers == 0)
        {
            return false;
        }

        // Example: 4 registered with 2 offline gives 0.5 and a count of 2, so a partition; 3
        // registered with 1 offline fails both tests; 1 registered and offline fails the count of
        // two.
        if (offlineRatio >= 0.5 && offlinePeers.Count >= 2)
        {
            return true;
        }

        return false;
    }

    private bool CheckPartitionRecovery(List<string> onlinePeers)
    {
        if (!IsInPartition || _partitionPeers == null)
        {
            return false;
        }

        // An empty snapshot satisfies All, so if no peer was online at detection only the
        // offline check decides when the partition clears.
        if (!_partitionPeers.All(nodeId => onlinePeers.Contains(nodeId)))
        {
            return false;
        }

        // Rebuilds the offline set from the current last-seen keys, then clears the partition only
        // if the detection rule would no longer fire.
        var offlinePeers = _lastSeenPeers.Keys.Where(nodeId => !onlinePeers.Contains(nodeId)).ToList();
        return !CheckPartitionDetected(offlinePeers, onlinePeers);
    }

    private async Task HandlePartitionDetectedAsync(List<string> onlinePeers)
    {
        Log.Warning("Network partition detected! Remaining peers: {Count}", onlinePeers.Count);

        lock (_lock)
        {
            _currentState = NetworkPartitionState.Partitioned;
            // Copies the list so later passes, which build new lists, cannot alter the snapshot.
            _partitionPeers = new List<string>(onlinePeers);
            _partitionDetectedAt = DateTime.UtcNow;
        }

        // Called outside the lock since await is not allowed inside a lock block; the report
        // re-reads state under the lock itself.
        await ReportPartitionStateAsync(NetworkPartitionState.Partitioned, _partitionPeers);
    }

    private async Task HandlePartitionRecoveryAsync()
    {
        Log.Information("Network partition recovered!");

        List<string>? peersToRestore;

        lock (_lock)
        {
            // The snapshot is copied before being cleared so MergePartitionAsync still knows which
            // peers to refresh.
            peersToRestore = _partitionPeers != null ? new List<string>(_partitionPeers) : null;
            _currentState = NetworkPartitionState.Connected;
            _partitionPeers = null;
            _partitionDetectedAt = null;
        }

        await ReportPartitionStateAsync(NetworkPartitionState.Connected, null);

        // Runs after the Connected report, so that report's counts reflect the state before
        // timestamps are refreshed.
        await MergePartitionAsync(peersToRestore);
    }

    /// <summary>
    /// Only logs: per-peer status at debug level, then a summary taken from GetPartitionReport; any
    /// exception is logged rather than thrown.
    /// </summary>
    public async Task ReportPartitionStateAsync(NetworkPartitionState state, List<string>? partitionPeers)
    {
        Log.Information("Reporting partition state: {State}, Peers: {PeerCount}",
            state, partitionPeers?.Count ?? 0);

        try
        {
            if (partitionPeers != null && partitionPeers.Count > 0)
            {
                foreach (var nodeId in partitionPeers)
                {
                    if (_peerStatus.TryGetValue(nodeId, out var status))
                    {
                        Log.Debug("Peer {NodeId} status during partition report: {Status}", nodeId, status);
                    }
                }
            }

            var report = GetPartitionReport();

            Log.Information("Partition report: State={State}, Known={Known}, Online={Online}, PartitionPeers={PartitionCount}",
                report.CurrentState,
                report.KnownPeersCount,
                report.OnlinePeersCount,
                report.PartitionPeers.Count);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error reporting partition state");
        }
    }

    private async Task MergePartitionAsync(List<string>? peersToRestore)
    {
        Log.Information("Merging network partition...");

        try
        {
            // Null when recovery ran with no snapshot; then nothing is restored.
            if (peersToRestore != null)
            {
                foreach (var nodeId in peersToRestore)
                {
                    // Ids not present in _knownPeers are skipped.
                    if (_knownPeers.TryGetValue(nodeId, out var peer))
                    {
                        // Stamping these peers as just seen keeps them online for at least the
                        // next 5 minutes, whatever their earlier timestamp.
                        _lastSeenPeers[nodeId] = DateTime.UtcNow;
                        _peerStatus[nodeId] = PeerAvailabilityStatus.Online;
                        Log.Debug("Restored peer {NodeId} after partition merge", nodeId);
                    }
                }
            }

            Log.Information("Network partition merged successfully, restored {Count} peers", peersToRestore?.Count ?? 0);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error merging network partition");
        }
    }

    public List<PeerInfo> GetOnlinePeersInPartition()
    {
        // Reads _partitionPeers without the lock; outside a partition it returns an empty list
        // rather than null.
        if (!IsInPartition || _partitionPeers == null)
        {
            return new List<PeerInfo>();
        }

        var result = new List<PeerInfo>();
        foreach (var nodeId in _partitionPeers)
        {
            if (_knownPeers.TryGetValue(nodeId, out var peer))
            {
                result.Add(peer);
            }
        }

        return result;
    }

    public PartitionReport GetPartitionReport()
    {
        lock (_lock)
        {
            // OnlinePeersCount is the number of last-seen entries, which includes peers past the
            // 5-minute timeout.
            return new PartitionReport
            {
                CurrentState = _currentState,
                PartitionDetectedAt = _partitionDetectedAt,
                PartitionPeers = _partitionPeers != null ? new List<string>(_partitionPeers) : new List<string>(),
                KnownPeersCount = _knownPeers.Count,
                OnlinePeersCount = _lastSeenPeers.Count,
                GeneratedAt = DateTime.UtcNow
            };
        }
    }
}

/// <summary>
/// Point-in-time copy of the manager's state built by GetPartitionReport; PartitionPeers is empty
/// rather than null when not partitioned.
/// </summary>
public class PartitionReport
{
    public NetworkPartitionState CurrentState { get; set; }
    public DateTime? PartitionDetectedAt { get; set; }
    public int KnownPeersCount { get; set; }
    public int OnlinePeersCount { get; set; }
    public List<string> PartitionPeers { get; set; } = new();
    public DateTime GeneratedAt { get; set; }
}

/// <summary>
/// Payload of PartitionStateChanged; PartitionPeers is null after a recovery.
/// </summary>
public class PartitionStateChangedEventArgs : EventArgs
{
    public NetworkPartitionState OldState { get; set; }
    public NetworkPartitionState NewState { get; set; }
    public List<string>? PartitionPeers { get; set; }
}

public class PartitionPeerEventArgs : EventArgs
{
    public string NodeId { get; set; } = string.Empty;
    public bool IsOnline { get; set; }
}
