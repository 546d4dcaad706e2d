using System.Collections.Concurrent;
using LorroNex.Client.Services;
using LorroNex.Shared.Services;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Collects STUN servers from the configured STUN list, the STUN ports of the configured
/// DERP servers and manual additions, and checks each one with a binding request.
/// </summary>
public class StunServerDiscovery : IStunServerDiscovery
{
    private static readonly TimeSpan ProbeTimeout = TimeSpan.FromSeconds(2);

    private readonly IConfigService? _configService;
    private readonly IStunClient? _stunClient;
    /// <summary>
    /// Keys are "host:port" compared case-insensitively. The same server from config and from DERP
    /// collapses into one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, StunServerInfo> _servers = new(StringComparer.OrdinalIgnoreCase);

    public StunServerDiscovery(IConfigService? configService = null, IStunClient? stunClient = null)
    {
        _configService = configService;
        _stunClient = stunClient;
    }

    public async Task<List<StunServerInfo>> DiscoverServersAsync(CancellationToken cancellationToken = default)
    {
        // Entries persist across calls, so servers found earlier stay in the list even after they
        // leave the config.
        var config = _configService?.Config;
        if (config != null)
        {
            foreach (var url in config.NatTraversal?.StunServers ?? new List<string>())
            {
                if (StunUrl.TryParse(url, out var host, out var port))
                    Merge(new StunServerInfo { Host = host, Port = port, Source = "config" });
            }

            var derpServers = (config.Derp?.Servers ?? new()).Concat(config.Derp?.CustomServers ?? new());
            foreach (var derp in derpServers)
            {
                if (!string.IsNullOrWhiteSpace(derp.Hostname) && derp.StunPort > 0)
                    Merge(new StunServerInfo { Host = derp.Hostname, Port = derp.StunPort, Source = "derp" });
            }
        }

        if (_stunClient != null)
        {
            // Probes run in parallel, and each writes only to its own entry.
            var probes = _servers.Values.Select(s => ProbeAsync(s, cancellationToken)).ToList();
            await Task.WhenAll(probes).ConfigureAwait(false);
        }

        // Without a STUN client nothing is probed, so every known server is returned. Otherwise
        // only reachable ones are returned, fastest first.
        return _servers.Values
            .Where(s => s.IsReachable || _stunClient == null)
            .OrderBy(s => s.LatencyMs ?? double.MaxValue)
            .ToList();
    }

    public List<StunServerInfo> GetKnownServers() => _servers.Values.ToList();

    public void AddServer(StunServerInfo server)
    {
        if (server == null || string.IsNullOrWhiteSpace(server.Host)) return;
        // Overwrites any entry with the same key, unlike Merge.
        _servers[Key(server)] = server;
    }

    /// <summary>
    /// TryAdd keeps the first entry for a key. Config wins over DERP, and manual additions are not
    /// replaced by discovery.
    /// </summary>
    private void Merge(StunServerInfo server) => _servers.TryAdd(Key(server), server);

    private static string Key(StunServerInfo s) => $"{s.Host}:{s.Port}";

    private async Task ProbeAsync(StunServerInfo server, CancellationToken cancellationToken)
    {
        // Cancellation escapes and faults the whole WhenAll. Any other failure just marks this
        // server unreachable.
        try
        {
            var r = await _stunClient!.QueryPublicIpAsync(server.Host, server.Port, ProbeTimeout, cancellationToken).ConfigureAwait(false);
            server.IsReachable = r.Success;
            server.LatencyMs = r.Success ? r.ResponseTimeMs : null;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Log.Debug(ex, "STUN probe of {Server} failed", Key(server));
            server.IsReachable = false;
            server.LatencyMs = null;
        }
        // Set after both success and failure, but not when the probe was cancelled.
        server.LastCheckedAt = DateTime.UtcNow;
    }
}
