/*
 * Settable data holder for one interface's name, address, MTU, up state, peer count and traffic
 * totals.
 */
using System.Net.NetworkInformation;

namespace LorroNex.Client.Services;

public class InterfaceStatus
{
    /// <summary>
    /// Strings start empty, not null.
    /// </summary>
    public string InterfaceName { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public int Mtu { get; set; }
    public bool IsUp { get; set; }
    public int PeerCount { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
}
