/*
 * Keeps an in-memory model of regions, nodes and SuperNodes in three concurrent maps, and uses it
 * to plan routes. Initialize, RegisterRegion, RegisterNode, ElectSuperNode and
 * AssignNodeToSuperNode fill the model. GetHierarchicalRoutingPath and the reports read it back.
 * Elections rank candidates by the ConnectionStateMachine's state and quality for each id. The
 * tiers and SuperNode assignments stored on NetworkNode records decide which hops the intra- and
 * inter-region planners emit. Initialize must run before routing, because the source of every
 * route is the local node id it stores.
 */
using System.Collections.Concurrent;
using Serilog;
using LorroNex.Client.Core.Services.Network.Connection;

namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hierarchical network topology with tiered architecture.
/// Supports SuperNode > RegionHub > EdgeNode hierarchy for large-scale deployments.
/// </summary>
public class HierarchicalNetwork : NetworkComponentBase
{
    public override string ComponentName => "HierarchicalNetwork";

    private readonly ConnectionStateMachine _stateMachine;
    private readonly ILogger _logger;
    /// <summary>
    /// Regions keyed by region id; each region's NodeIds list is what region statistics and reports
    /// count as membership.
    /// </summary>
    private readonly ConcurrentDictionary<string, NetworkRegion> _regions = new();
    /// <summary>
    /// Every known node record keyed by node id, the local node included; routing reads Tier,
    /// RegionId and AssignedSuperNodeId from here.
    /// </summary>
    private readonly ConcurrentDictionary<string, NetworkNode> _nodes = new();
    /// <summary>
    /// SuperNode records keyed by node id, created only by a fresh election in ElectSuperNode.
    /// </summary>
    private readonly ConcurrentDictionary<string, SuperNode> _superNodes = new();
    private string? _localNodeId;
    private string? _localRegionId;
    /// <summary>
    /// Only stored by Initialize and echoed by GenerateReport; routing reads the tier from the
    /// local node's record instead.
    /// </summary>
    private NodeTier _localTier;
    private bool _disposed;

    /// <summary>
    /// Event fired when region topology changes
    /// </summary>
    public event EventHandler<RegionChangedEventArgs>? RegionChanged;

    /// <summary>
    /// Event fired when SuperNode election occurs
    /// </summary>
    public event EventHandler<SuperNodeElectedEventArgs>? SuperNodeElected;

    /// <summary>
    /// Initialize the hierarchical network
    /// </summary>
    public HierarchicalNetwork(ConnectionStateMachine stateMachine)
    {
        _stateMachine = stateMachine ?? throw new ArgumentNullException(nameof(stateMachine));
        _logger = Log.ForContext<HierarchicalNetwork>();
    }

    /// <summary>
    /// Initialize the topology with local node info
    /// </summary>
    public void Initialize(string nodeId, string regionId, NodeTier tier)
    {
        _localNodeId = nodeId;
        _localRegionId = regionId;
        _localTier = tier;

        // Ensure region exists
        var region = _regions.GetOrAdd(regionId, _ => new NetworkRegion
        {
            RegionId = regionId,
            CreatedAt = DateTime.UtcNow
        });

        // Register local node
        var node = new NetworkNode
        {
            NodeId = nodeId,
            RegionId = regionId,
            Tier = tier,
            IsLocal = true,
            JoinedAt = DateTime.UtcNow
        };
        // Overwrites any record already stored for this id, dropping a tier or SuperNode
        // assignment set by RegisterNode or an election.
        _nodes[nodeId] = node;
        // A repeated Initialize for the same region must not list the local node twice.
        if (!region.NodeIds.Contains(nodeId))
            region.AddNodeId(nodeId);

        _logger.Information("Initialized hierarchical network: Node={NodeId}, Region={RegionId}, Tier={Tier}",
            nodeId, regionId, tier);

        RegionChanged?.Invoke(this, new RegionChangedEventArgs(regionId, nodeId, RegionChangeType.NodeJoined));
    }

