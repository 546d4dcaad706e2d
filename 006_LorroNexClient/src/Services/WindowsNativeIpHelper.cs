/*
 * Each public method fills a native row struct, using BuildSockaddrInet to turn an IPAddress into
 * the sockaddr union. It then calls one IP Helper function with that row and reduces the result to
 * a bool plus an error string. Create calls treat ERROR_OBJECT_ALREADY_EXISTS as success and
 * delete calls treat ERROR_NOT_FOUND as success, so repeating an add or a removal is harmless.
 * Enumeration instead walks the table the API allocates and frees it in a finally block.
 * Exceptions never leave these methods; they become false with the exception message, or a
 * possibly partial list.
 */
using System.Net;
using Serilog;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace LorroNex.Client.Services;

/// <summary>
/// P/Invoke wrapper around the Windows IP Helper API for adding/removing unicast
/// addresses and routes on interfaces.
/// </summary>
internal static class WindowsNativeIpHelper
{
    // SOCKADDR_INET is a 28-byte union (matches sockaddr_in6 on Win64; sockaddr_in fits at offset 0).
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    private struct SOCKADDR_INET
    {
        [FieldOffset(0)]
        public ushort si_family;

        // sockaddr_in (IPv4) port + addr share offset 2 — only IPv4 fields used for AF_INET
        [FieldOffset(2)]
        public ushort sin_port;
        [FieldOffset(4)]
        public uint sin_addr;

        // sockaddr_in6 IPv6 fields
        [FieldOffset(4)]
        public uint sin6_flowinfo;
        [FieldOffset(8)]
        public uint sin6_addr_w0;
        [FieldOffset(12)]
        public uint sin6_addr_w1;
        [FieldOffset(16)]
        public uint sin6_addr_w2;
        [FieldOffset(20)]
        public uint sin6_addr_w3;
        [FieldOffset(24)]
        public uint sin6_scope_id;
    }

    /// <summary>
    /// Uses the default sequential layout. The one-byte PrefixLength after the 28-byte union is
    /// padded, so the struct takes 32 bytes with 4-byte alignment.
    /// </summary>
    private struct IP_ADDRESS_PREFIX
    {
        public SOCKADDR_INET Prefix;
        public byte PrefixLength;
    }

    // MIB_UNICASTIPADDRESS_ROW — 80 bytes on x64.
    private struct MIB_UNICASTIPADDRESS_ROW
    {
        /// <summary>
        /// The offsets follow from sequential layout. Address fills bytes 0 to 27, and four padding
        /// bytes align InterfaceLuid to 32. OnLinkPrefixLength and SkipAsSource sit at 60 and 61,
        /// DadState is padded to 64, and CreationTimeStamp ends at 80, the size that
        /// EnumerateUnicastAddresses checks for.
        /// </summary>
        public SOCKADDR_INET Address;
        public ulong InterfaceLuid;
        public uint InterfaceIndex;
        public int PrefixOrigin;
        public int SuffixOrigin;
        public uint ValidLifetime;
        public uint PreferredLifetime;
        public byte OnLinkPrefixLength;
        public byte SkipAsSource;
        public int DadState;
        public uint ScopeId;
        public long CreationTimeStamp;
    }

    private struct MIB_IPFORWARD_ROW2
    {
        /// <summary>
        /// The methods below set only InterfaceIndex; InterfaceLuid stays zero in both row types.
        /// </summary>
        public ulong InterfaceLuid;
        public uint InterfaceIndex;
        public IP_ADDRESS_PREFIX DestinationPrefix;
        public SOCKADDR_INET NextHop;
        public uint SitePrefixLength;
        public uint ValidLifetime;
        public uint PreferredLifetime;
        public uint Metric;
        public int Protocol;
        public uint Flags;
        public uint Age;
        public int Origin;
    }

    internal const ushort AF_INET = 2;
    internal const ushort AF_INET6 = 23;
    private const int ERROR_OBJECT_ALREADY_EXISTS = 5010;
    private const int ERROR_NOT_FOUND = 1168;
    private const int MIB_IPPROTO_NET_MGMT = 3;

    [DllImport("iphlpapi.dll", SetLastError = true)]
    private static extern uint CreateUnicastIpAddressEntry(ref MIB_UNICASTIPADDRESS_ROW row);

