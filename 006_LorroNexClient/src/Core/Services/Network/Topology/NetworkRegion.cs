/*
 * Holds the data for a tiered topology: nodes with their tier, region and assigned super-node,
 * regions and super-nodes that each keep a list of node IDs, plus reports, statistics, routing
 * paths and event arguments. NetworkRegion and SuperNode guard their lists with a private lock;
 * the public property hands out copies, while the internal add and remove methods change the
 * shared list in place. Code in the same assembly should therefore change membership through those
 * methods, since edits made to a copied list are lost.
 */
namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Node in a tiered network topology
/// </summary>
public class NetworkNode
{
    public string NodeId { get; set; } = string.Empty;
    public NodeTier Tier { get; set; }
    public bool IsSuperNode { get; set; }
    public string? AssignedSuperNodeId { get; set; }
    public string RegionId { get; set; } = string.Empty;
    public bool IsLocal { get; set; }
    public DateTime JoinedAt { get; set; }
}

/// <summary>
/// Network region grouping a set of nodes
/// </summary>
public class NetworkRegion
{
    /// <summary>
    /// Guards _nodeIds for every read, replacement and change, since the list itself is not
    /// thread-safe.
    /// </summary>
    private readonly object _nodeIdsLock = new();
    private List<string> _nodeIds = new();

    public string RegionId { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? ParentRegionId { get; set; }

    /// <summary>
    /// Snapshot of the node IDs in this region
    /// </summary>
    public List<string> NodeIds
    {
        get
        {
            lock (_nodeIdsLock)
            {
                // Returning a copy lets callers enumerate without holding the lock; edits to that
                // copy do not reach the region.
                return new List<string>(_nodeIds);
            }
        }
        set
        {
            lock (_nodeIdsLock)
            {
                // The given list becomes the backing list itself, without copying, so it should
                // not be changed elsewhere afterwards.
                _nodeIds = value;
            }
        }
    }

    public DateTime CreatedAt { get; set; }

    internal void AddNodeId(string nodeId)
    {
        lock (_nodeIdsLock)
        {
            // No duplicate check: adding the same ID twice stores two entries, and each
            // RemoveNodeId call removes only one of them.
            _nodeIds.Add(nodeId);
        }
    }

    internal bool RemoveNodeId(string nodeId)
    {
        lock (_nodeIdsLock)
        {
            // Returns false when the ID is absent, leaving the list unchanged.
            return _nodeIds.Remove(nodeId);
        }
    }
}

/// <summary>
/// Event args for region changes
/// </summary>
public class RegionChangedEventArgs : EventArgs
{
    public string RegionId { get; }
    public string NodeId { get; }
    public RegionChangeType ChangeType { get; }

    public RegionChangedEventArgs(string regionId, string nodeId, RegionChangeType changeType)
    {
        RegionId = regionId;
        NodeId = nodeId;
        ChangeType = changeType;
    }
}

/// <summary>
/// Report for a single region
/// </summary>
public class RegionReport
{
    public string RegionId { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? ParentRegionId { get; set; }
    public int NodeCount { get; set; }
    public RegionStatistics Statistics { get; set; } = new();
}

/// <summary>
/// Region statistics
/// </summary>
public class RegionStatistics
{
    public string RegionId { get; set; } = string.Empty;
    public int TotalNodes { get; set; }
    public int SuperNodeCount { get; set; }
    public int EdgeNodeCount { get; set; }
    public int GatewayNodeCount { get; set; }
    public double AverageNodesPerSuperNode { get; set; }
}

/// <summary>
/// Single hop of a routing path
/// </summary>
public class RoutingHop
{
    public string NodeId { get; set; } = string.Empty;
    public HopType HopType { get; set; }
    public string? RegionId { get; set; }
}

/// <summary>
/// Routing path between two nodes
/// </summary>
public class RoutingPath
{
    public string Source { get; set; } = string.Empty;
    public string Destination { get; set; } = string.Empty;
    public List<string> Hops { get; set; } = new();
    public RoutingPathType PathType { get; set; }
    public bool RequiresRelay { get; set; }
    public string? RelayNode { get; set; }
    public TimeSpan EstimatedLatency { get; set; }
    /// <summary>
    /// Computed from Hops on each read, so replacing or editing that list changes the count.
    /// </summary>
    public int HopCount => Hops.Count;
}

/// <summary>
/// Super-Node managing a set of nodes in a region
/// </summary>
public class SuperNode
{
    /// <summary>
    /// Same locking pattern as NetworkRegion: this lock guards the managed node list for copies,
    /// replacement and edits.
    /// </summary>
    private readonly object _managedNodeIdsLock = new();
    private List<string> _managedNodeIds = new();

    public string NodeId { get; set; } = string.Empty;
    public string RegionId { get; set; } = string.Empty;

    /// <summary>
    /// Snapshot of the managed node IDs
    /// </summary>
    public List<string> ManagedNodeIds
    {
        get
        {
            lock (_managedNodeIdsLock)
            {
                return new List<string>(_managedNodeIds);
            }
        }
        set
        {
            lock (_managedNodeIdsLock)
            {
                // Stores the caller's list itself without copying it.
                _managedNodeIds = value;
            }
        }
    }

    public DateTime ElectedAt { get; set; }

    internal void AddManagedNodeId(string nodeId)
    {
        lock (_managedNodeIdsLock)
        {
            // Duplicate IDs are allowed here as well; a node added twice needs two removals.
            _managedNodeIds.Add(nodeId);
        }
    }

    internal bool RemoveManagedNodeId(string nodeId)
    {
        lock (_managedNodeIdsLock)
        {
            return _managedNodeIds.Remove(nodeId);
        }
    }
}

/// <summary>
/// Event args for Super-Node election
/// </summary>
public class SuperNodeElectedEventArgs : EventArgs
{
    public string NodeId { get; }
    public string RegionId { get; }
    public bool IsReelection { get; }

    public SuperNodeElectedEventArgs(string nodeId, string regionId, bool isReelection)
    {
        NodeId = nodeId;
        RegionId = regionId;
        IsReelection = isReelection;
    }
}
