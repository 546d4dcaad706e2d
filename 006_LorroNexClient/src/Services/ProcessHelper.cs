using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace LorroNex.Client.Services;

/// <summary>
/// Runs the platform tools (systemctl, ip, wg, resolvectl, networksetup …) and checks the values that
/// go into their argument strings. The processes are started directly, never through a shell; the
/// argument string is split by the process-start rules, which is why callers sanitize what they put in.
/// </summary>
public static class ProcessHelper
{
    private static readonly Regex InterfaceNameRegex = new(@"^[A-Za-z0-9][A-Za-z0-9_.\-]{0,14}$", RegexOptions.Compiled);

    /// <summary>Runs a command and waits for it; returns exit code, stdout and stderr (-1 if it cannot start).</summary>
    public static (int ExitCode, string Output, string Error) Run(string fileName, string arguments, int timeoutMs = 30000)
    {
        try
        {
            using var process = Start(fileName, arguments);
            var stdout = process.StandardOutput.ReadToEndAsync();
            var stderr = process.StandardError.ReadToEndAsync();
            if (!process.WaitForExit(timeoutMs))
            {
                TryKill(process);
                return (-1, string.Empty, $"{fileName} timed out after {timeoutMs} ms");
            }
            process.WaitForExit();
            return (process.ExitCode, stdout.Result, stderr.Result);
        }
        catch (Exception ex)
        {
            return (-1, string.Empty, ex.Message);
        }
    }

    /// <summary>Runs a command asynchronously; returns exit code, stdout and stderr (-1 if it cannot start).</summary>
    public static async Task<(int ExitCode, string Output, string Error)> RunAsync(string fileName, string arguments,
        CancellationToken cancellationToken = default)
    {
        try
        {
            using var process = Start(fileName, arguments);
            var stdout = process.StandardOutput.ReadToEndAsync(cancellationToken);
            var stderr = process.StandardError.ReadToEndAsync(cancellationToken);
            try
            {
                await process.WaitForExitAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                TryKill(process);
                throw;
            }
            return (process.ExitCode, await stdout.ConfigureAwait(false), await stderr.ConfigureAwait(false));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            return (-1, string.Empty, ex.Message);
        }
    }

    /// <summary>Runs a command; true when it exits with 0. A failure is logged at Warning.</summary>
    public static async Task<bool> RunAndCheckAsync(string fileName, string arguments)
    {
        var (exitCode, _, error) = await RunAsync(fileName, arguments).ConfigureAwait(false);
        if (exitCode != 0)
        {
            Log.Warning("Command failed: {Command} {Arguments} (exit {ExitCode}): {Error}", fileName, arguments, exitCode, error.Trim());
            return false;
        }
        return true;
    }

    /// <summary>Runs a command and logs successMessage or failureMessage; true when it exits with 0.</summary>
    public static async Task<bool> RunWithLogAsync(string fileName, string arguments, string successMessage, string failureMessage)
    {
        var (exitCode, _, error) = await RunAsync(fileName, arguments).ConfigureAwait(false);
        if (exitCode == 0)
        {
            Log.Information("{Message}", successMessage);
            return true;
        }
        Log.Error("{Message}: {Error} (exit {ExitCode})", failureMessage, error.Trim(), exitCode);
        return false;
    }

    /// <summary>
    /// Removes the characters that could end a quoted argument or start another command
    /// (quotes, backslash, $, `, ;, &amp;, |, &lt;, &gt;, control characters). Spaces, letters, digits and
    /// punctuation such as . - _ : / , ( ) stay, so names like "USB 10/100 LAN" survive.
    /// </summary>
    public static string SanitizeForShell(string? value)
    {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        var chars = new System.Text.StringBuilder(value.Length);
        foreach (var c in value)
        {
            if (char.IsControl(c)) continue;
            switch (c)
            {
                case '"': case '\'': case '`': case '\\': case '$':
                case ';': case '&': case '|': case '<': case '>':
                    continue;
            }
            chars.Append(c);
        }
        return chars.ToString();
    }

    /// <summary>Linux interface name rules: 1–15 characters, letters, digits, '_', '.', '-', not starting with a symbol.</summary>
    public static bool IsValidInterfaceName(string? name)
        => !string.IsNullOrEmpty(name) && InterfaceNameRegex.IsMatch(name);

    public static bool IsValidIpAddress(string? value)
        => !string.IsNullOrWhiteSpace(value) && IPAddress.TryParse(value, out _);

    /// <summary>A WireGuard key: Base64 of exactly 32 bytes.</summary>
    public static bool IsValidBase64Key(string? value)
    {
        if (string.IsNullOrEmpty(value) || value.Length != 44) return false;
        Span<byte> buffer = stackalloc byte[33];
        return Convert.TryFromBase64String(value, buffer, out var written) && written == 32;
    }

    private static Process Start(string fileName, string arguments)
    {
        var psi = new ProcessStartInfo
        {
            FileName = fileName,
            Arguments = arguments,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };
        return Process.Start(psi) ?? throw new InvalidOperationException($"Could not start {fileName}");
    }

    private static void TryKill(Process process)
    {
        try { process.Kill(entireProcessTree: true); } catch { }
    }
}
