/*
 * Mutable per-peer record of the current family plus success, failure and smoothed latency figures
 * per family, updated by the selector under a lock on the instance.
 */
using System.Net.Sockets;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Per-peer address family state kept by the address family selector.
/// </summary>
public class AddressFamilyState
{
    public string PeerId { get; set; } = string.Empty;
    public AddressFamily CurrentFamily { get; set; } = AddressFamily.InterNetwork;
    public int Ipv4Successes { get; set; }
    public int Ipv4Failures { get; set; }
    public int Ipv6Successes { get; set; }
    public int Ipv6Failures { get; set; }
    public double Ipv4AverageLatencyMs { get; set; }
    public double Ipv6AverageLatencyMs { get; set; }
    /// <summary>
    /// Set only when the family actually changes; null until the first change.
    /// </summary>
    public DateTime? LastSwitchAt { get; set; }
}
