using System.Diagnostics;
using System.Runtime.InteropServices;
using Serilog;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// Unified encapsulation of external process invocation (execution/startup/stdout/stderr/exit code collection/timeout).
/// </summary>
public sealed class ProcessInvoker
{
    /// <summary>
    /// Default timeout (30s unless given).
    /// </summary>
    private readonly TimeSpan _defaultTimeout;

    /// <summary>
    /// Process exit code (-1 on timeout).
    /// </summary>
    public int ExitCode { get; private set; }

    /// <summary>
    /// Full standard output of the last run.
    /// </summary>
    public string StdOut { get; private set; } = string.Empty;

    /// <summary>
    /// Full standard error output of the last run.
    /// </summary>
    public string StdErr { get; private set; } = string.Empty;

    /// <summary>
    /// Elapsed execution time (for performance diagnostics).
    /// </summary>
    public TimeSpan Elapsed { get; private set; }

    public ProcessInvoker(TimeSpan? defaultTimeout = null)
    {
        _defaultTimeout = defaultTimeout ?? TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Execute the command through the platform shell, collecting output and exit code.
    /// The caller is responsible for composing and escaping the command string.
    /// </summary>
    public async Task<ProcessInvoker> RunAsync(string command, TimeSpan? timeout = null)
    {
        var effectiveTimeout = timeout ?? _defaultTimeout;
        var psi = BuildShellPsi(command);
        var sw = Stopwatch.StartNew();
        try
        {
            // A start failure is not caught and propagates to the caller. Elapsed is still set by
            // the finally block.
            using var proc = Process.Start(psi) ?? throw new InvalidOperationException("无法启动进程");
            // One token bounds both the stream reads and the wait, so the timeout covers the whole
            // run.
            using var cts = new CancellationTokenSource(effectiveTimeout);

            // Both streams are drained while waiting for exit. Reading them only after exit could
            // block forever once a pipe buffer fills.
            var outTask = proc.StandardOutput.ReadToEndAsync(cts.Token);
            var errTask = proc.StandardError.ReadToEndAsync(cts.Token);
            try
            {
                await proc.WaitForExitAsync(cts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Kill can throw if the process exits at the same moment; the timeout still stands.
                try { proc.Kill(entireProcessTree: true); } catch { }
                throw;
            }

            StdOut = await outTask.ConfigureAwait(false);
            StdErr = await errTask.ConfigureAwait(false);
            ExitCode = proc.ExitCode;
        }
        catch (OperationCanceledException)
        {
            // -1 marks a timeout, and StdErr then holds a message naming the command.
            ExitCode = -1;
            StdErr = $"命令执行超时 ({effectiveTimeout.TotalSeconds}s): {command}";
        }
        finally
        {
            sw.Stop();
            Elapsed = sw.Elapsed;
        }
        // Returns this same instance. Its properties are overwritten on every run, so one instance
        // should not serve concurrent runs.
        return this;
    }

    /// <summary>
    /// Execute the command and return whether the exit code is 0.
    /// </summary>
    public async Task<bool> RunAndCheckAsync(string command, TimeSpan? timeout = null)
    {
        var invoker = await RunAsync(command, timeout).ConfigureAwait(false);
        return invoker.ExitCode == 0;
    }

    /// <summary>
    /// Execute, log success/failure and return whether the exit code is 0.
    /// </summary>
    public async Task<bool> RunWithLogAsync(string command, TimeSpan? timeout = null)
    {
        var invoker = await RunAsync(command, timeout).ConfigureAwait(false);
        if (invoker.ExitCode != 0)
        {
            Log.Warning(
                "Command execution failed (exit={ExitCode}, {Elapsed}ms): {Cmd}\nStdErr: {Err}",
                invoker.ExitCode,
                (long)invoker.Elapsed.TotalMilliseconds,
                command,
                invoker.StdErr);
        }
        else
        {
            Log.Debug("Command execution succeeded ({Elapsed}ms): {Cmd}",
                (long)invoker.Elapsed.TotalMilliseconds,
                command);
        }
        return invoker.ExitCode == 0;
    }

    /// <summary>
    /// Build the platform-specific shell ProcessStartInfo (PowerShell on Windows, POSIX sh elsewhere).
    /// </summary>
    private static ProcessStartInfo BuildShellPsi(string command)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // Double quotes inside the command are backslash-escaped so the whole command reaches
            // -Command as one argument. UseShellExecute must be false for redirection to work.
            return new ProcessStartInfo
            {
                FileName = "powershell",
                Arguments = "-NoProfile -NonInteractive -Command \"" + command.Replace("\"", "\\\"") + "\"",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
        }

        // Same quoting as on Windows, so the full command reaches sh as the single -c argument.
        return new ProcessStartInfo
        {
            FileName = "/bin/sh",
            Arguments = "-c \"" + command.Replace("\"", "\\\"") + "\"",
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };
    }
}
