/*
 * Tracks one peer connection: local and remote ICE candidate lists, the selected local and remote
 * candidates as strings, when it was established and its current state.
 */
using LorroNex.Shared.Models;

namespace LorroNex.Client.Models;

public class PeerConnectionInfo
{
    public string PeerId { get; set; } = string.Empty;

    public List<IceCandidate> LocalCandidates { get; set; } = new();

    public List<IceCandidate> RemoteCandidates { get; set; } = new();

    public string? SelectedLocalCandidate { get; set; }

    public string? SelectedRemoteCandidate { get; set; }

    public DateTime EstablishedAt { get; set; }

    public ConnectionState State { get; set; }
}
