using System.Collections.Concurrent;
using Serilog;
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Full Mesh topology where every node connects directly to every other node.
/// Suitable for small to medium-sized deployments (typically &lt;=50 nodes).
/// </summary>
public class FullMeshTopology : NetworkComponentBase, INetworkTopology
{
    /// <summary>
    /// Fixed name reported by the base component.
    /// </summary>
    public override string ComponentName => "FullMeshTopology";

    private readonly ConnectionStateMachine _stateMachine;
    private readonly ILogger _logger;
    /// <summary>
    /// Keyed by node ID. After Initialize this also holds the local node, so every count taken from
    /// it includes the local node.
    /// </summary>
    private readonly ConcurrentDictionary<string, MeshNodeInfo> _meshNodes = new();
    /// <summary>
    /// Null until Initialize runs. GetDirectPeers and the routing methods compare against it.
    /// </summary>
    private string? _localNodeId;
    /// <summary>
    /// Counted against the whole node map, including the local node.
    /// </summary>
    private int _maxConnections;
    private bool _disposed;

    /// <summary>
    /// Event fired when topology changes
    /// </summary>
    public event EventHandler<TopologyChangedEventArgs>? TopologyChanged;

    /// <summary>
    /// Event fired when a peer connects
    /// </summary>
    public event EventHandler<PeerConnectedEventArgs>? PeerConnected;

    /// <summary>
    /// Event fired when a peer disconnects
    /// </summary>
    public event EventHandler<PeerDisconnectedEventArgs>? PeerDisconnected;

    /// <summary>
    /// Initialize the Full Mesh topology with a state machine
    /// </summary>
    public FullMeshTopology(ConnectionStateMachine stateMachine, int maxConnections = 50)
    {
        _stateMachine = stateMachine ?? throw new ArgumentNullException(nameof(stateMachine));
        _maxConnections = maxConnections;
        _logger = Log.ForContext<FullMeshTopology>();
    }

    /// <summary>
    /// Initialize the topology with the local node ID
    /// </summary>
    public void Initialize(string localNodeId)
    {
        // Calling Initialize again replaces the local entry under this ID but does not remove the
        // entry for an earlier local ID.
        _localNodeId = localNodeId;

        var localNodeInfo = new MeshNodeInfo
        {
            NodeId = localNodeId,
            IsLocal = true,
            JoinedAt = DateTime.UtcNow,
            ConnectionCount = 0
        };

        // The local node takes one slot of _maxConnections. With the default of 50, at most 49
        // remote nodes can be added.
        _meshNodes[localNodeId] = localNodeInfo;
        _logger.Information("Local node {NodeId} initialized in Full Mesh topology", localNodeId);

        TopologyChanged?.Invoke(this, new TopologyChangedEventArgs(
            TopologyType.FullMesh,
            localNodeId,
            NodeRole.Spoke));
    }

