/*
 * Keeps a peer's allowed IP ranges and checks addresses or raw IP packets against them, reporting
 * whether a destination is allowed and the length of the longest matching prefix. Writers take one
 * lock, copy the current arrays and publish a new immutable NetworkSnapshot by swapping a single
 * reference. Readers copy that reference into a local once and work only on it, so each call sees
 * the whole old set or the whole new set without locking. Each range is stored as an
 * IPNetworkEntry holding masked network bytes and a mask. Packet methods read the destination
 * address straight from the IPv4 or IPv6 header bytes.
 */
using System.Net;
using System.Net.Sockets;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Filters IP packets based on allowed IP addresses for a WireGuard peer.
/// </summary>
public class AllowedIPsFilter
{
    // Snapshot: immutable read-side data, swapped atomically as a single reference.
    private readonly object _writeLock = new();
    /// <summary>
    /// Volatile so a reader on another thread sees the latest published snapshot. A snapshot is
    /// never written after construction, which is what lets readers skip the lock.
    /// </summary>
    private volatile NetworkSnapshot _snapshot = NetworkSnapshot.Empty;

    /// <summary>
    /// Immutable snapshot of network data for lock-free reads.
    /// Grouped by prefix length so packet matching only checks networks
    /// whose prefix length could potentially match.
    /// </summary>
    private sealed class NetworkSnapshot
    {
        /// <summary>
        /// Holds every entry in insertion order, duplicates included. IsAllowed, HasDefaultRoute
        /// and GetAll read these arrays, while longest-prefix matching uses the grouped
        /// dictionaries.
        /// </summary>
        public readonly IPNetworkEntry[] Ipv4Networks;
        public readonly IPNetworkEntry[] Ipv6Networks;
        /// <summary>
        /// True when a /0 entry of that family exists. MatchPacketCore falls back to DefaultRoute
        /// on this flag when no entry matched.
        /// </summary>
        public readonly bool HasDefaultRouteV4;
        public readonly bool HasDefaultRouteV6;

        // Networks grouped by prefix length for O(distinct_prefix_lengths) packet matching
        public readonly Dictionary<int, List<IPNetworkEntry>> Ipv4ByPrefix;
        public readonly Dictionary<int, List<IPNetworkEntry>> Ipv6ByPrefix;

        public NetworkSnapshot(IPNetworkEntry[] ipv4, IPNetworkEntry[] ipv6, bool hasDefV4, bool hasDefV6)
        {
            Ipv4Networks = ipv4;
            Ipv6Networks = ipv6;
            HasDefaultRouteV4 = hasDefV4;
            HasDefaultRouteV6 = hasDefV6;

            Ipv4ByPrefix = new Dictionary<int, List<IPNetworkEntry>>();
            foreach (var net in ipv4)
            {
                if (!Ipv4ByPrefix.TryGetValue(net.PrefixLength, out var list))
                {
                    list = new List<IPNetworkEntry>();
                    Ipv4ByPrefix[net.PrefixLength] = list;
                }
                list.Add(net);
            }

            Ipv6ByPrefix = new Dictionary<int, List<IPNetworkEntry>>();
            foreach (var net in ipv6)
            {
                if (!Ipv6ByPrefix.TryGetValue(net.PrefixLength, out var list))
                {
                    list = new List<IPNetworkEntry>();
                    Ipv6ByPrefix[net.PrefixLength] = list;
                }
                list.Add(net);
            }
        }

        /// <summary>
        /// Shared starting and cleared state. It has no entries and no default-route flags, so
        /// every lookup against it reports no match.
        /// </summary>
        public static readonly NetworkSnapshot Empty = new(
            Array.Empty<IPNetworkEntry>(), Array.Empty<IPNetworkEntry>(), false, false);
    }