    /// <summary>
    /// Register a new region with the mesh
    /// </summary>
    public void RegisterRegion(string regionId, string? parentRegionId = null, string? name = null)
    {
        var region = new NetworkRegion
        {
            RegionId = regionId,
            ParentRegionId = parentRegionId,
            Name = name ?? regionId,
            CreatedAt = DateTime.UtcNow
        };

        // Replaces any region object already stored under this id, including one created by
        // Initialize.
        _regions[regionId] = region;
        _logger.Debug("Registered region: {RegionId} (Parent: {Parent})", regionId, parentRegionId ?? "none");

        RegionChanged?.Invoke(this, new RegionChangedEventArgs(regionId, null, RegionChangeType.RegionCreated));
    }

    /// <summary>
    /// Register a node with the topology
    /// </summary>
    public void RegisterNode(string nodeId, string regionId, NodeTier tier, string? superNodeId = null)
    {
        var node = new NetworkNode
        {
            NodeId = nodeId,
            RegionId = regionId,
            Tier = tier,
            AssignedSuperNodeId = superNodeId,
            JoinedAt = DateTime.UtcNow
        };

        _nodes[nodeId] = node;

        // Update region
        if (_regions.TryGetValue(regionId, out var region))
        {
            region.AddNodeId(nodeId);
        }

        _logger.Debug("Registered node {NodeId} in region {RegionId} with tier {Tier}",
            nodeId, regionId, tier);

        RegionChanged?.Invoke(this, new RegionChangedEventArgs(regionId, nodeId, RegionChangeType.NodeJoined));
    }

    /// <summary>
    /// Perform SuperNode election in a region
    /// </summary>
    public string? ElectSuperNode(string regionId, IEnumerable<string> candidates)
    {
        // The candidates are materialised once because the sequence is scanned twice below; an
        // empty list throws instead of returning null.
        var candidateList = candidates.ToList();
        if (candidateList.Count == 0)
        {
            throw new InvalidOperationException("No candidates available for SuperNode election in region " + regionId);
        }

        // Prefer a candidate that is already a SuperNode
        var elected = candidateList
            .Where(c => _nodes.TryGetValue(c, out var node) && node.Tier == NodeTier.Super)
            .FirstOrDefault();

        // If no existing SuperNode, elect new one
        if (elected == null)
        {
            // Orders candidates with a live connection first, then by their own connection quality
            // (latency and loss). OrderBy is stable, so full ties keep candidate order.
            var electionResults = candidateList
                .Select(c => new
                {
                    NodeId = c,
                    State = _stateMachine.GetState(c),
                    Quality = _stateMachine.GetQuality(c)
                })
                .OrderByDescending(c => c.State is ConnectionState.Connected or ConnectionState.Degraded)
                .ThenBy(c => c.Quality);

            // First cannot fail here because the list is non-empty. Example: if A is Connected and
            // B is Disconnected, A wins whatever their Quality values.
            var winner = electionResults.First();

            // Update node tier
            if (_nodes.TryGetValue(winner.NodeId, out var node))
            {
                node.Tier = NodeTier.Super;
                node.IsSuperNode = true;
            }

            // Create SuperNode record
            var superNode = new SuperNode
            {
                NodeId = winner.NodeId,
                RegionId = regionId,
                ElectedAt = DateTime.UtcNow,
                ManagedNodeIds = new List<string>()
            };
            // Re-electing a node through this path replaces its earlier record, so its
            // ManagedNodeIds start empty again.
            _superNodes[winner.NodeId] = superNode;

            _logger.Information("Elected new SuperNode: {NodeId} in region {RegionId} (State: {State}, Quality: {Quality})",
                winner.NodeId, regionId, winner.State, winner.Quality);

            SuperNodeElected?.Invoke(this, new SuperNodeElectedEventArgs(winner.NodeId, regionId, false));
            return winner.NodeId;
        }

        // The re-election path raises no SuperNodeElected event and creates no SuperNode record.
        _logger.Information("Re-elected existing SuperNode: {NodeId} in region {RegionId}", elected, regionId);
        return elected;
    }

