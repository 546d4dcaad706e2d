using System.Diagnostics;
using System.Runtime.InteropServices;
using Serilog;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// Unified execution branch dispatcher for platform (process startup/elevation/shell selection).
/// Replaces scattered OperatingSystem.IsWindows() ? "cmd.exe /c" : "/bin/bash -c" writing methods.
/// </summary>
public static class PlatformRunner
{
    /// <summary>
    /// Shell type enumeration.
    /// </summary>
    public enum ShellKind
    {
        /// <summary>PowerShell (Windows default shell).</summary>
        PowerShell,

        /// <summary>POSIX sh (Linux/macOS default shell).</summary>
        Sh,

        /// <summary>cmd.exe (Windows fallback).</summary>
        Cmd
    }

    /// <summary>
    /// Get the default shell type at the current platform.
    /// </summary>
    public static ShellKind CurrentShell =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? ShellKind.PowerShell : ShellKind.Sh;

    /// <summary>
    /// Whether the current platform is a Unix family (Linux / macOS).
    /// </summary>
    public static bool IsUnix => !RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

    /// <summary>
    /// Current platform short identifier (for logging).
    /// </summary>
    public static string PlatformName =>
        RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows" :
        RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "macOS" :
        "Linux";

    /// <summary>
    /// Prefix a privileged command with sudo where needed.
    /// Windows returns the command unchanged; on Unix (Linux/macOS) sudo is added unless the process
    /// already runs as root (euid==0) and <paramref name="force"/> is false.
    /// </summary>
    public static string WithSudo(string command, bool force = false)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return command;
        // With force set, sudo is added even when already running as root. If the euid check
        // fails, the process counts as non-root and sudo is added.
        if (!force && IsRunningAsRoot())
            return command;
        return $"sudo {command}";
    }

    /// <summary>
    /// Determine if the current process is running with root privileges (euid==0): Unix.
    /// Windows always returns false.
    /// </summary>
    public static bool IsRunningAsRoot()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return false;
        try
        {
            // Any failure to call geteuid, such as libc not resolving, is treated as non-root.
            return Mono_GetUid() == 0;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Get the current user's euid (Unix P/Invoke).
    /// </summary>
    [DllImport("libc", EntryPoint = "geteuid", SetLastError = true)]
    private static extern uint geteuid();

    private static uint Mono_GetUid() => geteuid();

    /// <summary>
    /// Execute the external program with each argument escaped for the current shell and return the invocation object.
    /// </summary>
    public static async Task<ProcessInvoker> ExecuteAsync(
        string executable,
        IEnumerable<string> args,
        TimeSpan? timeout = null)
    {
        var sb = new System.Text.StringBuilder();
        // The executable is quoted like any other argument. The line runs on a fresh invoker with
        // its 30-second default unless a timeout is given.
        if (CurrentShell == ShellKind.PowerShell)
            sb.Append("& ");
        sb.Append(EscapeShellArg(executable));
        foreach (var arg in args)
        {
            sb.Append(' ').Append(EscapeShellArg(arg));
        }
        var invoker = new ProcessInvoker();
        return await invoker.RunAsync(sb.ToString(), timeout).ConfigureAwait(false);
    }

    /// <summary>
    /// Quote an argument for safe inline concatenation into a command line of the current shell.
    /// </summary>
    public static string EscapeShellArg(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return "''";
        // CurrentShell never yields Cmd, so only these two schemes apply. PowerShell doubles
        // single quotes: it's becomes 'it''s'. POSIX closes the quote, adds an escaped quote and
        // reopens: it's becomes 'it'\''s'. Null and empty become '' so the argument still holds
        // its position.
        return CurrentShell == ShellKind.PowerShell
            ? "'" + value.Replace("'", "''") + "'"
            : "'" + value.Replace("'", "'\\''") + "'";
    }

    /// <summary>
    /// Record the PlatformRunner a branch hit in the log.
    /// </summary>
    public static void LogBranchHit(string branch, object? context = null)
    {
        Log.Debug("[platform] {Platform} -> {Branch} {Context}",
            PlatformName, branch, context == null ? string.Empty : $"({context})");
    }
}
