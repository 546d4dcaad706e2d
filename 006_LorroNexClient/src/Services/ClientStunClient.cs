/*
 * Builds server-reflexive ICE candidates from STUN answers. Each configured ICE server URL that
 * parses becomes one host and port pair. All pairs are queried at the same time. Failed answers
 * are logged, and repeated public address and port pairs are kept once, so the result may be empty
 * but never holds duplicates.
 */
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Shared.Models;
using LorroNex.Shared.Services;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Asks every configured STUN server for this host's mapped address and returns the
/// distinct results as server-reflexive ICE candidates.
/// </summary>
public class ClientStunClient : IClientStunClient
{
    private static readonly TimeSpan QueryTimeout = TimeSpan.FromSeconds(3);

    private readonly List<IceServer> _iceServers;
    private readonly IStunClient _stunClient;

    public ClientStunClient(List<IceServer> iceServers, IStunClient stunClient)
    {
        // A null server list is treated as empty, so GetStunMappedAddressesAsync returns an empty
        // list instead of throwing.
        _iceServers = iceServers ?? new List<IceServer>();
        _stunClient = stunClient ?? throw new ArgumentNullException(nameof(stunClient));
    }

    public async Task<List<IceCandidate>> GetStunMappedAddressesAsync()
    {
        // A URL that fails to parse yields the default tuple, whose null host the Where drops.
        // Distinct stops a server listed twice from being queried twice. Each query is capped at
        // QueryTimeout (3 s).
        var queries = _iceServers
            .Select(s => StunUrl.TryParse(s.Url, out var host, out var port) ? (host, port) : default)
            .Where(t => t.host != null)
            .Distinct()
            .Select(t => _stunClient.QueryPublicIpAsync(t.host, t.port, QueryTimeout))
            .ToList();

        var candidates = new List<IceCandidate>();
        foreach (var result in await Task.WhenAll(queries).ConfigureAwait(false))
        {
            if (!result.Success || string.IsNullOrEmpty(result.PublicIp) || result.PublicPort <= 0)
            {
                Log.Debug("STUN query to {Host}:{Port} failed: {Error}", result.ServerHost, result.ServerPort, result.ErrorMessage);
                continue;
            }
            // Two servers behind the same NAT mapping report the same public address and port, and
            // only the first one becomes a candidate.
            if (candidates.Any(c => c.Address == result.PublicIp && c.Port == result.PublicPort))
                continue;
            candidates.Add(new IceCandidate
            {
                Foundation = $"srflx{candidates.Count + 1}",
                Protocol = "udp",
                Address = result.PublicIp,
                Port = result.PublicPort,
                Type = CandidateType.ServerReflexive,
                Priority = IceCandidate.CalculatePriority(CandidateType.ServerReflexive)
            });
        }
        return candidates;
    }
}