    /// <summary>
    /// Assign a node to a SuperNode for hierarchical management
    /// </summary>
    public void AssignNodeToSuperNode(string nodeId, string superNodeId)
    {
        // The node and the SuperNode are looked up independently, and an unknown id on either side
        // is skipped without error. The node is set to Edge even if it was Super, and any earlier
        // SuperNode's managed list is left as it was.
        if (_nodes.TryGetValue(nodeId, out var node))
        {
            node.AssignedSuperNodeId = superNodeId;
            node.Tier = NodeTier.Edge;
        }

        if (_superNodes.TryGetValue(superNodeId, out var superNode))
        {
            superNode.AddManagedNodeId(nodeId);
        }

        _logger.Debug("Assigned node {NodeId} to SuperNode {SuperNodeId}", nodeId, superNodeId);
    }

    /// <summary>
    /// Get hierarchical routing path between nodes
    /// </summary>
    public HierarchicalRoutingPath GetHierarchicalRoutingPath(string destinationNodeId)
    {
        // Both endpoints must have records; a missing source or destination gives the same failure
        // message.
        if (!_nodes.TryGetValue(_localNodeId!, out var sourceNode))
        {
            return HierarchicalRoutingPath.CreateFailure("Node not found");
        }

        if (!_nodes.TryGetValue(destinationNodeId, out var destNode))
        {
            return HierarchicalRoutingPath.CreateFailure("Node not found");
        }

        // Same region - direct communication through SuperNode or directly if both are SuperNodes
        if (sourceNode.RegionId == destNode.RegionId)
        {
            return GetIntraRegionPath(sourceNode, destNode);
        }

        // Inter-region communication - route through the inter-region gateway
        return GetInterRegionPath(sourceNode, destNode);
    }

    /// <summary>
    /// Hops list only the intermediate nodes, so EstimatedHops is hops plus one. Tier pairs not
    /// handled below, such as Super to Super, a Gateway endpoint, or Edge nodes without SuperNodes,
    /// produce no hops and an EstimatedHops of 1.
    /// </summary>
    private HierarchicalRoutingPath GetIntraRegionPath(NetworkNode source, NetworkNode destination)
    {
        var hops = new List<RoutingHop>();

        // If both are at Edge tier, route through their SuperNodes
        if (source.Tier == NodeTier.Edge && destination.Tier == NodeTier.Edge)
        {
            var sourceSuperNode = source.AssignedSuperNodeId;
            var destSuperNode = destination.AssignedSuperNodeId;

            // Example: two Edge nodes under the same SuperNode S give one Uplink hop to S and
            // EstimatedHops 2. Under different SuperNodes they give Uplink plus CrossSuperNode,
            // and EstimatedHops 3.
            if (sourceSuperNode != null)
            {
                hops.Add(new RoutingHop
                {
                    NodeId = sourceSuperNode,
                    HopType = HopType.Uplink
                });
            }

            // If only the destination has a SuperNode, that SuperNode is still added, as a
            // CrossSuperNode hop.
            if (destSuperNode != null && destSuperNode != sourceSuperNode)
            {
                hops.Add(new RoutingHop
                {
                    NodeId = destSuperNode,
                    HopType = HopType.CrossSuperNode
                });
            }
        }
        // If source is Edge and destination is Super
        else if (source.Tier == NodeTier.Edge && destination.Tier == NodeTier.Super)
        {
            // The hop is the destination itself, so an Edge-to-Super route reports EstimatedHops
            // 2.
            hops.Add(new RoutingHop
            {
                NodeId = destination.NodeId,
                HopType = HopType.Uplink
            });
        }
        // If source is Super and destination is Edge
        else if (source.Tier == NodeTier.Super && destination.Tier == NodeTier.Edge)
        {
            hops.Add(new RoutingHop
            {
                NodeId = destination.NodeId,
                HopType = HopType.Downlink
            });
        }

        return new HierarchicalRoutingPath
        {
            Success = true,
            SourceNodeId = source.NodeId,
            DestinationNodeId = destination.NodeId,
            Hops = hops,
            PathType = HierarchicalPathType.IntraRegion,
            EstimatedHops = hops.Count + 1
        };
    }

