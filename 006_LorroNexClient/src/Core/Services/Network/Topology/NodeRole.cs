namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Node role in hub-spoke topology
/// </summary>
public enum NodeRole
{
    /// <summary>
    /// Unknown is 0, so a node's role reads as Unknown until it is assigned.
    /// </summary>
    Unknown,
    Hub,
    Spoke
}
