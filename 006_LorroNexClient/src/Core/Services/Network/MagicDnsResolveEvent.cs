namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Published when a mesh host answers a name query.
///
/// One event does not guarantee one reply; consumers should treat the publish as a
/// refresh trigger, not as a count of queries answered.
/// </summary>
public sealed record MagicDnsResolveEvent(
    string NetworkId,
    string FullHostname,
    int QueryType,
    DateTime ResolvedAtUtc);
