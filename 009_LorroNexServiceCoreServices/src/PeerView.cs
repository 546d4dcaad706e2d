using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Coordination.V1;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// One peer or network node as the local API's peers and nodes routes return it: what the
/// coordination server says about it, joined with the tunnel's counters and the connection state.
/// </summary>
public class PeerView
{
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string PublicKey { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string? Endpoint { get; set; }
    public List<string> AllowedIps { get; set; } = new();
    public bool IsOnline { get; set; }
    public bool IsExitNode { get; set; }
    public bool IsSubnetRouter { get; set; }
    public string RouteSummary { get; set; } = string.Empty;
    public string OsName { get; set; } = string.Empty;
    public string Platform { get; set; } = string.Empty;
    public string ClientVersion { get; set; } = string.Empty;
    public string ConnectionMode { get; set; } = string.Empty;
    /// <summary>"direct", "relay" or "unknown": how traffic to the peer travels.</summary>
    public string RouteMode { get; set; } = string.Empty;
    public bool IsDerpRelay { get; set; }
    public int LatencyMs { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
    public DateTime? LastHandshake { get; set; }
    public DateTime? LastSeen { get; set; }
}

internal static class PeerViewBuilder
{
    /// <summary>A handshake younger than this counts as online, as in the traffic summary.</summary>
    private static readonly TimeSpan OnlineWindow = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Joins the server's peer list with tunnel counters, keyed by public key, and with connection
    /// states, keyed by node ID. One view is returned per input peer, in input order.
    /// </summary>
    public static async Task<List<PeerView>> BuildAsync(INodeManager nodeManager, IEnumerable<PeerInfo> peers, ClientConfig config)
    {
        var stats = new Dictionary<string, WireGuardPeerStats>();
        var wgPeers = new Dictionary<string, WireGuardPeer>();
        // While the tunnel is down, both dictionaries stay empty, and online status falls back to
        // what the server reports.
        var networkManager = nodeManager.IsWireguardUp ? nodeManager.GetNetworkManager() : null;
        if (networkManager != null)
        {
            try
            {
                // A duplicate public key keeps the last entry. An error keeps whatever was read
                // before it.
                foreach (var s in (await networkManager.GetInterfaceStatusAsync()).Peers) stats[s.PublicKey] = s;
                foreach (var p in await networkManager.GetPeersAsync()) wgPeers[p.PublicKey] = p;
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "[LocalApi] Could not read WireGuard peer counters");
            }
        }

        // States come only from the concrete NodeManager; for any other implementation every mode
        // is Unknown. When one node has several states, the first one wins.
        var states = (nodeManager as NodeManager)?.GetPeerConnectionStates()
            .Where(s => s.Peer != null)
            .GroupBy(s => s.Peer.NodeId)
            .ToDictionary(g => g.Key, g => g.First()) ?? new Dictionary<string, PeerConnectionState>();

        var result = new List<PeerView>();
        foreach (var peer in peers)
        {
            // The endpoint the tunnel last saw takes precedence over the first endpoint the server
            // lists.
            stats.TryGetValue(peer.PublicKey, out var stat);
            wgPeers.TryGetValue(peer.PublicKey, out var wgPeer);
            states.TryGetValue(peer.NodeId, out var state);
            // A handshake of DateTime.MinValue means none has happened. With a handshake, online
            // means within the last 5 minutes; without one, the server's status decides.
            var handshake = stat != null && stat.LastHandshake > DateTime.MinValue ? stat.LastHandshake : (DateTime?)null;
            // Direct and DirectTcp map to "direct", Unknown and Failed to "unknown", and every
            // other mode to "relay". Only Derp sets IsDerpRelay.
            var mode = state?.ConnectionMode ?? LorroNex.Client.Services.ConnectionMode.Unknown;
            // SubnetCidrs takes precedence; the single SubnetCidr is used only when the list is
            // empty.
            var subnets = peer.SubnetCidrs.Count > 0 ? peer.SubnetCidrs.ToList() : string.IsNullOrEmpty(peer.SubnetCidr) ? new List<string>() : new List<string> { peer.SubnetCidr };

            result.Add(new PeerView
            {
                NodeId = peer.NodeId,
                Hostname = string.IsNullOrEmpty(peer.DisplayName) ? peer.Hostname : peer.DisplayName,
                PublicKey = peer.PublicKey,
                VirtualIp = peer.VirtualIp,
                VirtualIpv6 = string.IsNullOrEmpty(peer.VirtualIpv6) ? null : peer.VirtualIpv6,
                Endpoint = !string.IsNullOrEmpty(stat?.Endpoint) ? stat.Endpoint : peer.Endpoints.FirstOrDefault(),
                AllowedIps = wgPeer?.AllowedIps ?? new List<string>(),
                IsOnline = handshake.HasValue ? DateTime.UtcNow - handshake.Value < OnlineWindow : peer.Status == LorroNex.Coordination.V1.NodeStatus.Online,
                IsExitNode = peer.IsExitNode,
                IsSubnetRouter = peer.IsSubnetRouter,
                RouteSummary = string.Join(", ", subnets),
                OsName = peer.OsName,
                Platform = peer.Platform,
                ClientVersion = peer.ClientVersion,
                // The GUI marks the own node by the connection mode "self".
                ConnectionMode = peer.NodeId == config.Node.Id || (!string.IsNullOrEmpty(config.Node.ServerNodeId) && peer.NodeId == config.Node.ServerNodeId)
                    ? "self" : mode.ToString(),
                RouteMode = mode switch
                {
                    LorroNex.Client.Services.ConnectionMode.Direct or LorroNex.Client.Services.ConnectionMode.DirectTcp => "direct",
                    LorroNex.Client.Services.ConnectionMode.Unknown or LorroNex.Client.Services.ConnectionMode.Failed => "unknown",
                    _ => "relay"
                },
                IsDerpRelay = mode == LorroNex.Client.Services.ConnectionMode.Derp,
                LatencyMs = state?.LastLatencyMs ?? 0,
                BytesSent = stat?.BytesSent ?? 0,
                BytesReceived = stat?.BytesReceived ?? 0,
                LastHandshake = handshake,
                LastSeen = peer.LastSeen?.ToDateTime()
            });
        }

        return result;
    }
}
