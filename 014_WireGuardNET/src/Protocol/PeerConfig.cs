/*
 * Holds one peer's settings: its public key, optional preshared key and endpoint, allowed
 * networks, and keepalive interval.
 */
using System.Net;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Configuration for a WireGuard peer
/// </summary>
public class PeerConfig
{
    public byte[] PublicKey { get; set; } = [];
    public byte[]? PresharedKey { get; set; }
    public IPEndPoint? Endpoint { get; set; }
    public List<IPNetwork> AllowedIPs { get; set; } = [];
    public int PersistentKeepalive { get; set; }
}
