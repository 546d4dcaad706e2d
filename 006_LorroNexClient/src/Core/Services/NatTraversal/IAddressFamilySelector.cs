using System.Net.Sockets;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Address Family Selection Service
/// Selects the optimal address family (IPv4/IPv6) for P2P connections
/// Supports dual-stack detection and automatic fallback
/// </summary>
public interface IAddressFamilySelector
{
    /// <summary>
    /// Select the best address family for a peer connection
    /// </summary>
    AddressFamily SelectBestFamily(
        string peerId,
        List<IceCandidate> localCandidates,
        List<IceCandidate> remoteCandidates);

    /// <summary>
    /// Get the currently selected address family for a peer
    /// </summary>
    AddressFamily GetCurrentFamily(string peerId);

    /// <summary>
    /// Record connection success/failure for address family selection learning
    /// </summary>
    void RecordConnectionResult(string peerId, AddressFamily family, bool success, double latencyMs, double packetLoss = 0);

    /// <summary>
    /// Notify that network conditions changed, trigger re-evaluation
    /// </summary>
    void NotifyNetworkChange();

    /// <summary>
    /// Get current state for a peer
    /// </summary>
    AddressFamilyState GetState(string peerId);

    /// <summary>
    /// Raise event when address family is switched
    /// </summary>
    event EventHandler<AddressFamilySwitchEventArgs>? FamilyChanged;
}

/// <summary>
/// Address family preference options
/// </summary>
public enum AddressFamilyPreference
{
    /// <summary>
    /// IPv4 only - skip IPv6 candidates
    /// </summary>
    Ipv4Only,

    /// <summary>
    /// IPv6 only - skip IPv4 candidates (rare, usually for IPv6-only networks)
    /// </summary>
    Ipv6Only,

    /// <summary>
    /// Prefer IPv6, fallback to IPv4 if IPv6 fails
    /// </summary>
    Ipv6Preferred,

    /// <summary>
    /// Prefer IPv4, fallback to IPv6 if IPv4 fails
    /// </summary>
    Ipv4Preferred,

    /// <summary>
    /// Dual-stack mode: try both simultaneously, use the one that responds first
    /// </summary>
    DualStack
}
