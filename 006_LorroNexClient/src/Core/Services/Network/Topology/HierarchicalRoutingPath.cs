/*
 * Result of a hierarchical route lookup: a failure with only an error message, or a success
 * listing intermediate hops, with EstimatedHops set to the hop count plus one.
 */
namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hierarchical routing path information
/// </summary>
public class HierarchicalRoutingPath
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
    public string SourceNodeId { get; set; } = string.Empty;
    public string DestinationNodeId { get; set; } = string.Empty;
    public List<RoutingHop> Hops { get; set; } = new();
    public HierarchicalPathType PathType { get; set; }
    public int EstimatedHops { get; set; }

    /// <summary>
    /// Failure results keep empty node ids, no hops and an EstimatedHops of zero.
    /// </summary>
    public static HierarchicalRoutingPath CreateFailure(string error)
    {
        return new HierarchicalRoutingPath
        {
            Success = false,
            ErrorMessage = error
        };
    }
}
