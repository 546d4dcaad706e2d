using System.Collections.Concurrent;
using Microsoft.Extensions.Options;
using Serilog;
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hub-Spoke network topology implementation.
/// Designed for small networks (5-50 nodes) with one central Hub node.
/// Hub aggregates data exchange between Spoke nodes.
/// </summary>
public class HubSpokeTopology : NetworkComponentBase, INetworkTopology
{
    private readonly ConnectionStateMachine _stateMachine;
    private readonly ILogger _logger;

    // Node registry: NodeId -> Role
    private readonly ConcurrentDictionary<string, NodeRole> _nodeRoles = new();

    // Spoke to Hub mapping: SpokeId -> HubId
    private readonly ConcurrentDictionary<string, string> _spokeToHubMap = new();

    // Current local node info
    private string _localNodeId = null!;
    private NodeRole _localRole = NodeRole.Spoke;
    private string? _assignedHubId;

    private bool _disposed;

    public override string ComponentName => "HubSpokeTopology";

    /// <summary>
    /// Event raised when topology changes
    /// </summary>
    public event EventHandler<TopologyChangedEventArgs>? TopologyChanged;

    /// <summary>
    /// Event raised when hub election completes
    /// </summary>
    public event EventHandler<HubElectedEventArgs>? HubElected;

    /// <summary>
    /// The state machine is read only by ElectHub, where it supplies the connection metrics used to
    /// score candidates.
    /// </summary>
    public HubSpokeTopology(ConnectionStateMachine stateMachine)
    {
        _stateMachine = stateMachine ?? throw new ArgumentNullException(nameof(stateMachine));
        _logger = Log.ForContext<HubSpokeTopology>();
    }

    /// <summary>
    /// Overwrites any earlier local state and role entry. A Spoke initialized without a hub ID gets
    /// no mapping, so GetHubForNode returns null for it until AssignSpokeToHub runs.
    /// TopologyChanged is raised on every call, whatever the role.
    /// </summary>
    public void Initialize(string localNodeId, NodeRole role, string? hubId = null)
    {
        _localNodeId = localNodeId;
        _localRole = role;
        _assignedHubId = hubId;

        // Register self
        _nodeRoles[localNodeId] = role;

        if (role == NodeRole.Hub)
        {
            _logger.Information("Local node {NodeId} initialized as HUB", localNodeId);
            HubElected?.Invoke(this, new HubElectedEventArgs(localNodeId, isReelection: true));
        }
        else if (hubId != null)
        {
            _spokeToHubMap[localNodeId] = hubId;
            _logger.Information("Local node {NodeId} initialized as SPOKE, assigned to HUB {HubId}",
                localNodeId, hubId);
        }

        TopologyChanged?.Invoke(this, new TopologyChangedEventArgs(
            TopologyType.HubSpoke, localNodeId, role));
    }

    /// <summary>
    /// The hub ID is used only for Spokes. Re-registering a node as Hub leaves any earlier spoke
    /// mapping in place. GetHubForNode still answers with the node itself, because it checks the
    /// Hub role first.
    /// </summary>
    public void RegisterNode(string nodeId, NodeRole role, string? hubId = null)
    {
        _nodeRoles[nodeId] = role;

        if (role == NodeRole.Spoke && hubId != null)
        {
            _spokeToHubMap[nodeId] = hubId;
        }

        _logger.Debug("Registered node {NodeId} as {Role} in Hub-Spoke topology", nodeId, role);
        TopologyChanged?.Invoke(this, new TopologyChangedEventArgs(
            TopologyType.HubSpoke, nodeId, role));
    }

    /// <summary>
    /// Only this node's own entries are removed. Spokes whose mapping points at it keep that
    /// mapping. No TopologyChanged event is raised here.
    /// </summary>
    public void UnregisterNode(string nodeId)
    {
        _nodeRoles.TryRemove(nodeId, out _);
        _spokeToHubMap.TryRemove(nodeId, out _);

        _logger.Debug("Unregistered node {NodeId} from Hub-Spoke topology", nodeId);
    }

