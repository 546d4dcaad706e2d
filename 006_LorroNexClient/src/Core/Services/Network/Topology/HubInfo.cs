namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Hub information
/// </summary>
public class HubInfo
{
    /// <summary>
    /// Hub node ID
    /// </summary>
    public string HubId { get; set; } = string.Empty;

    /// <summary>
    /// Number of spokes attached to the hub
    /// </summary>
    public int SpokeCount { get; set; }

    /// <summary>
    /// List of spoke IDs
    /// </summary>
    public List<string> Spokes { get; set; } = new();
}
