using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Network topology type
/// </summary>
public enum TopologyType
{
    /// <summary>
    /// Full mesh - every node connects to every other
    /// </summary>
    FullMesh,
    /// <summary>
    /// Hub-spoke - nodes connect through a central hub
    /// </summary>
    HubSpoke,
    /// <summary>
    /// Hierarchical - nodes organized in hierarchy
    /// </summary>
    Hierarchical,
    /// <summary>
    /// Hybrid - combination of topologies
    /// </summary>
    Hybrid
}

/// <summary>
/// Interface for network topology
/// </summary>
public interface INetworkTopology
{
    /// <summary>
    /// Determines whether two nodes can communicate directly without intermediate hops
    /// </summary>
    bool CanCommunicateDirectly(string nodeA, string nodeB);

    /// <summary>
    /// Finds the best routing path between two nodes
    /// </summary>
    RoutingPath GetRoutingPath(string sourceNodeId, string destinationNodeId);
}
