namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Port mapping method used
/// </summary>
public enum PortMappingMethod
{
    None,
    Upnp,
    NatPmp,
    Pcp
}

/// <summary>
/// Port Mapper Service
/// Implements UPnP IGD and NAT-PMP/PCP for automatic port forwarding
/// </summary>
public interface IPortMapper
{
    /// <summary>
    /// Protocol is a string that defaults to "UDP" here and in UnmapPortAsync and GetMapping. A TCP
    /// mapping must pass "TCP" to each of them.
    /// </summary>
    Task<bool> MapPortAsync(
        int internalPort,
        int externalPort,
        string protocol = "UDP",
        string description = "LorroNex");

    Task<bool> UnmapPortAsync(
        int externalPort,
        string protocol = "UDP");

    Task<bool> IsAvailableAsync();

    PortMappingInfo? GetMapping(int externalPort, string protocol = "UDP");

    event EventHandler<PortMappingEventArgs>? MappingChanged;
}
