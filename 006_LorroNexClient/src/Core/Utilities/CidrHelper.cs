using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Serilog;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// CIDR network address calculation and validation tool class
/// </summary>
public static class CidrHelper
{
    /// <summary>
    /// Guards the virtual-address cache below. It is held only to read or swap the cache, never
    /// while interfaces are enumerated.
    /// </summary>
    private static readonly object VirtualIfaceLock = new();
    private static readonly TimeSpan VirtualIfaceCacheTtl = TimeSpan.FromSeconds(60);
    private static DateTime _virtualIfaceAddrCacheAt = DateTime.MinValue;
    private static HashSet<string>? _virtualIfaceAddrCache;

    /// <summary>
    /// Matched as substrings anywhere in the lowercased name, so names such as "rmnet_data0" or
    /// "pdp_ip1" count as cellular.
    /// </summary>
    private static readonly string[] CellularInterfaceTokens =
    [
        "rmnet", "ccmni", "pdp_ip", "pdp0", "wwan", "seth_", "sethlte", "cellular", "mobile_data"
    ];

    // --- Validation ---

    public static bool IsValidIpv4Cidr(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return false;

        var parts = value.Split('/');
        if (parts.Length != 2)
            return false;

        // The family check stops an IPv6 literal from passing as an IPv4 CIDR.
        if (!IPAddress.TryParse(parts[0], out var address) ||
            address.AddressFamily != AddressFamily.InterNetwork)
            return false;

        return int.TryParse(parts[1], out var prefix) && prefix is >= 0 and <= 32;
    }

    public static bool IsValidIpv6Cidr(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return false;

        var parts = value.Split('/');
        if (parts.Length != 2)
            return false;

        if (!IPAddress.TryParse(parts[0], out var address) ||
            address.AddressFamily != AddressFamily.InterNetworkV6)
            return false;

        return int.TryParse(parts[1], out var prefix) && prefix is >= 0 and <= 128;
    }

    public static bool IsValidCidr(string? value) => IsValidIpv4Cidr(value) || IsValidIpv6Cidr(value);

    // --- Basic Calculation ---

    public static int GetPrefixLength(string cidr)
    {
        // A missing slash is read as /32. int.Parse throws on a non-numeric suffix, so pass
        // validated input.
        var slashIndex = cidr.IndexOf('/');
        return slashIndex >= 0 ? int.Parse(cidr[(slashIndex + 1)..]) : 32;
    }

    public static IPAddress GetNetworkAddress(string cidr)
    {
        var slashIndex = cidr.IndexOf('/');
        var addrStr = slashIndex >= 0 ? cidr[..slashIndex] : cidr;
        return IPAddress.Parse(addrStr);
    }

    /// <summary>
    /// Calculate subnet mask based on prefix length (returns IPv4 address, only for IPv4)
    /// </summary>
    public static IPAddress GetSubnetMask(int prefixLength)
    {
        if (prefixLength < 0 || prefixLength > 32)
            throw new ArgumentOutOfRangeException(nameof(prefixLength));

        // In C# a 32-bit shift by 32 leaves the value unchanged, so /0 needs its own branch.
        // Example: /20 gives 0xFFFFF000, which is 255.255.240.0.
        uint mask = prefixLength == 0 ? 0 : 0xFFFFFFFF << (32 - prefixLength);
        var bytes = BitConverter.GetBytes(mask);
        // IPAddress expects the bytes in network (big-endian) order.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(bytes);
        return new IPAddress(bytes);
    }

    /// <summary>
    /// Wildcard mask (inverted subnet mask)
    /// </summary>
    public static IPAddress GetWildcardMask(int prefixLength)
    {
        var subnet = GetSubnetMask(prefixLength);
        var bytes = subnet.GetAddressBytes();
        var wildcardBytes = new byte[bytes.Length];
        // Example: /20 inverts to 0.0.15.255.
        for (int i = 0; i < bytes.Length; i++)
            wildcardBytes[i] = (byte)~bytes[i];
        return new IPAddress(wildcardBytes);
    }

    /// <summary>
    /// Get the smaller prefix length between the two CIDRs (determine broader subnet)
    /// </summary>
    public static int MinPrefixLength(string a, string b) =>
        Math.Min(GetPrefixLength(a), GetPrefixLength(b));