    /// <summary>
    /// Adds an allowed IP range for a peer.
    /// </summary>
    /// <param name="address">The IP address.</param>
    /// <param name="prefixLength">The prefix length (e.g., 24 for /24).</param>
    public void AddAllowedIP(IPAddress address, int prefixLength)
    {
        // The lock stops two concurrent writers from copying the same snapshot, where one writer's
        // change would be lost. Readers never take it.
        lock (_writeLock)
        {
            var entry = new IPNetworkEntry(address, prefixLength);
            // Any family other than InterNetwork is handled by the IPv6 branch.
            var isV4 = address.AddressFamily == AddressFamily.InterNetwork;

            var current = _snapshot;
            IPNetworkEntry[] newV4, newV6;
            var hasDefV4 = current.HasDefaultRouteV4;
            var hasDefV6 = current.HasDefaultRouteV6;

            if (isV4)
            {
                // A new, longer array is built instead of appending, because readers may still be
                // using the published array.
                newV4 = new IPNetworkEntry[current.Ipv4Networks.Length + 1];
                Array.Copy(current.Ipv4Networks, newV4, current.Ipv4Networks.Length);
                newV4[^1] = entry;
                // The other family's array is shared by reference between the old and new
                // snapshots. This works because no array is written after it is published.
                newV6 = current.Ipv6Networks;
                // Adding can only set the flag. Only RemoveAllowedIP recomputing it, or Clear,
                // turns it off.
                if (prefixLength == 0) hasDefV4 = true;
            }
            else
            {
                newV6 = new IPNetworkEntry[current.Ipv6Networks.Length + 1];
                Array.Copy(current.Ipv6Networks, newV6, current.Ipv6Networks.Length);
                newV6[^1] = entry;
                newV4 = current.Ipv4Networks;
                if (prefixLength == 0) hasDefV6 = true;
            }

            // The constructor rebuilds both prefix dictionaries before the reference is assigned,
            // so readers never see a half-built snapshot.
            _snapshot = new NetworkSnapshot(newV4, newV6, hasDefV4, hasDefV6);
        }
    }

