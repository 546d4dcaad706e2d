/*
 * Holds device settings: private and optional public key, listen port, MTU (default 1420), IPv4
 * and IPv6 addresses with prefix lengths (defaults 32 and 64), and the peers.
 */
using System.Net;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Configuration for a WireGuard device
/// </summary>
public class WireGuardConfig
{
    public byte[] PrivateKey { get; set; } = [];
    public byte[]? PublicKey { get; set; }
    public int ListenPort { get; set; }
    public int Mtu { get; set; } = 1420;
    public IPAddress? Address { get; set; }
    public IPAddress? AddressV6 { get; set; }
    public int AddressPrefixLength { get; set; } = 32;
    public int AddressV6PrefixLength { get; set; } = 64;
    public List<PeerConfig> Peers { get; set; } = [];
}