    /// <summary>
    /// Is it a default route (0.0.0.0/0 or ::/0)
    /// </summary>
    public static bool IsDefaultRoute(string cidr) => cidr == "0.0.0.0/0" || cidr == "::/0";

    // --- Overlap Detection ---

    public static bool CidrsOverlap(string cidrA, string cidrB)
    {
        // Invalid strings and mixed IPv4/IPv6 pairs report no overlap instead of throwing.
        if (!IsValidCidr(cidrA) || !IsValidCidr(cidrB))
            return false;

        var netA = GetNetworkAddress(cidrA);
        var netB = GetNetworkAddress(cidrB);
        if (netA.AddressFamily != netB.AddressFamily)
            return false;

        var prefixLen = Math.Min(GetPrefixLength(cidrA), GetPrefixLength(cidrB));
        var maskedA = netA.GetAddressBytes();
        var maskedB = netB.GetAddressBytes();

        return NetworkAddressesMatch(maskedA, maskedB, prefixLen);
    }

    /// <summary>
    /// Get CIDRs of all active physical network interfaces (IPv4, /9~/32, non-link-local) for local conflict detection.
    /// </summary>
    public static List<string> GetActiveLocalNetworkCidrs(bool includeCellular = true)
    {
        // If enumeration fails, the failure is logged and whatever was collected up to that point
        // is returned, possibly an empty list.
        var result = new List<string>();
        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up)
                    continue;
                if (nic.NetworkInterfaceType is NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel)
                    continue;
                var name = (nic.Name ?? string.Empty).ToLowerInvariant();
                // Exclude virtual tunnels and virtual NICs
                if (name.Contains("tun") || name.Contains("tap") || name.Contains("utun") || IsVirtualInterfaceName(name))
                    continue;
                // Trusted-LAN lookups pass false, so mobile-data ranges never count as local LAN.
                if (!includeCellular && IsCellularInterface(nic))
                    continue;

                foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    // Only prefixes /9 through /32 are kept. A prefix of /8 or wider, or an
                    // out-of-range value, is dropped.
                    var prefix = ip.PrefixLength;
                    // Exclude overly broad ranges: a small prefix would pollute the overlap set
                    // (e.g. a 10.0.0.0/8 route would blacklist the entire range).
                    if (prefix is <= 0 or > 32 || ip.PrefixLength <= 8)
                        continue;
                    if (IsLinkLocalV4(ip.Address))
                        continue;
                    result.Add($"{ip.Address}/{ip.PrefixLength}");
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "CidrHelper: failed to enumerate local physical subnets");
        }
        return result;
    }

    /// <summary>
    /// Is it a virtual NIC name (container bridges, veth, Hyper-V / VMware / VirtualBox networks, own tunnel NIC)
    /// </summary>
    public static bool IsVirtualInterfaceName(string? interfaceName)
    {
        // Case-insensitive prefix match only. Null or empty is never virtual.
        if (string.IsNullOrEmpty(interfaceName))
            return false;
        var n = interfaceName.ToLowerInvariant();
        // Linux 容器/虚拟交换机前缀
        if (n.StartsWith("docker") || n.StartsWith("br-") || n.StartsWith("veth") ||
            n.StartsWith("virbr") || n.StartsWith("lxc") || n.StartsWith("cni") ||
            n.StartsWith("flannel") || n.StartsWith("cali") || n.StartsWith("kube"))
            return true;
        // macOS / Hyper-V / VMware / host-only 虚拟网络前缀
        if (n.StartsWith("vmnet") || n.StartsWith("vmenet") || n.StartsWith("vboxnet") ||
            n.StartsWith("vnet") || n.StartsWith("hns"))
            return true;
        // 自身虚拟隧道网卡归类为虚拟
        if (n.StartsWith("lorronex"))
            return true;
        return false;
    }

    /// <summary>
    /// Get the collection of IP addresses of all virtual NICs (cached, guarded by VirtualIfaceLock),
    /// used to filter out tunnel-owned source addresses.
    /// </summary>
    public static HashSet<string> GetVirtualInterfaceAddresses()
    {
        // Hands out a copy so callers cannot change the cached set.
        lock (VirtualIfaceLock)
        {
            if (_virtualIfaceAddrCache != null && DateTime.UtcNow - _virtualIfaceAddrCacheAt < VirtualIfaceCacheTtl)
                return new HashSet<string>(_virtualIfaceAddrCache, StringComparer.OrdinalIgnoreCase);
        }

        // Enumeration runs outside the lock. Callers that find the cache expired at the same time
        // may each rebuild it, and the last one to finish sets the cache.
        var addrs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (!IsVirtualInterfaceName(nic.Name))
                    continue;
                // A failure while reading one NIC skips only that NIC's addresses.
                try
                {
                    foreach (var ipInfo in nic.GetIPProperties().UnicastAddresses)
                        addrs.Add(ipInfo.Address.ToString());
                }
                catch { }
            }
        }
        catch (Exception ex)
        {
            // A failed enumeration is still cached, possibly empty, for the full 60-second TTL.
            Log.Debug(ex, "CidrHelper: failed to enumerate virtual interface addresses");
        }

        lock (VirtualIfaceLock)
        {
            _virtualIfaceAddrCache = addrs;
            _virtualIfaceAddrCacheAt = DateTime.UtcNow;
        }
        return new HashSet<string>(addrs, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// IsLinkLocalV4: 169.254.0.0/16 link-local address, not suitable for manual overlap blacklisting.
    /// </summary>
    public static bool IsLinkLocalV4(IPAddress address)
    {
        if (address == null)
            return false;
        var bytes = address.GetAddressBytes();
        // IPv6 addresses have 16 bytes, so they always return false here.
        return bytes.Length == 4 && bytes[0] == 169 && bytes[1] == 254;
    }

    /// <summary>
    /// Detect whether the NIC is a cellular data interface (Android rmnet*/ccmni*, namely a cellular network interface).
    /// </summary>
    public static bool IsCellularInterface(NetworkInterface nic)
    {
        // NetworkInterfaceType.Wwanpp/Wwanpp2 explicitly mark the cellular type,
        // avoiding the miss of detection when some Android ROMs change the names.
        if (nic.NetworkInterfaceType == NetworkInterfaceType.Wwanpp ||
            nic.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2)
            return true;

        // Falls back to the name for NICs whose type is neither Wwanpp nor Wwanpp2.
        return IsCellularInterfaceName(nic.Name);
    }

    /// <summary>
    /// Judgment cellular data NIC name fragment (compatible with Android rmnet*/ccmni* and common ROM names).
    /// </summary>
    public static bool IsCellularInterfaceName(string? name)
    {
        var n = (name ?? string.Empty).ToLowerInvariant();
        if (n.Length == 0)
            return false;
        foreach (var token in CellularInterfaceTokens)
        {
            if (n.Contains(token))
                return true;
        }
        return false;
    }

    // --- Security boundary: trusted LAN exclusion, IPv6 detection, and local bound address conflict detection ---

    /// <summary>
    /// Does a local non-tunnel NIC have a routable IPv6 address (not link-local, not loopback and not ULA).
    /// </summary>
    private static bool? _hasRoutableIpv6;
    private static DateTime _hasRoutableIpv6At = DateTime.MinValue;

    public static bool HasRoutableIpv6()
    {
        // Shares TrustedLanLock and its 10-second TTL with GetTrustedLanCidrs. Enumeration runs
        // under the lock, so concurrent callers wait instead of probing twice.
        lock (TrustedLanLock)
        {
            if (_hasRoutableIpv6.HasValue && DateTime.UtcNow - _hasRoutableIpv6At < TrustedLanCacheTtl)
                return _hasRoutableIpv6.Value;

            var found = false;
            try
            {
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus != OperationalStatus.Up)
                        continue;
                    if (nic.NetworkInterfaceType is NetworkInterfaceType.Loopback)
                        continue;
                    var name = (nic.Name ?? string.Empty).ToLowerInvariant();
                    // Exclude tunnel NICs: their IPv6 addresses are not local
                    if (name.Contains("tun") || name.Contains("tap") || name.Contains("utun"))
                        continue;
                    foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily != AddressFamily.InterNetworkV6)
                            continue;
                        if (ip.Address.IsIPv6LinkLocal)
                            continue;
                        if (IPAddress.IsLoopback(ip.Address))
                            continue;
                        // ULA (fc00::/7): Although it is a local address, it cannot be used as a routable IPv6 external channel
                        var b0 = ip.Address.GetAddressBytes()[0];
                        // Clearing the low bit matches both 0xFC and 0xFD as the first byte, which
                        // covers all of fc00::/7.
                        if ((b0 & 0xFE) == 0xFC)
                            continue;
                        found = true;
                        break;
                    }
                    if (found)
                        break;
                }
            }
            catch (Exception ex)
            {
                // On failure, false is cached for the TTL, so routable IPv6 is reported absent for
                // up to 10 seconds.
                Log.Debug(ex, "CidrHelper: failed to detect routable IPv6");
            }

            _hasRoutableIpv6 = found;
            _hasRoutableIpv6At = DateTime.UtcNow;
            return found;
        }
    }

    /// <summary>
    /// Trusted Local Network CIDR List (Non-Virtual, non-cellular NICs), cached briefly.
    /// </summary>
    private static readonly object TrustedLanLock = new();
    private static DateTime _trustedLanCacheAt = DateTime.MinValue;
    private static readonly TimeSpan TrustedLanCacheTtl = TimeSpan.FromSeconds(10);
    private static List<string>? _trustedLanCache;

    public static List<string> GetTrustedLanCidrs()
    {
        lock (TrustedLanLock)
        {
            // Hands out copies so callers cannot mutate the cached list.
            if (_trustedLanCache != null && DateTime.UtcNow - _trustedLanCacheAt < TrustedLanCacheTtl)
                return new List<string>(_trustedLanCache);
            // Cellular NICs are excluded so a mobile-data range is never treated as trusted LAN.
            // An enumeration failure caches an empty list for 10 seconds.
            _trustedLanCache = GetActiveLocalNetworkCidrs(includeCellular: false);
            _trustedLanCacheAt = DateTime.UtcNow;
            return new List<string>(_trustedLanCache);
        }
    }

    /// <summary>
    /// Detect whether there is any non-virtual NIC address within <paramref name="cidr"/>.
    /// Used to confirm "whether the peer segment needs to be treated as LAN".
    /// </summary>
    /// <param name="cidr">Target CIDR (including network address, pre-validated)。</param>
    /// <param name="excludeInterfaceName">Exclude the name of the NIC being tested (to avoid its own 10.220.0.0/24 being misjudged as a LAN).</param>
    /// <returns>true indicates local address hit.</returns>
    public static bool AnyLocalAddressInsideCidr(string cidr, string? excludeInterfaceName = null)
    {
        if (string.IsNullOrEmpty(cidr) || !IsValidCidr(cidr))
            return false;

        // Compared by exact equality after trimming and lowercasing. An empty name excludes
        // nothing.
        var excludeName = (excludeInterfaceName ?? string.Empty).Trim().ToLowerInvariant();

        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up)
                    continue;
                if (nic.NetworkInterfaceType is NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel)
                    continue;
                var name = (nic.Name ?? string.Empty).ToLowerInvariant();
                if (excludeName.Length > 0 && name == excludeName)
                    continue;
                if (name.Contains("tun") || name.Contains("tap") || name.Contains("utun") ||
                    IsVirtualInterfaceName(name))
                    continue;

                foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                {
                    // For IPv4 only link-local is skipped. For IPv6, link-local and loopback are
                    // skipped, while ULA addresses still count as local.
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        if (IsLinkLocalV4(ip.Address))
                            continue;
                    }
                    else if (ip.Address.AddressFamily != AddressFamily.InterNetworkV6 ||
                             ip.Address.IsIPv6LinkLocal || IPAddress.IsLoopback(ip.Address))
                    {
                        continue;
                    }

                    if (CidrContains(cidr, ip.Address))
                        return true;
                }
            }
        }
        catch (Exception ex)
        {
            // A failed enumeration reports no local hit.
            Log.Debug(ex, "CidrHelper: failed to check whether {Cidr} contains a local address", cidr);
        }

        return false;
    }

    /// <summary>
    /// Determine if <paramref name="cidr"/> contains the <paramref name="address"/>.
    /// </summary>
    public static bool CidrContains(string cidr, IPAddress? address)
    {
        if (address == null || string.IsNullOrEmpty(cidr) || !IsValidCidr(cidr))
            return false;
        var network = GetNetworkAddress(cidr);
        // An IPv4-mapped IPv6 address belongs to the IPv6 family, so it never matches an IPv4
        // CIDR.
        if (network.AddressFamily != address.AddressFamily)
            return false;

        var netBytes = MaskAddress(network.GetAddressBytes(), GetPrefixLength(cidr));
        var maskedAddr = MaskAddress(address.GetAddressBytes(), GetPrefixLength(cidr));
        return NetworkAddressesMatch(netBytes, maskedAddr, GetPrefixLength(cidr));
    }

    private static byte[] MaskAddress(byte[] bytes, int prefixLength)
    {
        var maskedBytes = (byte[])bytes.Clone();
        var prefixBytes = prefixLength / 8;
        for (var i = prefixBytes + (prefixLength % 8 > 0 ? 1 : 0); i < maskedBytes.Length; i++)
            maskedBytes[i] = 0;
        if (prefixLength % 8 > 0 && prefixBytes < maskedBytes.Length)
            maskedBytes[prefixBytes] &= (byte)(0xFF << (8 - (prefixLength % 8)));
        return maskedBytes;
    }

    /// <summary>
    /// Determine whether the address is RFC 1918 / link-local / ULA private or local link range.
    /// IPv4: 10/8, 172.16/12, 192.168/16, 169.254/16, 100.64/10
    /// IPv6: fe80::/10, fc00::/7
    /// </summary>
    public static bool IsPrivateAddress(IPAddress? address)
    {
        if (address == null)
            return false;
        // Loopback counts as private in neither family (127/8 and ::1 return false).
        if (address.AddressFamily == AddressFamily.InterNetworkV6)
        {
            if (address.IsIPv6LinkLocal)
                return true;
            var b0 = address.GetAddressBytes()[0];
            return (b0 & 0xFE) == 0xFC; // fc00::/7 ULA
        }

        var bytes = address.GetAddressBytes();
        if (bytes[0] == 10)
            return true;
        if (bytes[0] == 172 && bytes[1] is >= 16 and <= 31)
            return true;
        if (bytes[0] == 192 && bytes[1] == 168)
            return true;
        if (bytes[0] == 169 && bytes[1] == 254)
            return true;
        // 100.64/10 spans second octets 64 to 127, and 172.16/12 above spans 16 to 31.
        if (bytes[0] == 100 && bytes[1] is >= 64 and <= 127)
            return true;
        return false;
    }

    /// <summary>
    /// Return the list of current active local non-virtual network interface CIDRs overlapping with the <paramref name="remoteCidr"/> (debug aid).
    /// </summary>
    public static IReadOnlyList<string> FindOverlappingLocalSubnets(string remoteCidr)
    {
        // Cellular NICs are included here, unlike in the trusted-LAN list. An invalid remoteCidr
        // yields an empty result.
        return GetActiveLocalNetworkCidrs(includeCellular: true)
            .Where(local => CidrsOverlap(remoteCidr, local))
            .ToList();
    }

    // --- Internal Helpers ---

    private static bool NetworkAddressesMatch(byte[] x, byte[] y, int prefixLength)
    {
        // Both arrays must hold at least prefixLength bits. Example: with /12, byte 0 is compared
        // whole and byte 1 under mask 0xF0, so 172.16.x.x and 172.31.x.x match (0x10 and 0x1F both
        // mask to 0x10). A prefix of 0 always matches, and /32 compares four whole bytes without
        // reading past the array.
        var bytesToCompare = prefixLength / 8;
        for (var i = 0; i < bytesToCompare; i++)
        {
            if (x[i] != y[i])
                return false;
        }
        var remainingBits = prefixLength % 8;
        if (remainingBits > 0)
        {
            var mask = (byte)(0xFF << (8 - remainingBits));
            if ((x[bytesToCompare] & mask) != (y[bytesToCompare] & mask))
                return false;
        }
        return true;
    }
}