    /// <summary>
    /// Add a new node to the mesh
    /// </summary>
    public async Task AddNodeAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId)) throw new ArgumentNullException(nameof(nodeId));

        // Adding a duplicate only logs and returns. No event fires and the existing record is
        // kept.
        if (_meshNodes.ContainsKey(nodeId))
        {
            _logger.Warning("Node {NodeId} already exists in mesh", nodeId);
            return;
        }

        // Check connection limit
        if (_meshNodes.Count >= _maxConnections)
        {
            _logger.Warning("Max connections ({Max}) reached, cannot add node {NodeId}",
                _maxConnections, nodeId);
            throw new InvalidOperationException($"Maximum connections {_maxConnections} reached");
        }

        var nodeInfo = new MeshNodeInfo
        {
            NodeId = nodeId,
            IsLocal = false,
            JoinedAt = DateTime.UtcNow,
            ConnectionCount = 0
        };

        _meshNodes[nodeId] = nodeInfo;
        _logger.Information("Added node {NodeId} to Full Mesh. Total nodes: {Count}",
            nodeId, _meshNodes.Count);

        TopologyChanged?.Invoke(this, new TopologyChangedEventArgs(
            TopologyType.FullMesh,
            nodeId,
            NodeRole.Spoke));
    }

    /// <summary>
    /// Remove a node from the mesh
    /// </summary>
    public async Task RemoveNodeAsync(string nodeId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(nodeId)) throw new ArgumentNullException(nameof(nodeId));

        // Removing an unknown node only logs. Neither event fires.
        if (!_meshNodes.TryRemove(nodeId, out _))
        {
            _logger.Warning("Node {NodeId} not found in mesh for removal", nodeId);
            return;
        }

        _logger.Information("Removed node {NodeId} from Full Mesh. Remaining nodes: {Count}",
            nodeId, _meshNodes.Count);

        // TopologyChanged fires before PeerDisconnected. The Unknown role marks the node as gone.
        TopologyChanged?.Invoke(this, new TopologyChangedEventArgs(
            TopologyType.FullMesh,
            nodeId,
            NodeRole.Unknown));

        // Also fire peer disconnected event
        PeerDisconnected?.Invoke(this, new PeerDisconnectedEventArgs(nodeId, "Node removed"));
    }

    /// <summary>
    /// Get all directly connected peers
    /// </summary>
    public IReadOnlyList<string> GetDirectPeers()
    {
        // Returns a copied snapshot, so later mesh changes do not show up in it.
        return _meshNodes.Keys.Where(id => id != _localNodeId).ToList().AsReadOnly();
    }

    /// <summary>
    /// Get optimal path to destination (always direct for Full Mesh)
    /// </summary>
    public RoutingPath? GetOptimalPath(string destinationNodeId)
    {
        // Null for an empty or unknown destination. GetRoutingPath turns null into an External
        // path.
        if (string.IsNullOrEmpty(destinationNodeId) || !_meshNodes.ContainsKey(destinationNodeId))
        {
            return null;
        }

        // In Full Mesh, all nodes are directly connected (1 hop)
        if (destinationNodeId == _localNodeId)
        {
            // A route to the local node is a single hop to itself with zero latency.
            return new RoutingPath
            {
                Source = _localNodeId,
                Destination = destinationNodeId,
                Hops = new List<string> { destinationNodeId },
                PathType = RoutingPathType.Direct,
                RequiresRelay = false,
                EstimatedLatency = TimeSpan.Zero
            };
        }

        // Check if we have a direct connection
        var state = _stateMachine.GetState(destinationNodeId);
        // A peer still in Connecting counts as direct, so it is not marked as needing a relay
        // while its handshake runs.
        var isDirectConnection = (state == ConnectionState.Connected) ||
                                 (state == ConnectionState.Connecting);

        // PathType stays Direct even when RequiresRelay is true. Latency comes from the state
        // machine's overall average, or 100 ms when the peer is neither connected nor connecting.
        return new RoutingPath
        {
            Source = _localNodeId,
            Destination = destinationNodeId,
            Hops = new List<string> { destinationNodeId },
            PathType = RoutingPathType.Direct,
            RequiresRelay = !isDirectConnection,
            EstimatedLatency = TimeSpan.FromMilliseconds(
                isDirectConnection ? _stateMachine.GetStatistics().AverageLatency : 100)
        };
    }

    /// <summary>
    /// Determine if two nodes can communicate directly
    /// </summary>
    public bool CanCommunicateDirectly(string nodeA, string nodeB)
    {
        // Returns false for empty IDs. Passing the same mesh node as both arguments returns true.
        if (string.IsNullOrEmpty(nodeA) || string.IsNullOrEmpty(nodeB)) return false;

        // In Full Mesh topology, any two nodes can communicate directly
        // if they're both in the mesh
        return _meshNodes.ContainsKey(nodeA) && _meshNodes.ContainsKey(nodeB);
    }

    /// <summary>
    /// Get routing path between two nodes
    /// </summary>
    public RoutingPath GetRoutingPath(string sourceNodeId, string destinationNodeId)
    {
        // When a path is found, sourceNodeId is ignored and the path's Source is the local node.
        var path = GetOptimalPath(destinationNodeId);
        if (path != null) return path;

        // If no path found, return external relay path
        return new RoutingPath
        {
            Source = sourceNodeId,
            Destination = destinationNodeId,
            Hops = new List<string>(),
            PathType = RoutingPathType.External,
            RequiresRelay = true,
            EstimatedLatency = TimeSpan.FromSeconds(10)
        };
    }

    /// <summary>
    /// Handle peer connection event
    /// </summary>
    public void OnPeerConnected(string peerId)
    {
        // Unknown peers are added here without the _maxConnections check and without a
        // TopologyChanged event.
        _meshNodes.AddOrUpdate(peerId,
            key => new MeshNodeInfo
            {
                NodeId = key,
                JoinedAt = DateTime.UtcNow,
                LastConnectedAt = DateTime.UtcNow,
                ConnectionCount = 1,
                TotalConnections = 1
            },
            (key, existing) =>
            {
                existing.LastConnectedAt = DateTime.UtcNow;
                // ConnectionCount tracks currently open connections; TotalConnections only ever
                // grows.
                existing.ConnectionCount++;
                existing.TotalConnections++;
                return existing;
            });

        _logger.Debug("Peer connected: {PeerId}", peerId);
        PeerConnected?.Invoke(this, new PeerConnectedEventArgs(peerId));
    }

    /// <summary>
    /// Handle peer disconnection event
    /// </summary>
    public void OnPeerDisconnected(string peerId, string reason = "Connection lost")
    {
        // A disconnect for an unknown peer still creates an entry, with both counts at zero.
        _meshNodes.AddOrUpdate(peerId,
            key => new MeshNodeInfo
            {
                NodeId = key,
                JoinedAt = DateTime.UtcNow,
                LastDisconnectedAt = DateTime.UtcNow
            },
            (key, existing) =>
            {
                existing.LastDisconnectedAt = DateTime.UtcNow;
                // Clamped so repeated disconnects never drive the count below zero.
                existing.ConnectionCount = Math.Max(0, existing.ConnectionCount - 1);
                return existing;
            });

        _logger.Debug("Peer disconnected: {PeerId}, Reason: {Reason}", peerId, reason);
        PeerDisconnected?.Invoke(this, new PeerDisconnectedEventArgs(peerId, reason));
    }

    /// <summary>
    /// Get mesh topology statistics
    /// </summary>
    public MeshTopologyStats GetStatistics()
    {
        // Snapshot so the count below works on a fixed set.
        var nodes = _meshNodes.Values.ToList();
        // The local node is excluded. Connecting peers count as connected, matching
        // GetOptimalPath.
        var connectedCount = nodes.Count(n => n.NodeId != _localNodeId &&
            (_stateMachine.GetState(n.NodeId) == ConnectionState.Connected ||
             _stateMachine.GetState(n.NodeId) == ConnectionState.Connecting));

        // Pending is all non-local nodes minus connected ones. Example: 5 nodes, 3 connected gives
        // 1 pending and 5*4/2 = 10 possible links.
        return new MeshTopologyStats
        {
            TotalNodes = _meshNodes.Count,
            ConnectedPeers = connectedCount,
            PendingConnections = nodes.Count - 1 - connectedCount,
            TotalPossibleConnections = _meshNodes.Count * (_meshNodes.Count - 1) / 2,
            AverageLatency = _stateMachine.GetStatistics().AverageLatency,
            MaxConnectionsSupported = _maxConnections
        };
    }

    /// <summary>
    /// Check mesh health
    /// </summary>
    public MeshHealthStatus CheckHealth()
    {
        var stats = GetStatistics();
        var issues = new List<string>();

        if (stats.TotalNodes < 2)
        {
            issues.Add("Insufficient nodes for mesh topology");
        }

        // Flags pending counts above 30% of possible links. Example: 5 nodes give 10 links, so 4
        // or more pending is flagged; 2 nodes give 1 link, so any pending peer is flagged.
        if (stats.PendingConnections > stats.TotalPossibleConnections * 0.3)
        {
            issues.Add($"High number of pending connections: {stats.PendingConnections}");
        }

        // Latency is in milliseconds, matching the message format.
        if (stats.AverageLatency > 200)
        {
            issues.Add($"High average latency: {stats.AverageLatency:F1}ms");
        }

        // Each issue costs 25 points, floored at 0. One issue gives 75, which is still healthy;
        // two give 50, which is not.
        var healthPercentage = issues.Count == 0 ? 100 : Math.Max(0, 100 - issues.Count * 25);

        return new MeshHealthStatus
        {
            IsHealthy = healthPercentage >= 75,
            HealthPercentage = healthPercentage,
            Issues = issues.AsReadOnly(),
            Stats = stats
        };
    }

    /// <summary>
    /// Get all nodes in the mesh
    /// </summary>
    public IReadOnlyList<MeshNodeInfo> GetAllNodes()
    {
        return _meshNodes.Values.ToList().AsReadOnly();
    }

    /// <summary>
    /// Get node info by ID
    /// </summary>
    public MeshNodeInfo? GetNodeInfo(string nodeId)
    {
        // A null nodeId throws from the dictionary lookup rather than returning null.
        return _meshNodes.TryGetValue(nodeId, out var info) ? info : null;
    }

    /// <summary>
    /// Clearing happens only on explicit dispose; the base class is always called.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _meshNodes.Clear();
            }
            _disposed = true;
        }
        base.Dispose(disposing);
    }
}
