namespace LorroNex.Shared.Models;

/// <summary>
/// ICE候选类型
/// </summary>
public enum CandidateType
{
    Host,
    ServerReflexive,
    PeerReflexive,
    Relay
}
