using System.Diagnostics;
using System.Net;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Shared pieces of the connection strategies: endpoint parsing and waiting for a
/// WireGuard handshake that proves the path.
/// </summary>
internal static class StrategyHelpers
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

    /// <summary>Plain UDP endpoints ("ip:port", "[v6]:port") among the peer's endpoints.</summary>
    public static List<IPEndPoint> GetUdpEndpoints(PeerInfo peer)
    {
        var result = new List<IPEndPoint>();
        foreach (var raw in peer.Endpoints)
        {
            if (string.IsNullOrWhiteSpace(raw) || raw.Contains("://")) continue;
            if (IPEndPoint.TryParse(raw.Trim(), out var ep) && ep.Port > 0 && !result.Contains(ep))
                result.Add(ep);
        }
        return result;
    }

    /// <summary>Endpoints written with the given scheme, e.g. "tcp://1.2.3.4:51822".</summary>
    public static List<string> GetSchemeEndpoints(PeerInfo peer, params string[] schemes)
        => peer.Endpoints
            .Where(e => !string.IsNullOrWhiteSpace(e) &&
                        schemes.Any(s => e.StartsWith(s + "://", StringComparison.OrdinalIgnoreCase)))
            .Select(e => e.Trim())
            .Distinct()
            .ToList();

    /// <summary>The transport mode string NetworkManager.SetPeerTransportMode understands for the current state.</summary>
    public static string CurrentModeString(PeerTransportStatus? status)
    {
        if (status == null) return "udp";
        if (status.IsDerpConnected) return "derp";
        if (status.IsTcpConnected) return "tcp";
        if (status.IsWebSocketConnected) return "websocket";
        return "udp";
    }

    /// <summary>
    /// Polls the peer's transport status until a handshake newer than <paramref name="sinceUtc"/>
    /// is seen (true) or <paramref name="timeout"/> passes (false). Cancellation of
    /// <paramref name="cancellationToken"/> throws.
    /// </summary>
    public static async Task<bool> WaitForHandshakeAsync(
        INetworkManager networkManager,
        string publicKey,
        DateTime sinceUtc,
        TimeSpan timeout,
        Func<PeerTransportStatus, bool>? pathCheck,
        CancellationToken cancellationToken)
    {
        var sw = Stopwatch.StartNew();
        while (true)
        {
            var status = networkManager.GetPeerTransportStatus(publicKey);
            if (status != null && status.LastHandshake > sinceUtc && (pathCheck == null || pathCheck(status)))
                return true;
            if (sw.Elapsed >= timeout)
                return false;
            await Task.Delay(PollInterval, cancellationToken).ConfigureAwait(false);
        }
    }
}
