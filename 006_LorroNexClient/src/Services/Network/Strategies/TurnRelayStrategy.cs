/*
 * Relays a peer through a TURN server. One allocation on the shared TURN client is reused across
 * calls and refreshed when close to expiry; otherwise a new one is made by trying the configured
 * servers in order. Permissions are created for the peer's UDP endpoints in the relayed address's
 * family. The relayed address is then registered as the peer's turn endpoint, and any WireGuard
 * handshake newer than that registration counts as success.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using AddressFamily = System.Net.Sockets.AddressFamily;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// TURN relay (RFC 5766): allocates a relayed address on a configured TURN server, installs
/// permissions for the peer's addresses and succeeds when a WireGuard handshake follows.
/// </summary>
public class TurnRelayStrategy : IConnectionStrategy
{
    private static readonly TimeSpan HandshakeWait = TimeSpan.FromSeconds(10);

    private readonly INetworkManager _networkManager;
    private readonly ITurnClient? _turnClient;
    private readonly INatTraversalOrchestrator? _orchestrator;
    private readonly List<IceServer> _turnServers;
    /// <summary>
    /// Lets only one call at a time check, refresh or create the allocation.
    /// </summary>
    private readonly SemaphoreSlim _allocateLock = new(1, 1);

    public string Name => "TURN-Relay";

    public int Priority => 6;

    /// <summary>
    /// Both a client and at least one server are needed; an empty or null server list makes the
    /// strategy unavailable.
    /// </summary>
    public bool IsAvailable => _turnClient != null && _turnServers.Count > 0;

    public TurnRelayStrategy(INetworkManager networkManager, ITurnClient? turnClient, INatTraversalOrchestrator? orchestrator, List<IceServer> turnServers)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _turnClient = turnClient;
        _orchestrator = orchestrator;
        _turnServers = turnServers ?? new List<IceServer>();
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        if (_turnClient == null || _turnServers.Count == 0)
            return ConnectionResult.FailureResult("No TURN server configured");

        var peerEndpoints = StrategyHelpers.GetUdpEndpoints(peer);
        if (peerEndpoints.Count == 0)
            return ConnectionResult.FailureResult("No UDP endpoint to permit on TURN server");

        var sw = Stopwatch.StartNew();
        // The allocation lives on the single TURN client, so every peer routed through this
        // strategy shares it.
        var allocation = await EnsureAllocationAsync(cancellationToken).ConfigureAwait(false);
        if (allocation == null)
            return ConnectionResult.FailureResult("TURN allocation failed on all servers");

        var permitted = 0;
        // Only endpoints whose family matches the relayed address are permitted; with no relayed
        // endpoint the comparison is false for all of them, so the call fails below.
        foreach (var ep in peerEndpoints.Where(e => e.AddressFamily == allocation.RelayedEndpoint?.AddressFamily))
        {
            if (await _turnClient.CreatePermissionAsync(ep, cancellationToken).ConfigureAwait(false))
                permitted++;
        }
        if (permitted == 0)
            return ConnectionResult.FailureResult("TURN server refused permissions for the peer");

        var startUtc = DateTime.UtcNow;
        var relayed = allocation.RelayedEndpoint!.ToString();
        _networkManager.RegisterTransportEndpoint(peer.PublicKey, relayed, "turn");

        // No path check is passed, so a handshake over any transport newer than startUtc is
        // accepted.
        var ok = await StrategyHelpers.WaitForHandshakeAsync(
            _networkManager, peer.PublicKey, startUtc, HandshakeWait, null, cancellationToken).ConfigureAwait(false);
        sw.Stop();
        return ok
            ? ConnectionResult.SuccessResult("turn-relay", sw.Elapsed, relayed)
            : ConnectionResult.FailureResult("No WireGuard handshake after TURN allocation");
    }

    private async Task<TurnAllocation?> EnsureAllocationAsync(CancellationToken cancellationToken)
    {
        await _allocateLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            if (_turnClient!.IsAllocated)
            {
                // Refreshes when under a minute remains; if the allocation is still valid
                // afterwards it is reused, otherwise a new one is made below.
                if (_turnClient.TimeToExpiry is { } left && left < TimeSpan.FromMinutes(1))
                    await _turnClient.RefreshAsync(cancellationToken).ConfigureAwait(false);
                if (_turnClient.IsAllocated)
                    return _turnClient.GetAllocation();
            }

            // Servers are tried in list order and the first successful allocation wins; a URL that
            // does not resolve skips its server.
            foreach (var server in _turnServers)
            {
                var endpoint = await ResolveTurnUrlAsync(server.Url, cancellationToken).ConfigureAwait(false);
                if (endpoint == null) continue;
                try
                {
                    // Missing credentials are sent as empty strings.
                    var allocation = await _turnClient.AllocateAsync(endpoint, server.Username ?? string.Empty,
                        server.Password ?? string.Empty, cancellationToken).ConfigureAwait(false);
                    if (allocation.Success)
                        return allocation;
                    Log.Debug("[TURN-Relay] Allocate on {Server} failed: {Error}", server.Url, allocation.ErrorMessage);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    // Any error other than cancellation is logged and the next server is tried;
                    // cancellation propagates after the lock is released.
                    Log.Debug(ex, "[TURN-Relay] Allocate on {Server} failed", server.Url);
                }
            }
            // Null means every server failed or none of them resolved.
            return null;
        }
        finally
        {
            _allocateLock.Release();
        }
    }

    /// <summary>Parses "turn:host:port", "turn://host:port?transport=udp" or "host:port"; default port 3478.</summary>
    internal static async Task<IPEndPoint?> ResolveTurnUrlAsync(string url, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(url)) return null;
        var s = url.Trim();
        // Query parameters such as ?transport=udp are dropped before parsing.
        var q = s.IndexOf('?');
        if (q >= 0) s = s[..q];
        foreach (var prefix in new[] { "turns://", "turn://", "turns:", "turn:" })
        {
            if (s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) { s = s[prefix.Length..]; break; }
        }

        string host;
        var port = 3478;
        if (IPEndPoint.TryParse(s, out var direct) && (direct.Port != 0 || !s.Contains(':') || direct.AddressFamily == AddressFamily.InterNetworkV6))
        {
            return new IPEndPoint(direct.Address, direct.Port == 0 ? port : direct.Port);
        }
        var colon = s.LastIndexOf(':');
        // A numeric suffix after the last colon is the port, so "host:3479" gives port 3479;
        // otherwise the whole string is the host.
        if (colon > 0 && int.TryParse(s[(colon + 1)..], out var p)) { host = s[..colon]; port = p; }
        else host = s;

        try
        {
            var addresses = await Dns.GetHostAddressesAsync(host, cancellationToken).ConfigureAwait(false);
            // IPv4 addresses are preferred; an empty result gives null.
            var addr = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
            return addr == null ? null : new IPEndPoint(addr, port);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Resolution errors give null so the caller skips the server; cancellation still
            // throws.
            return null;
        }
    }
}
