/*
 * Installs, removes and controls the client as a systemd unit by writing a unit file to a fixed
 * path under /etc/systemd/system and driving systemctl through ProcessHelper. Installation runs in
 * a fixed order: the unit text from GenerateServiceFileContent is written, file capabilities are
 * set on the executable, systemd reloads its unit files, and then the unit is enabled for boot.
 * Every public operation first checks IsLinux and returns false or null on other platforms.
 * Failures are logged and turned into return values rather than thrown.
 */
using System.Runtime.InteropServices;
using System.Text;
using Serilog;

namespace LorroNex.Client.Services;

public class LinuxServiceManager : IServiceManager
{
    private const string ServiceFilePath = "/etc/systemd/system/lorronex-client.service";

    public string ServiceName { get; } = "lorronex-client";

    public bool IsLinux => RuntimeInformation.IsOSPlatform(OSPlatform.Linux);

    public bool ServiceExists()
    {
        if (!IsLinux)
            return false;

        try
        {
            return File.Exists(ServiceFilePath);
        }
        catch
        {
            return false;
        }
    }

    public string? GetServiceStatus()
    {
        if (!IsLinux)
            return null;

        try
        {
            // systemctl is-active exits non-zero when the unit is not active, so states such as
            // inactive or failed come back as null, the same as an error or a missing systemctl.
            var (exitCode, output, _) = ProcessHelper.Run("systemctl", $"is-active {ServiceName}");
            return exitCode == 0 ? output.Trim() : null;
        }
        catch
        {
            return null;
        }
    }

    public async Task<bool> InstallServiceAsync(string exePath)
    {
        if (!IsLinux)
        {
            Log.Error("systemd service installation is only supported on Linux");
            return false;
        }

        try
        {
            Log.Information("Installing LorroNex Client systemd service...");

            var content = GenerateServiceFileContent(exePath);
            // Writing under /etc/systemd/system needs root; without it this throws and the catch
            // below returns false before any later step runs.
            await File.WriteAllTextAsync(ServiceFilePath, content);
            Log.Information("Service file created at {Path}", ServiceFilePath);

            await ConfigureCapabilitiesAsync(exePath);

            // daemon-reload has to follow the file write so that systemd loads the new or changed
            // unit before it is enabled.
            if (!await ProcessHelper.RunAndCheckAsync("systemctl", "daemon-reload"))
            {
                Log.Error("systemctl daemon-reload failed");
                return false;
            }
            // enable only links the unit into its WantedBy target for the next boot; it does not
            // start the service, which is StartServiceAsync's job.
            if (!await ProcessHelper.RunAndCheckAsync("systemctl", $"enable {ServiceName}"))
            {
                Log.Error("Failed to enable service");
                return false;
            }

            Log.Information("Service installed successfully");
            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error installing service");
            return false;
        }
    }

    public async Task<bool> UninstallServiceAsync()
    {
        if (!IsLinux)
        {
            Log.Error("systemd service uninstallation is only supported on Linux");
            return false;
        }

        try
        {
            Log.Information("Uninstalling LorroNex Client systemd service...");

            // Stopping first keeps a running process from outliving its unit file. The results of
            // stop, disable and the final daemon-reload are not checked, so the method reports
            // success as long as no step throws.
            await StopServiceAsync();

            await ProcessHelper.RunAndCheckAsync("systemctl", $"disable {ServiceName}");

            if (File.Exists(ServiceFilePath))
            {
                File.Delete(ServiceFilePath);
                Log.Information("Service file deleted");
            }

            await ProcessHelper.RunAndCheckAsync("systemctl", "daemon-reload");

            Log.Information("Service uninstalled successfully");
            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error uninstalling service");
            return false;
        }
    }

    public async Task<bool> StartServiceAsync()
    {
        if (!IsLinux)
        {
            Log.Error("systemd service control is only supported on Linux");
            return false;
        }

        Log.Information("Starting LorroNex Client service...");
        return await ProcessHelper.RunWithLogAsync("systemctl", $"start {ServiceName}",
            "Service started successfully",
            "Failed to start service");
    }

    public async Task<bool> StopServiceAsync()
    {
        if (!IsLinux)
        {
            Log.Error("systemd service control is only supported on Linux");
            return false;
        }

        Log.Information("Stopping LorroNex Client service...");
        return await ProcessHelper.RunWithLogAsync("systemctl", $"stop {ServiceName}",
            "Service stopped successfully",
            "Failed to stop service");
    }

