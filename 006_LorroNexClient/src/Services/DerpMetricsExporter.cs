/*
 * Serves DERP client metrics over a local HTTP endpoint as a hosted service. StartAsync starts an
 * HttpListener bound to localhost on the port fixed in the constructor, then runs ListenAsync
 * without awaiting it. That loop passes each request to HandleRequestAsync, also without awaiting,
 * so requests can overlap. Each request reads ActiveDerpClientRegistry.Active at that moment and
 * branches on whether it is a RedundantDerpClient, a DerpClient or neither. It returns Prometheus
 * text for /metrics, JSON for /health and an HTML summary for any other path. StopAsync cancels
 * the shared token source, then stops and closes the listener so the loop exits.
 */
using System.Net;
using System.Text;
using Microsoft.Extensions.Hosting;
using Serilog;
using LorroNex.Client.Models;
using LorroNex.Client.Core.Services.Derp;

namespace LorroNex.Client.Services;

/// <summary>
/// HTTP endpoint for exporting DERP client metrics
/// Provides Prometheus-compatible /metrics endpoint and detailed diagnostics
/// </summary>
public class DerpMetricsExporter : IHostedService
{
    private readonly IConfigService _configService;
    /// <summary>
    /// Fixed at construction; a value of 0 or below makes StartAsync skip the listener entirely.
    /// </summary>
    private readonly int _port;
    /// <summary>
    /// Stays null until StartAsync gets past the disabled check; StopAsync uses null-conditional
    /// calls, so stopping a never-started exporter does nothing harmful.
    /// </summary>
    private HttpListener? _httpListener;
    /// <summary>
    /// Created in StartAsync and shared by the listen loop and every request handler; cancelling it
    /// stops the loop and aborts in-flight response writes.
    /// </summary>
    private CancellationTokenSource? _cts;

    public DerpMetricsExporter(IConfigService configService)
    {
        _configService = configService;
        // The 9091 fallback applies only when Connection (or the port value) is null; an explicit
        // 0 in config passes through unchanged and disables the exporter.
        _port = configService.Config.Connection?.DerpMetricsPort ?? 9091; // Default port
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        if (_port <= 0)
        {
            Log.Information("DERP metrics exporter is disabled (DerpMetricsPort=0)");
            return Task.CompletedTask;
        }

        Log.Information("Starting DERP metrics exporter on port {Port}", _port);
        // Linked to the token given to StartAsync, so the loop ends when either that token or
        // StopAsync's Cancel fires.
        _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        _httpListener = new HttpListener();
        
        // A localhost prefix means only requests whose host is localhost match this listener.
        _httpListener.Prefixes.Add($"http://localhost:{_port}/");
        
        try
        {
            // If Start throws, the failure is logged and host startup continues without metrics;
            // ListenAsync is never launched in that case.
            _httpListener.Start();
        }
        catch (HttpListenerException ex)
        {
            Log.Warning(ex, "Failed to start DERP metrics HTTP listener on port {Port}", _port);
            return Task.CompletedTask;
        }

        // Start listening for requests
        _ = ListenAsync(_cts.Token);

        // Returns at once because the listen loop keeps running in the background.
        return Task.CompletedTask;
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        Log.Information("Stopping DERP metrics exporter");
        // Cancelling before Stop lets the exception from the pending GetContextAsync match the
        // cancellation filter in ListenAsync and break cleanly.
        _cts?.Cancel();
        _httpListener?.Stop();
        _httpListener?.Close();
        await Task.CompletedTask;
    }

    private async Task ListenAsync(CancellationToken cancellationToken)
    {
        // Re-checked on every iteration, so a cancelled token or a stopped listener ends the loop
        // before the next wait.
        while (!cancellationToken.IsCancellationRequested && _httpListener?.IsListening == true)
        {
            try
            {
                // Waits for the next request; this call throws once the listener is stopped or
                // closed.
                var context = await _httpListener.GetContextAsync();
                // Don't await - handle concurrently without blocking the listen loop.
                // _ = intentional fire-and-forget; HandleRequestAsync has internal try/catch.
                _ = HandleRequestAsync(context, cancellationToken);
            }
            catch (HttpListenerException) when (cancellationToken.IsCancellationRequested)
            {
                // Only taken when cancellation was requested, which is the normal shutdown path.
                break;
            }
            catch (ObjectDisposedException)
            {
                // Close disposes the listener, so this exits the loop even if the token was never
                // cancelled.
                break;
            }
        }
    }