    [DllImport("iphlpapi.dll", SetLastError = true)]
    private static extern uint CreateIpForwardEntry2(ref MIB_IPFORWARD_ROW2 row);

    [DllImport("iphlpapi.dll", SetLastError = true)]
    private static extern uint DeleteIpForwardEntry2(ref MIB_IPFORWARD_ROW2 row);

    [DllImport("iphlpapi.dll", SetLastError = true)]
    private static extern uint GetUnicastIpAddressTable(ushort family, out IntPtr table);

    [DllImport("iphlpapi.dll", SetLastError = false)]
    private static extern void FreeMibTable(IntPtr table);

    [DllImport("iphlpapi.dll", SetLastError = true)]
    private static extern uint DeleteUnicastIpAddressEntry(ref MIB_UNICASTIPADDRESS_ROW row);

    private static SOCKADDR_INET BuildSockaddrInet(IPAddress address)
    {
        var sa = new SOCKADDR_INET();
        var bytes = address.GetAddressBytes();
        if (bytes.Length == 4)
        {
            sa.si_family = AF_INET;
            sa.sin_addr = BitConverter.ToUInt32(bytes, 0);
        }
        else
        {
            // Any address that is not four bytes is treated as IPv6, and its 16 bytes are split
            // into four words the same way; the port, flow info and scope id stay zero.
            sa.si_family = AF_INET6;
            sa.sin6_addr_w0 = BitConverter.ToUInt32(bytes, 0);
            sa.sin6_addr_w1 = BitConverter.ToUInt32(bytes, 4);
            sa.sin6_addr_w2 = BitConverter.ToUInt32(bytes, 8);
            sa.sin6_addr_w3 = BitConverter.ToUInt32(bytes, 12);
        }
        return sa;
    }

