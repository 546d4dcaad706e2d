namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Node tier classification
/// </summary>
public enum NodeTier
{
    /// <summary>
    /// Regular client node (leaf nodes)
    /// </summary>
    Edge,

    /// <summary>
    /// High-bandwidth super node (tier 1)
    /// </summary>
    Super,

    /// <summary>
    /// Gateway to external networks
    /// </summary>
    Gateway
}

/// <summary>
/// Hierarchical path type between two nodes
/// </summary>
public enum HierarchicalPathType
{
    /// <summary>
    /// Communication within the same region
    /// </summary>
    IntraRegion,

    /// <summary>
    /// Communication across regions
    /// </summary>
    InterRegion
}

/// <summary>
/// Region change type
/// </summary>
public enum RegionChangeType
{
    /// <summary>
    /// Region was added
    /// </summary>
    RegionCreated,

    /// <summary>
    /// Node joined region
    /// </summary>
    NodeJoined,

    /// <summary>
    /// Node left region
    /// </summary>
    NodeLeft,

    /// <summary>
    /// Super node changed
    /// </summary>
    SuperNodeChanged
}
