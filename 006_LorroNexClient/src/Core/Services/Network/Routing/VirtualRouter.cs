/*
 * Defines the data the router hands out: event arguments for route changes and for learned routes,
 * the result of looking up a destination, and a snapshot of the whole routing table. Each
 * event-args type sets its values once in its constructor and exposes them read-only.
 */
using System.Collections.Concurrent;
using System.Net;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Event args for route changes
/// </summary>
public class RouteChangedEventArgs : EventArgs
{
    public RouteChangeType ChangeType { get; }
    public IPNetwork Network { get; }
    public string? GatewayNodeId { get; }

    public RouteChangedEventArgs(RouteChangeType changeType, IPNetwork network, string? gatewayNodeId)
    {
        ChangeType = changeType;
        Network = network;
        GatewayNodeId = gatewayNodeId;
    }
}

/// <summary>
/// Event args for route learned
/// </summary>
public class RouteLearnedEventArgs : EventArgs
{
    public LearnedRoute Route { get; }
    public bool IsNew { get; }
    public string SourceNodeId { get; }

    public RouteLearnedEventArgs(LearnedRoute route, bool isNew, string sourceNodeId)
    {
        Route = route;
        IsNew = isNew;
        SourceNodeId = sourceNodeId;
    }
}

/// <summary>
/// Result of route lookup
/// </summary>
public class RouteLookupResult
{
    public IPAddress? Destination { get; set; }
    public string? GatewayNodeId { get; set; }
    public string? Network { get; set; }
    public RouteType RouteType { get; set; }
    public bool IsReachable { get; set; }
}

/// <summary>
/// Complete routing table for external inspection
/// </summary>
public class RoutingTable
{
    /// <summary>
    /// TotalRoutes is its own settable count, not derived from LocalSubnets or LearnedRoutes, so
    /// whatever fills the snapshot must set it too.
    /// </summary>
    public int TotalRoutes { get; set; }
    public bool IsRouterEnabled { get; set; }
    public List<string> LocalSubnets { get; set; } = new();
    public List<RouteEntry> LearnedRoutes { get; set; } = new();
}
