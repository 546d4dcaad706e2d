using Avalonia;
using System;
using System.Diagnostics;

namespace LorroNex.Gui;

class Program
{
    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    public static void Main(string[] args)
    {
        // Prevent silent process exits. Log any unhandled exceptions to file.
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;

        // Elevated service-control subprocess mode. The parent copy re-launches itself
        // with --elevated-service-setup after the user consents to the "Always On"
        // toggle, so that the actual `sc create LorroNexService ...` runs under a
        // UAC-elevated token instead of failing with 1057 from a standard user.
        // Handled before single-instance acquisition so the subprocess does not conflict
        // with the parent (which holds the mutex until its child has exited).
        if (LorroNex.Gui.Core.ElevatedSetup.HasArg(args, "--elevated-service-setup"))
        {
            // In this mode the process exits with the setup result code and never reaches the
            // mutex or the Avalonia startup below.
            int rc = LorroNex.Gui.Core.ElevatedSetup.Run(args);
            Environment.Exit(rc);
        }

        // Single-instance enforcement via named mutex. Without this, launching the app
        // a second time opens a second window on the same control pipe and recreates
        // the "two instances of LorroNex" tray double-icon problem.
        const string mutexName = @"Local\LorroNex.Gui.SingleInstance";
        // `using var` holds the mutex until Main returns, so it stays owned for the whole desktop
        // lifetime. The Local\ prefix scopes the name to the current session.
        using var singleInstance = new System.Threading.Mutex(
            initiallyOwned: true, name: mutexName, out bool createdNew);

        // When the mutex already exists, this copy does not get ownership even with initiallyOwned
        // set, so it leaves without opening a window.
        if (!createdNew)
        {
            WriteCrashLog("SINGLE INSTANCE: another GUI is already running, exiting",
                new InvalidOperationException("duplicate start blocked by mutex"));
            return;
        }

        // Kill any other GUI instances still running in this session, such as a stale
        // copy started from another install path.
        TerminateStaleInstances();

        try
        {
            // IMPORTANT: Use StartWithClassicDesktopLifetime instead of manual lifetime management
            // This ensures the message loop runs on the correct thread
            BuildAvaloniaApp()
                .StartWithClassicDesktopLifetime(args);
        }
        catch (Exception ex)
        {
            // The rethrow reaches OnUnhandledException as well, so a fatal error here can appear
            // twice in the log.
            WriteCrashLog("FATAL ERROR (Main)", ex);
            throw;
        }
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();

    private static void OnUnhandledException(object? sender, UnhandledExceptionEventArgs e)
    {
        if (e.ExceptionObject is Exception ex)
        {
            // Thrown objects that are not Exception instances are not logged.
            WriteCrashLog($"UNHANDLED EXCEPTION (IsTerminating={e.IsTerminating})", ex);
        }
    }

    private static void OnUnobservedTaskException(object? sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
    {
        WriteCrashLog("UNOBSERVED TASK EXCEPTION", e.Exception);
        e.SetObserved(); // Prevent process termination
    }

    /// <summary>
    /// Find and terminate any other LorroNex.Gui processes running in the current
    /// OS session, for example a copy left behind from another install location.
    /// Each terminated process is recorded in the crash log.
    /// </summary>
    private static void TerminateStaleInstances()
    {
        try
        {
            // If we cannot determine our own path, do not kill anything.
            if (string.IsNullOrEmpty(Environment.ProcessPath)) return;

            foreach (var proc in Process.GetProcessesByName("LorroNex.Gui"))
            {
                try
                {
                    // Skip ourselves.
                    if (proc.Id == Environment.ProcessId) continue;

                    // Only consider sessions on the same OS session as us; never kill
                    // processes in another user's desktop session.
                    if (proc.SessionId != Process.GetCurrentProcess().SessionId) continue;

                    string? path = null;
                    try { path = proc.MainModule?.FileName; }
                    catch { /* insufficient privilege or already exited */ continue; }

                    if (string.IsNullOrEmpty(path)) continue;

                    WriteCrashLog(
                        "STALE INSTANCE: terminating GUI from another install path",
                        new InvalidOperationException($"pid={proc.Id} path={path}"));
                    try
                    {
                        // Try graceful close first, then forced kill if it has to.
                        proc.CloseMainWindow();
                    }
                    catch
                    {
                        // Some processes may not respond to CloseMainWindow; fall through to Kill.
                    }
                    // Each process gets up to 3 s to close and up to 3 s more after Kill, so the
                    // scan can delay startup by about 6 s per process. The result of the second
                    // wait is not checked.
                    if (!proc.WaitForExit(3000))
                    {
                        // entireProcessTree also ends any child processes of the stale copy.
                        proc.Kill(entireProcessTree: true);
                        proc.WaitForExit(3000);
                    }
                }
                catch (Exception ex)
                {
                    WriteCrashLog("STALE INSTANCE: failed to terminate", ex);
                }
                finally
                {
                    // The skipped cases use continue inside the try, so this still runs and
                    // releases every process handle.
                    proc.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            // Failures in the scan are only logged and never stop startup.
            WriteCrashLog("STALE INSTANCE: scan failed", ex);
        }
    }

    private static void WriteCrashLog(string heading, Exception ex)
    {
        if (ex == null) return;
        try
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (string.IsNullOrEmpty(appData))
            {
                // If ApplicationData is empty, the log goes to
                // <UserProfile>/.lorronex/LorroNex/logs/crash.log.
                appData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");
            }

            string logPath = System.IO.Path.Combine(appData, "LorroNex", "logs", "crash.log");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logPath)!);

            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {heading}");
            sb.AppendLine(ex.ToString());

            var inner = ex.InnerException;
            while (inner != null)
            {
                // Each inner exception is written again under its own separator, after the full
                // ToString output.
                sb.AppendLine("--- InnerException ---");
                sb.AppendLine(inner.ToString());
                inner = inner.InnerException;
            }

            sb.AppendLine($"Runtime: {System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription}");
            sb.AppendLine($"OS: {System.Runtime.InteropServices.RuntimeInformation.OSDescription}");
            sb.AppendLine(new string('-', 80));

            // FileMode.Append creates the file if it is missing. With FileShare.None, a second
            // writer opening the file at the same moment fails, and the catch drops that entry.
            using var fs = new System.IO.FileStream(logPath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None, 4096, false);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
            fs.Write(bytes, 0, bytes.Length);
        }
        catch
        {
            // Ignore logging exceptions
        }
    }
}
