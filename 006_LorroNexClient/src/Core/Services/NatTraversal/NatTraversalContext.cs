using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// A mutable state holder with public setters and no locking. RefreshedAt defaults to the UTC
/// creation time, so a new instance reads as just refreshed.
/// </summary>
public class NatTraversalContext
{
    /// <summary>Gets or sets the local nat info.</summary>
    public NatDetectionResult? LocalNatInfo { get; set; }
    /// <summary>Gets or sets the upnp port mapped.</summary>
    public bool UpnpPortMapped { get; set; }
    /// <summary>Gets or sets the local candidates.</summary>
    public List<IceCandidate> LocalCandidates { get; set; } = new();
    /// <summary>Gets or sets the refreshed at.</summary>
    public DateTime RefreshedAt { get; set; } = DateTime.UtcNow;
    /// <summary>Gets or sets the current transport mode.</summary>
    public TransportMode CurrentTransportMode { get; set; }
    /// <summary>Gets or sets the is initialized.</summary>
    public bool IsInitialized { get; set; }
}

public class NatTraversalEventArgs : EventArgs
{
    /// <summary>Gets or sets the state.</summary>
    public NatTraversalState State { get; set; }
    /// <summary>Gets or sets the message.</summary>
    public string? Message { get; set; }
}