    public async Task<bool> RestartServiceAsync()
    {
        if (!IsLinux)
        {
            Log.Error("systemd service control is only supported on Linux");
            return false;
        }

        Log.Information("Restarting LorroNex Client service...");
        return await ProcessHelper.RunWithLogAsync("systemctl", $"restart {ServiceName}",
            "Service restarted successfully",
            "Failed to restart service");
    }

    /// <summary>
    /// Restart=on-failure with RestartSec=5 retries after a crash, while StartLimitIntervalSec=300
    /// with StartLimitBurst=5 stops systemd after five starts within 300 seconds. The ExecStopPost
    /// command discards stderr and ends in true, so a missing table or rule never marks the stop as
    /// failed.
    /// </summary>
    private static string GenerateServiceFileContent(string exePath)
    {
        var sb = new StringBuilder();
        sb.AppendLine("[Unit]");
        sb.AppendLine("Description=LorroNex Client Service");
        sb.AppendLine("After=network-online.target");
        sb.AppendLine("Wants=network-online.target");
        sb.AppendLine("StartLimitIntervalSec=300");
        sb.AppendLine("StartLimitBurst=5");
        sb.AppendLine();
        sb.AppendLine("[Service]");
        sb.AppendLine("Type=simple");
        // systemd expands %-specifiers inside quotes too, so a literal % is written as %%.
        sb.AppendLine($"ExecStart=\"{exePath.Replace("%", "%%")}\" start");
        // Flush mesh routes on service stop — a safety net in case the process
        // is killed before it can clean up its own routes.
        sb.AppendLine("ExecStopPost=/bin/sh -c 'ip route flush table 51820 2>/dev/null; ip rule delete table 51820 2>/dev/null; true'");
        sb.AppendLine("Restart=on-failure");
        sb.AppendLine("RestartSec=5");
        sb.AppendLine("TimeoutStartSec=120");
        sb.AppendLine("TimeoutStopSec=30");
        // mixed sends KillSignal only to the main process, and if anything is still running after
        // TimeoutStopSec, it sends FinalKillSignal to every remaining process of the unit.
        sb.AppendLine("KillMode=mixed");
        sb.AppendLine("KillSignal=SIGTERM");
        sb.AppendLine("FinalKillSignal=SIGKILL");
        // systemd expects a watchdog keep-alive notification from the service at least every 60
        // seconds and otherwise treats it as failed, after which Restart=on-failure restarts it.
        sb.AppendLine("WatchdogSec=60");
        sb.AppendLine();
        sb.AppendLine("Environment=LORRONEX_DATA_DIR=/var/lib/lorronex");
        sb.AppendLine();
        sb.AppendLine("CapabilityBoundingSet=CAP_NET_ADMIN CAP_NET_RAW CAP_SYS_MODULE");
        sb.AppendLine("AmbientCapabilities=CAP_NET_ADMIN CAP_NET_RAW");
        sb.AppendLine();
        // strict makes the whole file system read-only for the service except ReadWritePaths and
        // the State, Logs and Runtime directories, so any new writable location must be listed
        // here.
        sb.AppendLine("ProtectSystem=strict");
        sb.AppendLine("ProtectHome=read-only");
        sb.AppendLine("ReadWritePaths=/var/lib/lorronex /etc/lorronex /run/lorronex");
        sb.AppendLine("StateDirectory=lorronex");
        sb.AppendLine("LogsDirectory=lorronex");
        sb.AppendLine("RuntimeDirectory=lorronex");
        sb.AppendLine();
        sb.AppendLine("LimitNOFILE=65536");
        sb.AppendLine();
        sb.AppendLine("[Install]");
        sb.AppendLine("WantedBy=multi-user.target");
        return sb.ToString();
    }

    private static async Task ConfigureCapabilitiesAsync(string exePath)
    {
        try
        {
            // +ep sets both capabilities as effective and permitted on the executable file itself,
            // so the binary can use them when started without root.
            if (await ProcessHelper.RunAndCheckAsync("setcap", $"cap_net_admin,cap_net_raw+ep \"{exePath}\""))
            {
                Log.Information("CAP_NET_ADMIN and CAP_NET_RAW capabilities set on {ExePath}", exePath);
            }
            else
            {
                Log.Warning("setcap failed, service will need root privileges");
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "setcap not available, service will need root privileges");
        }
    }
}
