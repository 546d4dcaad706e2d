using System.Net;
using System.Net.NetworkInformation;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Network interface information with gateway and connectivity details.
/// </summary>
public class InterfaceInfo
{
    /// <summary>
    /// Interface name.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    
    /// <summary>
    /// Interface description.
    /// </summary>
    public string? Description { get; set; }
    
    /// <summary>
    /// Network interface type.
    /// </summary>
    public NetworkInterfaceType Type { get; set; }
    
    /// <summary>
    /// Interface operational status.
    /// </summary>
    public OperationalStatus Status { get; set; }
    
    /// <summary>
    /// Default gateway address.
    /// </summary>
    public IPAddress? DefaultGateway { get; set; }
    
    /// <summary>
    /// IP addresses assigned to this interface.
    /// </summary>
    public List<IPAddress> Addresses { get; set; } = new();
}
