/*
 * Keeps the enabled entries of a custom server list and picks the one with the lowest latency that
 * callers have reported per host.
 */
using Serilog;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Core.Services.Derp;

public class CustomDerpServerSelector
{
    private readonly ILogger _logger;
    private readonly List<CustomDerpServerConfig> _servers;
    private readonly Dictionary<string, double> _latencyCache = new();

    public CustomDerpServerSelector(List<CustomDerpServerConfig>? customServers = null)
    {
        _logger = Log.ForContext<CustomDerpServerSelector>();
        // Disabled servers are filtered out once at construction; a null list gives no servers.
        _servers = customServers?.Where(s => s.Enabled).ToList() ?? new List<CustomDerpServerConfig>();
    }

    public bool HasServers => _servers.Count > 0;

    public IReadOnlyList<CustomDerpServerConfig> Servers => _servers.AsReadOnly();

    public void UpdateLatency(string host, double latencyMs)
    {
        _latencyCache[host] = latencyMs;
    }

    public CustomDerpServerConfig? SelectBest()
    {
        if (_servers.Count == 0)
            return null;

        if (_servers.Count == 1)
            return _servers[0];

        // Hosts with no reported latency sort as double.MaxValue, after every measured host.
        // OrderBy is stable, so ties keep list order; with nothing measured, the first server
        // wins.
        return _servers
            .OrderBy(s => _latencyCache.GetValueOrDefault(s.Host, double.MaxValue))
            .FirstOrDefault();
    }

    public string? GetWebSocketUrl(string host)
    {
        // Looks up by exact, case-sensitive host match and returns null when no enabled server has
        // that host.
        var server = _servers.FirstOrDefault(s => s.Host == host);
        return server?.GetWebSocketUrl();
    }
}
