/*
 * Models an IP subnet as a network address, mask, prefix length and broadcast address, all fixed
 * at construction. Each constructor fills in the values it is not given through the private
 * byte-wise helpers, and Contains tests membership by comparing masked bytes. Equality and hashing
 * use only the network address and prefix length, so two instances with the same pair compare
 * equal and hash alike.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace LorroNex.Client.Core.Services.Network.Routing;


/// <summary>
/// Represents an IP network subnet with prefix length
/// </summary>
public class IPNetwork
{
    public IPAddress NetworkAddress { get; }
    public IPAddress SubnetMask { get; }
    public int PrefixLength { get; }
    public IPAddress BroadcastAddress { get; }

    public IPNetwork(IPAddress address, IPAddress subnetMask)
    {
        NetworkAddress = GetNetworkAddress(address, subnetMask);
        SubnetMask = subnetMask;
        PrefixLength = MaskToPrefixLength(subnetMask);
        BroadcastAddress = GetBroadcastAddress(NetworkAddress, subnetMask);
    }

    /// <summary>
    /// Keeps the address as given and builds the mask from the prefix; for an IPv4 address with
    /// prefix 20 the mask is 255.255.240.0.
    /// </summary>
    public IPNetwork(IPAddress address, int prefixLength)
    {
        NetworkAddress = address;
        PrefixLength = prefixLength;
        SubnetMask = PrefixLengthToMask(prefixLength, address.AddressFamily);
        BroadcastAddress = GetBroadcastAddress(address, SubnetMask);
    }

    public bool Contains(IPAddress address)
    {
        if (address.AddressFamily != NetworkAddress.AddressFamily)
            return false;

        var networkBytes = NetworkAddress.GetAddressBytes();
        var maskBytes = SubnetMask.GetAddressBytes();
        var addressBytes = address.GetAddressBytes();

        // A prefix above 32 on an IPv4 address yields a 16-byte mask, and this check then returns
        // false rather than comparing bytes of different lengths.
        if (networkBytes.Length != maskBytes.Length || networkBytes.Length != addressBytes.Length)
            return false;

        for (int i = 0; i < networkBytes.Length; i++)
        {
            // Both sides are masked, so host bits left in NetworkAddress do not change the result.
            if ((addressBytes[i] & maskBytes[i]) != (networkBytes[i] & maskBytes[i]))
                return false;
        }

        return true;
    }

    public override string ToString() => $"{NetworkAddress}/{PrefixLength}";

    public override bool Equals(object? obj)
    {
        if (obj is not IPNetwork other) return false;
        return NetworkAddress.Equals(other.NetworkAddress) && PrefixLength == other.PrefixLength;
    }

    public override int GetHashCode() => HashCode.Combine(NetworkAddress, PrefixLength);

    private static IPAddress GetNetworkAddress(IPAddress address, IPAddress mask)
    {
        var addrBytes = address.GetAddressBytes();
        var maskBytes = mask.GetAddressBytes();
        var result = new byte[addrBytes.Length];

        for (int i = 0; i < addrBytes.Length; i++)
            result[i] = (byte)(addrBytes[i] & maskBytes[i]);

        return new IPAddress(result);
    }

    private static IPAddress GetBroadcastAddress(IPAddress network, IPAddress mask)
    {
        var netBytes = network.GetAddressBytes();
        var maskBytes = mask.GetAddressBytes();
        var result = new byte[netBytes.Length];

        // The ~ works on the mask byte widened to int; casting back to byte keeps the low eight
        // bits, setting every host bit to one.
        for (int i = 0; i < netBytes.Length; i++)
            result[i] = (byte)(netBytes[i] | ~maskBytes[i]);

        return new IPAddress(result);
    }

    private static int MaskToPrefixLength(IPAddress mask)
    {
        var bytes = mask.GetAddressBytes();
        int prefix = 0;

        foreach (var b in bytes)
            prefix += CountBits(b);

        return prefix;
    }

    private static IPAddress PrefixLengthToMask(int prefixLength, AddressFamily addressFamily)
    {
        int octetCount = addressFamily == AddressFamily.InterNetworkV6 || prefixLength > 32 ? 16 : 4;
        var bytes = new byte[octetCount];

        for (int i = 0, remaining = prefixLength; i < octetCount && remaining > 0; i++)
        {
            int bitsInOctet = Math.Min(8, remaining);
            // Shifting 0xFF left by 8 minus the bits used and casting to byte keeps only the top
            // bits: 4 bits give 0xF0, and bytes past the prefix stay zero.
            bytes[i] = (byte)(0xFF << (8 - bitsInOctet));
            remaining -= bitsInOctet;
        }

        return new IPAddress(bytes);
    }

    private static int CountBits(byte b)
    {
        int count = 0;
        while (b != 0) { count += b & 1; b >>= 1; }
        return count;
    }
}
