namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Event args for hub election events
/// </summary>
public class HubElectedEventArgs : EventArgs
{
    /// <summary>
    /// ID of the elected hub
    /// </summary>
    public string HubId { get; }

    /// <summary>
    /// Whether this is a re-election (hub changed)
    /// </summary>
    public bool IsReelection { get; }

    /// <summary>
    /// Both values are fixed at construction; the properties have no setters.
    /// </summary>
    public HubElectedEventArgs(string hubId, bool isReelection)
    {
        HubId = hubId;
        IsReelection = isReelection;
    }
}
