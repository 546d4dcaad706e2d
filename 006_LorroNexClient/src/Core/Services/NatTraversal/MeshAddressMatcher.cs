using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Utility methods for matching IP addresses against the mesh network address space.
/// </summary>
public static class MeshAddressMatcher
{
    /// <summary>
    /// Checks if an address falls within known mesh virtual address spaces.
    /// Supports configured CIDR checks plus well-known default mesh ranges.
    /// </summary>
    public static bool IsMeshVirtualAddress(IPAddress address, string? meshCidrV4 = null, string? meshCidrV6 = null)
    {
        // Configured ranges are checked first. The built-in ranges below still apply when they do
        // not match.
        if (!string.IsNullOrEmpty(meshCidrV4) && IsInCidr(address, meshCidrV4))
            return true;

        if (!string.IsNullOrEmpty(meshCidrV6) && IsInCidr(address, meshCidrV6))
            return true;

        // An IPv4-mapped IPv6 address has 16 bytes, so it is tested only against the IPv6 range.
        var bytes = address.GetAddressBytes();
        if (bytes.Length == 4)
        {
            // 100.64.0.0/10
            return bytes[0] == 100 && (bytes[1] & 0xC0) == 0x40;
        }

        if (bytes.Length == 16)
        {
            // fd9e:6f2c:3a08::/48
            return bytes[0] == 0xfd && bytes[1] == 0x9e && bytes[2] == 0x6f && bytes[3] == 0x2c && bytes[4] == 0x3a && bytes[5] == 0x08;
        }

        return false;
    }

    /// <summary>
    /// Basic CIDR membership check without external dependencies.
    /// </summary>
    public static bool IsInCidr(IPAddress address, string cidr)
    {
        if (string.IsNullOrWhiteSpace(cidr))
            return false;

        var parts = cidr.Split('/', 2);
        if (!IPAddress.TryParse(parts[0], out var network))
            return false;

        if (network.AddressFamily != address.AddressFamily)
            return false;

        // A CIDR without "/n" has no second part, TryParse fails, and it never matches.
        if (!int.TryParse(parts.ElementAtOrDefault(1), out var prefix))
            return false;

        var addrBytes = address.GetAddressBytes();
        var netBytes = network.GetAddressBytes();
        if (addrBytes.Length != netBytes.Length)
            return false;

        if (prefix < 0 || prefix > addrBytes.Length * 8)
            return false;

        var bytesToCompare = prefix / 8;
        for (var i = 0; i < bytesToCompare; i++)
        {
            if (addrBytes[i] != netBytes[i])
                return false;
        }

        var bitsRemaining = prefix % 8;
        // bytesToCompare can reach the array length only at /32 or /128, where no partial byte
        // remains.
        if (bitsRemaining == 0 || bytesToCompare >= addrBytes.Length)
            return true;

        // Example: for /10, one full byte is compared, then mask 0xC0 checks the top 2 bits of
        // byte 1.
        var mask = (byte)(0xFF << (8 - bitsRemaining));
        return (addrBytes[bytesToCompare] & mask) == (netBytes[bytesToCompare] & mask);
    }
}