    public string? GetHubForNode(string nodeId)
    {
        // The Hub role wins over any mapping. Unknown or unmapped nodes yield null.
        if (_nodeRoles.TryGetValue(nodeId, out var role) && role == NodeRole.Hub)
        {
            return nodeId; // Hub is its own hub
        }

        _spokeToHubMap.TryGetValue(nodeId, out var hubId);
        return hubId;
    }

    public IEnumerable<string> GetSpokesForHub(string hubId)
    {
        // Lazily evaluated over a concurrent dictionary, so each enumeration sees the current
        // state. The order is not guaranteed.
        return _spokeToHubMap
            .Where(kvp => kvp.Value == hubId)
            .Select(kvp => kvp.Key);
    }

    public IEnumerable<string> GetAllHubs()
    {
        return _nodeRoles
            .Where(kvp => kvp.Value == NodeRole.Hub)
            .Select(kvp => kvp.Key);
    }

    public bool CanCommunicateDirectly(string nodeA, string nodeB)
    {
        // Unregistered nodes count as Unknown, so with no Hub on either side the result is false.
        // A Hub counts as direct to every Spoke, including Spokes mapped to another Hub.
        var roleA = GetNodeRole(nodeA);
        var roleB = GetNodeRole(nodeB);

        // In Hub-Spoke: Hub can communicate directly with any Spoke
        // Spokes can only communicate through their Hub
        if (roleA == NodeRole.Hub || roleB == NodeRole.Hub)
        {
            return true;
        }

        // Spoke-to-Spoke must go through Hub
        return false;
    }

    public RoutingPath GetRoutingPath(string sourceNodeId, string destinationNodeId)
    {
        // Hops never include the source and always end at the destination. The checks run in
        // order: a Hub source first, then a Spoke sending to its own Hub, then by comparing the
        // hubs of both ends.
        var sourceRole = GetNodeRole(sourceNodeId);
        var destRole = GetNodeRole(destinationNodeId);

        // Hub to any node: direct
        if (sourceRole == NodeRole.Hub)
        {
            return new RoutingPath
            {
                Source = sourceNodeId,
                Destination = destinationNodeId,
                Hops = new List<string> { destinationNodeId },
                PathType = RoutingPathType.Direct,
                RequiresRelay = false
            };
        }

        // Any node to Hub: direct
        if (destRole == NodeRole.Hub && GetHubForNode(sourceNodeId) == destinationNodeId)
        {
            return new RoutingPath
            {
                Source = sourceNodeId,
                Destination = destinationNodeId,
                Hops = new List<string> { destinationNodeId },
                PathType = RoutingPathType.Direct,
                RequiresRelay = false
            };
        }

        // Spoke to Spoke: via Hub
        var hubId = GetHubForNode(sourceNodeId);
        var destHubId = GetHubForNode(destinationNodeId);

        // If both spokes are on same hub, path goes through that hub
        if (hubId == destHubId)
        {
            // Example: S1 and S2 both mapped to H give Hops [H, S2], HopCount 2, RelayNode H.
            return new RoutingPath
            {
                Source = sourceNodeId,
                Destination = destinationNodeId,
                Hops = new List<string> { hubId!, destinationNodeId },
                PathType = RoutingPathType.HubRelay,
                RequiresRelay = true,
                RelayNode = hubId
            };
        }

        // Spokes on different hubs - should not happen in small Hub-Spoke networks
        // This would require inter-hub routing which defeats the simplicity
        return new RoutingPath
        {
            Source = sourceNodeId,
            Destination = destinationNodeId,
            Hops = new List<string> { hubId!, destHubId!, destinationNodeId },
            PathType = RoutingPathType.MultiHop,
            RequiresRelay = true,
            RelayNode = hubId
        };
    }

