/*
 * Declares a single entry point over the NAT traversal parts. Initializing it produces a
 * NatTraversalContext. It attempts hole punches with remote candidates, evaluates and applies
 * transport modes from TransportQuality, chooses address families, records connection results and
 * manages peer keepalives. It also exposes the underlying address-family selector, DERP selector
 * and KCP transport, and is asynchronously disposable.
 */
using System.Net;
using System.Net.Sockets;
using LorroNex.Shared.Models;
using LorroNex.Client.Models;


namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// NAT Traversal Orchestrator
/// Unified coordination interface for all NAT traversal components
/// </summary>
public interface INatTraversalOrchestrator : IAsyncDisposable
{
    Task<NatTraversalContext> InitializeAsync(
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Pass forceRefresh as true to request a new context instead of the existing one.
    /// </summary>
    Task<NatTraversalContext> GetContextAsync(
        bool forceRefresh = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes only remote candidates; unlike IHolePunchCoordinator.CoordinateHolePunchAsync, it is
    /// not given local candidates or NAT types.
    /// </summary>
    Task<HolePunchResult> AttemptHolePunchAsync(
        string remoteNodeId,
        List<IceCandidate> remoteCandidates,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Three overloads evaluate transport: quality alone, quality plus the remote NAT type, or
    /// quality for a named peer.
    /// </summary>
    Task<TransportMode> EvaluateTransportAsync(
        TransportQuality quality,
        CancellationToken cancellationToken = default);

    Task<TransportMode> EvaluateTransportAsync(
        TransportQuality quality,
        NatType remoteNat,
        CancellationToken cancellationToken = default);

    Task<TransportMode> EvaluateTransportForPeerAsync(
        string peerId,
        TransportQuality quality,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// ApplyTransportMode takes no peer id, whereas SetPeerTransportMode sets a mode for one peer.
    /// </summary>
    void ApplyTransportMode(
        TransportMode mode,
        string reason);

    AddressFamily SelectAddressFamily(
        string peerId,
        List<IceCandidate> remoteCandidates);

    /// <summary>
    /// Matches IAddressFamilySelector.RecordConnectionResult, except that the latency and loss
    /// parameters have different names.
    /// </summary>
    void RecordConnectionResult(
        string peerId,
        AddressFamily family,
        bool success,
        double latency,
        double packetLossRate = 0);

    void RegisterPeerKeepalive(
        string peerId,
        IPEndPoint endpoint);

    /// <summary>
    /// Matches INatKeepaliveService.RegisterFallbackEndpoint and adds a second endpoint beside the
    /// one from RegisterPeerKeepalive.
    /// </summary>
    void RegisterPeerFallbackKeepalive(
        string peerId,
        IPEndPoint fallbackEndpoint);

    void UnregisterPeerKeepalive(string peerId);

    void NotifyNetworkChanged();

    NatTraversalOrchestratorStatistics GetStatistics();

    IAddressFamilySelector GetAddressFamilySelector();

    IDerpServerSelector GetDerpServerSelector();

    IKcpTransport GetKcpTransport();

    TransportMode GetCurrentTransportMode(string peerId);

    void SetPeerTransportMode(string peerId, TransportMode mode);

    // Events
    event EventHandler<TransportModeChangedEventArgs> TransportModeChanged;
    event EventHandler<NatTraversalEventArgs> NatTraversalStateChanged;
    event EventHandler<AddressFamilySwitchEventArgs> AddressFamilyChanged;
}

/// <summary>
/// NAT traversal state
/// </summary>
public enum NatTraversalState
{
    /// <summary>
    /// Uninitialized is the first member, so it is the enum's default value.
    /// </summary>
    Uninitialized,
    Initializing,
    DetectingNat,
    CollectingCandidates,
    MappingPorts,
    Ready,
    Error
}
