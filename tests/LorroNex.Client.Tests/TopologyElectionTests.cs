/*
 * Tests both elections over one link table built by Links, passing the same candidates to each.
 * Only "b" and "c" get entries, so "a" has no link at all and must be passed over. The winner can
 * follow only from the state and latency stored in that table.
 */
using LorroNex.Client.Core.Services.Network.Connection;
using LorroNex.Client.Core.Services.Network.Topology;

namespace LorroNex.Client.Tests;

/// <summary>
/// Candidates: "a" not connected, "b" connected at 80 ms, "c" connected at 10 ms. The best link wins.
/// </summary>
public sealed class TopologyElectionTests
{
    private static ConnectionStateMachine Links()
    {
        var links = new ConnectionStateMachine();
        foreach (var (node, ms) in new[] { ("b", 80), ("c", 10) })
        {
            // The states are entered one after another, ending at Connected, before any metrics
            // are recorded.
            links.TransitionTo(node, ConnectionState.Connecting);
            links.TransitionTo(node, ConnectionState.Handshaking);
            links.TransitionTo(node, ConnectionState.Connected);
            links.UpdateMetrics(node, new ConnectionMetricsData { Latency = TimeSpan.FromMilliseconds(ms) });
        }
        return links;
    }

    [Fact]
    public void SuperNodeElectionPicksTheCandidateWithTheBestLink()
    {
        var links = Links();
        var elected = new HierarchicalNetwork(links).ElectSuperNode("region", new[] { "a", "b", "c" });
        // Disposed once the id is returned; the assertion uses only that string.
        links.Dispose();
        Assert.Equal("c", elected);
    }

    [Fact]
    public void HubElectionPicksTheCandidateWithTheBestLink()
    {
        var links = Links();
        var elected = new HubSpokeTopology(links).ElectHub(new[] { "a", "b", "c" });
        links.Dispose();
        Assert.Equal("c", elected);
    }
}
