/*
 * Creates and drives a macOS utun interface through a PF_SYSTEM kernel-control socket. Start looks
 * up the utun control ID, connects with a unit number taken from the requested name, asks for the
 * interface name the kernel gave, and brings the interface up with the MTU. Each packet on the
 * socket has a 4-byte address-family prefix, which ReadPacketAsync strips and WritePacketAsync
 * adds. As on Linux, _fd is the shared state: -1 means stopped, Start and Stop change it under
 * _lock, and reads and writes take it with Volatile.Read. The last IPv4 and IPv6 addresses are
 * kept so the next SetAddress call deletes them first.
 */
namespace WireGuard.NET.Tun;

using System.Buffers.Binary;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// macOS TUN device over a utun kernel-control socket. Each packet on the socket carries a 4-byte
/// protocol family header before the IP packet. MTU, addresses and routes are set with ifconfig
/// and route.
/// </summary>
public sealed unsafe class MacOSUtunDevice : ITunDevice
{
    private const int PF_SYSTEM = 32;
    private const int SOCK_DGRAM = 2;
    private const int SYSPROTO_CONTROL = 2;
    private const int AF_SYS_CONTROL = 2;
    private const int UTUN_OPT_IFNAME = 2;
    private const nuint CTLIOCGINFO = 0xC0644E03;
    /// <summary>
    /// These are Darwin values; AF_INET6 is 30 here, not the 10 that Linux uses.
    /// </summary>
    private const int AF_INET = 2;
    private const int AF_INET6 = 30;

    private readonly object _lock = new();
    /// <summary>
    /// This is the sc_unit for connect: 0 lets the kernel pick the interface, and N+1 asks for
    /// utunN.
    /// </summary>
    private readonly int _unit;
    /// <summary>
    /// Four extra bytes hold the family prefix, so a 65536-byte packet still fits after it.
    /// </summary>
    private readonly byte[] _readBuffer = new byte[65536 + 4];
    private int _fd = -1;
    /// <summary>
    /// This is the address the last SetAddress call added, or null; Start clears it because a new
    /// interface has no addresses.
    /// </summary>
    private string? _address;
    private string? _addressV6;

    public string Name { get; private set; }
    public int Mtu { get; }

    /// <param name="name">"utunN" asks for that unit; any other name lets the kernel pick one.</param>
    public MacOSUtunDevice(string name, int mtu)
    {
        Name = name;
        Mtu = mtu;
        // "utun3" gives 4; "utun" fails to parse an empty number and gives 0, and so does "wg0".
        _unit = name.StartsWith("utun", StringComparison.Ordinal) && int.TryParse(name.AsSpan(4), out var n) ? n + 1 : 0;
    }

    public void Start()
    {
        lock (_lock)
        {
            if (_fd >= 0) return;
            // A datagram socket keeps packet boundaries, so each read returns one framed packet.
            var fd = socket(PF_SYSTEM, SOCK_DGRAM, SYSPROTO_CONTROL);
            if (fd < 0) throw Error("socket(PF_SYSTEM)");
            try
            {
                // struct ctl_info { u_int32_t ctl_id; char ctl_name[96]; }
                var info = stackalloc byte[100];
                new Span<byte>(info, 100).Clear();
                // The control name goes into bytes 4 to 98 and byte 99 stays zero; the ioctl fills
                // ctl_id in bytes 0 to 3.
                Encoding.ASCII.GetBytes("com.apple.net.utun_control", new Span<byte>(info + 4, 95));
                if (TunNative.ioctl(fd, CTLIOCGINFO, info) < 0) throw Error("ioctl(CTLIOCGINFO)");

                // struct sockaddr_ctl { u_char sc_len; u_char sc_family; u_int16_t ss_sysaddr;
                //                       u_int32_t sc_id; u_int32_t sc_unit; u_int32_t sc_reserved[5]; }
                var addr = stackalloc byte[32];
                new Span<byte>(addr, 32).Clear();
                // sc_len holds the size of the whole structure, 32 bytes.
                addr[0] = 32;
                addr[1] = PF_SYSTEM;
                *(ushort*)(addr + 2) = AF_SYS_CONTROL;
                *(uint*)(addr + 4) = *(uint*)info;
                *(uint*)(addr + 8) = (uint)_unit;
                // Connecting to the control is what creates the utun interface.
                if (connect(fd, addr, 32) < 0) throw Error($"connect(utun unit {_unit})");

                var name = stackalloc byte[32];
                uint length = 32;
                // length goes in as the buffer size, and the kernel sets it to the length of the
                // returned name.
                if (getsockopt(fd, SYSPROTO_CONTROL, UTUN_OPT_IFNAME, name, &length) < 0) throw Error("getsockopt(UTUN_OPT_IFNAME)");
                // The kernel's name, for example the utunN it picked, replaces the requested name,
                // and every later ifconfig and route command uses it.
                Name = Marshal.PtrToStringAnsi((nint)name) ?? Name;
            }
            catch
            {
                // Every failure closes the socket; _fd is still -1, so the device stays stopped.
                TunNative.close(fd);
                throw;
            }
            // The descriptor is stored only after the socket is connected and named.
            _fd = fd;
            _address = _addressV6 = null;
            TunNative.Run("ifconfig", Name, "mtu", Mtu.ToString(), "up");
        }
    }

