/*
 * Runs the client as a long-lived process around a NodeManager. StartAsync initializes and starts
 * the node manager, then launches a background loop that only waits in one-second steps until its
 * token is cancelled. StopAsync cancels that token, waits up to 30 seconds for the loop, and then
 * stops the node manager. The static helpers guess from platform-specific signals whether the
 * process was launched as a system service.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Serilog;

namespace LorroNex.Client.Services;

public class DaemonService
{
    private readonly NodeManager _nodeManager;
    private CancellationTokenSource? _cancellationTokenSource;
    private Task? _daemonTask;

    public DaemonService(NodeManager nodeManager)
    {
        _nodeManager = nodeManager;
    }

    public async Task StartAsync()
    {
        Log.Information("Starting LorroNex Client daemon...");
        // The previous token source is cancelled and disposed first, so a second StartAsync ends
        // any earlier loop and replaces its token.
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = new CancellationTokenSource();
        try
        {
            await _nodeManager.InitializeAsync();
            await _nodeManager.StartAsync();
            // The loop is not awaited. Its task is kept so that StopAsync can wait for it.
            _daemonTask = RunDaemonLoopAsync(_cancellationTokenSource.Token);
            Log.Information("LorroNex Client daemon started successfully");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to start daemon");
            // On failure the token is cancelled but the source is kept. StopAsync disposes it
            // later, and the exception still reaches the caller.
            _cancellationTokenSource?.Cancel();
            throw;
        }
    }

    public async Task StopAsync()
    {
        Log.Information("Stopping LorroNex Client daemon...");
        if (_cancellationTokenSource != null)
        {
            _cancellationTokenSource.Cancel();
            if (_daemonTask != null)
            {
                try
                {
                    // If the loop does not finish within 30 seconds, WaitAsync throws
                    // TimeoutException. The general catch below logs it, and shutdown carries on.
                    await _daemonTask.WaitAsync(TimeSpan.FromSeconds(30));
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error while waiting for daemon task to complete");
                }
            }
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }
        // This runs even when StartAsync never ran or failed, because it sits outside the token
        // check.
        await _nodeManager.StopAsync();
        Log.Information("LorroNex Client daemon stopped");
    }

    private async Task RunDaemonLoopAsync(CancellationToken cancellationToken)
    {
        Log.Information("Daemon loop started");
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // When the token is cancelled, Task.Delay throws OperationCanceledException, which
                // ends the loop through the catch below. The loop does no other work.
                await Task.Delay(1000, cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
            Log.Information("Daemon loop canceled");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Daemon loop encountered an error");
            throw;
        }
    }

    public static bool IsRunningAsService()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            try
            {
                var currentProcess = Process.GetCurrentProcess();
                // On Windows, a process with no main window is treated as a service.
                return currentProcess.MainWindowHandle == IntPtr.Zero;
            }
            catch
            {
                return false;
            }
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            try
            {
                var parentProcessName = GetParentProcessName();
                // On Linux or macOS, the process counts as a service when its parent is named
                // systemd or launchd, or when its session id is 0. A null parent name just falls
                // through to the session check.
                return parentProcessName == "systemd" ||
                       parentProcessName == "launchd" ||
                       Process.GetCurrentProcess().SessionId == 0;
            }
            catch
            {
                return false;
            }
        }
        return false;
    }

    private static string? GetParentProcessName()
    {
        try
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                var statPath = "/proc/self/stat";
                if (File.Exists(statPath))
                {
                    var stat = File.ReadAllText(statPath);
                    var parts = stat.Split(' ');
                    // /proc/self/stat starts with "pid (comm) state ppid", so the parent id is
                    // field index 3.
                    if (parts.Length >= 4 && int.TryParse(parts[3], out var ppid))
                    {
                        return Process.GetProcessById(ppid).ProcessName;
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // "ppid=" asks ps for the parent id with an empty header. The trimmed output is
                // therefore just the number.
                var psInfo = new ProcessStartInfo
                {
                    FileName = "/bin/ps",
                    Arguments = $"-o ppid= -p {Environment.ProcessId}",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };

                using var process = Process.Start(psInfo);
                var output = process?.StandardOutput.ReadToEnd().Trim();
                // After reading the output, this waits at most 3 seconds for ps to exit.
                process?.WaitForExit(3000);

                if (int.TryParse(output, out var ppid))
                {
                    return Process.GetProcessById(ppid).ProcessName;
                }
            }
        }
        catch
        {
        }
        // Any failure, or a platform other than Linux or macOS, returns null.
        return null;
    }
}
