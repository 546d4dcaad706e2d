/*
 * Creates and drives a Linux TUN interface. Start opens /dev/net/tun, binds it to the requested
 * name with TUNSETIFF, keeps the name the kernel reports, and brings the link up with the MTU
 * through TunNative.Run. Reads poll the non-blocking descriptor on a pool thread through
 * TunNative.ReadPacket and copy each packet out of one 64 KiB buffer; writes go straight to the
 * descriptor. _fd is the shared state: -1 means stopped, Start and Stop change it under _lock, and
 * reads and writes take it with Volatile.Read. The address and route methods run ip against Name,
 * so they need Start to have created the interface.
 */
namespace WireGuard.NET.Tun;

using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Linux TUN device: /dev/net/tun with TUNSETIFF (IFF_TUN | IFF_NO_PI), so reads and writes carry
/// bare IP packets. MTU, addresses, link state and routes are set with the ip command.
/// </summary>
public sealed unsafe class LinuxTunDevice : ITunDevice
{
    private const int O_RDWR = 0x2;
    /// <summary>
    /// With O_NONBLOCK, read reports EAGAIN instead of blocking, and ReadPacket retries on that.
    /// </summary>
    private const int O_NONBLOCK = 0x800;
    private const int O_CLOEXEC = 0x80000;
    private const nuint TUNSETIFF = 0x400454ca;
    private const short IFF_TUN = 0x0001;
    private const short IFF_NO_PI = 0x1000;
    /// <summary>
    /// This size includes the terminating zero, so names may have at most 15 bytes.
    /// </summary>
    private const int IFNAMSIZ = 16;

    private readonly object _lock = new();
    /// <summary>
    /// -1 when the device was never started or has been stopped; ReadPacket and WritePacket check
    /// for it.
    /// </summary>
    private int _fd = -1;
    /// <summary>
    /// Large enough for any IP packet; every read copies its bytes out before it returns.
    /// </summary>
    private readonly byte[] _readBuffer = new byte[65536];

    public string Name { get; private set; }
    public int Mtu { get; }

    public LinuxTunDevice(string name, int mtu)
    {
        // The count is in ASCII bytes: "wg0" has 3 and passes, while a 16-character name fails
        // because the zero terminator would not fit.
        if (string.IsNullOrEmpty(name) || Encoding.ASCII.GetByteCount(name) >= IFNAMSIZ)
            throw new ArgumentException($"Linux interface names have 1 to {IFNAMSIZ - 1} characters: '{name}'", nameof(name));
        Name = name;
        Mtu = mtu;
    }

    public void Start()
    {
        lock (_lock)
        {
            // A second Start call on a running device does nothing.
            if (_fd >= 0) return;

            var fd = TunNative.open("/dev/net/tun", O_RDWR | O_NONBLOCK | O_CLOEXEC);
            if (fd < 0)
            {
                // errno is read right after the failed open, before any other native call can
                // overwrite it.
                var err = Marshal.GetLastPInvokeError();
                // EACCES / EPERM: no CAP_NET_ADMIN.
                if (err == 13 || err == 1)
                    throw new UnauthorizedAccessException($"Cannot open /dev/net/tun: errno={err} ({Marshal.GetLastPInvokeErrorMessage()})");
                throw new IOException($"Cannot open /dev/net/tun: errno={err} ({Marshal.GetLastPInvokeErrorMessage()})");
            }

            // struct ifreq: 16 bytes of name, then the flags (short) at the start of a 24-byte union.
            var ifr = stackalloc byte[40];
            new Span<byte>(ifr, 40).Clear();
            // At most 15 bytes are written, so byte 15 stays zero and ends the name.
            Encoding.ASCII.GetBytes(Name, new Span<byte>(ifr, IFNAMSIZ - 1));
            *(short*)(ifr + IFNAMSIZ) = IFF_TUN | IFF_NO_PI;
            if (TunNative.ioctl(fd, TUNSETIFF, ifr) < 0)
            {
                var err = Marshal.GetLastPInvokeError();
                var message = Marshal.GetLastPInvokeErrorMessage();
                // The descriptor is closed before the throw, so a failed bind leaves nothing open.
                TunNative.close(fd);
                if (err == 1)
                    throw new UnauthorizedAccessException($"TUNSETIFF failed for {Name}: errno={err} ({message})");
                throw new IOException($"TUNSETIFF failed for {Name}: errno={err} ({message})");
            }
            // The kernel writes the final interface name back into ifr, and that name replaces the
            // requested one.
            Name = Marshal.PtrToStringAnsi((nint)ifr) ?? Name;
            // _fd is published before the ip command; if the command fails, the catch below resets
            // it.
            _fd = fd;

            try
            {
                TunNative.Run("ip", "link", "set", "dev", Name, "mtu", Mtu.ToString(), "up");
            }
            catch
            {
                // _fd is reset before the close, so readers see the device as stopped rather than
                // a closed descriptor.
                _fd = -1;
                TunNative.close(fd);
                throw;
            }
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            if (_fd < 0) return;
            var fd = _fd;
            _fd = -1;
            // Closing the descriptor removes the (non-persistent) interface with its addresses and routes.
            TunNative.close(fd);
        }
    }

    public Task<byte[]> ReadPacketAsync(CancellationToken cancellationToken = default)
    {
        return Task.Run(() =>
        {
            // The descriptor is passed as a function, so each 100 ms poll slice reads it again and
            // notices a Stop.
            var n = TunNative.ReadPacket(() => Volatile.Read(ref _fd), _readBuffer, cancellationToken, Name);
            // Only the n bytes that were read are copied, so the shared buffer can be reused by
            // the next read.
            return _readBuffer.AsSpan(0, n).ToArray();
        }, cancellationToken);
    }

    public Task WritePacketAsync(byte[] packet, CancellationToken cancellationToken = default)
    {
        // The write happens at once, on the caller's thread; the token is not used, and a stopped
        // device throws ObjectDisposedException.
        TunNative.WritePacket(Volatile.Read(ref _fd), packet, Name);
        return Task.CompletedTask;
    }

    public void SetAddress(string address, int prefixLength)
    {
        // The flush makes the new address replace every earlier IPv4 address instead of being
        // added next to them.
        TunNative.Run("ip", "-4", "address", "flush", "dev", Name);
        TunNative.Run("ip", "-4", "address", "add", $"{address}/{prefixLength}", "dev", Name);
    }

    public void SetAddressIPv6(string address, int prefixLength)
    {
        // Only global-scope IPv6 addresses are flushed, so the link-local address stays.
        TunNative.Run("ip", "-6", "address", "flush", "dev", Name, "scope", "global");
        TunNative.Run("ip", "-6", "address", "add", $"{address}/{prefixLength}", "dev", Name);
    }

    public void AddRoute(string cidrDestination, string? gateway = null)
    {
        var family = cidrDestination.Contains(':') ? "-6" : "-4";
        // "replace" lets an existing route be set again without an error.
        if (gateway == null)
            TunNative.Run("ip", family, "route", "replace", cidrDestination, "dev", Name);
        else
            TunNative.Run("ip", family, "route", "replace", cidrDestination, "via", gateway, "dev", Name);
    }

    public void DeleteRoute(string cidrDestination)
    {
        var family = cidrDestination.Contains(':') ? "-6" : "-4";
        // If the route does not exist, ip exits with an error and Run throws
        // InvalidOperationException.
        TunNative.Run("ip", family, "route", "del", cidrDestination, "dev", Name);
    }

    public void Dispose()
    {
        Stop();
    }
}
