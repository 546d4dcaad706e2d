/*
 * Plain data holder that GenerateReport fills with map totals, the local node's identity and one
 * RegionReport per region.
 */
namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hierarchical network topology report
/// </summary>
public class HierarchicalNetworkReport
{
    public DateTime GeneratedAt { get; set; }
    public int TotalRegions { get; set; }
    public int TotalNodes { get; set; }
    public int TotalSuperNodes { get; set; }
    public string? LocalNodeId { get; set; }
    public string? LocalRegionId { get; set; }
    public NodeTier LocalTier { get; set; }
    /// <summary>
    /// Starts empty so the generator can add regions directly.
    /// </summary>
    public List<RegionReport> Regions { get; set; } = new();
}
