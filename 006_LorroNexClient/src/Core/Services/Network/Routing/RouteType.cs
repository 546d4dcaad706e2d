namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Type of network route
/// </summary>
public enum RouteType
{
    /// <summary>
    /// Local network subnet (directly attached)
    /// </summary>
    LocalSubnet,

    /// <summary>
    /// Remote network subnet (accessible via peer)
    /// </summary>
    RemoteSubnet,

    /// <summary>
    /// Virtual network range
    /// </summary>
    VirtualNetwork,

    /// <summary>
    /// Default route (all other traffic)
    /// </summary>
    Default
}

/// <summary>
/// Type of route change
/// </summary>
public enum RouteChangeType
{
    /// <summary>
    /// Route was added
    /// </summary>
    Added,

    /// <summary>
    /// Route was updated
    /// </summary>
    Updated,

    /// <summary>
    /// Route was removed
    /// </summary>
    Removed
}
