/*
 * Keeps the subnets this node offers to others, learns subnets that other nodes offer, and answers
 * which gateway node serves a given address. EnableRouter fills the local subnet list, either from
 * the strings it is given or by scanning network interfaces. GenerateAdvertisement turns that list
 * into an outgoing message. LearnRoute takes other nodes' messages into _learnedRoutes,
 * _routeTable and _routeNetworks and raises the route events. LookupRoute and FindGatewayFor read
 * those learned routes. A background timer, running every 60 seconds until Dispose, removes
 * learned routes past their ten-minute expiry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Serilog;

namespace LorroNex.Client.Core.Services.Network.Routing;

/// <summary>
/// Manages subnet routing for advertising and learning routes between nodes.
/// </summary>
public class SubnetRouter : NetworkComponentBase
{
    /// <summary>
    /// Keyed by node id; the only writer here is GenerateAdvertisement, which stores this node's
    /// own latest advertisement.
    /// </summary>
    private readonly ConcurrentDictionary<string, RouteAdvertisement> _advertisedRoutes = new();
    /// <summary>
    /// Keyed by "gatewayNodeId:network text" as it arrived, so one node re-advertising the same
    /// string replaces its entry, and different gateways for one network coexist.
    /// </summary>
    private readonly ConcurrentDictionary<string, LearnedRoute> _learnedRoutes = new();
    /// <summary>
    /// One gateway per network address; when several nodes advertise the same network, the last one
    /// learned overwrites the rest.
    /// </summary>
    private readonly ConcurrentDictionary<IPAddress, string> _routeTable = new(); // Network address -> Gateway
    /// <summary>
    /// Plain List, so every access goes through _routeNetworksLock.
    /// </summary>
    private readonly List<IPNetwork> _routeNetworks = new();
    private readonly object _routeNetworksLock = new();
    private readonly ILogger _logger;
    private readonly string _localNodeId;
    /// <summary>
    /// Not volatile or locked; it is read by GenerateAdvertisement and GetRoutingTable without
    /// synchronization.
    /// </summary>
    private bool _isRouterEnabled;
    private readonly object _localSubnetsLock = new();
    private readonly List<IPNetwork> _localSubnets = new();
    /// <summary>
    /// Volatile so the timer thread sees Dispose's flag and skips cleanup once disposal has begun.
    /// </summary>
    private volatile bool _disposed;
    private Timer? _cleanupTimer;

    public SubnetRouter(string localNodeId)
    {
        _localNodeId = localNodeId ?? throw new ArgumentNullException(nameof(localNodeId));
        _logger = Log.ForContext<SubnetRouter>();

        // Start background cleanup timer
        _cleanupTimer = new Timer(_ => SafeCleanupExpiredRoutes(), null, TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(60));
    }

    /// <summary>
    /// Safe wrapper around cleanup timer callback that catches all exceptions.
    /// </summary>
    private void SafeCleanupExpiredRoutes()
    {
        // An exception escaping a System.Threading.Timer callback is unhandled and ends the
        // process, so every failure is caught and logged here.
        try
        {
            // Skip cleanup if disposing/disposed
            if (_disposed)
                return;

            CleanupExpiredRoutes();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error during scheduled cleanup of expired routes");
            // Don't rethrow - this is a background timer callback
        }
    }

    public override string ComponentName => "SubnetRouter";

    /// <summary>
    /// Event raised when a route is added or removed.
    /// </summary>
    public event EventHandler<RouteChangedEventArgs>? RouteChanged;

    /// <summary>
    /// Event raised when a route is learned from another node.
    /// </summary>
    public event EventHandler<RouteLearnedEventArgs>? RouteLearned;

    /// <summary>
    /// Enables subnet routing for this node.
    /// </summary>
    /// <param name="subnets">Subnets to advertise (e.g., "192.168.1.0/24")</param>
    public void EnableRouter(IEnumerable<string> subnets)
    {
        // Set before the subnet list is rebuilt, so a concurrent GenerateAdvertisement may briefly
        // see routing enabled with an empty or partial list.
        _isRouterEnabled = true;

        lock (_localSubnetsLock)
        {
            // Each call replaces the previous subnet set instead of adding to it.
            _localSubnets.Clear();
            foreach (var subnet in subnets)
            {
                if (TryParseNetwork(subnet, out var network))
                {
                    _localSubnets.Add(network);
                    _logger.Information("Enabled subnet routing for {Subnet}", subnet);
                }
                else
                {
                    _logger.Warning("Invalid subnet format: {Subnet}", subnet);
                }
            }

            // Auto-discover local subnets if none specified
            if (_localSubnets.Count == 0)
            {
                // Runs while _localSubnetsLock is still held, which is why DiscoverLocalSubnets
                // can add to _localSubnets without taking the lock itself.
                DiscoverLocalSubnets();
            }
        }
    }

    /// <summary>
    /// Disables subnet routing for this node.
    /// </summary>
    public void DisableRouter()
    {
        // Learned routes and the route table are kept; only what this node offers is dropped.
        _isRouterEnabled = false;
        lock (_localSubnetsLock)
        {
            _localSubnets.Clear();
        }
        _advertisedRoutes.Clear();
        _logger.Information("Subnet router disabled");
    }

    /// <summary>
    /// Discovers local network subnets automatically.
    /// </summary>
    private void DiscoverLocalSubnets()
    {
        // Any failure while enumerating interfaces is logged, and the subnets found before it stay
        // in the list.
        try
        {
            // Only interfaces that are up and not loopback count, so disconnected adapters add
            // nothing.
            var interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                             ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback);

            foreach (var ni in interfaces)
            {
                foreach (var addr in ni.GetIPProperties().UnicastAddresses)
                {
                    // IPv4 subnets
                    if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&
                        !IPAddress.IsLoopback(addr.Address) &&
                        addr.IPv4Mask != null)
                    {
                        // IPv4 addresses need a non-null mask; the network is built from the host
                        // address and that mask.
                        var network = new IPNetwork(addr.Address, addr.IPv4Mask);
                        _localSubnets.Add(network);
                        _logger.Debug("Discovered local subnet: {Network} on interface {Interface}",
                            network, ni.Name);
                    }
                    // IPv6 subnets
                    else if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 &&
                             !IPAddress.IsLoopback(addr.Address) &&
                             addr.PrefixLength > 0)
                    {
                        // IPv6 addresses with a prefix length of 0 are skipped, so no
                        // whole-address-space route is added.
                        var network = new IPNetwork(addr.Address, addr.PrefixLength);
                        _localSubnets.Add(network);
                        _logger.Debug("Discovered local IPv6 subnet: {Network} on interface {Interface}",
                            network, ni.Name);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error discovering local subnets");
        }
    }

    /// <summary>
    /// Creates a route advertisement message.
    /// </summary>
    public RouteAdvertisement GenerateAdvertisement()
    {
        // A disabled router still answers, with an empty route list and IsRouter false, and that
        // answer is not stored in _advertisedRoutes.
        if (!_isRouterEnabled)
        {
            return new RouteAdvertisement
            {
                NodeId = _localNodeId,
                Routes = new List<SubnetRoute>(),
                IsRouter = false,
                Timestamp = DateTime.UtcNow
            };
        }

        // Every local subnet gets the same metric of 100 and names this node as its gateway; the
        // list is read here without _localSubnetsLock.
        var routes = _localSubnets
            .Select(n => new SubnetRoute
            {
                Network = n.ToString(),
                Gateway = _localNodeId,
                Metric = 100, // Default metric
                AdvertisedAt = DateTime.UtcNow
            })
            .ToList();

        var advertisement = new RouteAdvertisement
        {
            NodeId = _localNodeId,
            Routes = routes,
            IsRouter = true,
            Timestamp = DateTime.UtcNow
        };

        // Overwrites the previous advertisement for this node, so only the latest one is kept.
        _advertisedRoutes[_localNodeId] = advertisement;

        return advertisement;
    }

    /// <summary>
    /// Processes a route advertisement from another node.
    /// </summary>
    /// <param name="advertisement">The route advertisement to process</param>
    public void LearnRoute(RouteAdvertisement advertisement)
    {
        // This node's own advertisement is ignored, so it never learns routes that point back at
        // itself.
        if (advertisement.NodeId == _localNodeId)
            return;

        _logger.Debug("Learning routes from node {NodeId} ({RouteCount} routes)",
            advertisement.NodeId, advertisement.Routes.Count);

        foreach (var route in advertisement.Routes)
        {
            // Entries whose network text fails to parse are skipped without affecting the rest of
            // the advertisement.
            if (TryParseNetwork(route.Network, out var network))
            {
                var key = $"{advertisement.NodeId}:{route.Network}";
                var learnedRoute = new LearnedRoute
                {
                    Network = network,
                    GatewayNodeId = advertisement.NodeId,
                    OriginalRoute = route,
                    LearnedAt = DateTime.UtcNow,
                    ExpiresAt = DateTime.UtcNow.AddMinutes(10), // Routes expire after 10 minutes
                    IsReachable = true
                };

                // Check if this is a new route
                var isNew = !_learnedRoutes.TryGetValue(key, out _);

                // A repeated advertisement replaces the entry, which resets its expiry to ten
                // minutes from now and marks it reachable again.
                _learnedRoutes[key] = learnedRoute;

                // Add to route table
                UpdateRouteTable(network, advertisement.NodeId);

                // isNew was worked out before the write above, so it is true only the first time
                // this key is seen.
                RouteLearned?.Invoke(this, new RouteLearnedEventArgs(learnedRoute, isNew, advertisement.NodeId));

                // Raise route changed event
                RouteChanged?.Invoke(this, new RouteChangedEventArgs(RouteChangeType.Added, network, advertisement.NodeId));
            }
        }
    }

    /// <summary>
    /// Updates the routing table with a new learned route.
    /// </summary>
    private void UpdateRouteTable(IPNetwork network, string gatewayNodeId)
    {
        // Indexed by network address alone, so the gateway recorded here is whichever
        // advertisement for that network came last.
        _routeTable[network.NetworkAddress] = gatewayNodeId;

        lock (_routeNetworksLock)
        {
            // An equal network is replaced in place rather than added again, so the list holds
            // each network once.
            var existingIndex = _routeNetworks.FindIndex(n => n.Equals(network));
            if (existingIndex >= 0)
                _routeNetworks[existingIndex] = network;
            else
                _routeNetworks.Add(network);
        }
    }

    /// <summary>
    /// Looks up the best route for a destination IP address.
    /// </summary>
    /// <param name="destination">The destination IP address</param>
    /// <returns>Route lookup result or null if no route found</returns>
    public RouteLookupResult? LookupRoute(IPAddress destination)
    {
        // First check learned routes
        LearnedRoute? bestMatch = null;

        // Every learned route is scanned, with no longest-prefix rule: among matches, a reachable
        // route beats an unreachable one, then a lower metric wins, and on a tie the route found
        // first stays.
        foreach (var kvp in _learnedRoutes)
        {
            var route = kvp.Value;
            if (route.Network.Contains(destination))
            {
                // Prefer reachable routes, then lower metric
                if (bestMatch == null ||
                    (route.IsReachable && !bestMatch.IsReachable) ||
                    (route.IsReachable == bestMatch.IsReachable &&
                     route.OriginalRoute.Metric < bestMatch.OriginalRoute.Metric))
                {
                    // Example: route A (metric 100, unreachable) and route B (metric 200,
                    // reachable) both contain the address; B replaces A because reachability is
                    // compared before metric.
                    bestMatch = route;
                }
            }
        }

        // Any matching learned route, even an unreachable one, is returned before local subnets
        // are checked.
        if (bestMatch != null)
        {
            return new RouteLookupResult
            {
                Destination = destination,
                GatewayNodeId = bestMatch.GatewayNodeId,
                Network = bestMatch.Network.ToString(),
                RouteType = RouteType.RemoteSubnet,
                IsReachable = bestMatch.IsReachable
            };
        }

        // Check local subnets
        List<IPNetwork> localSubnetsCopy;
        lock (_localSubnetsLock)
        {
            // Copied under the lock so the scan below runs without holding it.
            localSubnetsCopy = new List<IPNetwork>(_localSubnets);
        }

        foreach (var network in localSubnetsCopy)
        {
            if (network.Contains(destination))
            {
                // A local match carries no gateway, because the address is on this node's own
                // network.
                return new RouteLookupResult
                {
                    Destination = destination,
                    RouteType = RouteType.LocalSubnet,
                    IsReachable = true
                };
            }
        }

        // null means neither a learned route nor a local subnet contains the address.
        return null;
    }

    /// <summary>
    /// Finds the gateway node for a given network.
    /// </summary>
    public string? FindGatewayFor(IPNetwork network)
    {
        // Needs an exact network match and only looks at reachable routes; ties on metric go to
        // the most recently learned route, because a smaller age sorts first.
        return _learnedRoutes.Values
            .Where(r => r.Network.Equals(network) && r.IsReachable)
            .OrderBy(r => r.OriginalRoute.Metric)
            .ThenBy(r => DateTime.UtcNow - r.LearnedAt)
            .FirstOrDefault()?.GatewayNodeId;
    }

    /// <summary>
    /// Cleans up expired routes.
    /// </summary>
    public void CleanupExpiredRoutes()
    {
        // One timestamp is used for the whole pass, so every route is judged against the same
        // moment.
        var now = DateTime.UtcNow;
        // Keys are gathered first and removed afterwards, so the dictionary is not changed while
        // this query enumerates it.
        var expiredKeys = _learnedRoutes
            .Where(kvp => kvp.Value.ExpiresAt < now)
            .Select(kvp => kvp.Key)
            .ToList();

        foreach (var key in expiredKeys)
        {
            // TryRemove fails if another caller already removed the key, so each expired route is
            // logged and raises Removed just once.
            if (_learnedRoutes.TryRemove(key, out var route))
            {
                _logger.Debug("Removed expired route: {Route}", route.Network);
                _routeTable.TryRemove(route.Network.NetworkAddress, out _);

                lock (_routeNetworksLock)
                {
                    _routeNetworks.RemoveAll(n => n.Equals(route.Network));
                }

                RouteChanged?.Invoke(this, new RouteChangedEventArgs(
                    RouteChangeType.Removed, route.Network, route.GatewayNodeId));
            }
        }
    }

    /// <summary>
    /// Marks a route as unreachable (e.g., gateway node went offline).
    /// </summary>
    public void MarkRouteUnreachable(string gatewayNodeId)
    {
        // Keys are gathered first, and each route is then looked up again, because it may have
        // been removed in between.
        var routesToUpdate = _learnedRoutes
            .Where(kvp => kvp.Value.GatewayNodeId == gatewayNodeId)
            .Select(kvp => kvp.Key)
            .ToList();

        foreach (var key in routesToUpdate)
        {
            if (_learnedRoutes.TryGetValue(key, out var route))
            {
                // Changes the stored object in place and leaves ExpiresAt alone, so an unreachable
                // route still expires on time unless it is refreshed.
                route.IsReachable = false;
                _logger.Warning("Marked route to {Network} via {Gateway} as unreachable",
                    route.Network, gatewayNodeId);
            }
        }
    }

    /// <summary>
    /// Marks a route as reachable again.
    /// </summary>
    public void MarkRouteReachable(string gatewayNodeId)
    {
        var routesToUpdate = _learnedRoutes
            .Where(kvp => kvp.Value.GatewayNodeId == gatewayNodeId)
            .Select(kvp => kvp.Key)
            .ToList();

        foreach (var key in routesToUpdate)
        {
            if (_learnedRoutes.TryGetValue(key, out var route))
            {
                route.IsReachable = true;
                // Reviving a gateway also gives its routes another ten minutes from now, just like
                // a fresh advertisement.
                route.ExpiresAt = DateTime.UtcNow.AddMinutes(10); // Extend expiration
            }
        }
    }

    /// <summary>
    /// Tries to parse a network string in CIDR notation.
    /// </summary>
    private bool TryParseNetwork(string networkString, out IPNetwork network)
    {
        // On failure the out value is null, so callers must check the return value before using
        // it.
        network = null!;

        try
        {
            var parts = networkString.Split('/');
            if (parts.Length != 2)
            {
                _logger.Warning("Invalid CIDR format (expected 'IP/prefix'): {Network}", networkString);
                return false;
            }

            if (!IPAddress.TryParse(parts[0], out var ip))
            {
                _logger.Warning("Invalid IP address in CIDR: {Ip}", parts[0]);
                return false;
            }

            if (!int.TryParse(parts[1], out var prefixLength))
            {
                _logger.Warning("Invalid prefix length in CIDR: {Prefix}", parts[1]);
                return false;
            }

            // Exceptions from this constructor, for example for a prefix it rejects, are caught
            // below and also return false.
            network = new IPNetwork(ip, prefixLength);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Warning(ex, "Failed to parse CIDR: {Network}", networkString);
            return false;
        }
    }

    /// <summary>
    /// Gets all network addresses in a network (network and broadcast).
    /// </summary>
    private IEnumerable<IPAddress> GetNetworkAddresses(IPNetwork network)
    {
        // Lazy: nothing runs until the result is enumerated.
        yield return network.NetworkAddress;
        yield return network.BroadcastAddress;
    }

    /// <summary>
    /// Gets the current routing table.
    /// </summary>
    public RoutingTable GetRoutingTable()
    {
        List<string> localSubnets;
        lock (_localSubnetsLock)
        {
            // Subnets are turned into strings under the lock, so the result is a snapshot that
            // later changes do not affect.
            localSubnets = _localSubnets.Select(n => n.ToString()).ToList();
        }

        // TotalRoutes is read apart from the LearnedRoutes list, so under concurrent changes the
        // two can differ.
        return new RoutingTable
        {
            LocalSubnets = localSubnets,
            LearnedRoutes = _learnedRoutes.Values.Select(r => new RouteEntry
            {
                Network = r.Network.ToString(),
                Gateway = r.GatewayNodeId,
                Metric = r.OriginalRoute.Metric,
                LearnedAt = r.LearnedAt,
                IsReachable = r.IsReachable
            }).ToList(),
            TotalRoutes = _learnedRoutes.Count,
            IsRouterEnabled = _isRouterEnabled
        };
    }

    protected override void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, and setting the flag first makes any later timer
        // callback skip its cleanup.
        if (_disposed) return;
        _disposed = true;

        if (disposing)
        {
            _cleanupTimer?.Dispose();
            _cleanupTimer = null;

            // Waits briefly after the timer is disposed, so a callback that already passed the
            // _disposed check has time to finish before the collections below are cleared.
            Thread.Sleep(100);

            _advertisedRoutes.Clear();
            _learnedRoutes.Clear();
            _routeTable.Clear();
            lock (_routeNetworksLock)
            {
                _routeNetworks.Clear();
            }
            lock (_localSubnetsLock)
            {
                _localSubnets.Clear();
            }
        }
        base.Dispose(disposing);
    }
}