    private async Task HandleRequestAsync(HttpListenerContext context, CancellationToken cancellationToken)
    {
        try
        {
            // Paths are compared exactly, so "/metrics/" or "/Metrics" falls through to the HTML
            // page.
            var url = context.Request.Url?.AbsolutePath ?? "/";
            var response = context.Response;

            switch (url)
            {
                case "/metrics":
                {
                    // Read per request, so a client swapped in the registry shows up on the next
                    // scrape.
                    var activeClient = ActiveDerpClientRegistry.Active;
                    string responseText;
                    // With no active client, zeroed metrics with derp_connected 0 are still
                    // returned, so scrapes succeed instead of erroring.
                    if (activeClient is RedundantDerpClient redundant)
                        responseText = FormatRedundantPrometheusMetrics(redundant);
                    else if (activeClient is DerpClient derp)
                        responseText = FormatPrometheusMetrics(derp.GetMetrics(), derp.IsConnected);
                    else
                        responseText = FormatPrometheusMetrics(new DerpConnectionMetrics(), false);
                    // This is the Prometheus text exposition content type; the status code stays
                    // at its default of 200.
                    response.ContentType = "text/plain; version=0.0.4";
                    var buffer = Encoding.UTF8.GetBytes(responseText);
                    await response.OutputStream.WriteAsync(buffer, cancellationToken);
                    break;
                }

                case "/health":
                {
                    var activeClient = ActiveDerpClientRegistry.Active;
                    var isConnected = activeClient?.IsConnected ?? false;
                    // With no active client these defaults remain, which makes the response 503.
                    var quality = ConnectionQuality.Unavailable;
                    var score = 0;

                    if (activeClient is DerpClient derp)
                    {
                        quality = derp.GetMetrics().GetConnectionQuality();
                        score = derp.GetMetrics().GetConnectionQualityScore();
                    }
                    else if (activeClient is RedundantDerpClient redundant)
                    {
                        // Picks the connected inner server with the highest score and takes its
                        // quality, for example connected scores 40 and 85 give 85. A connected
                        // server scoring 0 never beats the starting 0, so quality stays
                        // Unavailable.
                        foreach (var (_, connected, innerMetrics) in redundant.GetInnerMetrics())
                        {
                            if (connected)
                            {
                                var innerScore = innerMetrics.GetConnectionQualityScore();
                                if (innerScore > score)
                                {
                                    score = innerScore;
                                    quality = innerMetrics.GetConnectionQuality();
                                }
                            }
                        }
                    }

                    // 200 requires both a connection and a known quality. The JSON status field
                    // depends only on isConnected, so a "healthy" body can still arrive with 503.
                    response.StatusCode = isConnected && quality != ConnectionQuality.Unavailable ? 200 : 503;
                    response.ContentType = "application/json";
                    // JSON is built by hand: bool.ToString gives "True", lowered to the JSON
                    // literal true, and the "O" format writes a round-trip ISO 8601 UTC timestamp.
                    var healthJson = $"{{\"status\":\"{(isConnected ? "healthy" : "unhealthy")}\",\"connected\":{isConnected.ToString().ToLower()},\"quality\":\"{quality}\",\"score\":{score},\"timestamp\":\"{DateTime.UtcNow:O}\"}}";
                    var healthBuffer = Encoding.UTF8.GetBytes(healthJson);
                    await response.OutputStream.WriteAsync(healthBuffer, cancellationToken);
                    break;
                }

                default:
                {
                    // Return HTML page with connection summary
                    var html = new System.Text.StringBuilder();
                    html.AppendLine("<html>");
                    html.AppendLine("<head><title>DERP Client Metrics</title></head>");
                    html.AppendLine("<body>");
                    html.AppendLine("<h1>DERP Client Metrics</h1>");
                    html.AppendLine("<ul>");
                    html.AppendLine("<li><a href=\"/metrics\">Prometheus Metrics</a></li>");
                    html.AppendLine("<li><a href=\"/health\">Health Check</a></li>");
                    html.AppendLine("</ul>");
                    html.AppendLine("<h2>Connection Summary</h2>");
                    html.AppendLine("<pre>");
                    html.AppendLine(RenderConnectionSummary());
                    html.AppendLine("</pre>");
                    html.AppendLine("</body>");
                    html.AppendLine("</html>");

                    response.ContentType = "text/html";
                    var htmlBuffer = Encoding.UTF8.GetBytes(html.ToString());
                    await response.OutputStream.WriteAsync(htmlBuffer, cancellationToken);
                    break;
                }
            }

            // Close sends the buffered body; it is reached only when writing succeeded.
            response.Close();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // OperationCanceledException is excluded from this handler, so writes cancelled during
            // shutdown are neither logged nor turned into a 500.
            Log.Warning(ex, "Error handling DERP metrics request");
            try
            {
                // Setting the status can fail once part of the body has been sent, hence the inner
                // try that only logs at debug level.
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
            catch (Exception ex2)
            {
                Log.Debug(ex2, "[DERP-Metrics] Failed to close error response");
            }
        }
    }

    private static string RenderConnectionSummary()
    {
        var activeClient = ActiveDerpClientRegistry.Active;
        // Uses the same type dispatch as /metrics so the HTML page and the metrics describe the
        // same client.
        return activeClient switch
        {
            DerpClient client => client.GetConnectionQualitySummary(),
            RedundantDerpClient redundant => RenderRedundantSummary(redundant),
            _ => "No active DERP client (not connected)",
        };
    }

    /// <summary>
    /// Writes one line per inner server with its id, endpoint, connection flag, quality with score
    /// in parentheses, average latency and reconnect count.
    /// </summary>
    private static string RenderRedundantSummary(RedundantDerpClient client)
    {
        var builder = new StringBuilder();
        builder.AppendLine($"Aggregate connected: {client.IsConnected}");

        foreach (var (server, isConnected, metrics) in client.GetInnerMetrics())
        {
            builder.AppendLine(
                $"[{server.Id}] {server.Hostname}:{server.EffectiveDerpPort} " +
                $"connected={isConnected} " +
                $"quality={metrics.GetConnectionQuality()}({metrics.GetConnectionQualityScore()}) " +
                $"latencyAvg={metrics.AverageLatencyMs:F1}ms reconnects={metrics.ReconnectCount}");
        }

        // Drops the line feed left by the last AppendLine so the pre block does not end with an
        // empty line.
        return builder.ToString().TrimEnd('\n');
    }
    /// <summary>
    /// Only derp_connected gets HELP and TYPE lines here; the per-server series are written as bare
    /// samples.
    /// </summary>
    private static string FormatRedundantPrometheusMetrics(RedundantDerpClient client)
    {
        // Produces one Prometheus time series per DERP server (labelled by server-id).
        // Aggregate metrics: `derp_connected` reflects "any server online".
        // Inner-server metrics are labelled with server="<id>" so external monitoring
        // can alert on individual server failures even while redundancy keeps the client
        // connected via the remaining server.
        var builder = new StringBuilder();

        builder.AppendLine("# HELP derp_connected Aggregate connection status (1=any connection online, 0=all offline)");
        builder.AppendLine("# TYPE derp_connected gauge");
        builder.AppendLine($"derp_connected {(client.IsConnected ? 1 : 0)}");

        foreach (var (server, isConnected, metrics) in client.GetInnerMetrics())
        {
            // Server IDs from config can contain characters that would break Prometheus
            // label syntax or enable label injection. Replace `"`, `\`, and newlines.
            var safeServerId = SanitizeLabelValue(server.Id);
            // Doubled braces in the interpolated string emit literal braces, giving lines like
            // derp_server_connected{server="a"} 1.
            builder.AppendLine($"derp_server_connected{{server=\"{safeServerId}\"}} {(isConnected ? 1 : 0)}");
            // Invariant formatting forces a '.' decimal separator whatever the current culture,
            // which Prometheus parsing needs; latency and jitter get 2 decimals and loss rate gets
            // 4.
            builder.AppendLine(FormattableString.Invariant($"derp_server_latency_avg_ms{{server=\"{safeServerId}\"}} {metrics.AverageLatencyMs:F2}"));
            builder.AppendLine(FormattableString.Invariant($"derp_server_latency_last_ms{{server=\"{safeServerId}\"}} {metrics.LastLatencyMs:F2}"));
            builder.AppendLine(FormattableString.Invariant($"derp_server_jitter_ms{{server=\"{safeServerId}\"}} {metrics.JitterMs:F2}"));
            builder.AppendLine(FormattableString.Invariant($"derp_server_packet_loss_rate{{server=\"{safeServerId}\"}} {metrics.PacketLossRate:F4}"));
            // Integer values are written without a format string, so they carry no group
            // separators.
            builder.AppendLine($"derp_server_quality_score{{server=\"{safeServerId}\"}} {metrics.GetConnectionQualityScore()}");
            builder.AppendLine($"derp_server_reconnect_count{{server=\"{safeServerId}\"}} {metrics.ReconnectCount}");
            builder.AppendLine($"derp_server_packets_sent{{server=\"{safeServerId}\"}} {metrics.PacketsSent}");
            builder.AppendLine($"derp_server_packets_received{{server=\"{safeServerId}\"}} {metrics.PacketsReceived}");
        }

        return builder.ToString();
    }

    /// <summary>
    /// Sanitize a value for use as a Prometheus label value.
    /// Backslash, double-quote, and newline are replaced with an underscore.
    /// </summary>
    private static string SanitizeLabelValue(string value)
    {
        // Capacity equals the input length because each character maps to exactly one output
        // character; for example a\"b becomes a_b, and all other characters are copied unchanged.
        var builder = new StringBuilder(value.Length);
        foreach (var ch in value)
        {
            var escaped = ch == '\\' || ch == '"' || ch == '\n' ? '_' : ch;
            builder.Append(escaped);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Single-client formatter; each metric is preceded by its HELP and TYPE lines, and counters
    /// use the _total suffix.
    /// </summary>
    private string FormatPrometheusMetrics(DerpConnectionMetrics metrics, bool isConnected)
    {
        var builder = new StringBuilder();

        builder.AppendLine("# HELP derp_connection_quality_score Connection quality score (0-100)");
        builder.AppendLine("# TYPE derp_connection_quality_score gauge");
        builder.AppendLine($"derp_connection_quality_score {metrics.GetConnectionQualityScore()}");

        builder.AppendLine("# HELP derp_connection_quality Quality level (0=Bad, 1=Poor, 2=Fair, 3=Good, 4=Excellent)");
        builder.AppendLine("# TYPE derp_connection_quality gauge");
        // The enum is cast to its underlying integer, so the number exported comes from how
        // ConnectionQuality is declared.
        builder.AppendLine($"derp_connection_quality {(int)metrics.GetConnectionQuality()}");

        builder.AppendLine("# HELP derp_latency_ms Current latency in milliseconds");
        builder.AppendLine("# TYPE derp_latency_ms gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_latency_ms {metrics.LastLatencyMs:F2}"));

        builder.AppendLine("# HELP derp_latency_avg_ms Average latency in milliseconds");
        builder.AppendLine("# TYPE derp_latency_avg_ms gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_latency_avg_ms {metrics.AverageLatencyMs:F2}"));

        builder.AppendLine("# HELP derp_latency_min_ms Minimum latency in milliseconds");
        builder.AppendLine("# TYPE derp_latency_min_ms gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_latency_min_ms {metrics.MinLatencyMs:F2}"));

        builder.AppendLine("# HELP derp_latency_max_ms Maximum latency in milliseconds");
        builder.AppendLine("# TYPE derp_latency_max_ms gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_latency_max_ms {metrics.MaxLatencyMs:F2}"));

