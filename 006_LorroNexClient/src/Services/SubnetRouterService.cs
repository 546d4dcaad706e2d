/*
 * Keeps two route lists behind one lock. Advertised routes are subnets this node offers; they come
 * from config when the subnet router flag is on or from runtime calls. Learned routes are subnets
 * reported by other nodes, each tied to that node's overlay IPs. InitializeAsync loads the config
 * routes and then, on Linux, turns on forwarding and masquerade rules. AdvertiseSubnetsAsync turns
 * on forwarding for the current OS and logs the list. ApplyLearnedRoutesAsync writes a snapshot of
 * the learned list into the OS routing table by running netsh, route, ip or iptables, and most
 * failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using Serilog;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// Represents a subnet route
    /// </summary>
    public class SubnetRoute
    {
        public string Cidr { get; set; } = string.Empty;
        public IPAddress? Network { get; set; }
        public int PrefixLength { get; set; }
        /// <summary>
        /// NodeId and the virtual IPs are set only on learned routes and name the peer that acts as
        /// gateway.
        /// </summary>
        public string? NodeId { get; set; }
        public string? NodeVirtualIp { get; set; }
        /// <summary>IPv6 overlay IP of the subnet router node.</summary>
        public string? NodeVirtualIpv6 { get; set; }
        /// <summary>
        /// Advertised entries set IsAdvertised and learned entries set IsLearned; no entry built
        /// here sets both.
        /// </summary>
        public bool IsAdvertised { get; set; }
        public bool IsLearned { get; set; }
    }

    /// <summary>
    /// Subnet router service implementation
    /// </summary>
    public class SubnetRouterService : IDisposable
    {
        private readonly ConfigService _configService;
        private readonly NetworkManager _networkManager;
        /// <summary>
        /// Subnets this node offers, unique by Cidr text.
        /// </summary>
        private readonly List<SubnetRoute> _advertisedRoutes;
        /// <summary>
        /// Subnets learned from peers, unique by the pair of Cidr and NodeId, so one CIDR reported
        /// by two nodes gives two entries.
        /// </summary>
        private readonly List<SubnetRoute> _learnedRoutes;
        /// <summary>
        /// Guards both lists; methods that run commands copy the list under it and then work
        /// outside it.
        /// </summary>
        private readonly object _lock = new object();
        private bool _disposed;
        
        /// <summary>
        /// Read from config on every access, so a config change shows up without restarting the
        /// service.
        /// </summary>
        public bool IsSubnetRouter => _configService.Config.Network.SubnetRouter.Enabled;
        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so later changes show through;
        /// GetStatus returns copies taken under the lock instead.
        /// </summary>
        public IReadOnlyList<SubnetRoute> AdvertisedRoutes => _advertisedRoutes.AsReadOnly();
        public IReadOnlyList<SubnetRoute> LearnedRoutes => _learnedRoutes.AsReadOnly();

        /// <summary>
        /// Both lists start empty; nothing is loaded until InitializeAsync runs.
        /// </summary>
        public SubnetRouterService(ConfigService configService, NetworkManager networkManager)
        {
            _configService = configService;
            _networkManager = networkManager;
            _advertisedRoutes = new List<SubnetRoute>();
            _learnedRoutes = new List<SubnetRoute>();
        }

        /// <summary>
        /// Initialize the subnet router service
        /// </summary>
        public async Task InitializeAsync()
        {
            Log.Information("Initializing SubnetRouter service...");
            
            // Config routes load only when the node is a subnet router, but the Linux forwarding
            // and NAT step below runs either way. It looks at the first advertised route to pick
            // the LAN interface, so loading has to come first.
            if (IsSubnetRouter)
            {
                Log.Information("This node is configured as a Subnet Router");
                LoadAdvertisedRoutesFromConfig();
            }

            // Linux: enable forwarding and mesh-CIDR NAT toward the LAN interface.
            await EnsureLinuxForwardingAndNatAsync();
        }

        /// <summary>
        /// Advertise local subnets as routes
        /// </summary>
        public async Task AdvertiseSubnetsAsync()
        {
            // Not being a subnet router is a silent no-op, not an error.
            if (!IsSubnetRouter)
            {
                return;
            }

            Log.Information("Advertising subnets...");

            // Nothing here sends routes to other nodes; it turns on forwarding and logs each CIDR.
            // ConfigureSubnetForwardingAsync catches its own errors, so the rethrow below rarely
            // fires.
            try
            {
                // Enable IP forwarding
                await ConfigureSubnetForwardingAsync();
                
                List<SubnetRoute> routesCopy;
                lock (_lock)
                {
                    // The log loop works on a copy, so another thread can add or remove routes
                    // during the loop without holding the lock.
                    routesCopy = new List<SubnetRoute>(_advertisedRoutes);
                }

                foreach (var route in routesCopy)
                {
                    Log.Information("  - {Cidr}", route.Cidr);
                }

                Log.Information("Subnet advertisement complete");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to advertise subnets");
                throw;
            }
        }

        /// <summary>
        /// Add an advertised subnet route
        /// </summary>
        public void AddAdvertisedRoute(string cidr)
        {
            lock (_lock)
            {
                // Check if already exists
                if (_advertisedRoutes.Any(r => r.Cidr == cidr))
                {
                    return;
                }

                var (network, prefixLength) = ParseCidr(cidr);
                if (network is not null)
                {
                    _advertisedRoutes.Add(new SubnetRoute
                    {
                        Cidr = cidr,
                        Network = network,
                        PrefixLength = prefixLength,
                        IsAdvertised = true
                    });
                    Log.Information("Added advertised subnet: {Cidr}", cidr);
                }
            }
        }

        /// <summary>
        /// Remove an advertised subnet route
        /// </summary>
        public void RemoveAdvertisedRoute(string cidr)
        {
            lock (_lock)
            {
                // Matches by exact text; when nothing matches, nothing is logged.
                var count = _advertisedRoutes.RemoveAll(r => r.Cidr == cidr);
                if (count > 0)
                {
                    Log.Information("Removed advertised subnet: {Cidr}", cidr);
                }
            }
        }

        /// <summary>
        /// Add a learned subnet route from another node
        /// </summary>
        public void AddLearnedRoute(
            string cidr,
            string nodeId,
            string nodeVirtualIp,
            string? nodeVirtualIpv6 = null)
        {
            // Adding an entry does not touch the OS routing table; ApplyLearnedRoutesAsync has to
            // run afterwards.
            lock (_lock)
            {
                // Check if already learned from this node
                var existing = _learnedRoutes.FirstOrDefault(r => r.Cidr == cidr && r.NodeId == nodeId);
                if (existing == null)
                {
                    var (network, prefixLength) = ParseCidr(cidr);
                    if (network is not null)
                    {
                        _learnedRoutes.Add(new SubnetRoute
                        {
                            Cidr = cidr,
                            Network = network,
                            PrefixLength = prefixLength,
                            NodeId = nodeId,
                            NodeVirtualIp = nodeVirtualIp,
                            NodeVirtualIpv6 = nodeVirtualIpv6,
                            IsAdvertised = false,
                            IsLearned = true
                        });
                        Log.Information("Learned subnet {Cidr} from node {NodeId}", cidr, nodeId);
                    }
                }
                else
                {
                    // A repeat report always replaces the IPv4 gateway, but it replaces the IPv6
                    // gateway only when it carries a non-empty value, so a later call without IPv6
                    // keeps the earlier one.
                    existing.NodeVirtualIp = nodeVirtualIp;
                    if (!string.IsNullOrEmpty(nodeVirtualIpv6))
                    {
                        existing.NodeVirtualIpv6 = nodeVirtualIpv6;
                    }
                }
            }
        }

        /// <summary>
        /// Remove learned routes from a specific node
        /// </summary>
        public void RemoveLearnedRoutes(string nodeId)
        {
            lock (_lock)
            {
                // Only the list changes; routes that ApplyLearnedRoutesAsync already put in the OS
                // table stay there.
                var count = _learnedRoutes.RemoveAll(r => r.NodeId == nodeId);
                if (count > 0)
                {
                    Log.Information("Removed {Count} learned routes from node {NodeId}", count, nodeId);
                }
            }
        }

        /// <summary>
        /// Apply learned routes to the local routing table
        /// </summary>
        public async Task ApplyLearnedRoutesAsync()
        {
            Log.Information("Applying learned routes...");

            // Platforms other than Windows, Linux and macOS do nothing. Each per-OS method catches
            // failures per route, and this catch covers the rest, so the method never throws to
            // its caller.
            try
            {
                if (OperatingSystem.IsWindows())
                {
                    await ApplyWindowsRoutesAsync();
                }
                else if (OperatingSystem.IsLinux())
                {
                    await ApplyLinuxRoutesAsync();
                }
                else if (OperatingSystem.IsMacOS())
                {
                    await ApplyMacOSRoutesAsync();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to apply learned routes");
            }
        }

        /// <summary>
        /// Get current subnet router status
        /// </summary>
        public SubnetRouterStatus GetStatus()
        {
            lock (_lock)
            {
                // The lists are fresh copies, but they hold the same SubnetRoute objects, so a
                // later AddLearnedRoute that updates an entry also changes what this status shows.
                return new SubnetRouterStatus
                {
                    IsSubnetRouter = IsSubnetRouter,
                    AdvertisedRoutes = new List<SubnetRoute>(_advertisedRoutes),
                    LearnedRoutes = new List<SubnetRoute>(_learnedRoutes)
                };
            }
        }

        /// <summary>
        /// Each entry goes through AddAdvertisedRoute, which takes the lock per entry and drops
        /// duplicates and unparsable text, so calling this twice adds nothing new.
        /// </summary>
        private void LoadAdvertisedRoutesFromConfig()
        {
            var config = _configService.Config;
            if (config.Network.SubnetRouter.AdvertisedRoutes != null)
            {
                foreach (var cidr in config.Network.SubnetRouter.AdvertisedRoutes)
                {
                    AddAdvertisedRoute(cidr);
                }
            }
        }

        internal (IPAddress? network, int prefixLength) ParseCidr(string cidr)
        {
            try
            {
                var parts = cidr.Split('/');
                if (parts.Length == 2 && IPAddress.TryParse(parts[0], out var network) && int.TryParse(parts[1], out var prefixLength))
                {
                    return (network, prefixLength);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to parse CIDR: {Cidr}", cidr);
            }
            return (null, 0);
        }

        /// <summary>
        /// Each branch catches and logs its own failure, and this catch logs anything left, so
        /// advertising goes on even if forwarding could not be turned on.
        /// </summary>
        private async Task ConfigureSubnetForwardingAsync()
        {
            Log.Information("Configuring subnet forwarding...");

            try
            {
                if (OperatingSystem.IsWindows())
                {
                    // Windows: Use netsh to enable IP forwarding
                    await ConfigureWindowsForwardingAsync();
                }
                else if (OperatingSystem.IsLinux())
                {
                    // Linux: forwarding plus NAT toward the LAN interface
                    await ConfigureLinuxForwardingAsync();
                }
                else if (OperatingSystem.IsMacOS())
                {
                    // macOS: Use sysctl to enable IP forwarding
                    await ConfigureMacOSForwardingAsync();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to configure subnet forwarding");
            }
        }

        /// <summary>
        /// A failed netsh call is logged, not thrown.
        /// </summary>
        private async Task ConfigureWindowsForwardingAsync()
        {
            try
            {
                // Enable IP forwarding via netsh
                await RunProcessAsync("netsh", "interface ipv4 set forwarding enabled=yes");
                Log.Information("Windows IP forwarding enabled");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to enable Windows IP forwarding");
            }
        }

        /// <summary>
        /// On Linux, AdvertiseSubnetsAsync repeats the setup InitializeAsync already did;
        /// EnsureIptablesAsync checks each rule first, so the repeat adds no duplicate rules.
        /// </summary>
        private async Task ConfigureLinuxForwardingAsync()
        {
            await EnsureLinuxForwardingAndNatAsync();
        }

        /// <summary>
        /// Enable Linux IP forwarding and mesh-CIDR NAT toward the LAN interface.
        /// </summary>
        private async Task EnsureLinuxForwardingAndNatAsync()
        {
            // Forwarding and NAT sit in separate try blocks, so a failed sysctl call does not stop
            // the NAT attempt.
            if (!OperatingSystem.IsLinux())
                return;

            try
            {
                await RunProcessAsync("sysctl", "-w net.ipv4.ip_forward=1");
                Log.Information("Linux IP forwarding enabled");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to enable Linux IP forwarding");
            }

            if (!OperatingSystem.IsLinux())
                return;

            try
            {
                // Masquerade mesh traffic leaving through the LAN interface so that egress
                // hosts do not need a return route for the source mesh IP.
                var meshCidr = _configService.Config.Network?.Cidr;
                // Falls back to "lorronex" when the config has no network section or no interface
                // name.
                var meshInterface = _configService.Config.Network?.InterfaceName ?? "lorronex";

                // Without the mesh CIDR there is no source range to masquerade, so NAT setup stops
                // here.
                if (string.IsNullOrWhiteSpace(meshCidr))
                {
                    Log.Debug("Skip subnet NAT setup: mesh CIDR unknown");
                    return;
                }

                var lanInterface = await ResolveLanInterfaceAsync(meshCidr);
                if (string.IsNullOrWhiteSpace(lanInterface))
                {
                    Log.Warning("Skip subnet NAT setup: could not resolve LAN interface for {Cidr}", meshCidr);
                    return;
                }

                // If the LAN lookup lands on the tunnel itself, for example when the default route
                // goes through it, the rules would forward and masquerade traffic back into the
                // mesh, so setup is skipped.
                if (lanInterface.Equals(meshInterface, StringComparison.OrdinalIgnoreCase))
                {
                    Log.Debug("Skip subnet NAT setup: default route is the tunnel interface itself");
                    return;
                }

                // The masquerade source is whatever GetRoutingCidrForNetwork returns for the mesh
                // CIDR, while the two FORWARD rules match only on interface names.
                var natSourceCidr = NetworkConfig.GetRoutingCidrForNetwork(meshCidr);
                // The FORWARD rules are inserted at the head of the chain so that existing rules
                // do not decide first. The first lets mesh traffic out to the LAN, and the second
                // lets back only replies on tracked connections. The MASQUERADE rule is appended
                // to nat POSTROUTING. If any add fails, the exception skips the rules after it.
                await EnsureIptablesAsync($"FORWARD -i {meshInterface} -o {lanInterface} -j ACCEPT", insert: true);
                await EnsureIptablesAsync($"FORWARD -i {lanInterface} -o {meshInterface} -m conntrack --ctstate RELATED,ESTABLISHED -j ACCEPT", insert: true);
                await EnsureIptablesAsync($"POSTROUTING -s {natSourceCidr} -o {lanInterface} -j MASQUERADE", insert: false, table: "nat");
                Log.Information("Subnet router NAT ready: {MeshCidr} -> {LanInterface}", natSourceCidr, lanInterface);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to configure subnet router NAT (forwarding may not work for LAN hosts)");
            }
        }

        private async Task<string?> ResolveLanInterfaceAsync(string meshCidr)
        {
            try
            {
                // Prefer resolving via an advertised subnet if the local node also routes one.
                var adv = _advertisedRoutes.FirstOrDefault()?.Cidr;
                if (!string.IsNullOrWhiteSpace(adv))
                {
                    var routeOut = await RunProcessCaptureAsync("ip", $"-4 route get {adv}");
                    if (routeOut.success)
                    {
                        var parts = routeOut.stdout.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        var devIdx = Array.IndexOf(parts, "dev");
                        if (devIdx >= 0 && devIdx + 1 < parts.Length)
                            return parts[devIdx + 1];
                    }
                }

                // Fall back to default route interface
                var def = await RunProcessCaptureAsync("ip", "-4 route show default");
                if (def.success)
                {
                    var parts = def.stdout.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    var devIdx = Array.IndexOf(parts, "dev");
                    if (devIdx >= 0 && devIdx + 1 < parts.Length)
                        return parts[devIdx + 1];
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to resolve LAN interface");
            }

            return null;
        }

        /// <summary>
        /// "iptables -C" exits 0 when the rule is already there, which makes this idempotent. With
        /// table "nat", the check becomes "-t nat -C POSTROUTING ...", and a miss then runs "-t nat
        /// -A ..." (or "-I" when insert is true). A failed add throws from RunProcessAsync.
        /// </summary>
        private async Task EnsureIptablesAsync(string rule, bool insert, string? table = null)
        {
            var tableArgs = table != null ? $"-t {table} " : string.Empty;
            var check = $"{tableArgs}-C {rule}";
            var exists = await RunProcessCaptureAsync("iptables", check);
            if (exists.success)
                return;

            var action = insert ? "-I" : "-A";
            await RunProcessAsync("iptables", $"{tableArgs}{action} {rule}");
            Log.Information("Added iptables rule: {Rule}", rule);
        }

        /// <summary>
        /// Never throws: a nonzero exit gives success false, and a start failure such as a missing
        /// binary gives ("", false). Stderr is read alongside stdout so that neither pipe fills and
        /// blocks the child, and its text is then discarded.
        /// </summary>
        private static async Task<(string stdout, bool success)> RunProcessCaptureAsync(string fileName, string arguments)
        {
            try
            {
                using var process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = fileName,
                        Arguments = arguments,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                };

                process.Start();
                var outputTask = process.StandardOutput.ReadToEndAsync();
                var errorTask = process.StandardError.ReadToEndAsync();
                await process.WaitForExitAsync();
                var stdout = await outputTask;
                await errorTask;
                return (stdout, process.ExitCode == 0);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Command failed: {File} {Args}", fileName, arguments);
                return (string.Empty, false);
            }
        }

        /// <summary>
        /// A failed sysctl call is logged, not thrown.
        /// </summary>
        private async Task ConfigureMacOSForwardingAsync()
        {
            try
            {
                // macOS: Enable IP forwarding via sysctl
                await RunProcessAsync("sysctl", "-w net.inet.ip.forwarding=1");
                Log.Information("macOS IP forwarding enabled");
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to enable macOS IP forwarding");
            }
        }

        /// <summary>
        /// Works on a snapshot of the learned list; each route has its own try, so one failed route
        /// command does not stop the rest.
        /// </summary>
        private async Task ApplyWindowsRoutesAsync()
        {
            var wgInterface = _configService.Config.Network.InterfaceName;
            
            List<SubnetRoute> routesCopy;
            lock (_lock)
            {
                routesCopy = new List<SubnetRoute>(_learnedRoutes);
            }

            foreach (var route in routesCopy)
            {
                try
                {
                    // A ':' in the CIDR text marks it as IPv6. For IPv6 the gateway falls back to
                    // the IPv4 virtual IP, but the branch below still skips any route whose router
                    // has no IPv6 address.
                    var isIpv6 = route.Cidr.Contains(':');
                    var gateway = isIpv6 ? (route.NodeVirtualIpv6 ?? route.NodeVirtualIp) : route.NodeVirtualIp;
                    if (string.IsNullOrEmpty(gateway) || !IPAddress.TryParse(gateway, out _))
                        continue;

                    if (isIpv6)
                    {
                        if (string.IsNullOrEmpty(route.NodeVirtualIpv6))
                        {
                            Log.Warning("Skipping IPv6 subnet route {Cidr}: router has no virtual IPv6", route.Cidr);
                            continue;
                        }
                        var (networkIpv6, prefixIpv6) = ParseCidr(route.Cidr);
                        // IPv6 accepts prefix 0 here, while the IPv4 check below needs a prefix
                        // above 0, so an IPv4 "/0" route is skipped with a warning.
                        if (networkIpv6 == null || prefixIpv6 < 0)
                        {
                            Log.Warning("Skipping invalid CIDR: {Cidr}", route.Cidr);
                            continue;
                        }
                        // The prefix is rebuilt from the parsed address and length, and the route
                        // is bound to the tunnel by name with metric 10.
                        await RunProcessAsync("netsh",
                            $"interface ipv6 add route prefix={networkIpv6}/{prefixIpv6} interface=\"{wgInterface}\" nexthop={gateway} metric=10");
                        Log.Information("Added Windows IPv6 route: {Cidr} via {Gateway}", route.Cidr, gateway);
                        continue;
                    }

                    var (network, prefix) = ParseCidr(route.Cidr);
                    if (network == null || prefix <= 0)
                    {
                        Log.Warning("Skipping invalid CIDR: {Cidr}", route.Cidr);
                        continue;
                    }

                    // For prefix 24 the mask is 255.255.255.0. The interface index is appended
                    // only when an adapter with that name is found; otherwise "route add" runs
                    // without IF.
                    var netmask = CidrToNetmask(prefix);
                    var ifIndex = GetIpv4InterfaceIndex(wgInterface);
                    var ifArg = ifIndex.HasValue ? $" IF {ifIndex.Value}" : string.Empty;
                    await RunProcessAsync("route",
                        $"add {network} mask {netmask} {gateway} METRIC 10{ifArg}");

                    Log.Information("Added Windows route: {Cidr} via {Gateway}", route.Cidr, gateway);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to add Windows route: {Cidr}", route.Cidr);
                }
            }
        }

        /// <summary>
        /// Matches the adapter name without regard to case; returns null when no adapter matches or
        /// it has no IPv4 properties.
        /// </summary>
        private static int? GetIpv4InterfaceIndex(string name)
        {
            var nic = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
            return nic?.GetIPProperties().GetIPv4Properties()?.Index;
        }

        /// <summary>
        /// Passes the CIDR text straight to ip with the peer as next hop on the tunnel device.
        /// Unlike Windows, IPv6 routes have no IPv4 fallback and are skipped without a log entry
        /// when NodeVirtualIpv6 is missing.
        /// </summary>
        private async Task ApplyLinuxRoutesAsync()
        {
            var wgInterface = _configService.Config.Network.InterfaceName;

            List<SubnetRoute> routesCopy;
            lock (_lock)
            {
                routesCopy = new List<SubnetRoute>(_learnedRoutes);
            }

            foreach (var route in routesCopy)
            {
                try
                {
                    var isIpv6 = route.Cidr.Contains(':');
                    var gateway = isIpv6 ? route.NodeVirtualIpv6 : route.NodeVirtualIp;
                    if (string.IsNullOrEmpty(gateway) || !IPAddress.TryParse(gateway, out _))
                        continue;

                    if (isIpv6)
                    {
                        await RunProcessAsync("ip",
                            $"-6 route add {route.Cidr} via {gateway} dev {wgInterface}");
                        Log.Information("Added Linux IPv6 route: {Cidr} via {Gateway}", route.Cidr, gateway);
                        continue;
                    }

                    await RunProcessAsync("ip",
                        $"route add {route.Cidr} via {gateway} dev {wgInterface}");

                    Log.Information("Added Linux route: {Cidr} via {Gateway}", route.Cidr, gateway);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to add Linux route: {Cidr}", route.Cidr);
                }
            }
        }

        /// <summary>
        /// IPv6 routes pass the CIDR text to route as they are. IPv4 routes are parsed into network
        /// and netmask, and one with prefix 0 or unparsable text runs no command.
        /// </summary>
        private async Task ApplyMacOSRoutesAsync()
        {
            var wgInterface = _configService.Config.Network.InterfaceName;

            List<SubnetRoute> routesCopy;
            lock (_lock)
            {
                routesCopy = new List<SubnetRoute>(_learnedRoutes);
            }

            foreach (var route in routesCopy)
            {
                try
                {
                    var isIpv6 = route.Cidr.Contains(':');
                    var gateway = isIpv6 ? route.NodeVirtualIpv6 : route.NodeVirtualIp;
                    if (string.IsNullOrEmpty(gateway) || !IPAddress.TryParse(gateway, out _))
                        continue;

                    if (isIpv6)
                    {
                        await RunProcessAsync("route",
                            $"add -inet6 {route.Cidr} {gateway}");
                    }
                    else
                    {
                        var (network, prefix) = ParseCidr(route.Cidr);
                        if (network != null && prefix > 0)
                        {
                            var netmask = CidrToNetmask(prefix);
                            await RunProcessAsync("route",
                                $"-n add -net {network} -netmask {netmask} {gateway}");
                        }
                    }

                    Log.Information("Added macOS route: {Cidr} via {Gateway}", route.Cidr, gateway);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to add macOS route: {Cidr}", route.Cidr);
                }
            }
        }

        /// <summary>
        /// 0xFFFFFFFF is a uint shifted left by 32 minus the prefix. For 24, that gives 0xFFFFFF00,
        /// whose bytes are reversed on little-endian hosts to read 255.255.255.0. Callers pass only
        /// prefixes above 0, because C# masks a shift count of 32 to 0, so prefix 0 would give
        /// 255.255.255.255.
        /// </summary>
        private static string CidrToNetmask(int cidr)
        {
            var mask = (0xFFFFFFFF << (32 - cidr));
            var bytes = BitConverter.GetBytes(mask);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return string.Join(".", bytes.Select(b => b.ToString()));
        }

        /// <summary>
        /// Throws InvalidOperationException carrying the command and its stderr text when the exit
        /// code is nonzero; a failure to start also propagates. Callers catch and log these.
        /// </summary>
        private static async Task RunProcessAsync(string fileName, string arguments)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = arguments,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            process.Start();
            var errorTask = process.StandardError.ReadToEndAsync();
            await process.WaitForExitAsync();
            var error = await errorTask;

            if (process.ExitCode != 0)
            {
                throw new InvalidOperationException($"Command '{fileName} {arguments}' failed with exit code {process.ExitCode}: {error}");
            }
        }

        /// <summary>
        /// Only clears the in-memory lists; OS routes, forwarding settings and iptables rules stay
        /// in place. A second call returns at once, and no other method checks _disposed.
        /// </summary>
        public void Dispose()
        {
            if (_disposed) return;

            lock (_lock)
            {
                _advertisedRoutes.Clear();
                _learnedRoutes.Clear();
            }

            _disposed = true;
        }
    }

    /// <summary>
    /// Subnet router status
    /// </summary>
    public class SubnetRouterStatus
    {
        /// <summary>
        /// Filled by GetStatus with list copies taken under the service lock.
        /// </summary>
        public bool IsSubnetRouter { get; set; }
        public List<SubnetRoute> AdvertisedRoutes { get; set; } = new();
        public List<SubnetRoute> LearnedRoutes { get; set; } = new();
    }
}
