namespace LorroNex.Client.Services;

/// <summary>
/// Where the client keeps its files. LORRONEX_DATA_DIR (set by the systemd unit to /var/lib/lorronex)
/// overrides the default ~/.lorronex.
/// </summary>
public static class ClientPaths
{
    private const string DataDirVariable = "LORRONEX_DATA_DIR";

    /// <summary>
    /// True when the client runs as the installed system service: a privileged, non-interactive
    /// process on Windows, a root process on Linux and macOS.
    /// </summary>
    public static bool IsInstallerManaged
        => OperatingSystem.IsWindows()
            ? Environment.IsPrivilegedProcess && !Environment.UserInteractive
            : Environment.IsPrivilegedProcess;

    /// <summary>
    /// Data directory (config, logs, state, keys): LORRONEX_DATA_DIR when set, else ~/.lorronex — the
    /// same default NetworkManager, TrafficHistoryStore and the service use.
    /// </summary>
    public static string ResolveDataDirectory()
    {
        var custom = Environment.GetEnvironmentVariable(DataDirVariable);
        if (!string.IsNullOrWhiteSpace(custom))
            return custom;
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");
    }

    /// <summary>Directory of config.yaml: the data directory.</summary>
    public static string ResolveConfigDirectory() => ResolveDataDirectory();

    /// <summary>Directory of the encrypted key files: &lt;data directory&gt;/Keys.</summary>
    public static string ResolveKeyDirectory() => Path.Combine(ResolveDataDirectory(), "Keys");

    /// <summary>Keys folder of the per-user location older versions used.</summary>
    public static string GetLegacyKeyDirectory()
    {
        if (OperatingSystem.IsWindows())
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorroNex", "Keys");
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "lorronex", "Keys");
    }
}