    /// <summary>
    /// Adds multiple allowed IPs atomically in a single operation.
    /// One lock acquisition, one snapshot publication.
    /// </summary>
    public void AddAllowedIPsBatch(IEnumerable<(IPAddress Address, int PrefixLength)> entries)
    {
        // The whole batch is published once, so readers see none of it or all of it. If
        // enumerating entries throws, _snapshot is left unchanged.
        lock (_writeLock)
        {
            var current = _snapshot;
            // Working lists are copies of the current arrays, so the published arrays stay
            // untouched.
            var v4 = new List<IPNetworkEntry>(current.Ipv4Networks);
            var v6 = new List<IPNetworkEntry>(current.Ipv6Networks);
            var hasDefV4 = current.HasDefaultRouteV4;
            var hasDefV6 = current.HasDefaultRouteV6;

            foreach (var (address, prefixLength) in entries)
            {
                var entry = new IPNetworkEntry(address, prefixLength);
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    v4.Add(entry);
                    if (prefixLength == 0) hasDefV4 = true;
                }
                else
                {
                    v6.Add(entry);
                    if (prefixLength == 0) hasDefV6 = true;
                }
            }

            _snapshot = new NetworkSnapshot(v4.ToArray(), v6.ToArray(), hasDefV4, hasDefV6);
        }
    }

    /// <summary>
    /// Removes an allowed IP range.
    /// </summary>
    public void RemoveAllowedIP(IPAddress address, int prefixLength)
    {
        lock (_writeLock)
        {
            var entry = new IPNetworkEntry(address, prefixLength);
            var isV4 = address.AddressFamily == AddressFamily.InterNetwork;

            var current = _snapshot;
            IPNetworkEntry[] newV4, newV6;
            var hasDefV4 = current.HasDefaultRouteV4;
            var hasDefV6 = current.HasDefaultRouteV6;

            if (isV4)
            {
                var list = new List<IPNetworkEntry>(current.Ipv4Networks);
                // List.Remove deletes only the first equal entry, so a range added twice needs two
                // removals. A range that is not present still leads to a new snapshot with the
                // same content.
                list.Remove(entry);
                newV4 = list.ToArray();
                newV6 = current.Ipv6Networks;
                // The flag is recomputed from the remaining entries rather than cleared, because
                // another /0 entry of the same family may still exist.
                hasDefV4 = newV4.Any(static n => n.PrefixLength == 0);
            }
            else
            {
                var list = new List<IPNetworkEntry>(current.Ipv6Networks);
                list.Remove(entry);
                newV6 = list.ToArray();
                newV4 = current.Ipv4Networks;
                hasDefV6 = newV6.Any(static n => n.PrefixLength == 0);
            }

            _snapshot = new NetworkSnapshot(newV4, newV6, hasDefV4, hasDefV6);
        }
    }

    /// <summary>
    /// Clears all allowed IPs.
    /// </summary>
    public void Clear()
    {
        lock (_writeLock)
        {
            // Swapping in the shared Empty snapshot drops both families and both flags in one
            // assignment.
            _snapshot = NetworkSnapshot.Empty;
        }
    }

    /// <summary>
    /// Gets the longest matching prefix length for an IP address.
    /// Returns -1 if no match found.
    /// </summary>
    public int GetMatchingPrefixLength(IPAddress address)
    {
        var snap = _snapshot;
        // Addresses of any other family get -1.
        var byPrefix = address.AddressFamily == AddressFamily.InterNetwork ? snap.Ipv4ByPrefix
                     : address.AddressFamily == AddressFamily.InterNetworkV6 ? snap.Ipv6ByPrefix
                     : null;
        if (byPrefix == null) return -1;

        int best = -1;
        foreach (var kvp in byPrefix)
        {
            if (kvp.Key <= best) continue;
            foreach (var net in kvp.Value)
            {
                if (net.Contains(address))
                {
                    best = kvp.Key;
                    // One hit per group is enough, because every entry in a group has the same
                    // prefix length.
                    break;
                }
            }
        }
        // A /0 match returns 0, which is kept apart from -1, meaning no match.
        return best;
    }

    /// <summary>
    /// Gets the longest matching prefix length for a packet's destination address.
    /// Returns -1 if no match found.
    /// </summary>
    public int GetPacketMatchingPrefixLength(byte[] packet)
    {
        // 20 bytes is the minimum IPv4 header, so shorter input is rejected before the version
        // nibble is read.
        if (packet.Length < 20) return -1;
        // The IP version is the high four bits of the first header byte.
        var version = (packet[0] >> 4) & 0x0F;

        if (version == 4 && packet.Length >= 20)
        {
            // In an IPv4 header the destination address is bytes 16 to 19.
            var dstIp = new IPAddress(packet.Skip(16).Take(4).ToArray());
            return GetMatchingPrefixLength(dstIp);
        }
        // IPv6 needs the full 40-byte fixed header, and its destination is bytes 24 to 39.
        if (version == 6 && packet.Length >= 40)
        {
            var dstIp = new IPAddress(packet.Skip(24).Take(16).ToArray());
            return GetMatchingPrefixLength(dstIp);
        }
        // Other versions, and IPv6 packets shorter than 40 bytes, give -1.
        return -1;
    }

    /// <summary>
    /// Checks if an IP address is allowed.
    /// </summary>
    public bool IsAllowed(IPAddress address)
    {
        // Only a yes or no is needed here, so the flat array is scanned and the first entry that
        // contains the address ends the search. No longest prefix is sought.
        var snap = _snapshot;
        var networks = address.AddressFamily == AddressFamily.InterNetwork
            ? snap.Ipv4Networks
            : address.AddressFamily == AddressFamily.InterNetworkV6
                ? snap.Ipv6Networks
                : null;

        if (networks == null)
            return false;

        for (int i = 0; i < networks.Length; i++)
        {
            if (networks[i].Contains(address))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks if an IP packet's destination is allowed.
    /// </summary>
    public bool IsPacketAllowed(byte[] packet)
    {
        if (packet.Length < 20) // Minimum IPv4 header size
            return false;

        var version = (packet[0] >> 4) & 0x0F;

        if (version == 4 && packet.Length >= 20)
        {
            // IPv4 header
            var dstIp = new IPAddress(packet.Skip(16).Take(4).ToArray());
            // Uses the same header offsets as GetPacketMatchingPrefixLength, but builds an
            // IPAddress and delegates to IsAllowed.
            return IsAllowed(dstIp);
        }
        else if (version == 6 && packet.Length >= 40)
        {
            // IPv6 header
            var dstIp = new IPAddress(packet.Skip(24).Take(16).ToArray());
            return IsAllowed(dstIp);
        }

        return false;
    }

    /// <summary>
    /// Matches a packet against allowed IPs AND returns the prefix length of the matching rule.
    /// Uses a snapshot for lock-free reads.
    /// Returns (isMatch, prefixLength) where prefixLength is -1 if no match.
    /// </summary>
    public PacketMatchResult MatchPacket(byte[] packet)
    {
        if (packet.Length < 20)
            return PacketMatchResult.NoMatch;

        var version = (packet[0] >> 4) & 0x0F;
        // The snapshot is read once so that the group dictionary and the default-route flag come
        // from the same snapshot.
        var snap = _snapshot;

        if (version == 4 && packet.Length >= 20)
        {
            // MatchPacketCore compares header bytes in place, without building an IPAddress.
            return MatchPacketCore(packet, dstOffset: 16, addrLen: 4, snap.Ipv4ByPrefix, snap.HasDefaultRouteV4);
        }
        else if (version == 6 && packet.Length >= 40)
        {
            return MatchPacketCore(packet, dstOffset: 24, addrLen: 16, snap.Ipv6ByPrefix, snap.HasDefaultRouteV6);
        }

        return PacketMatchResult.NoMatch;
    }

    /// <summary>
    /// Core packet matching: uses prefix-grouped lookup instead of linear scan.
    /// Only networks whose prefix length exceeds the best known match are checked.
    /// </summary>
    private static PacketMatchResult MatchPacketCore(byte[] packet, int dstOffset, int addrLen,
        Dictionary<int, List<IPNetworkEntry>> byPrefix, bool hasDefaultRoute)
    {
        // With no entries for this family the scan is skipped and only the flag decides the
        // result.
        if (byPrefix.Count == 0)
        {
            if (!hasDefaultRoute)
                return PacketMatchResult.NoMatch;
            return PacketMatchResult.DefaultRoute;
        }

        int best = -1;
        IPNetworkEntry? matched = null;

        foreach (var kvp in byPrefix)
        {
            // Same pruning as GetMatchingPrefixLength: a key no longer than the best match so far
            // is skipped.
            if (kvp.Key <= best) continue;
            foreach (var net in kvp.Value)
            {
                if (net.ContainsPacket(packet, dstOffset, addrLen))
                {
                    best = kvp.Key;
                    matched = net;
                    break;
                }
            }
        }

        if (matched != null)
        {
            // A /0 match is reported as the shared DefaultRoute value.
            if (best == 0)
                return PacketMatchResult.DefaultRoute;
            return new PacketMatchResult(true, best);
        }

        // Reached only when no entry contained the destination.
        if (!hasDefaultRoute)
            return PacketMatchResult.NoMatch;

        return PacketMatchResult.DefaultRoute;
    }

    /// <summary>
    /// Checks if a default route (0.0.0.0/0 or ::/0) is allowed.
    /// </summary>
    public bool HasDefaultRoute()
    {
        var snap = _snapshot;
        if (snap.HasDefaultRouteV4 || snap.HasDefaultRouteV6)
            return true;

        // Check for split defaults
        var hasSplitDefaultV4 = false;
        for (int i = 0; i < snap.Ipv4Networks.Length; i++)
        {
            if (snap.Ipv4Networks[i].PrefixLength == 0)
                return true;
        }
        bool v4Low = false, v4High = false;
        for (int i = 0; i < snap.Ipv4Networks.Length; i++)
        {
            if (snap.Ipv4Networks[i].PrefixLength == 1)
            {
                if (snap.Ipv4Networks[i].NetworkAddress[0] == 0x00) v4Low = true;
                if (snap.Ipv4Networks[i].NetworkAddress[0] == 0x80) v4High = true;
            }
        }
        if (v4Low && v4High) hasSplitDefaultV4 = true;

        var hasSplitDefaultV6 = false;
        for (int i = 0; i < snap.Ipv6Networks.Length; i++)
        {
            if (snap.Ipv6Networks[i].PrefixLength == 0)
                return true;
        }
        bool v6Low = false, v6High = false;
        for (int i = 0; i < snap.Ipv6Networks.Length; i++)
        {
            // Same test for IPv6, using the halves ::/1 and 8000::/1.
            if (snap.Ipv6Networks[i].PrefixLength == 1)
            {
                if (snap.Ipv6Networks[i].NetworkAddress[0] == 0x00) v6Low = true;
                if (snap.Ipv6Networks[i].NetworkAddress[0] == 0x80) v6High = true;
            }
        }
        if (v6Low && v6High) hasSplitDefaultV6 = true;

        // A single /1 half does not count. Both halves of one family are needed.
        return hasSplitDefaultV4 || hasSplitDefaultV6;
    }

    /// <summary>
    /// Gets all allowed IP entries.
    /// </summary>
    public List<string> GetAll()
    {
        var snap = _snapshot;
        var result = new List<string>(snap.Ipv4Networks.Length + snap.Ipv6Networks.Length);

        foreach (var net in snap.Ipv4Networks)
        {
            var addr = new IPAddress(net.NetworkAddress);
            result.Add($"{addr}/{net.PrefixLength}");
        }

        foreach (var net in snap.Ipv6Networks)
        {
            var addr = new IPAddress(net.NetworkAddress);
            result.Add($"{addr}/{net.PrefixLength}");
        }

        return result;
    }

    /// <summary>
    /// Represents an IP network for matching. Uses byte arrays for efficient comparison.
    /// </summary>
    private class IPNetworkEntry : IEquatable<IPNetworkEntry>
    {
        /// <summary>
        /// Address with host bits zeroed; 4 bytes for IPv4, 16 for IPv6.
        /// </summary>
        public byte[] NetworkAddress { get; }
        /// <summary>
        /// Holds PrefixLength leading one bits followed by zeros.
        /// </summary>
        public byte[] Netmask { get; }
        public AddressFamily AddressFamily { get; }
        public int PrefixLength { get; }

        public IPNetworkEntry(IPAddress address, int prefixLength)
        {
            AddressFamily = address.AddressFamily;
            PrefixLength = prefixLength;

            // GetAddressBytes returns 4 bytes for IPv4 and 16 for IPv6, which sets the length of
            // both arrays.
            var bytes = address.GetAddressBytes();
            NetworkAddress = new byte[bytes.Length];
            Netmask = new byte[bytes.Length];

            CalculateNetworkAndMask(bytes, prefixLength, NetworkAddress, Netmask);
        }

        /// <summary>
        /// Checks if this network contains the specified IP address.
        /// </summary>
        public bool Contains(IPAddress address)
        {
            // Different families never match. When the families are equal, the byte arrays have
            // equal lengths, so indexing Netmask stays in range.
            if (address.AddressFamily != AddressFamily)
                return false;

            var addressBytes = address.GetAddressBytes();
            var maskedBytes = new byte[addressBytes.Length];

            for (int i = 0; i < addressBytes.Length; i++)
            {
                // Masking the candidate and comparing it with the stored network checks that the
                // first PrefixLength bits agree.
                maskedBytes[i] = (byte)(addressBytes[i] & Netmask[i]);
            }

            return maskedBytes.AsSpan().SequenceEqual(NetworkAddress.AsSpan());
        }

        /// <summary>
        /// Fast path: checks if destination bytes at dstOffset match this network.
        /// Avoids IPAddress allocation and LINQ.
        /// </summary>
        public bool ContainsPacket(byte[] packet, int dstOffset, int addrLen)
        {
            // packet must hold dstOffset + addrLen bytes, and addrLen must equal this entry's
            // address length. MatchPacket meets this through its length checks and by choosing the
            // group for the packet's family.
            for (int i = 0; i < addrLen; i++)
            {
                if ((byte)(packet[dstOffset + i] & Netmask[i]) != NetworkAddress[i])
                    return false;
            }
            return true;
        }

        private static void CalculateNetworkAndMask(byte[] address, int prefixLength, byte[] network, byte[] mask)
        {
            var fullBytes = prefixLength / 8;
            var remainingBits = prefixLength % 8;

            // Fill full bytes
            for (int i = 0; i < fullBytes; i++)
            {
                mask[i] = 0xFF;
                network[i] = address[i];
            }

            // Handle partial byte
            if (remainingBits > 0 && fullBytes < address.Length)
            {
                // Shifting 0xFF left by 8 - remainingBits and casting to byte keeps remainingBits
                // leading ones, so 4 bits gives 0xF0.
                mask[fullBytes] = (byte)(0xFF << (8 - remainingBits));
                network[fullBytes] = (byte)(address[fullBytes] & mask[fullBytes]);
            }

            // Fill remaining bytes
            for (int i = fullBytes + (remainingBits > 0 ? 1 : 0); i < address.Length; i++)
            {
                mask[i] = 0x00;
                network[i] = 0x00;
            }
        }

        /// <summary>
        /// Equality compares family, prefix length and masked network bytes, not the original
        /// address. RemoveAllowedIP relies on this to match a range added from any host address
        /// inside it.
        /// </summary>
        public bool Equals(IPNetworkEntry? other)
        {
            if (other == null)
                return false;

            return AddressFamily == other.AddressFamily &&
                   PrefixLength == other.PrefixLength &&
                   NetworkAddress.AsSpan().SequenceEqual(other.NetworkAddress.AsSpan());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as IPNetworkEntry);
        }

        public override int GetHashCode()
        {
            // The hash is built from the same three parts as Equals, so equal entries hash
            // equally.
            var hash = AddressFamily.GetHashCode() ^ PrefixLength.GetHashCode();
            foreach (var b in NetworkAddress)
            {
                hash ^= b.GetHashCode();
            }

            return hash;
        }
    }

    /// <summary>
    /// Result of packet matching against allowed IPs.
    /// </summary>
    public readonly struct PacketMatchResult
    {
        /// <summary>
        /// The -1 prefix matches the no-match value returned by GetMatchingPrefixLength.
        /// </summary>
        public static readonly PacketMatchResult NoMatch = new(false, -1, false);
        public static readonly PacketMatchResult DefaultRoute = new(true, 0, true);

        public bool IsMatch { get; }
        public int PrefixLength { get; }
        public bool IsDefaultRoute { get; }

        private PacketMatchResult(bool isMatch, int prefixLength, bool isDefaultRoute)
        {
            IsMatch = isMatch;
            PrefixLength = prefixLength;
            IsDefaultRoute = isDefaultRoute;
        }

        /// <summary>
        /// IsDefaultRoute is derived from the prefix, so new(true, 0) has the same content as
        /// DefaultRoute.
        /// </summary>
        public PacketMatchResult(bool isMatch, int prefixLength)
        {
            IsMatch = isMatch;
            PrefixLength = prefixLength;
            IsDefaultRoute = prefixLength == 0;
        }
    }
}