    /// <summary>
    /// Elect a new Hub from the given candidates.
    /// Election criteria: a live connection to the candidate, then its connection quality (latency, loss).
    /// </summary>
    public string ElectHub(IEnumerable<string> candidates)
    {
        // Materialized once, because the candidates are searched and then scored, and a lazy
        // source would be enumerated twice.
        var candidateList = candidates.ToList();
        if (candidateList.Count == 0)
        {
            throw new InvalidOperationException("No candidates available for Hub election");
        }

        // Check if current Hub is available
        var existingHub = candidateList.FirstOrDefault(c =>
            _nodeRoles.TryGetValue(c, out var r) && r == NodeRole.Hub);

        if (existingHub != null)
        {
            _logger.Information("Re-elected existing HUB: {HubId}", existingHub);
            return existingHub;
        }

        // Select based on each candidate's own connection state and quality
        var scored = candidateList.Select(id => new
        {
            NodeId = id,
            State = _stateMachine.GetState(id),
            Quality = _stateMachine.GetQuality(id)
        })
        .OrderByDescending(c => c.State is ConnectionState.Connected or ConnectionState.Degraded) // Live link = better
        .ThenBy(c => c.Quality);                                                                   // Lower latency/loss = better

        // OrderBy is stable, so candidates with equal metrics keep their input order and the
        // earliest one wins.
        var elected = scored.First();
        _logger.Information("Elected new HUB: {HubId} (State: {State}, Quality: {Quality})",
            elected.NodeId, elected.State, elected.Quality);

        // The role is set before the event, so handlers calling GetNodeRole already see Hub. The
        // local role fields are not changed here.
        _nodeRoles[elected.NodeId] = NodeRole.Hub;

        HubElected?.Invoke(this, new HubElectedEventArgs(elected.NodeId, isReelection: false));

        return elected.NodeId;
    }

    public void AssignSpokeToHub(string spokeId, string hubId)
    {
        // Overwrites the role to Spoke even if the node was a Hub. No TopologyChanged event is
        // raised.
        _spokeToHubMap[spokeId] = hubId;
        _nodeRoles[spokeId] = NodeRole.Spoke;

        _logger.Debug("Assigned SPOKE {SpokeId} to HUB {HubId}", spokeId, hubId);
    }

    /// <summary>
    /// These three reflect only what Initialize set. ElectHub and AssignSpokeToHub do not update
    /// them.
    /// </summary>
    public NodeRole GetLocalRole() => _localRole;

    public string? GetLocalHub() => _assignedHubId;

    public bool IsLocalHub() => _localRole == NodeRole.Hub;

    public NodeRole GetNodeRole(string nodeId)
    {
        return _nodeRoles.TryGetValue(nodeId, out var role) ? role : NodeRole.Unknown;
    }

    /// <summary>
    /// Get Hub-Spoke topology statistics
    /// </summary>
    public HubSpokeStatistics GetStatistics()
    {
        // Spokes are counted from the mapping, not from roles, so a Spoke with no hub is left out.
        // Example: 2 hubs and 5 mapped spokes give 2.5. With zero hubs the average is 0, not a
        // division by zero.
        var hubs = GetAllHubs().ToList();
        var spokes = _spokeToHubMap.Keys.ToList();

        return new HubSpokeStatistics
        {
            TotalHubs = hubs.Count,
            TotalSpokes = spokes.Count,
            AverageSpokesPerHub = hubs.Count > 0 ? (double)spokes.Count / hubs.Count : 0,
            HubDistribution = hubs.ToDictionary(
                h => h,
                h => _spokeToHubMap.Count(kvp => kvp.Value == h)
            )
        };
    }

    /// <summary>
    /// Generate topology report for monitoring/debugging
    /// </summary>
    public TopologyReport GenerateReport()
    {
        var report = new TopologyReport
        {
            GeneratedAt = DateTime.UtcNow,
            TopologyType = TopologyType.HubSpoke,
            LocalNodeId = _localNodeId,
            LocalRole = _localRole
        };

        foreach (var hubId in GetAllHubs())
        {
            // The spoke query runs twice, so under concurrent changes SpokeCount and Spokes can
            // disagree.
            var hubInfo = new HubInfo
            {
                HubId = hubId,
                SpokeCount = GetSpokesForHub(hubId).Count(),
                Spokes = GetSpokesForHub(hubId).ToList()
            };
            report.Hubs.Add(hubInfo);
        }

        return report;
    }

    protected override void Dispose(bool disposing)
    {
        // Repeated calls are no-ops. The registries are cleared only on explicit disposal, not
        // from a finalizer.
        if (_disposed) return;

        if (disposing)
        {
            _nodeRoles.Clear();
            _spokeToHubMap.Clear();
        }

        _disposed = true;
        base.Dispose(disposing);
    }
}
