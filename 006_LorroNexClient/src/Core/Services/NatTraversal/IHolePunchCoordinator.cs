using System.Net;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Hole Punch Coordination Service
/// Orchestrates the P2P connection establishment using candidates and NAT info
/// </summary>
public interface IHolePunchCoordinator
{
    Task<HolePunchResult> CoordinateHolePunchAsync(
        string remoteNodeId,
        List<IceCandidate> localCandidates,
        List<IceCandidate> remoteCandidates,
        NatType localNatType,
        NatType remoteNatType,
        CancellationToken cancellationToken = default);

    void NotifyHolePunchReady(
        string remoteNodeId,
        IPEndPoint localEndpoint,
        IPEndPoint remoteEndpoint);

    /// <summary>
    /// The non-nullable declaration does not stop a field-like event from being null when nothing
    /// has subscribed.
    /// </summary>
    event EventHandler<HolePunchCompletedEventArgs> HolePunchCompleted;
}

/// <summary>
/// Hole punch method used
/// </summary>
public enum HolePunchMethod
{
    /// <summary>
    /// Unknown is 0, so an unset HolePunchMethod reads as Unknown.
    /// </summary>
    Unknown,
    DirectConnection,
    UdpHolePunch,
    PortPrediction,
    SymmetricFallback
}
