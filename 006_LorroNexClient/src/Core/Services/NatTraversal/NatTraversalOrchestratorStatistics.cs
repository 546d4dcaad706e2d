using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// A point-in-time snapshot of traversal counters and state. Keepalive and Kcp are nullable, so a
/// snapshot may leave them out.
/// </summary>
public class NatTraversalOrchestratorStatistics
{
    public NatTraversalState State { get; set; }
    public NatType LocalNatType { get; set; }
    public int LocalCandidateCount { get; set; }
    public bool UpnpPortMapped { get; set; }
    public int HolePunchAttempts { get; set; }
    public int HolePunchSuccesses { get; set; }
    public TransportMode CurrentTransportMode { get; set; }
    public int PeersWithTransportOverride { get; set; }
    public NatKeepaliveStatistics? Keepalive { get; set; }
    public KcpTransportStatistics? Kcp { get; set; }
    public DateTime? LastRefreshedAt { get; set; }
}
