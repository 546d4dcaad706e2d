/*
 * Holds the libc bindings for both TUN devices and the three routines they share. ReadPacket waits
 * on a descriptor with poll and reads one packet; WritePacket writes one packet; Run starts a
 * configuration command and turns a non-zero exit into InvalidOperationException. ReadPacket takes
 * the descriptor as a function, so when a device's Stop sets it to -1, a pending read ends with
 * TunDeviceStoppedException within one 100 ms poll slice.
 */
namespace WireGuard.NET.Tun;

using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// libc calls and the configuration commands shared by the Linux and macOS TUN devices.
/// </summary>
internal static unsafe class TunNative
{
    public const int EINTR = 4;
    /// <summary>
    /// The EAGAIN value differs between Linux (11) and macOS (35); ReadPacket checks both so the
    /// same loop works on either system.
    /// </summary>
    public const int EAGAIN_LINUX = 11;
    public const int EAGAIN_MACOS = 35;
    public const short POLLIN = 0x0001;

    /// <summary>
    /// Matches the layout of struct pollfd: an int descriptor, then the requested events and the
    /// returned events as shorts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PollFd
    {
        public int Fd;
        public short Events;
        public short Revents;
    }

    [DllImport("libc", SetLastError = true)]
    public static extern int open([MarshalAs(UnmanagedType.LPStr)] string path, int flags);

    [DllImport("libc", SetLastError = true)]
    public static extern int ioctl(int fd, nuint request, void* arg);

    [DllImport("libc", SetLastError = true)]
    public static extern nint read(int fd, byte* buffer, nuint count);

    [DllImport("libc", SetLastError = true)]
    public static extern nint write(int fd, byte* buffer, nuint count);

    [DllImport("libc", SetLastError = true)]
    public static extern int close(int fd);

    [DllImport("libc", SetLastError = true)]
    public static extern int poll(PollFd* fds, nuint nfds, int timeout);

    /// <summary>
    /// Waits (in slices of 100 ms, so Stop and cancellation are seen) until the descriptor is
    /// readable, then reads one packet of at most <paramref name="buffer"/>.Length bytes.
    /// </summary>
    public static int ReadPacket(Func<int> fd, byte[] buffer, CancellationToken cancellationToken, string name)
    {
        while (true)
        {
            // Cancellation is checked once per slice, so it is seen up to 100 ms late.
            cancellationToken.ThrowIfCancellationRequested();
            var current = fd();
            if (current < 0)
                throw new TunDeviceStoppedException($"TUN device {name} is stopped");

            var pfd = new PollFd { Fd = current, Events = POLLIN };
            // poll returns 0 when 100 ms pass without data, and the loop then checks cancellation
            // and the descriptor again.
            var ready = poll(&pfd, 1, 100);
            if (ready < 0)
            {
                var pollErr = Marshal.GetLastPInvokeError();
                // A poll interrupted by a signal is retried.
                if (pollErr == EINTR) continue;
                throw new IOException($"poll failed on {name}: errno={pollErr} ({Marshal.GetLastPInvokeErrorMessage()})");
            }
            if (ready == 0) continue;
            // A ready descriptor without POLLIN (for example only an error or hang-up) is treated
            // as a closed device.
            if ((pfd.Revents & POLLIN) == 0)
                throw new TunDeviceStoppedException($"TUN device {name} was closed (revents=0x{pfd.Revents:X})");

            nint n;
            fixed (byte* p = buffer)
                n = read(current, p, (nuint)buffer.Length);
            // Only a positive count is returned; a zero or negative count is handled by the errno
            // checks below.
            if (n > 0) return (int)n;

            var err = Marshal.GetLastPInvokeError();
            // A non-blocking descriptor can report ready and still return EAGAIN; that case, and
            // EINTR, start a new wait.
            if (n < 0 && (err == EINTR || err == EAGAIN_LINUX || err == EAGAIN_MACOS)) continue;
            // The descriptor is read again: if Stop ran during the read, the error is reported as
            // a stopped device, not an I/O failure.
            if (fd() < 0)
                throw new TunDeviceStoppedException($"TUN device {name} is stopped");
            throw new IOException($"read failed on {name}: errno={err} ({Marshal.GetLastPInvokeErrorMessage()})");
        }
    }

    public static void WritePacket(int fd, ReadOnlySpan<byte> packet, string name)
    {
        // A stopped device is reported as disposed, which differs from ReadPacket's
        // TunDeviceStoppedException.
        if (fd < 0)
            throw new ObjectDisposedException(name, $"TUN device {name} is stopped");
        nint n;
        fixed (byte* p = packet)
            n = write(fd, p, (nuint)packet.Length);
        // Only a negative result throws; any count of zero or more is accepted.
        if (n < 0)
        {
            var err = Marshal.GetLastPInvokeError();
            throw new IOException($"write failed on {name}: errno={err} ({Marshal.GetLastPInvokeErrorMessage()})");
        }
    }

    /// <summary>
    /// Runs a configuration command (ip, ifconfig, route, netsh) and throws with its output when it
    /// fails.
    /// </summary>
    public static void Run(string fileName, params string[] arguments)
    {
        var psi = new ProcessStartInfo(fileName)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };
        foreach (var argument in arguments) psi.ArgumentList.Add(argument);

        // Process.Start may return null, and that case also becomes an InvalidOperationException.
        using var process = Process.Start(psi) ?? throw new InvalidOperationException($"{fileName} could not be started");
        // stdout is drained asynchronously while stderr is read to its end, so neither pipe can
        // fill up and stall the process.
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEnd();
        process.WaitForExit();
        // The message gives the command with its arguments joined by spaces, the exit code, and
        // stderr followed by stdout, trimmed.
        if (process.ExitCode != 0)
            throw new InvalidOperationException(
                $"{fileName} {string.Join(' ', arguments)} failed ({process.ExitCode}): {(stderr + stdout.Result).Trim()}");
    }
}
