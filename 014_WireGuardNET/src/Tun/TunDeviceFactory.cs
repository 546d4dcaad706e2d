namespace WireGuard.NET.Tun;

using System.Runtime.InteropServices;

/// <summary>
/// Factory for creating platform-specific TUN device implementations.
/// </summary>
public static class TunDeviceFactory
{
    /// <summary>
    /// Creates a platform-specific TUN device.
    /// </summary>
    /// <param name="name">The interface name (e.g., "utun5" on macOS, "wg0" on Linux, adapter name on Windows).</param>
    /// <param name="useMock">Whether to use the mock device for testing.</param>
    /// <param name="mtu">The MTU size (default 1420 for WireGuard).</param>
    /// <returns>An ITunDevice instance for the current platform.</returns>
    public static ITunDevice Create(string name, bool useMock = false, int mtu = 1420)
    {
        // Checked first so tests get the mock on any platform, even an unsupported one; name and
        // mtu are then ignored.
        if (useMock)
            return new MockTunDevice();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return new WindowsWintunDevice(name, null);
            
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            return new LinuxTunDevice(name, mtu);
            
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            return new MacOSUtunDevice(name, mtu);

        throw new PlatformNotSupportedException("Unknown platform: " + RuntimeInformation.OSDescription);
    }

    /// <summary>
    /// Checks if the current platform supports TUN devices.
    /// </summary>
    public static bool IsPlatformSupported()
    {
        // Lists the same platforms as Create, so false means Create throws unless useMock is set.
        return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ||
               RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ||
               RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
    }
}

/// <summary>
/// Thrown when a TUN device is stopped while reading.
/// </summary>
public class TunDeviceStoppedException : OperationCanceledException
{
    /// <summary>
    /// Deriving from OperationCanceledException lets handlers written for cancellation also catch a
    /// stopped device.
    /// </summary>
    public TunDeviceStoppedException(string message) : base(message) { }
}
