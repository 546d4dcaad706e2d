/*
 * Picks a platform-specific firewall service by testing the running OS in the order Windows,
 * Linux, macOS. Every other OS falls through to a no-op service.
 */
using System.Runtime.InteropServices;
using Serilog;

namespace LorroNex.Client.Services.Platform;

public static class FirewallServiceFactory
{
    public static IFirewallService Create()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            Log.Debug("Creating Windows firewall service");
            return new WindowsFirewallService();
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            Log.Debug("Creating Linux firewall service");
            return new LinuxFirewallService();
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            Log.Debug("Creating macOS firewall service (pfctl)");
            return new MacOSFirewallService();
        }

        // Any OS that is none of the three checked above ends here, so each call returns a new,
        // non-null service instance.
        Log.Debug("Mobile platform ({OS}) detected, using no-op firewall service",
            RuntimeInformation.OSDescription);
        return new NoOpFirewallService();
    }
}