    private static Exception Error(string what)
    {
        var err = Marshal.GetLastPInvokeError();
        var message = $"{what} failed: errno={err} ({Marshal.GetLastPInvokeErrorMessage()})";
        // errno 1 (EPERM) and 13 (EACCES) become UnauthorizedAccessException, and any other errno
        // becomes IOException.
        return err == 1 || err == 13 ? new UnauthorizedAccessException(message) : new IOException(message);
    }

    public void Stop()
    {
        lock (_lock)
        {
            if (_fd < 0) return;
            var fd = _fd;
            _fd = -1;
            // Closing the control socket removes the utun interface.
            TunNative.close(fd);
        }
    }

    public Task<byte[]> ReadPacketAsync(CancellationToken cancellationToken = default)
    {
        return Task.Run(() =>
        {
            while (true)
            {
                var n = TunNative.ReadPacket(() => Volatile.Read(ref _fd), _readBuffer, cancellationToken, Name);
                // A read of 4 bytes or fewer has no packet after the prefix and is skipped;
                // otherwise the prefix is dropped.
                if (n > 4) return _readBuffer.AsSpan(4, n - 4).ToArray();
            }
        }, cancellationToken);
    }

    public Task WritePacketAsync(byte[] packet, CancellationToken cancellationToken = default)
    {
        // An empty packet is dropped, because its IP version cannot be read.
        if (packet.Length == 0) return Task.CompletedTask;
        var frame = new byte[packet.Length + 4];
        // The IP version is the high nibble of the first byte: 0x45 gives 4 and the prefix AF_INET
        // (2), while 0x60 gives 6 and AF_INET6 (30); the prefix is written big-endian.
        BinaryPrimitives.WriteUInt32BigEndian(frame, (packet[0] >> 4) == 6 ? (uint)AF_INET6 : AF_INET);
        packet.CopyTo(frame, 4);
        TunNative.WritePacket(Volatile.Read(ref _fd), frame, Name);
        return Task.CompletedTask;
    }

    public void SetAddress(string address, int prefixLength)
    {
        if (_address != null)
        {
            // A failed delete is ignored, so a missing old address does not stop the new one from
            // being set.
            try { TunNative.Run("ifconfig", Name, "inet", _address, "delete"); }
            catch (InvalidOperationException) { }
        }
        // utun is point-to-point: the local address is its own destination, and the subnet is routed
        // to the interface.
        TunNative.Run("ifconfig", Name, "inet", $"{address}/{prefixLength}", address, "alias");
        // The new address is recorded as soon as it is added, so the next call removes it.
        _address = address;
        try { TunNative.Run("route", "-q", "-n", "add", "-inet", $"{address}/{prefixLength}", "-interface", Name); }
        catch (InvalidOperationException) { /* the route already exists */ }
    }

    public void SetAddressIPv6(string address, int prefixLength)
    {
        if (_addressV6 != null)
        {
            try { TunNative.Run("ifconfig", Name, "inet6", _addressV6, "delete"); }
            catch (InvalidOperationException) { }
        }
        // IPv6 takes the prefix length as its own argument and gets no separate subnet route here.
        TunNative.Run("ifconfig", Name, "inet6", address, "prefixlen", prefixLength.ToString(), "alias");
        _addressV6 = address;
    }

    public void AddRoute(string cidrDestination, string? gateway = null)
    {
        // A colon selects -inet6; any other destination uses -inet.
        var family = cidrDestination.Contains(':') ? "-inet6" : "-inet";
        if (gateway == null)
            TunNative.Run("route", "-q", "-n", "add", family, cidrDestination, "-interface", Name);
        else
            TunNative.Run("route", "-q", "-n", "add", family, cidrDestination, gateway);
    }

    public void DeleteRoute(string cidrDestination)
    {
        var family = cidrDestination.Contains(':') ? "-inet6" : "-inet";
        // The delete names the interface, so only the route bound to this utun is removed.
        TunNative.Run("route", "-q", "-n", "delete", family, cidrDestination, "-interface", Name);
    }

    public void Dispose()
    {
        Stop();
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int socket(int domain, int type, int protocol);

    [DllImport("libc", SetLastError = true)]
    private static extern int connect(int fd, byte* address, uint addressLength);

    [DllImport("libc", SetLastError = true)]
    private static extern int getsockopt(int fd, int level, int option, byte* value, uint* length);
}