        builder.AppendLine("# HELP derp_jitter_ms Jitter in milliseconds");
        builder.AppendLine("# TYPE derp_jitter_ms gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_jitter_ms {metrics.JitterMs:F2}"));

        builder.AppendLine("# HELP derp_packet_loss_rate Packet loss rate (0-1)");
        builder.AppendLine("# TYPE derp_packet_loss_rate gauge");
        builder.AppendLine(FormattableString.Invariant($"derp_packet_loss_rate {metrics.PacketLossRate:F4}"));

        builder.AppendLine("# HELP derp_packets_sent_total Total packets sent");
        builder.AppendLine("# TYPE derp_packets_sent_total counter");
        builder.AppendLine($"derp_packets_sent_total {metrics.PacketsSent}");

        builder.AppendLine("# HELP derp_packets_received_total Total packets received");
        builder.AppendLine("# TYPE derp_packets_received_total counter");
        builder.AppendLine($"derp_packets_received_total {metrics.PacketsReceived}");

        builder.AppendLine("# HELP derp_packets_lost_total Total packets lost");
        builder.AppendLine("# TYPE derp_packets_lost_total counter");
        builder.AppendLine($"derp_packets_lost_total {metrics.PacketsLost}");

        builder.AppendLine("# HELP derp_ping_count_total Total ping count");
        builder.AppendLine("# TYPE derp_ping_count_total counter");
        builder.AppendLine($"derp_ping_count_total {metrics.TotalPingCount}");

        builder.AppendLine("# HELP derp_pong_count_total Total pong count");
        builder.AppendLine("# TYPE derp_pong_count_total counter");
        builder.AppendLine($"derp_pong_count_total {metrics.TotalPongCount}");

        builder.AppendLine("# HELP derp_connection_duration_seconds Connection duration in seconds");
        builder.AppendLine("# TYPE derp_connection_duration_seconds gauge");
        // TotalSeconds keeps the fractional part, so 90.5 seconds of connection is written as
        // 90.50.
        builder.AppendLine(FormattableString.Invariant($"derp_connection_duration_seconds {metrics.ConnectionDuration.TotalSeconds:F2}"));

        builder.AppendLine("# HELP derp_reconnect_count_total Total reconnect count");
        builder.AppendLine("# TYPE derp_reconnect_count_total counter");
        builder.AppendLine($"derp_reconnect_count_total {metrics.ReconnectCount}");

        builder.AppendLine("# HELP derp_connected Connection status (1=connected, 0=disconnected)");
        builder.AppendLine("# TYPE derp_connected gauge");
        // isConnected comes from the caller, not from the metrics object, so a default metrics
        // instance can still be paired with 0 here.
        builder.AppendLine($"derp_connected {(isConnected ? 1 : 0)}");
        return builder.ToString();
    }
}
