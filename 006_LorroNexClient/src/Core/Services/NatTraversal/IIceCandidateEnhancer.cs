using System.Net;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// ICE Candidate Enhancement Service
/// Enhances ICE candidates with server-reflexive (srflx) addresses via passive discovery
/// Also handles peer-reflexive (prflx) candidates from successful connections
/// </summary>
public interface IIceCandidateEnhancer
{
    Task<List<IceCandidate>> EnhanceCandidatesAsync(
        List<IceCandidate> existingCandidates,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Candidates are stored per peer id and read back by GetPeerReflexiveCandidates with the same
    /// id.
    /// </summary>
    void RecordPeerReflexiveCandidate(
        string peerId,
        IPEndPoint discoveredEndpoint);

    List<IceCandidate> GetPeerReflexiveCandidates(string peerId);

    void SetWireGuardListenPort(int port);
}