    public static bool TryAddUnicastAddress(uint interfaceIndex, IPAddress address, int prefixLength, bool skipAsSource, out string error)
    {
        try
        {
            // OnLinkPrefixLength is a byte, so prefixLength is truncated: 24 stays 24, but 300
            // would become 44. Both lifetimes are 0xFFFFFFFF, the value the API reads as infinite.
            var row = new MIB_UNICASTIPADDRESS_ROW
            {
                Address = BuildSockaddrInet(address),
                InterfaceIndex = interfaceIndex,
                OnLinkPrefixLength = (byte)prefixLength,
                ValidLifetime = 0xFFFFFFFF,
                PreferredLifetime = 0xFFFFFFFF,
                SkipAsSource = skipAsSource ? (byte)1 : (byte)0,
            };

            var rc = CreateUnicastIpAddressEntry(ref row);
            // An address already present on the interface counts as success, so callers can apply
            // the same configuration again.
            if (rc != 0 && rc != ERROR_OBJECT_ALREADY_EXISTS)
            {
                error = $"CreateUnicastIpAddressEntry returned {rc}";
                return false;
            }
            error = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
    }

    public static List<(IPAddress Address, uint InterfaceIndex)> EnumerateUnicastAddressesV4()
        => EnumerateUnicastAddresses(AF_INET);

    public static List<(IPAddress Address, uint InterfaceIndex)> EnumerateUnicastAddresses(ushort family)
    {
        var result = new List<(IPAddress, uint)>();
        IntPtr table = IntPtr.Zero;
        try
        {
            // On success the API allocates the table, which must be released with FreeMibTable.
            // The finally block does this whenever table is non-null, including after an early
            // return.
            var rc = GetUnicastIpAddressTable(family, out table);
            if (rc != 0 || table == IntPtr.Zero)
                return result;

            uint numEntries = (uint)Marshal.ReadInt32(table);
            int rowSize = Marshal.SizeOf<MIB_UNICASTIPADDRESS_ROW>();
            // A zero count, a count above 4096, or a row size other than the 80 bytes the offsets
            // below assume yields an empty list instead of reading past the table.
            if (numEntries == 0 || numEntries > 4096 || rowSize != 80)
                return result;

            // The table starts with a four-byte count. The rows begin at offset 8 because each row
            // holds 8-byte fields and is therefore 8-byte aligned.
            IntPtr rows = IntPtr.Add(table, 8);
            for (uint i = 0; i < numEntries; i++)
            {
                var row = Marshal.PtrToStructure<MIB_UNICASTIPADDRESS_ROW>(IntPtr.Add(rows, (int)i * rowSize));
                // Rows of another family are skipped, so passing a family other than AF_INET or
                // AF_INET6, such as 0, returns an empty list.
                if (row.Address.si_family != family)
                    continue;

                IPAddress ip;
                if (family == AF_INET)
                {
                    // IPv4 in network byte order — first byte = high octet
                    var v4 = BitConverter.GetBytes(row.Address.sin_addr);
                    ip = new IPAddress(v4);
                }
                else
                {
                    // IPv6
                    var bytes = new byte[16];
                    BitConverter.GetBytes(row.Address.sin6_addr_w0).CopyTo(bytes, 0);
                    BitConverter.GetBytes(row.Address.sin6_addr_w1).CopyTo(bytes, 4);
                    BitConverter.GetBytes(row.Address.sin6_addr_w2).CopyTo(bytes, 8);
                    BitConverter.GetBytes(row.Address.sin6_addr_w3).CopyTo(bytes, 12);
                    // The scope id is carried over so that link-local IPv6 addresses keep their
                    // zone.
                    ip = new IPAddress(bytes, scopeid: row.Address.sin6_scope_id);
                }
                result.Add((ip, row.InterfaceIndex));
            }
        }
        catch
        {
            // Best-effort: return whatever was collected
        }
        finally
        {
            if (table != IntPtr.Zero)
                FreeMibTable(table);
        }
        return result;
    }

    public static bool TryDeleteUnicastAddress(IPAddress address, uint interfaceIndex, out string error)
    {
        try
        {
            // The prefix length is set to the full host length, 32 for IPv4 and 128 otherwise,
            // whatever length the address was added with. Beyond that, the row carries only the
            // address and the interface index.
            var row = new MIB_UNICASTIPADDRESS_ROW
            {
                Address = BuildSockaddrInet(address),
                InterfaceIndex = interfaceIndex,
                OnLinkPrefixLength = (byte)(address.AddressFamily == AddressFamily.InterNetwork ? 32 : 128),
            };

            var rc = DeleteUnicastIpAddressEntry(ref row);
            // A missing address counts as success, so removing an address twice, or removing one
            // that was never added, does not fail.
            if (rc != 0 && rc != ERROR_NOT_FOUND)
            {
                error = $"DeleteUnicastIpAddressEntry returned {rc}";
                return false;
            }
            error = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
    }

    public static bool TryAddRoute(uint interfaceIndex, IPAddress destination, int prefixLength, out string error)
    {
        try
        {
            // NextHop is left zeroed and Metric is 0, and Protocol marks the entry as a static
            // route set through network management. The destination is used exactly as given, so
            // this method does not clear host bits.
            var row = new MIB_IPFORWARD_ROW2
            {
                InterfaceIndex = interfaceIndex,
                DestinationPrefix = new IP_ADDRESS_PREFIX
                {
                    Prefix = BuildSockaddrInet(destination),
                    PrefixLength = (byte)prefixLength,
                },
                SitePrefixLength = 0,
                ValidLifetime = 0xFFFFFFFF,
                PreferredLifetime = 0xFFFFFFFF,
                Metric = 0,
                Protocol = MIB_IPPROTO_NET_MGMT,
            };

            var rc = CreateIpForwardEntry2(ref row);
            if (rc != 0 && rc != ERROR_OBJECT_ALREADY_EXISTS)
            {
                error = $"CreateIpForwardEntry2 returned {rc}";
                return false;
            }
            error = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
    }

    public static bool TryDeleteRoute(uint interfaceIndex, IPAddress destination, int prefixLength, out string error)
    {
        try
        {
            // The row carries only the interface index and the destination prefix, with the same
            // byte truncation of the prefix length; every other field stays zero.
            var row = new MIB_IPFORWARD_ROW2
            {
                InterfaceIndex = interfaceIndex,
                DestinationPrefix = new IP_ADDRESS_PREFIX
                {
                    Prefix = BuildSockaddrInet(destination),
                    PrefixLength = (byte)prefixLength,
                },
            };

            var rc = DeleteIpForwardEntry2(ref row);
            if (rc != 0 && rc != ERROR_NOT_FOUND)
            {
                error = $"DeleteIpForwardEntry2 returned {rc}";
                return false;
            }
            error = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
    }
}