    /// <summary>
    /// Example: an Edge source and an Edge destination, both with SuperNodes, give Uplink,
    /// InterRegion and Downlink hops and EstimatedHops 4. Two Super nodes give only the gateway hop
    /// and EstimatedHops 2.
    /// </summary>
    private HierarchicalRoutingPath GetInterRegionPath(NetworkNode source, NetworkNode destination)
    {
        var hops = new List<RoutingHop>();

        var sourceRegion = _regions.GetValueOrDefault(source.RegionId);
        var destRegion = _regions.GetValueOrDefault(destination.RegionId);

        // Step 1: Route source to its SuperNode
        if (source.Tier == NodeTier.Edge && source.AssignedSuperNodeId != null)
        {
            hops.Add(new RoutingHop
            {
                NodeId = source.AssignedSuperNodeId,
                HopType = HopType.Uplink,
                RegionId = source.RegionId
            });
        }

        // Step 2: Route to destination region's gateway
        hops.Add(new RoutingHop
        {
            NodeId = "inter-region-gateway",
            HopType = HopType.InterRegion,
            RegionId = source.RegionId + "->" + destination.RegionId
        });

        // Step 3: Route to destination
        if (destination.Tier == NodeTier.Edge && destination.AssignedSuperNodeId != null)
        {
            hops.Add(new RoutingHop
            {
                NodeId = destination.AssignedSuperNodeId,
                HopType = HopType.Downlink,
                RegionId = destination.RegionId
            });
        }

        return new HierarchicalRoutingPath
        {
            Success = true,
            SourceNodeId = source.NodeId,
            DestinationNodeId = destination.NodeId,
            Hops = hops,
            PathType = HierarchicalPathType.InterRegion,
            EstimatedHops = hops.Count + 1
        };
    }

    /// <summary>
    /// Get statistics for a region
    /// </summary>
    public RegionStatistics GetRegionStatistics(string regionId)
    {
        // An unknown region yields a default-constructed statistics object rather than null.
        if (!_regions.TryGetValue(regionId, out var region))
        {
            return new RegionStatistics();
        }

        // Ids listed in the region but lacking a node record are dropped, so TotalNodes can be
        // lower than the region's NodeIds count.
        var nodes = region.NodeIds.Select(id => _nodes.GetValueOrDefault(id)).Where(n => n != null).ToList();

        return new RegionStatistics
        {
            RegionId = regionId,
            TotalNodes = nodes!.Count,
            SuperNodeCount = nodes.Count(n => n!.Tier == NodeTier.Super),
            EdgeNodeCount = nodes.Count(n => n!.Tier == NodeTier.Edge),
            GatewayNodeCount = nodes.Count(n => n!.Tier == NodeTier.Gateway),
            AverageNodesPerSuperNode = nodes.Count(n => n!.Tier == NodeTier.Super) > 0
                ? (double)nodes.Count(n => n!.Tier == NodeTier.Edge) / nodes.Count(n => n!.Tier == NodeTier.Super)
                : 0
        };
    }

    /// <summary>
    /// Generate hierarchical network topology report
    /// </summary>
    public HierarchicalNetworkReport GenerateReport()
    {
        // Totals come straight from the maps, so TotalNodes includes nodes that belong to no
        // registered region.
        var report = new HierarchicalNetworkReport
        {
            GeneratedAt = DateTime.UtcNow,
            TotalRegions = _regions.Count,
            TotalNodes = _nodes.Count,
            TotalSuperNodes = _superNodes.Count,
            LocalNodeId = _localNodeId,
            LocalRegionId = _localRegionId,
            LocalTier = _localTier
        };

        // Enumerating a ConcurrentDictionary is not a snapshot, so regions changed during the loop
        // may or may not appear.
        foreach (var region in _regions.Values)
        {
            var regionReport = new RegionReport
            {
                RegionId = region.RegionId,
                Name = region.Name,
                ParentRegionId = region.ParentRegionId,
                NodeCount = region.NodeIds.Count,
                Statistics = GetRegionStatistics(region.RegionId)
            };
            report.Regions.Add(regionReport);
        }

        return report;
    }

    protected override void Dispose(bool disposing)
    {
        // Repeat calls return at once, so the maps are cleared and base.Dispose runs only on the
        // first call.
        if (_disposed) return;
        if (disposing)
        {
            _regions.Clear();
            _nodes.Clear();
            _superNodes.Clear();
        }
        _disposed = true;
        base.Dispose(disposing);
    }
}
