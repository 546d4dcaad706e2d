/*
 * Holds an IP address and prefix length, with the address starting as IPAddress.None.
 */
using System.Net;

namespace WireGuard.NET.Protocol;

public class IPNetwork
{
    public IPAddress Address { get; set; } = IPAddress.None;
    public int PrefixLength { get; set; }
}
