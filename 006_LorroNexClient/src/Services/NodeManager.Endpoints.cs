/*
 * Gathers this node's reachable endpoints, reports them to the coordination service over gRPC, and
 * picks which of a peer's advertised endpoints to dial. ReportEndpointsAsync takes the list from
 * GetAllEndpointsAsync, can cut it down to private hosts in relay-only or proxy setups, and adds
 * hard-NAT candidates before sending. SelectBestEndpointForPeer filters a peer's endpoints, then
 * ranks them with PeerEndpointQuality entries cached in _peerEndpointQualities under the endpoint
 * string. RecordPeerEndpointSuccess and RecordPeerEndpointFailure adjust only entries that
 * selection has already created. The string helpers at the end split the "host:port" and
 * "[ipv6]:port" forms that every other method here builds or parses.
 */
using System.Net;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.Json;
using LorroNex.Client.Models.Config;
using LorroNex.Coordination.V1;
using AddressFamily = System.Net.Sockets.AddressFamily;
using Grpc.Net.Client;
using Serilog;
using LorroNex.Client.Core.Services;

namespace LorroNex.Client.Services;

/// <summary>
/// Node manager implementation
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
    /// <summary>
    /// Report local endpoints to server (gRPC)
    /// </summary>
    private async Task ReportEndpointsAsync()
    {
        try
        {
            // Without a client the method returns before collecting anything, so
            // _lastReportedEndpointsKey stays unchanged.
            if (_coordinationClient == null)
            {
                Log.Warning("Cannot report endpoints: coordination client not initialized");
                return;
            }

            // Get all local endpoints (including advertised LAN prefixes)
            var endpoints = await GetAllEndpointsAsync();

            // In proxy/relay-only environments, public STUN/server-reflexive endpoints are
            // usually not reachable and may cause unstable P2P selection. Keep only private
            // LAN endpoints and let peers use relay fallback for internet reachability.
            if (ShouldSuppressPublicEndpoints())
            {
                var beforeCount = endpoints.Count;
                // IsLocalOnlyEndpoint keeps only hosts that parse as private IPv4 (10/8,
                // 172.16/12, 192.168/16) or IPv6 link-local/ULA. Hostnames and other unparsable
                // hosts are dropped.
                endpoints = endpoints.Where(IsLocalOnlyEndpoint).ToList();
                Log.Information(
                    "Proxy/relay-only environment detected: suppressed {Suppressed} public endpoint(s), reporting {Kept} local endpoint(s) only",
                    beforeCount - endpoints.Count,
                    endpoints.Count);
            }

            // Append hard-NAT port prediction candidates
            try
            {
                // The candidates are added after the suppression step, so the relay-only filter
                // never removes them.
                var advertisedHard = await GetHardNatCandidatesAsync(CancellationToken.None)
                    .ConfigureAwait(false);
                if (advertisedHard.Count > 0)
                {
                    foreach (var ep in advertisedHard)
                    {
                        // Duplicates are found by exact string match, so only an identical
                        // "host:port" text is skipped.
                        if (!endpoints.Contains(ep))
                        {
                            endpoints.Add(ep);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Candidate failures must not affect the regular endpoint report
                Log.Debug(ex, "[D1] 附加硬 NAT 候选失败（不影响正常上报）");
            }

            // Order-independent signature of the endpoint set, compared with the last report
            var endpointsKey = string.Join(',', endpoints.OrderBy(x => x, StringComparer.Ordinal));
            // Sorting ordinally makes the key ignore order: {"b:1","a:1"} and {"a:1","b:1"} both
            // give "a:1,b:1". The comparison only updates the field and writes a log line. The
            // report below is sent on every call whether or not the set changed.
            if (!string.Equals(endpointsKey, _lastReportedEndpointsKey, StringComparison.Ordinal))
            {
                _lastReportedEndpointsKey = endpointsKey;
                Log.Information("[ENDPOINT-DIFF] 端点集合发生变化（{Count} 个），立即上报", endpoints.Count);
            }
            // An empty set sends no request, but the key above has already been updated to an
            // empty string.
            if (endpoints.Count > 0)
            {
                var request = new ReportEndpointsRequest
                {
                    NodeToken = _configService.Config.Control.NodeToken,
                    Endpoints = { endpoints }
                };

                // The IPv4/IPv6 split counts on IPv6 endpoints being written as "[addr]:port".
                Log.Information("Reporting {Count} endpoints to server (IPv4: {V4Count}, IPv6: {V6Count})",
                    endpoints.Count,
                    endpoints.Count(e => !e.StartsWith("[")),
                    endpoints.Count(e => e.StartsWith("[")));

                // Exceptions thrown by the call, such as transport errors, land in the outer catch
                // and are only logged.
                var response = await _coordinationClient.ReportEndpointsAsync(request);

                if (response.Success)
                {
                    Log.Information("Endpoint report succeeded");
                }
                else
                {
                    Log.Warning("Endpoint report failed: {Message}", response.ErrorInfo?.Message);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to report endpoint info");
        }
    }

    /* ========== QUALITY-AWARE ENDPOINT SELECTION IMPLEMENTATION ========== */

    /// <summary>
    /// Get all local endpoints, including LAN, virtual prefix, and advertised prefix addresses.
    /// </summary>
    private List<string> GetLocalEndpoints()
    {
        // Every endpoint built here uses the same configured listen port: "a.b.c.d:port" for IPv4
        // and "[addr]:port" for IPv6.
        var endpoints = new List<string>();
        var listenPort = _configService.Config.Network.ListenPort;
        var isIpv6Enabled = _configService.Config.Network.Ipv6Enabled;

        try
        {
            // 🔧 Parse virtual network IPv4 range to exclude
            var (virtualNetwork, prefixLength) = NetworkConfig.ParseCidr(_configService.Config.Network.Cidr);

            // 🔧 Parse virtual network IPv6 range to exclude
            IPAddress? virtualNetworkV6 = null;
            // A prefix of 0 remains when CidrV6 has a valid address but a missing or out-of-range
            // prefix. IsInVirtualNetwork treats a zero prefix as matching every address of that
            // family, so in that case every IPv6 address below is skipped.
            int virtualPrefixV6 = 0;
            var cidrV6 = _configService.Config.Network.CidrV6;
            // Requires exactly one '/', so "addr/64" is accepted and "addr/64/x" is not.
            if (!string.IsNullOrWhiteSpace(cidrV6) && cidrV6.Contains('/') && cidrV6.Split('/').Length == 2)
            {
                var parts = cidrV6.Split('/');
                if (IPAddress.TryParse(parts[0], out var addr) && addr.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    virtualNetworkV6 = addr;
                    if (int.TryParse(parts[1], out var prefix) && prefix > 0 && prefix <= 128)
                    {
                        virtualPrefixV6 = prefix;
                    }
                }
            }

            // Get local network interface addresses
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == OperationalStatus.Up)
                .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel); // Exclude tunnel interfaces

            // Only interfaces that are Up and are not loopback or tunnel reach this loop.
            foreach (var networkInterface in networkInterfaces)
            {
                var ipProperties = networkInterface.GetIPProperties();

                foreach (var address in ipProperties.UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The loopback and link-local checks below are text-prefix tests on the
                        // dotted form.
                        var ipStr = address.Address.ToString();

                        // Skip loopback and link-local addresses
                        if (ipStr.StartsWith("127.") || ipStr.StartsWith("169.254."))
                            continue;

                        // Skip virtual network addresses
                        if (IsInVirtualNetwork(address.Address, virtualNetwork, prefixLength))
                            continue;

                        // Only IPv4 addresses outside the virtual CIDR get this far.
                        endpoints.Add($"{ipStr}:{listenPort}");
                    }
                    else if (isIpv6Enabled && address.Address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        var ipStr = address.Address.ToString();

                        // Skip loopback and link-local addresses
                        if (address.Address.Equals(IPAddress.IPv6Loopback))
                            continue;
                        // These are text checks, so fe80, fc and fd prefixes are dropped whatever
                        // the case. That covers link-local and every ULA address, leaving only
                        // other global IPv6 addresses.
                        if (ipStr.StartsWith("fe80:", StringComparison.OrdinalIgnoreCase))
                            continue;
                        if (ipStr.StartsWith("fc", StringComparison.OrdinalIgnoreCase))
                            continue;
                        if (ipStr.StartsWith("fd", StringComparison.OrdinalIgnoreCase))
                            continue;
                        if (address.Address.Equals(IPAddress.IPv6Any))
                            continue;

                        // Check if IPv6 address is within virtual network
                        if (virtualNetworkV6 != null && IsInVirtualNetwork(address.Address, virtualNetworkV6, virtualPrefixV6))
                            continue;

                        // Brackets keep the IPv6 colons apart from the port separator, which the
                        // Extract* helpers and the counters rely on.
                        endpoints.Add($"[{ipStr}]:{listenPort}");
                    }
                }
            }

            // The bracket prefix is again what separates IPv6 from IPv4 in these counts.
            Log.Debug("Collected {Ipv4Count} IPv4 and {Ipv6Count} IPv6 local endpoints",
                endpoints.Count(e => !e.StartsWith("[")),
                endpoints.Count(e => e.StartsWith("[")));
        }
        catch (Exception ex)
        {
            // The exception is not rethrown. Whatever endpoints were added before the failure are
            // still returned.
            LogLocalEndpointFailure(ex, "GetLocalEndpoints");
        }

        return endpoints;
    }

    /// <summary>
    /// Throttles failure logs across threads. When the interval has passed (or nothing was logged
    /// yet), exactly one thread wins the CompareExchange and logs a Warning with the suppressed
    /// count. Every other failure increments the counter and logs only at Debug. Trace: first
    /// failure, ticks 0 → Warning with 0 suppressed; two more within the interval → counter 2; the
    /// next failure after the interval → Warning reporting 2, and the counter is reset to 0.
    /// </summary>
    private void LogLocalEndpointFailure(Exception ex, string source)
    {
        var lastLogTicks = Interlocked.Read(ref _localEndpointFailureLogTicks);
        var now = DateTime.UtcNow.Ticks;

        if (lastLogTicks == 0 || now - lastLogTicks >= LocalEndpointFailureLogInterval.Ticks)
        {
            // If another thread changed the timestamp since the read, this thread loses and falls
            // through to the suppressed path, so two Warnings cannot come from one window.
            var previous = Interlocked.CompareExchange(ref _localEndpointFailureLogTicks, now, lastLogTicks);
            if (previous == lastLogTicks)
            {
                // Exchange reads the count and resets it in one atomic step.
                var suppressed = Interlocked.Exchange(ref _localEndpointFailureSuppressed, 0);
                Log.Warning(ex, "[OPT] Failed to get local endpoints ({Source}); {Suppressed} similar failure(s) suppressed since last log", source, suppressed);
                return;
            }
        }

        Interlocked.Increment(ref _localEndpointFailureSuppressed);
        Log.Debug(ex, "Failed to get local endpoints ({Source}) [throttled]", source);
    }

    /// <summary>
    /// Check if IP address is within virtual network
    /// </summary>
    private bool IsInVirtualNetwork(IPAddress address, IPAddress network, int prefixLength)
    {
        // Mixed families never match, so an IPv6 address is never treated as inside an IPv4
        // network.
        if (address.AddressFamily != network.AddressFamily)
        {
            return false;
        }

        var addrBytes = address.GetAddressBytes();
        var networkBytes = network.GetAddressBytes();
        if (addrBytes.Length != networkBytes.Length)
        {
            return false;
        }

        var maxPrefix = addrBytes.Length * 8;
        // An out-of-range prefix counts as no match rather than throwing.
        if (prefixLength < 0 || prefixLength > maxPrefix)
        {
            return false;
        }
        // A zero prefix matches every address of the family.
        if (prefixLength == 0)
        {
            return true;
        }
        if (prefixLength == maxPrefix)
        {
            return addrBytes.SequenceEqual(networkBytes);
        }

        // Handle non-byte boundary prefix (partial last byte)
        var fullBytes = prefixLength / 8;
        // Example for prefix 20: two full bytes are compared, then 4 bits of the third byte.
        var remainingBits = prefixLength % 8;

        for (int i = 0; i < fullBytes; i++)
        {
            if (addrBytes[i] != networkBytes[i])
            {
                return false;
            }
        }

        // Check the partial byte if remainingBits > 0 and we haven't exceeded byte length
        if (remainingBits > 0 && fullBytes < addrBytes.Length)
        {
            byte mask = (byte)(0xFF << (8 - remainingBits));
            if ((addrBytes[fullBytes] & mask) != (networkBytes[fullBytes] & mask))
            {
                return false;
            }
        }

        // Byte-aligned prefixes such as /24 are decided by the full-byte loop alone.
        return true;
    }

    /// <summary>
    /// Decide whether public endpoint discovery should be suppressed.
    /// Typically true for proxy-only / relay-only deployments.
    /// </summary>
    private bool ShouldSuppressPublicEndpoints()
    {
        try
        {
            // The null-conditional chain lets a missing config or section fall through to false
            // instead of throwing.
            var config = _configService?.Config;
            if (config?.Network?.RelayOnly == true)
            {
                return true;
            }

            var mode = config?.Proxy?.Mode;
            // Any proxy mode that is not blank and not "none" (case-insensitive) suppresses public
            // endpoints.
            return !string.IsNullOrWhiteSpace(mode)
                && !string.Equals(mode, "none", StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception ex)
        {
            // On failure, public endpoints are kept.
            Log.Debug(ex, "ShouldSuppressPublicEndpoints evaluation failed, defaulting to allow public endpoints");
            return false;
        }
    }

    /// <summary>
    /// Check if an endpoint host belongs to private LAN ranges.
    /// </summary>
    private bool IsLocalOnlyEndpoint(string endpoint)
    {
        // Blank input is treated as not local.
        if (string.IsNullOrWhiteSpace(endpoint))
        {
            return false;
        }

        var trimmed = endpoint.Trim();
        string host;
        if (trimmed.StartsWith("[", StringComparison.Ordinal))
        {
            var end = trimmed.IndexOf(']');
            // Catches a missing ']' (-1) and an empty "[]" (1). The port after the bracket is not
            // checked.
            if (end <= 1)
            {
                return false;
            }
            host = trimmed.Substring(1, end - 1);
        }
        else
        {
            var colonIndex = trimmed.LastIndexOf(':');
            host = trimmed;
            if (colonIndex > 0)
            {
                host = trimmed.Substring(0, colonIndex);
            }
        }

        return IsPrivateIpAddress(host);
    }

    /// <summary>
    /// Creates a new handler with proxy settings applied by ProxySettings.Apply on each call. The
    /// HttpClient owns the handler by default, so disposing the client releases both, and the
    /// caller must dispose it.
    /// </summary>
    private static HttpClient CreateControlPlaneHttpClient(TimeSpan timeout)
    {
        var handler = new SocketsHttpHandler();
        ProxySettings.Apply(handler);
        return new HttpClient(handler)
        {
            Timeout = timeout
        };
    }

    /// <summary>
    /// Check if an IP address is private (LAN, link-local, ULA)
    /// </summary>
    private bool IsPrivateIpAddress(string ipAddress)
    {
        // Unparsable text counts as not private, so callers treat it as public.
        if (!IPAddress.TryParse(ipAddress, out var addr))
        {
            return false;
        }

        var bytes = addr.GetAddressBytes();

        if (addr.AddressFamily == AddressFamily.InterNetwork)
        {
            // 10.0.0.0/8
            if (bytes[0] == 10)
                return true;
            // 172.16.0.0/12
            if ((bytes[0] == 172) && (bytes[1] >= 16 && bytes[1] <= 31))
                return true;
            // 192.168.0.0/16
            if (bytes[0] == 192 && bytes[1] == 168)
                return true;
        }
        else if (addr.AddressFamily == AddressFamily.InterNetworkV6)
        {
            // Link-Local (fe80::/10)
            if (bytes[0] == 0xfe && (bytes[1] & 0xc0) == 0x80)
                return true;
            // Unique Local Address (fc00::/7)
            if (bytes[0] == 0xfc || bytes[0] == 0xfd)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Select the best endpoint for a specific peer, sorted by quality.
    /// Filters out local IP addresses.
    /// </summary>
    private string SelectBestEndpointForPeer(PeerInfo peer)
    {
        // An empty string is how callers learn there is no direct endpoint, the same value
        // returned when filtering leaves nothing.
        if (peer.Endpoints == null || peer.Endpoints.Count == 0)
        {
            return "";
        }

        // Filter out endpoints that are the local device's own IP address
        // Windows cannot connect to itself 127.0.0.0/8 / LAN IP
        var (virtualNetwork, virtualPrefix) = GetVirtualNetworkInfoForSelection();
        // Collects every unicast address on Up, non-loopback interfaces, tunnel interfaces
        // included. It is compared against the endpoint's address text, so matches depend on
        // identical textual form.
        var selfLocalIps = GetSelfLocalIpsForSelection();
        var filteredEndpoints = peer.Endpoints.Where(e =>
        {
            // ExtractAddressFromEndpoint returns empty for an unbracketed endpoint with no port,
            // so such entries are dropped here.
            var ip = ExtractAddressFromEndpoint(e);
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            // Filter out the local device's own IP
            if (selfLocalIps.Contains(ip))
            {
                Log.Debug("Filtered out local IP address as peer endpoint: {Address}", ip);
                return false;
            }
            // Filter out loopback addresses
            if (ip == "::1" || ip.StartsWith("127.") || ip.StartsWith("169.254.") || ip.StartsWith("fe80:"))
            {
                return false;
            }

            // Filter out addresses within virtual network range
            // These should not be used as peer endpoints - they break P2P connectivity
            if (IPAddress.TryParse(ip, out var parsedIp))
            {
                // Check IPv4 virtual network
                if (parsedIp.AddressFamily == AddressFamily.InterNetwork)
                {
                    // Only IPv4 candidates are checked against the virtual CIDR; IPv6 candidates
                    // are handled by the ULA and link-local tests.
                    if (IsInVirtualNetwork(parsedIp, virtualNetwork, virtualPrefix))
                    {
                        return false;
                    }
                }

                var bytes = parsedIp.GetAddressBytes();

                // Filter out IPv6 ULA (fc00::/7) and link-local (fe80::/10)
                // These are virtual network internal addresses that should NEVER be used as real peer endpoints
                // Using them causes P2P connections to fail because they are local routes on the same device
                if (parsedIp.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // Check IPv6 ULA (fc00::/7)
                    if (bytes[0] == 0xfc || bytes[0] == 0xfd)
                    {
                        return false;
                    }

                    // Check IPv6 link-local (fe80::/10)
                    if (bytes[0] == 0xfe && bytes[1] == 0x80)
                    {
                        return false;
                    }

                    // Globally routable IPv6 stays; only the unspecified address is dropped
                    if (parsedIp.Equals(IPAddress.IPv6Any))
                    {
                        return false;
                    }
                }
                else if (parsedIp.AddressFamily == AddressFamily.InterNetwork)
                {
                    // Check CGNAT (100.64.0.0/10) - used by Tailscale
                    if (bytes[0] == 100 && bytes[1] >= 64 && bytes[1] <= 127)
                    {
                        return false;
                    }
                }
            }

            return true;
        }).ToList();

        // Anything that does not parse as IPv6, hostnames included, counts as IPv4 here.
        var hasAnyIpv4 = filteredEndpoints.Any(e => !IPAddress.TryParse(ExtractAddressFromEndpoint(e), out var parsed) || parsed.AddressFamily != AddressFamily.InterNetworkV6);

        // Drop IPv6 candidates when a non-IPv6 candidate exists or this node has no routable IPv6.
        var hasRoutableIpv6 = LorroNex.Client.Core.Utilities.CidrHelper.HasRoutableIpv6();
        // IPv6 candidates survive only when every remaining candidate is IPv6 and
        // CidrHelper.HasRoutableIpv6 reports true. For example, one IPv4 plus one IPv6 candidate
        // leaves just the IPv4 one.
        if (hasAnyIpv4 || !hasRoutableIpv6)
        {
            var beforeCount = filteredEndpoints.Count;
            filteredEndpoints = filteredEndpoints.Where(e =>
            {
                // Unparsable entries such as hostnames are never dropped by this family filter.
                if (!IPAddress.TryParse(ExtractAddressFromEndpoint(e), out var parsedIp))
                {
                    return true;
                }

                return parsedIp.AddressFamily != AddressFamily.InterNetworkV6;
            }).ToList();

            if (filteredEndpoints.Count != beforeCount)
            {
                Log.Debug("Peer {NodeId}: dropped {Count} IPv6 candidate(s) (IPv4 available={HasV4})",
                    peer.NodeId, beforeCount - filteredEndpoints.Count, hasAnyIpv4);
            }
        }

        // Callers then fall back to the relay, as the log line says.
        if (filteredEndpoints.Count == 0)
        {
            Log.Debug("Peer {NodeId} has no available endpoint (local IPs and virtual IP excluded), will connect via DERP relay", peer.NodeId);
            return string.Empty;
        }

        // If only one endpoint, return it directly
        if (filteredEndpoints.Count == 1)
        {
            Log.Debug("Peer {NodeId} has only one valid endpoint: {Endpoint}", peer.NodeId, filteredEndpoints[0]);
            // This shortcut creates no quality entry, so RecordPeerEndpointSuccess/Failure do
            // nothing for such an endpoint until a multi-candidate selection has scored it. In the
            // scoring that follows, each candidate gets a cached or new quality entry, and
            // IsWgPort compares its port with the configured listen port, or 51820 when Network is
            // null.
            return filteredEndpoints[0];
        }

        // Score candidates with learned per-endpoint quality.
        var scoredEndpoints = filteredEndpoints
            .Select(ep => new
            {
                Endpoint = ep,
                Address = ExtractAddressFromEndpoint(ep),
                Quality = GetOrCreateEndpointQualityForPeer(ep, selfLocalIps),
                IsWgPort = ExtractPortFromEndpoint(ep) == (_configService.Config.Network?.ListenPort ?? 51820),
            })
            .Where(x => !string.IsNullOrEmpty(x.Address))
            .ToList();

        // Get the current preferred address family from AddressFamilySelector (if coordination is active)
        var preferredFamily = System.Net.Sockets.AddressFamily.Unknown;
        // With no orchestrator or selector, preferredFamily stays Unknown and the first ordering
        // key is 0 for every candidate.
        if (_orchestrator != null)
        {
            var selector = _orchestrator.GetAddressFamilySelector();
            if (selector != null)
            {
                preferredFamily = selector.GetCurrentFamily(peer.NodeId);
            }
        }

        // Degraded endpoints are skipped unless all are degraded.
        // Priority: preferred family > healthy same subnet > score > success count > port > subnet > public flag > jitter > RTT
        var selected = scoredEndpoints
            .Where(x => !x.Quality.IsDegraded || scoredEndpoints.All(s => s.Quality.IsDegraded))
            // Preferred family gets absolute priority if available
            .OrderByDescending(x => preferredFamily != System.Net.Sockets.AddressFamily.Unknown &&
                                   x.Quality.AddressFamily == preferredFamily ? 1 : 0)
            .ThenByDescending(x => x.Quality.IsSameSubnet && !x.Quality.IsDegraded)
            .ThenByDescending(x => x.Quality.Score)
            .ThenByDescending(x => x.Quality.SuccessCount > 0)
            .ThenByDescending(x => x.IsWgPort)
            .ThenByDescending(x => x.Quality.IsSameSubnet)
            .ThenByDescending(x => x.Quality.IsPublic)
            .ThenBy(x => x.Quality.JitterMs >= 0 ? x.Quality.JitterMs : double.MaxValue)
            .ThenBy(x => x.Quality.AverageRttMs >= 0 ? x.Quality.AverageRttMs : double.MaxValue)
            .First();

        // In the chain above, degraded candidates are removed unless all are degraded, so at least
        // one remains and First() cannot throw. Unknown jitter or RTT (negative) sorts as
        // double.MaxValue, behind any measured value. Example: a healthy same-subnet endpoint wins
        // over a public IPv4 one that has the same initial score of 90, because the same-subnet
        // key comes before score.
        Log.Debug("Peer {NodeId} selected best endpoint {Endpoint} (score: {Score:F1}, family: {Family}, public: {IsPublic}, sameSubnet: {SameSubnet})",
            peer.NodeId, selected.Endpoint, selected.Quality.Score, selected.Quality.AddressFamily, selected.Quality.IsPublic, selected.Quality.IsSameSubnet);

        return selected.Endpoint;
    }

    private (IPAddress virtualNetwork, int virtualPrefix) GetVirtualNetworkInfoForSelection()
    {
        // Uses the same CIDR parsing as GetLocalEndpoints, so selection and reporting agree on the
        // virtual range.
        return NetworkConfig.ParseCidr(_configService.Config.Network.Cidr);
    }

    private HashSet<string> GetSelfLocalIpsForSelection()
    {
        // Case-insensitive, so IPv6 text that differs only in letter case still matches.
        var selfLocalIps = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == OperationalStatus.Up)
                .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            foreach (var ni in networkInterfaces)
            {
                var ipProps = ni.GetIPProperties();
                foreach (var ua in ipProps.UnicastAddresses)
                {
                    selfLocalIps.Add(ua.Address.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // On failure the set may be partial or empty, and in that case no own addresses are
            // filtered out during selection.
            Log.Debug(ex, "[Network] Failed to enumerate local network interfaces");
        }

        return selfLocalIps;
    }

    /// <summary>
    /// Returns the control server's host plus the listen port, but only when allowedIps contains
    /// this node's overlay subnet; otherwise it returns null.
    /// </summary>
    private string? GetHubEndpointFallback(List<string> allowedIps)
    {
        try
        {
            var hubUrl = _configService.Config.Control.ServerUrl;
            if (string.IsNullOrEmpty(hubUrl) || allowedIps.Count == 0)
            {
                return null;
            }

            var hasOverlaySubnet = false;
            var virtualIp = _configService.Config.Network.VirtualIp;
            if (!string.IsNullOrEmpty(virtualIp))
            {
                var segments = virtualIp.Split('.');
                if (segments.Length >= 3)
                {
                    var prefix = segments[0] + "." + segments[1] + ".";
                    hasOverlaySubnet = allowedIps.Any(a => a.StartsWith(prefix) && (a.EndsWith(".0/24") || a.EndsWith(".0.0/16")));
                }
            }

            if (!hasOverlaySubnet)
            {
                var virtualIpv6 = _configService.Config.Network.VirtualIpv6;
                if (!string.IsNullOrEmpty(virtualIpv6))
                {
                    var segments = virtualIpv6.Split(':');
                    if (segments.Length >= 3)
                    {
                        // For "fd12:3456:789a::5" the first three groups give
                        // "fd12:3456:789a::/48", which must appear verbatim in allowedIps.
                        var prefix64 = string.Join(":", segments.Take(3)) + "::/48";
                        hasOverlaySubnet = allowedIps.Contains(prefix64);
                    }
                }
            }

            if (!hasOverlaySubnet)
            {
                return null;
            }

            // A null Network makes the comparison false, so 51820 is used.
            var derpPort = _configService.Config.Network?.ListenPort > 0
                ? _configService.Config.Network.ListenPort
                : 51820;
            Log.Debug("Hub endpoint fallback for {Host}: no advertised endpoint, assuming listen port {Port}",
                new Uri(hubUrl).Host, derpPort);
            // A relative or malformed ServerUrl makes Uri throw, and the catch below turns that
            // into null.
            return new Uri(hubUrl).Host + ":" + derpPort.ToString();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Hub endpoint fallback evaluation failed");
            return null;
        }
    }

    /// <summary>
    /// Get or create endpoint quality tracking for peer selection.
    /// </summary>
    private PeerEndpointQuality GetOrCreateEndpointQualityForPeer(string endpoint, HashSet<string> selfLocalIps)
    {
        // The cache key is the endpoint string alone, so all peers advertising the same endpoint
        // share one entry, and its classification stays fixed once created.
        if (_peerEndpointQualities.TryGetValue(endpoint, out var existing))
        {
            return existing;
        }

        var addr = ExtractAddressFromEndpoint(endpoint);
        var isIpv6 = IPAddress.TryParse(addr, out var parsed) && parsed.AddressFamily == AddressFamily.InterNetworkV6;
        // Unparsable hosts count as public and, because isIpv6 is then false, get the IPv4 public
        // bonus below.
        var isPublic = !IsPrivateIpAddress(addr);

        // Check if endpoint is within the trusted LAN CIDRs.
        var isSameSubnet = false;
        if (parsed != null)
        {
            foreach (var trustedLanCidr in LorroNex.Client.Core.Utilities.CidrHelper.GetTrustedLanCidrs())
            {
                if (LorroNex.Client.Core.Utilities.CidrHelper.CidrContains(trustedLanCidr, parsed))
                {
                    isSameSubnet = true;
                    break;
                }
            }
        }

        var quality = new PeerEndpointQuality
        {
            Endpoint = endpoint,
            AddressFamily = isIpv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork,
            IsPublic = isPublic,
            IsSameSubnet = isSameSubnet,
            Score = isSameSubnet ? 90 : (isPublic ? 80 : 50)
        };
        if (!isIpv6 && isPublic)
        {
            // Public IPv4 rises from 80 to 90, level with same-subnet endpoints; public IPv6 stays
            // at 80.
            quality.Score += 10;
        }

        _peerEndpointQualities[endpoint] = quality;
        return quality;
    }

    /// <summary>
    /// Updates only entries that selection has already created. Each success adds 2 to the score,
    /// capped at 100, and resets the consecutive failure count.
    /// </summary>
    public void RecordPeerEndpointSuccess(string endpoint, double rttMs = -1)
    {
        if (_peerEndpointQualities.TryGetValue(endpoint, out var q))
        {
            q.SuccessCount++;
            q.ConsecutiveFailures = 0;
            q.LastSuccessAt = DateTime.UtcNow;
            q.LastProbeAt = DateTime.UtcNow;
            q.Score = Math.Min(100, q.Score + 2);
            if (rttMs >= 0)
            {
                var prevRtt = q.AverageRttMs;
                // RTT is an exponential average weighting the new sample at 0.3: an average of 40
                // with a new sample of 60 becomes 46.
                q.AverageRttMs = q.AverageRttMs < 0 ? rttMs : q.AverageRttMs * 0.7 + rttMs * 0.3;
                if (prevRtt >= 0)
                {
                    var diff = Math.Abs(rttMs - prevRtt);
                    // Jitter follows the change between samples with the same weighting: with the
                    // previous RTT at 40 and a new sample of 60, the first jitter value is 20.
                    q.JitterMs = q.JitterMs < 0 ? diff : q.JitterMs * 0.7 + diff * 0.3;
                }
            }
        }
    }

    public void RecordPeerEndpointFailure(string endpoint)
    {
        if (_peerEndpointQualities.TryGetValue(endpoint, out var q))
        {
            q.FailureCount++;
            q.ConsecutiveFailures++;
            q.LastFailureAt = DateTime.UtcNow;
            q.LastProbeAt = DateTime.UtcNow;
            // Consecutive failures one and two cost 10 each, and the third onward cost 20, with a
            // floor of 0: 90 → 80 → 70 → 50 → 30.
            var penalty = q.ConsecutiveFailures >= 3 ? 20 : 10;
            q.Score = Math.Max(0, q.Score - penalty);
        }
    }

    /// <summary>
    /// Extract IP address from an endpoint string (host:port or [host]:port).
    /// Reused by SelectBestEndpointForPeer.
    /// </summary>
    private static string ExtractAddressFromEndpoint(string endpoint)
    {
        // Empty input gives an empty address, and callers treat an empty address as unusable.
        if (string.IsNullOrEmpty(endpoint))
        {
            return string.Empty;
        }

        if (endpoint.StartsWith('['))
        {
            var end = endpoint.IndexOf(']');
            if (end < 0) return string.Empty;
            // The bracketed form needs no port: "[::1]" gives "::1", and "[]" gives an empty
            // string.
            return endpoint.Substring(1, end - 1);
        }

        var lastColon = endpoint.LastIndexOf(':');
        // Unlike ExtractHostFromEndpoint, text without a colon returns empty rather than the whole
        // string.
        if (lastColon <= 0) return string.Empty;
        return endpoint.Substring(0, lastColon);
    }

    /// <summary>
    /// Returns -1 for any malformed input. The number is not range-checked, so any value
    /// int.TryParse accepts comes back.
    /// </summary>
    private static int ExtractPortFromEndpoint(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint))
        {
            return -1;
        }

        if (endpoint.StartsWith('['))
        {
            var end = endpoint.IndexOf(']');
            if (end < 0) return -1;
            var rest = endpoint.Substring(end + 1);
            if (!rest.StartsWith(':')) return -1;
            // Parsing starts after the ':' that follows ']', so "[::1]:51820" gives 51820.
            if (!int.TryParse(rest.AsSpan(1), out var parsed)) return -1;
            return parsed;
        }

        var lastColon = endpoint.LastIndexOf(':');
        // A trailing colon, as in "host:", gives -1.
        if (lastColon <= 0 || lastColon == endpoint.Length - 1) return -1;
        if (!int.TryParse(endpoint.AsSpan(lastColon + 1), out var port)) return -1;
        return port;
    }

    /// <summary>
    /// Differs from ExtractAddressFromEndpoint only for an unbracketed endpoint with no colon,
    /// where the whole string is returned as the host.
    /// </summary>
    private static string ExtractHostFromEndpoint(string endpoint)
    {
        if (string.IsNullOrEmpty(endpoint))
        {
            return string.Empty;
        }

        if (endpoint.StartsWith('['))
        {
            var end = endpoint.IndexOf(']');
            if (end <= 1)
            {
                return string.Empty;
            }

            return endpoint.Substring(1, end - 1);
        }

        var lastColon = endpoint.LastIndexOf(':');
        if (lastColon <= 0)
        {
            return endpoint;
        }

        return endpoint.Substring(0, lastColon);
    }

    /// <summary>
    /// Uses the same trusted-LAN test as GetOrCreateEndpointQualityForPeer. Hostnames and lookup
    /// failures give false.
    /// </summary>
    private bool IsHostInActiveSubnet(string host)
    {
        try
        {
            if (!IPAddress.TryParse(host, out var parsedHost))
            {
                return false;
            }

            foreach (var trustedLanCidr in LorroNex.Client.Core.Utilities.CidrHelper.GetTrustedLanCidrs())
            {
                if (LorroNex.Client.Core.Utilities.CidrHelper.CidrContains(trustedLanCidr, parsedHost))
                {
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "IsHostInActiveSubnet failed for {Host}", host);
        }

        return false;
    }
}
