/*
 * Runs network diagnostics named by a command string and returns each result as a standalone
 * JsonElement whose "status" is "ok" or "error". ExecuteAsync lowercases the command and
 * dispatches to ping, traceroute, DNS lookup or HTTP GET handlers, each reading its own fields
 * from the params object. Blank or unknown commands and escaping exceptions become error elements
 * built by Failure, which puts the message in "reason". Traceroute runs the operating system's
 * tool as a child process through RunProcessAsync under a 30-second cap. Every result is cloned
 * out of its JsonDocument so it stays valid after the document is gone.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.Json;
using Serilog;
using LorroNex.Client.Services;

namespace LorroNex.Client.Core.Services.Core.SubServices;

public sealed class DiagnosticsService : IDiagnosticsService
{
    /// <summary>
    /// One static client shared by every HTTP probe; its 10-second timeout applies to each request.
    /// </summary>
    private static readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(10) };

    public async Task<JsonElement> ExecuteAsync(string command, JsonElement @params, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(command))
        {
            return Failure("missing command");
        }

        try
        {
            // Matching ignores case, and each tool accepts an alias, e.g. "TRACERT" reaches the
            // traceroute handler.
            return command.ToLowerInvariant() switch
            {
                "ping" => await ExecutePingAsync(@params, ct),
                "traceroute" or "tracert" => await ExecuteTracerouteAsync(@params, ct),
                "nslookup" or "dns" => await ExecuteNslookupAsync(@params, ct),
                "http" or "http_get" => await ExecuteHttpAsync(@params, ct),
                _ => Failure("unsupported command: " + command)
            };
        }
        catch (Exception ex)
        {
            // Also catches the InvalidOperationException that JsonElement.TryGetProperty throws
            // when params is not a JSON object.
            Log.Error(ex, "DiagnosticsService: {Command} failed", command);
            return Failure(ex.Message);
        }
    }

    private static async Task<JsonElement> ExecutePingAsync(JsonElement p, CancellationToken ct)
    {
        var target = p.TryGetProperty("target", out var t) ? t.GetString() : null;
        // Count is clamped to 1..20, and a missing or non-integer value gives 4; e.g. 50 becomes
        // 20 and 0 becomes 1.
        var count = p.TryGetProperty("count", out var c) && c.TryGetInt32(out var n) ? Math.Clamp(n, 1, 20) : 4;

        if (string.IsNullOrEmpty(target))
        {
            return Failure("missing target");
        }

        try
        {
            var results = new List<double>();
            for (var i = 0; i < count; i++)
            {
                ct.ThrowIfCancellationRequested();
                var reply = await IcmpEchoProbe.SendAsync(target, 1000, 32, cancellationToken: ct).ConfigureAwait(false);
                if (reply.Success)
                {
                    // Only successful replies are kept, so "sent" counts replies, not attempts;
                    // with count 4 and three replies, sent is 3 and the average covers those
                    // three.
                    results.Add(reply.RoundtripTime);
                }
                // The 200 ms pause falls only between probes, never after the last one.
                if (i < count - 1)
                {
                    await Task.Delay(200, ct);
                }
            }

            // With no replies, avg_ms, min_ms and max_ms are all reported as 0.
            return JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                status = "ok",
                target,
                count,
                sent = results.Count,
                avg_ms = results.Count > 0 ? results.Average() : 0,
                min_ms = results.Count > 0 ? results.Min() : 0,
                max_ms = results.Count > 0 ? results.Max() : 0
            })).RootElement.Clone();
        }
        catch (OperationCanceledException)
        {
            return Failure("cancelled");
        }
        catch (Exception ex)
        {
            return Failure(ex.Message);
        }
    }

    private static async Task<JsonElement> ExecuteTracerouteAsync(JsonElement p, CancellationToken ct)
    {
        var target = p.TryGetProperty("target", out var t) ? t.GetString() : null;
        if (string.IsNullOrEmpty(target))
        {
            return Failure("missing target");
        }

        // The target must parse as a DNS name or an IP address before it is put into the process
        // arguments, so values such as ones containing spaces are rejected.
        if (Uri.CheckHostName(target) == UriHostNameType.Unknown)
        {
            return Failure("invalid target");
        }

        var command = OperatingSystem.IsWindows() ? "tracert" : "traceroute";
        // Both tools are capped at 10 hops; Windows uses -h and the Unix tool uses -m for that
        // limit.
        var args = OperatingSystem.IsWindows() ? $"-h 10 {target}" : $"-m 10 {target}";
        try
        {
            var output = await RunProcessAsync(command, args, TimeSpan.FromSeconds(30), ct);
            return JsonDocument.Parse(JsonSerializer.Serialize(new { status = "ok", target, output })).RootElement.Clone();
        }
        catch (OperationCanceledException)
        {
            return Failure("cancelled");
        }
        catch (Exception ex)
        {
            return Failure(ex.Message);
        }
    }

    private static async Task<JsonElement> ExecuteNslookupAsync(JsonElement p, CancellationToken ct)
    {
        var target = p.TryGetProperty("target", out var t) ? t.GetString() : null;
        if (string.IsNullOrEmpty(target))
        {
            return Failure("missing target");
        }

        try
        {
            // The JSON lists every returned address, IPv4 and IPv6, in the order the resolver
            // gives them.
            var addresses = await Dns.GetHostAddressesAsync(target);
            return JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                status = "ok",
                target,
                addresses = addresses.Select(a => a.ToString()).ToArray()
            })).RootElement.Clone();
        }
        catch (Exception ex)
        {
            return Failure(ex.Message);
        }
    }

    private static async Task<JsonElement> ExecuteHttpAsync(JsonElement p, CancellationToken ct)
    {
        var url = p.TryGetProperty("url", out var u) ? u.GetString() : null;
        if (string.IsNullOrEmpty(url))
        {
            return Failure("missing url");
        }

        try
        {
            var sw = Stopwatch.StartNew();
            // GetAsync with default options completes after the body is read, so latency_ms covers
            // headers and body.
            using var response = await _httpClient.GetAsync(url, ct);
            sw.Stop();
            // Non-2xx responses still produce a result, with status "error" plus the real
            // status_code; only exceptions produce a reason.
            return JsonDocument.Parse(JsonSerializer.Serialize(new
            {
                status = response.IsSuccessStatusCode ? "ok" : "error",
                url,
                status_code = (int)response.StatusCode,
                latency_ms = sw.Elapsed.TotalMilliseconds
            })).RootElement.Clone();
        }
        catch (Exception ex)
        {
            return Failure(ex.Message);
        }
    }

    /// <summary>
    /// Returns stdout, with stderr appended when the exit code is non-zero. Caller cancellation
    /// surfaces as OperationCanceledException, and a timeout surfaces as TimeoutException after the
    /// process tree is killed.
    /// </summary>
    private static async Task<string> RunProcessAsync(string fileName, string arguments, TimeSpan timeout, CancellationToken ct)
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

        using var process = Process.Start(psi) ?? throw new InvalidOperationException("failed to start " + fileName);
        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeoutCts.CancelAfter(timeout);

        try
        {
            // Both pipes are read before the exit wait; otherwise a child that fills a pipe buffer
            // would block and never exit.
            var stdoutTask = process.StandardOutput.ReadToEndAsync();
            var stderrTask = process.StandardError.ReadToEndAsync();
            await process.WaitForExitAsync(timeoutCts.Token);
            var stdout = await stdoutTask;
            var stderr = await stderrTask;
            // Stderr is appended only when the exit code is non-zero and stderr has text, joined
            // by a newline.
            return process.ExitCode == 0 || string.IsNullOrEmpty(stderr) ? stdout : stdout + "\n" + stderr;
        }
        catch (OperationCanceledException) when (timeoutCts.IsCancellationRequested && !ct.IsCancellationRequested)
        {
            // Kill errors are ignored, for example when the process has already exited.
            try { process.Kill(entireProcessTree: true); } catch { }
            throw new TimeoutException($"{fileName} timed out after {timeout.TotalSeconds}s");
        }
    }

    /// <summary>
    /// Builds {"status":"error","reason":...}; this is the shape every error result in this class
    /// takes.
    /// </summary>
    private static JsonElement Failure(string reason) =>
        JsonDocument.Parse(JsonSerializer.Serialize(new { status = "error", reason })).RootElement.Clone();
}
