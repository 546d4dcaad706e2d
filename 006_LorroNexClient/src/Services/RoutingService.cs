/*
 * Sets up the virtual network's routes and interface addresses by running `ip` with arguments
 * joined by single spaces, and reads current addresses through .NET's NetworkInterface API instead
 * of parsing `ip` output. Every route added successfully is recorded in _addedRoutes, which
 * RemoveVirtualNetworkRouteAsync, CleanupRoutesAsync and SetBaseNetworkCidrV6Async read and update
 * under _lock. The lock only guards that map and the base IPv6 CIDR and is never held while a
 * command runs. Failed route and address changes throw InvalidOperationException, while
 * forwarding, cleanup and loopback purging log failures and carry on.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LorroNex.Client.Core.Utilities;

namespace LorroNex.Client.Services;

/// <summary>
/// Routes and interface addresses of the virtual network, set with iproute2 (`ip`) on Linux.
/// Routes added here are remembered so CleanupRoutesAsync can take them away again.
/// </summary>
public class RoutingService : IRoutingService
{
    /// <summary>
    /// Guards _addedRoutes and _baseNetworkCidrV6; it is taken only around map reads and writes,
    /// never across an await.
    /// </summary>
    private readonly object _lock = new();
    /// <summary>
    /// Maps each CIDR this service routed to the interface it was routed through; keys compare
    /// case-insensitively, so IPv6 CIDRs differing only in hex letter case count as one route.
    /// </summary>
    private readonly Dictionary<string, string> _addedRoutes = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// The base IPv6 CIDR from the last SetBaseNetworkCidrV6Async call; null until the first call.
    /// </summary>
    private string? _baseNetworkCidrV6;

    public async Task AddVirtualNetworkRouteAsync(string subnetCidr, string interfaceName)
    {
        // "replace" succeeds whether or not the route already exists, so calling this again for
        // the same CIDR doesn't fail the way "add" would.
        var result = await RunIpAsync(FamilyFlag(subnetCidr), "route", "replace", subnetCidr, "dev", interfaceName);
        if (result.ExitCode != 0)
            throw new InvalidOperationException($"ip route replace {subnetCidr} dev {interfaceName} failed: {result.Error.Trim()}");

        lock (_lock)
        {
            // Recorded only after ip succeeded; a second call for the same CIDR overwrites the
            // stored interface.
            _addedRoutes[subnetCidr] = interfaceName;
        }
        Serilog.Log.Information("Route {Cidr} via {Interface} configured", subnetCidr, interfaceName);
    }

    public async Task RemoveVirtualNetworkRouteAsync(string subnetCidr)
    {
        string? interfaceName;
        lock (_lock)
        {
            // The entry is taken out before the command runs, so a route whose deletion then
            // throws is no longer tracked and CleanupRoutesAsync won't try it again.
            _addedRoutes.Remove(subnetCidr, out interfaceName);
        }

        var args = new List<string> { FamilyFlag(subnetCidr), "route", "del", subnetCidr };
        // For an untracked CIDR no device is named, so the deletion isn't limited to one
        // interface.
        if (!string.IsNullOrEmpty(interfaceName))
        {
            args.Add("dev");
            args.Add(interfaceName);
        }
        var result = await RunIpAsync(args.ToArray());
        // "No such process" is ip's answer for a route that is already gone.
        if (result.ExitCode != 0 && !result.Error.Contains("No such process"))
            throw new InvalidOperationException($"ip route del {subnetCidr} failed: {result.Error.Trim()}");
        // Also logged when ip reported the route as already gone.
        Serilog.Log.Information("Route {Cidr} removed", subnetCidr);
    }

    public async Task EnableIPForwardingAsync()
    {
        // Each path is handled on its own, so failing to enable IPv6 forwarding (for example
        // without write rights) doesn't stop the IPv4 setting.
        foreach (var path in new[] { "/proc/sys/net/ipv4/ip_forward", "/proc/sys/net/ipv6/conf/all/forwarding" })
        {
            try
            {
                // Reading first avoids a write, and the log line, when forwarding is already on.
                if ((await File.ReadAllTextAsync(path)).Trim() != "1")
                {
                    await File.WriteAllTextAsync(path, "1");
                    Serilog.Log.Information("IP forwarding enabled ({Path})", path);
                }
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Could not enable IP forwarding via {Path}", path);
            }
        }
    }

    public async Task ConfigureInterfaceIPAsync(string interfaceName, string ipAddress, int prefixLength)
    {
        var result = await RunIpAsync(FamilyFlag(ipAddress), "address", "replace", $"{ipAddress}/{prefixLength}", "dev", interfaceName);
        if (result.ExitCode != 0)
            throw new InvalidOperationException($"Failed to set {ipAddress}/{prefixLength} on {interfaceName}: {result.Error.Trim()}");

        // The result of bringing the link up is not checked; only the address step can throw.
        await RunIpAsync("link", "set", "dev", interfaceName, "up");
        Serilog.Log.Information("Address {Ip}/{Prefix} configured on {Interface}", ipAddress, prefixLength, interfaceName);
    }

    public async Task CleanupRoutesAsync()
    {
        List<string> routes;
        lock (_lock)
        {
            // The keys are copied under the lock because RemoveVirtualNetworkRouteAsync removes
            // entries from the map while this loop runs.
            routes = _addedRoutes.Keys.ToList();
        }

        foreach (var route in routes)
        {
            try
            {
                await RemoveVirtualNetworkRouteAsync(route);
            }
            catch (Exception ex)
            {
                // One failed removal is logged and the remaining routes are still tried.
                Serilog.Log.Warning(ex, "Failed to remove route {Cidr} during cleanup", route);
            }
        }
    }

    public async Task AddSecondaryAddressAsync(string interfaceName, string ipAddress, int prefixLength)
    {
        // Unlike ConfigureInterfaceIPAsync this uses "add", so addresses already on the interface
        // stay and this one is added beside them.
        var result = await RunIpAsync(FamilyFlag(ipAddress), "address", "add", $"{ipAddress}/{prefixLength}", "dev", interfaceName);
        // "File exists" means the address is already assigned, which counts as success.
        if (result.ExitCode != 0 && !result.Error.Contains("File exists"))
            throw new InvalidOperationException($"Failed to add {ipAddress}/{prefixLength} to {interfaceName}: {result.Error.Trim()}");
    }

    public Task<bool> InterfaceHasAddressAsync(string interfaceName, string ipAddress)
    {
        // Unparsable text is reported as not present rather than throwing.
        if (!IPAddress.TryParse(ipAddress, out var wanted))
            return Task.FromResult(false);
        // Compares parsed IPAddress values, so different spellings of the same IPv6 address still
        // match.
        var has = GetUnicastAddresses(interfaceName).Any(a => a.Address.Equals(wanted));
        return Task.FromResult(has);
    }

    public Task<IReadOnlyList<string>> GetInterfaceAddressesAsync(string interfaceName, bool ipv6)
    {
        var family = ipv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
        // Yields bare addresses in .NET's string form without prefix lengths; an unknown interface
        // gives an empty list.
        IReadOnlyList<string> list = GetUnicastAddresses(interfaceName)
            .Where(a => a.Address.AddressFamily == family)
            .Select(a => a.Address.ToString())
            .ToList();
        return Task.FromResult(list);
    }

    public async Task RemoveInterfaceAddressAsync(string interfaceName, string ipAddress)
    {
        if (!IPAddress.TryParse(ipAddress, out var address))
            throw new ArgumentException($"Invalid IP address: {ipAddress}", nameof(ipAddress));

        // The prefix length is taken from the assigned address because ip needs the full
        // address/prefix to delete it; an address not on the interface is a silent no-op.
        var assigned = GetUnicastAddresses(interfaceName).FirstOrDefault(a => a.Address.Equals(address));
        if (assigned == null)
            return;

        var result = await RunIpAsync(FamilyFlag(ipAddress), "address", "del", $"{ipAddress}/{assigned.PrefixLength}", "dev", interfaceName);
        if (result.ExitCode != 0)
            throw new InvalidOperationException($"Failed to remove {ipAddress} from {interfaceName}: {result.Error.Trim()}");
    }

    /// <summary>
    /// Removes routes through the tunnel interface that lie inside a directly connected LAN subnet
    /// of another interface, since such routes pull local LAN traffic into the tunnel. Routes
    /// listed in keepCidrs stay.
    /// </summary>
    public async Task<int> RemoveLanOverridingRoutesAsync(string interfaceName, params string[] keepCidrs)
    {
        // A null keepCidrs array is treated as empty.
        var keep = new HashSet<string>(keepCidrs ?? Array.Empty<string>(), StringComparer.OrdinalIgnoreCase);
        // LAN subnets that contain one of the tunnel's own addresses are dropped, so the mesh
        // subnet itself is never treated as a LAN to protect.
        var lanCidrs = CidrHelper.GetActiveLocalNetworkCidrs()
            .Where(c => !GetUnicastAddresses(interfaceName).Any(a => CidrHelper.CidrContains(c, a.Address)))
            .ToList();
        if (lanCidrs.Count == 0)
            return 0;

        // Only IPv4 routes on the tunnel interface are examined; a failing listing is reported as
        // zero removals.
        var listing = await RunIpAsync("-4", "route", "show", "dev", interfaceName);
        if (listing.ExitCode != 0)
            return 0;

        var removed = 0;
        foreach (var line in listing.Output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var destination = line.Split(' ', 2)[0];
            if (destination == "default")
                continue;
            var cidr = destination.Contains('/') ? destination : $"{destination}/32";
            if (!CidrHelper.IsValidCidr(cidr) || keep.Contains(cidr))
                continue;

            var prefix = CidrHelper.GetPrefixLength(cidr);
            var network = CidrHelper.GetNetworkAddress(cidr);
            var hijacks = lanCidrs.Any(lan => CidrHelper.CidrContains(lan, network) && prefix >= CidrHelper.GetPrefixLength(lan));
            if (!hijacks)
                continue;

            // A failed deletion is neither counted nor thrown; only successful removals raise the
            // returned count.
            var del = await RunIpAsync("-4", "route", "del", cidr, "dev", interfaceName);
            if (del.ExitCode == 0)
            {
                removed++;
                Serilog.Log.Warning("Removed route {Cidr} on {Interface}: it overrides a local LAN subnet", cidr, interfaceName);
            }
        }
        return removed;
    }

    /// <summary>Removes addresses inside the mesh CIDR left on the loopback interface by an earlier run.</summary>
    public async Task PurgeStaleLoopbackAddressesAsync(string cidr)
    {
        foreach (var address in GetUnicastAddresses("lo"))
        {
            if (IPAddress.IsLoopback(address.Address) || !CidrHelper.CidrContains(cidr, address.Address))
                continue;

            // The prefix length comes from the address as assigned, so the delete names it
            // exactly; failures are skipped silently.
            var result = await RunIpAsync(FamilyFlag(address.Address.ToString()), "address", "del",
                $"{address.Address}/{address.PrefixLength}", "dev", "lo");
            if (result.ExitCode == 0)
                Serilog.Log.Information("Removed stale loopback address {Ip} inside {Cidr}", address.Address, cidr);
        }
    }

    /// <summary>
    /// Records the network's base IPv6 CIDR; when it changes, the route this service added for the
    /// previous one is removed.
    /// </summary>
    public async Task SetBaseNetworkCidrV6Async(string cidrV6)
    {
        string? previous;
        bool routed;
        lock (_lock)
        {
            previous = _baseNetworkCidrV6;
            _baseNetworkCidrV6 = cidrV6;
            // Whether the old CIDR was routed here is decided under the lock together with the
            // swap, so the decision and the new value come from the same moment.
            routed = previous != null && _addedRoutes.ContainsKey(previous);
        }

        // Same CIDR (ignoring case, as in the route map) means nothing to remove; a CIDR never
        // routed by this service is only replaced.
        if (routed && !string.Equals(previous, cidrV6, StringComparison.OrdinalIgnoreCase))
        {
            // If this throws, _baseNetworkCidrV6 already holds the new CIDR and the old entry is
            // already out of the route map.
            await RemoveVirtualNetworkRouteAsync(previous!);
            Serilog.Log.Information("Base IPv6 network changed {Old} -> {New}, old route removed", previous, cidrV6);
        }
    }

    /// <summary>
    /// Looks the interface up by exact, case-sensitive name; a missing interface or any error
    /// yields an empty list, so callers see "no addresses" rather than an exception.
    /// </summary>
    private static IReadOnlyList<UnicastIPAddressInformation> GetUnicastAddresses(string interfaceName)
    {
        try
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => string.Equals(n.Name, interfaceName, StringComparison.Ordinal));
            return nic?.GetIPProperties().UnicastAddresses.ToList() ?? new List<UnicastIPAddressInformation>();
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Could not read addresses of {Interface}", interfaceName);
            return new List<UnicastIPAddressInformation>();
        }
    }

    /// <summary>
    /// Any colon marks IPv6, so both addresses and CIDRs like "fd00::/64" get "-6" and everything
    /// else "-4".
    /// </summary>
    private static string FamilyFlag(string addressOrCidr) => addressOrCidr.Contains(':') ? "-6" : "-4";

    /// <summary>
    /// Arguments are joined by spaces without quoting, so each value passed here must be one token
    /// with no spaces.
    /// </summary>
    private static Task<(int ExitCode, string Output, string Error)> RunIpAsync(params string[] args)
        => ProcessHelper.RunAsync("ip", string.Join(' ', args));
}
