/*
 * Extends a set of ICE candidates with addresses read from this machine's active, non-loopback
 * interfaces: IPv4 link-local addresses and IPv6 addresses that are not loopback, link-local or
 * site-local. Each becomes a host candidate on the current WireGuard listen port, so
 * SetWireGuardListenPort must run before enhancement for the ports to be correct. Separately, it
 * keeps a per-peer record of peer-reflexive endpoints learned at runtime, deduplicated by address
 * and port. Callers read that record as copies.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LorroNex.Shared.Models;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Enhances ICE candidate gathering with link-local discovery and peer-reflexive candidates.
/// </summary>
public class IceCandidateEnhancer : IIceCandidateEnhancer
{
    private readonly ILogger _logger;
    /// <summary>
    /// Keyed by peer id. Each list is read or changed only while holding a lock on that list,
    /// because List&lt;T&gt; is not thread-safe.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<IceCandidate>> _peerReflexiveCandidates = new();

    /// <summary>
    /// WireGuard listen port. Updated when WireGuardManager opens.
    /// </summary>
    private int _wireGuardListenPort = 51820;

    public IceCandidateEnhancer()
    {
        _logger = Log.ForContext<IceCandidateEnhancer>();
    }

    /// <summary>
    /// Update WireGuard listen port after WireGuardManager opens.
    /// </summary>
    public void SetWireGuardListenPort(int port)
    {
        // Values outside 1..65535, such as 0 or 70000, are silently ignored and the previous port
        // stays. Only candidates built after this call use the new port.
        if (port > 0 && port <= 65535)
        {
            _wireGuardListenPort = port;
            _logger.Debug("ICE candidate enhancer WireGuard port set to {Port}", port);
        }
    }

    /// <inheritdoc />
    public async Task<List<IceCandidate>> EnhanceCandidatesAsync(
        List<IceCandidate> existingCandidates,
        CancellationToken cancellationToken = default)
    {
        // Copying leaves the caller's list untouched and keeps the existing candidates first, in
        // their original order.
        var enhanced = new List<IceCandidate>(existingCandidates);

        // Discover link-local candidates (169.254.x.x)
        var linkLocalCandidates = await DiscoverLinkLocalCandidatesAsync();
        enhanced.AddRange(linkLocalCandidates);

        // Enhance IPv6 candidates
        var ipv6Candidates = EnhanceIpv6Candidates(existingCandidates);
        foreach (var candidate in ipv6Candidates)
        {
            // Checks against everything gathered so far, including link-local candidates, so an
            // IPv6 address and port already present is not added twice.
            if (!enhanced.Any(c => c.Address == candidate.Address && c.Port == candidate.Port))
            {
                enhanced.Add(candidate);
            }
        }

        _logger.Debug("ICE candidate enhancement: added {LinkLocalCount} link-local, {Ipv6Count} IPv6 candidates",
            linkLocalCandidates.Count, ipv6Candidates.Count);

        return enhanced;
    }

    /// <inheritdoc />
    public void RecordPeerReflexiveCandidate(string peerId, IPEndPoint discoveredEndpoint)
    {
        // Peer-reflexive candidates pass 65535 to CalculatePriority, higher than any value this
        // class uses for host candidates. The protocol is "udp6" only for IPv6 endpoints.
        var candidate = new IceCandidate
        {
            Address = discoveredEndpoint.Address.ToString(),
            Port = discoveredEndpoint.Port,
            Type = CandidateType.PeerReflexive,
            Priority = IceCandidate.CalculatePriority(CandidateType.PeerReflexive, 65535, 1),
            Protocol = discoveredEndpoint.AddressFamily == AddressFamily.InterNetworkV6 ? "udp6" : "udp",
            GeneratedAt = DateTime.UtcNow
        };

        // GetOrAdd makes concurrent callers for the same peer share one list.
        var list = _peerReflexiveCandidates.GetOrAdd(peerId, _ => new List<IceCandidate>());

        lock (list)
        {
            // Deduplicate by address:port
            if (!list.Any(c => c.Address == candidate.Address && c.Port == candidate.Port))
            {
                // Only the first sighting of an address:port is kept. A repeat does not refresh
                // GeneratedAt.
                list.Add(candidate);
                _logger.Debug("Recorded peer reflexive candidate for {PeerId}: {Address}:{Port}",
                    peerId, candidate.Address, candidate.Port);
            }
        }
    }

    /// <inheritdoc />
    public List<IceCandidate> GetPeerReflexiveCandidates(string peerId)
    {
        if (_peerReflexiveCandidates.TryGetValue(peerId, out var candidates))
        {
            lock (candidates)
            {
                // A snapshot is taken under the lock, so the caller can enumerate it while new
                // candidates are recorded.
                return new List<IceCandidate>(candidates);
            }
        }
        // An unknown peer gets an empty list rather than null, and no dictionary entry is created.
        return new List<IceCandidate>();
    }

    /// <summary>
    /// Discover link-local candidates (169.254.x.x) on local network interfaces.
    /// These enable LAN-direct connectivity without NAT traversal for LAN peers.
    /// </summary>
    private async Task<List<IceCandidate>> DiscoverLinkLocalCandidatesAsync()
    {
        var candidates = new List<IceCandidate>();

        try
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var iface in interfaces)
            {
                if (iface.OperationalStatus != OperationalStatus.Up ||
                    iface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                var ipProperties = iface.GetIPProperties();
                foreach (var unicastAddr in ipProperties.UnicastAddresses)
                {
                    if (unicastAddr.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    var addrStr = unicastAddr.Address.ToString();
                    if (addrStr.StartsWith("169.254."))
                    {
                        // Uses the listen port as it is at gathering time. Link-local candidates
                        // pass 30000, lower than either IPv6 value below.
                        candidates.Add(new IceCandidate
                        {
                            Address = addrStr,
                            Port = _wireGuardListenPort,
                            Type = CandidateType.Host,
                            Priority = IceCandidate.CalculatePriority(CandidateType.Host, 30000, 1),
                            Protocol = "udp"
                        });
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception stops the scan, but candidates found before it are still returned.
            _logger.Debug(ex, "Link-local candidate discovery failed");
        }

        return candidates;
    }

    /// <summary>
    /// Enhance IPv6 candidate gathering with link-local IPv6 address discovery.
    /// </summary>
    private List<IceCandidate> EnhanceIpv6Candidates(List<IceCandidate> existingCandidates)
    {
        var candidates = new List<IceCandidate>();

        try
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var iface in interfaces)
            {
                if (iface.OperationalStatus != OperationalStatus.Up ||
                    iface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                var ipProperties = iface.GetIPProperties();
                foreach (var unicastAddr in ipProperties.UnicastAddresses)
                {
                    if (unicastAddr.Address.AddressFamily != AddressFamily.InterNetworkV6)
                        continue;

                    // Removes ::1, fe80::/10 and fec0::/10, leaving global and unique-local
                    // addresses.
                    if (unicastAddr.Address.Equals(IPAddress.IPv6Loopback) ||
                        unicastAddr.Address.IsIPv6LinkLocal ||
                        unicastAddr.Address.IsIPv6SiteLocal)
                        continue;

                    var addrStr = unicastAddr.Address.ToString();

                    // Skip if already in candidates
                    if (existingCandidates.Any(c => c.Address == addrStr))
                        continue;

                    // Determine if this is a global unicast address
                    var isGlobal = !addrStr.StartsWith("fc") && !addrStr.StartsWith("fd") && !addrStr.StartsWith("fe");
                    // Judged on the text prefix. For example, "2001:db8::5" counts as global and
                    // gets 65000, while "fd12::5" gets 35000.
                    var priority = isGlobal ? 65000 : 35000; // High for global, medium for ULA

                    candidates.Add(new IceCandidate
                    {
                        Address = addrStr,
                        Port = _wireGuardListenPort,
                        Type = CandidateType.Host,
                        Priority = IceCandidate.CalculatePriority(CandidateType.Host, priority, 1),
                        Protocol = "udp6"
                    });
                }
            }
        }
        catch (Exception ex)
        {
            // As with IPv4, a failure mid-scan returns only the candidates gathered up to that
            // point.
            _logger.Debug(ex, "IPv6 candidate enhancement failed");
        }

        return candidates;
    }
}
