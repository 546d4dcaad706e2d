namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hub-Spoke topology statistics
/// </summary>
public class HubSpokeStatistics
{
    /// <summary>
    /// Total number of hubs
    /// </summary>
    public int TotalHubs { get; set; }

    /// <summary>
    /// Total number of spokes
    /// </summary>
    public int TotalSpokes { get; set; }

    /// <summary>
    /// Average spokes per hub
    /// </summary>
    public double AverageSpokesPerHub { get; set; }

    /// <summary>
    /// Distribution of spokes across hubs
    /// </summary>
    public Dictionary<string, int> HubDistribution { get; set; } = new();
}
