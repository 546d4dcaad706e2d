using System.Security.Cryptography;
using System.Runtime.InteropServices;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// Factory for creating WireGuard service instances
/// Supports two implementations: WireGuard.NET userspace and Linux kernel module
/// </summary>
public static class WireGuardServiceFactory
{
    /// <summary>
    /// Create a WireGuard service instance
    /// </summary>
    /// <param name="configPath">Path to WireGuard config directory</param>
    /// <param name="mode">WireGuard mode (Auto, Kernel, or Userspace). Defaults to Userspace for backwards compatibility.</param>
    public static IWireGuardService CreateService(string configPath, WireGuardMode mode = WireGuardMode.Userspace)
    {
        // Default mode is Userspace, so callers get kernel mode only by passing Auto or Kernel
        // explicitly.
        return CreateServiceInternal(configPath, mode);
    }

    /// <summary>
    /// Create a WireGuard service instance (asynchronous version)
    /// </summary>
    /// <param name="configPath">Path to WireGuard config directory</param>
    /// <param name="mode">WireGuard mode (Auto, Kernel, or Userspace)</param>
    public static async Task<IWireGuardService> CreateServiceAsync(string configPath, WireGuardMode mode = WireGuardMode.Userspace, CancellationToken cancellationToken = default)
    {
        // Construction is synchronous; the task is already complete when returned.
        return await Task.FromResult(CreateServiceInternal(configPath, mode));
    }

    /// <summary>
    /// Create a WireGuard service instance with automatic platform detection (synchronous version)
    /// Windows: Uses WireGuard.NET userspace mode (TUN device, no kernel mode available on Windows)
    /// Linux: Auto-detects kernel module (wireguard module in /sys/module), uses kernel if available
    /// </summary>
    /// <param name="configPath">Path to WireGuard config directory</param>
    public static IWireGuardService CreateServiceForPlatform(string configPath)
    {
        Serilog.Log.Information("CreateServiceForPlatform: IsLinux={IsLinux}", RuntimeInformation.IsOSPlatform(OSPlatform.Linux));
        // Non-Linux platforms always get the userspace service; the kernel probe runs only on
        // Linux.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            var kernelAvailable = IsKernelModuleAvailable();
            Serilog.Log.Information("CreateServiceForPlatform: kernelAvailable={KernelAvailable}", kernelAvailable);
            if (kernelAvailable)
            {
                Serilog.Log.Information("Linux kernel WireGuard module detected, using kernel mode for optimal performance");
                return new LinuxKernelWireGuardService(configPath);
            }
        }

        // Default to WireGuard.NET userspace mode for all platforms
        // - Windows: TUN device userspace mode (no TAP/miniport driver required)
        // - Linux: TUN device userspace mode (fallback when kernel module not available)
        Serilog.Log.Information("Using WireGuard.NET userspace mode");
        return new WireGuardNETService(configPath);
    }

    private static IWireGuardService CreateServiceInternal(string configPath, WireGuardMode mode)
    {
        switch (mode)
        {
            case WireGuardMode.Auto:
                return CreateServiceForPlatform(configPath);

            // Kernel mode never throws when unavailable; it logs a warning and degrades to
            // userspace, so callers cannot assume a kernel device.
            case WireGuardMode.Kernel:
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    Serilog.Log.Warning("Kernel WireGuard mode is only supported on Linux, falling back to userspace mode");
                    return new WireGuardNETService(configPath);
                }
                if (!IsKernelModuleAvailable())
                {
                    Serilog.Log.Warning("WireGuard kernel module not available, falling back to userspace mode. Install: apt install wireguard-tools && modprobe wireguard");
                    return new WireGuardNETService(configPath);
                }
                Serilog.Log.Information("Creating Linux kernel WireGuard service (kernel mode)");
                return new LinuxKernelWireGuardService(configPath);

            case WireGuardMode.Userspace:
            // Unknown enum values are treated as Userspace.
            default:
                Serilog.Log.Information("Creating WireGuard.NET userspace service");
                return new WireGuardNETService(configPath);
        }
    }

    /// <summary>
    /// Check if WireGuard kernel module is available on Linux.
    /// Detection order:
    /// 1. Check if wg tool exists (kernel module is useless without wg management)
    /// 2. Check /sys/module/wireguard (most reliable kernel-space indicator)
    /// 3. Check /proc/modules for wireguard entry
    /// 4. Fallback to lsmod command probe
    /// Note: modprobe is NOT used because it can fail or load the module if not loaded.
    /// </summary>
    private static bool IsKernelModuleAvailable()
    {
        // Any exception during probing returns false, so a failed check means userspace rather
        // than a startup error.
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux)) return false;

        try
        {
            // Step 1: wg tool is required to manage kernel WireGuard devices
            var wgPath = FindWgTool();
            // FindWgTool falls back to bare "wg", so its result is never empty. That bare name
            // counts only when a PATH directory holds it.
            if (string.IsNullOrEmpty(wgPath)
                || (!System.IO.File.Exists(wgPath)
                    && !(Environment.GetEnvironmentVariable("PATH") ?? string.Empty)
                        .Split(System.IO.Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries)
                        .Any(dir => System.IO.File.Exists(System.IO.Path.Combine(dir, wgPath)))))
            {
                Serilog.Log.Debug("wg tool not found, kernel WireGuard not available");
                return false;
            }

            // Step 2: Check /sys/module/wireguard (most reliable, kernel-space only)
            if (System.IO.Directory.Exists("/sys/module/wireguard"))
            {
                Serilog.Log.Debug("WireGuard kernel module detected via /sys/module/wireguard");
                return true;
            }

            // Step 3: Check /proc/modules
            try
            {
                var modules = System.IO.File.ReadLines("/proc/modules");
                // Prefix match, so any module whose name begins with "wireguard" also counts.
                if (modules.Any(l => l.StartsWith("wireguard", StringComparison.Ordinal)))
                {
                    Serilog.Log.Debug("WireGuard kernel module detected via /proc/modules");
                    return true;
                }
            }
            catch (Exception readEx)
            {
                Serilog.Log.Debug(readEx, "Failed to read /proc/modules, continuing with lsmod probe");
            }

            // Step 4: Fallback to lsmod
            using var proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = "lsmod",
                Arguments = "",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            });

            if (proc != null)
            {
                // Stdout is read to the end before waiting, so a full pipe buffer cannot block the
                // child while we wait on it.
                var output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit(5000);
                // Substring match anywhere in the lsmod table, including the "Used by" column.
                if (output.Contains("wireguard"))
                {
                    Serilog.Log.Debug("WireGuard kernel module detected via lsmod");
                    return true;
                }
            }

            Serilog.Log.Debug("WireGuard kernel module not detected");
            return false;
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Error checking WireGuard kernel module availability");
            return false;
        }
    }

    private static string FindWgTool()
    {
        // The first existing path wins; bare "wg" is checked against the current working
        // directory.
        var wgPaths = new[] { "/usr/bin/wg", "/usr/local/bin/wg", "/sbin/wg", "/usr/sbin/wg", "wg" };
        foreach (var path in wgPaths)
        {
            try
            {
                if (System.IO.File.Exists(path))
                    return path;
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "[WireGuardFactory] Error checking path: {Path}", path);
            }
        }
        // When nothing is found, bare "wg" is returned and left to PATH lookup at launch time.
        return "wg";
    }
}
