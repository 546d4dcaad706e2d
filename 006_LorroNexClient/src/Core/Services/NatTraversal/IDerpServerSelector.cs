/*
 * Declares how a DERP relay server is chosen from recorded per-server data. Callers feed in
 * connection outcomes, latencies and load. They read back a best server, a round-robin pick, a
 * switch recommendation or the full metrics list.
 */
using LorroNex.Client.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Intelligent DERP server selector based on latency metrics and health
/// </summary>
public interface IDerpServerSelector
{
    Task<DerpServerInfo> SelectBestServerAsync(
        IEnumerable<DerpServerInfo> servers,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Here latency is optional, while RecordLatency requires both latency and success.
    /// </summary>
    void RecordConnectionResult(
        string serverId,
        bool success,
        TimeSpan? latency = null);

    void RecordLatency(string serverId, TimeSpan latency, bool success);

    DerpServerInfo GetBestServer();

    IReadOnlyList<DerpServerMetrics> GetAllMetrics();

    void UpdateServerLoad(string serverId, int currentConnections, int maxConnections);

    DerpServerInfo SelectForRoundRobin();

    /// <summary>
    /// The recommendation comes back in two parts: the bool result and the out parameter
    /// betterServer.
    /// </summary>
    bool ShouldSwitchServer(
        DerpServerInfo currentServer,
        out DerpServerInfo betterServer);

    void ResetMetrics();

    event EventHandler<DerpServerSwitchEventArgs> ServerSwitched;
}
