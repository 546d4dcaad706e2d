/*
 * Holds one route learned from another node: the subnet, the gateway node, the advertised route
 * behind it, and when it was learned and expires.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Route entry in the routing table
/// </summary>
public class LearnedRoute
{
    public IPNetwork Network { get; set; } = null!;
    public string GatewayNodeId { get; set; } = string.Empty;
    public SubnetRoute OriginalRoute { get; set; } = null!;
    public DateTime LearnedAt { get; set; }
    public DateTime ExpiresAt { get; set; }
    public bool IsReachable { get; set; }
}
