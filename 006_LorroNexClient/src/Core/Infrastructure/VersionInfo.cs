using System.Reflection;
using LorroNex.Client.Core.Utilities;

namespace LorroNex.Client.Core.Infrastructure;

/// <summary>
/// Client version and OS description reported to the coordination server
/// (RegisterNodeRequest.version / client_version / os_name / os_version, heartbeat versions).
/// </summary>
public static class VersionInfo
{
    /// <summary>
    /// Version of this library: the informational version without build metadata ("1.2.3"),
    /// else the assembly version.
    /// </summary>
    public static string Version { get; } = ReadVersion();

    /// <summary>Version for display: "v" + Version.</summary>
    public static string GetDisplayVersion() => "v" + Version;

    /// <summary>"Windows", "macOS" or "Linux".</summary>
    public static string GetOsName() => PlatformRunner.PlatformName;

    /// <summary>
    /// OS version: on Linux the PRETTY_NAME of /etc/os-release when readable, else Environment.OSVersion.
    /// </summary>
    public static string GetOsVersion()
    {
        if (OperatingSystem.IsLinux())
        {
            try
            {
                foreach (var line in File.ReadLines("/etc/os-release"))
                {
                    if (line.StartsWith("PRETTY_NAME=", StringComparison.Ordinal))
                        return line.Substring("PRETTY_NAME=".Length).Trim('"');
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
        return Environment.OSVersion.Version.ToString();
    }

    private static string ReadVersion()
    {
        var assembly = typeof(VersionInfo).Assembly;
        var informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        if (!string.IsNullOrEmpty(informational))
        {
            var plus = informational.IndexOf('+');
            return plus >= 0 ? informational.Substring(0, plus) : informational;
        }
        return assembly.GetName().Version?.ToString(3) ?? "0.0.0";
    }
}
