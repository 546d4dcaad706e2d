/*
 * Wraps an OpenTelemetry tracer provider and a matching ActivitySource so client operations are
 * recorded as spans. The constructor builds the provider from TelemetryConfiguration. The provider
 * always listens to the source named after the service and adds console or OTLP exporters as
 * configured. The Start* methods open a named, tagged span and return it, and the caller owns it
 * and must dispose it. The Record* methods open, tag and close a span within one call and also
 * write a Serilog entry. Dispose shuts down the provider first, then the source.
 */
using System.Diagnostics;
using OpenTelemetry;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using Serilog;

namespace LorroNex.Client.Core.Services.Telemetry;

/// <summary>
/// Telemetry service using OpenTelemetry for distributed tracing.
/// Provides observability for LorroNex client.
/// </summary>
public class TelemetryService : IDisposable
{
    /// <summary>
    /// Named after config.ServiceName, so its spans are the ones the provider subscribes to via
    /// AddSource.
    /// </summary>
    private readonly ActivitySource _activitySource;
    /// <summary>
    /// Owns exporter pipelines; it is disposed in Dispose before the source.
    /// </summary>
    private readonly TracerProvider _tracerProvider;
    private readonly ILogger _logger;
    private readonly TelemetryConfiguration _config;
    /// <summary>
    /// Set on the first Dispose so later calls return without disposing twice.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Creates a new telemetry service instance.
    /// </summary>
    public TelemetryService(TelemetryConfiguration config)
    {
        // A null configuration fails here, before any source or provider exists.
        _config = config ?? throw new ArgumentNullException(nameof(config));
        _logger = Log.ForContext<TelemetryService>();
        
        // This name must stay identical to the AddSource name below, or spans from this source get
        // no listener and StartActivity returns null.
        _activitySource = new ActivitySource(config.ServiceName, config.ServiceVersion);
        
        // Every exported span carries these resource attributes; a null Environment is reported as
        // "production".
        var resourceBuilder = ResourceBuilder
            .CreateDefault()
            .AddService(config.ServiceName, serviceVersion: config.ServiceVersion)
            .AddAttributes(new Dictionary<string, object>
            {
                ["host.name"] = Environment.MachineName,
                ["deployment.environment"] = config.Environment ?? "production"
            });

        var tracerBuilder = Sdk.CreateTracerProviderBuilder()
            .AddSource(config.ServiceName)
            .SetResourceBuilder(resourceBuilder);

        // Exporters are independent: both, either or neither may be active, and with neither the
        // spans are still created but go nowhere.
        if (config.EnableConsoleExporter)
        {
            tracerBuilder.AddConsoleExporter();
        }

        // OTLP needs both the flag and a non-empty endpoint; a malformed endpoint string makes the
        // Uri constructor throw when these options are applied.
        if (config.EnableOtlpExporter && !string.IsNullOrEmpty(config.OtlpEndpoint))
        {
            tracerBuilder.AddOtlpExporter(options =>
            {
                options.Endpoint = new Uri(config.OtlpEndpoint);
                options.Protocol = OpenTelemetry.Exporter.OtlpExportProtocol.Grpc;
            });
        }

        // Building registers the provider as a listener, so spans started from _activitySource are
        // recorded from this point on.
        _tracerProvider = tracerBuilder.Build();

        _logger.Information("Telemetry initialized for {ServiceName} v{ServiceVersion}",
            config.ServiceName, config.ServiceVersion);
    }

    /// <summary>
    /// Starts a new telemetry span/activity.
    /// </summary>
    public Activity? StartActivity(string name, ActivityKind kind = ActivityKind.Internal)
    {
        // Returns null when no listener samples the span, for example after the provider is
        // disposed; callers must null-check.
        return _activitySource.StartActivity(name, kind);
    }

    /// <summary>
    /// Starts a connection operation span with relevant tags.
    /// </summary>
    public Activity? StartConnectionActivity(string peerNodeId, string connectionType)
    {
        // Tags use ?. because the span may be null; "O" formats the UTC time as round-trip ISO
        // 8601, for example 2024-01-01T00:00:00.0000000Z.
        var activity = _activitySource.StartActivity("PeerConnection", ActivityKind.Client);
        activity?.SetTag("peer.node_id", peerNodeId);
        activity?.SetTag("connection.type", connectionType);
        activity?.SetTag("connection.timestamp", DateTime.UtcNow.ToString("O"));
        return activity;
    }

    /// <summary>
    /// Starts a data transfer operation span with relevant tags.
    /// </summary>
    public Activity? StartDataTransferActivity(string peerNodeId, long bytesToSend, string transferType = "default")
    {
        var activity = _activitySource.StartActivity("DataTransfer", ActivityKind.Client);
        activity?.SetTag("peer.node_id", peerNodeId);
        activity?.SetTag("data.bytes_planned", bytesToSend);
        activity?.SetTag("data.transfer_type", transferType);
        activity?.SetTag("data.timestamp", DateTime.UtcNow.ToString("O"));
        return activity;
    }

    /// <summary>
    /// Starts a route selection process span.
    /// </summary>
    public Activity? StartRouteSelectionActivity(string destinationNodeId, string[] availablePaths)
    {
        // availablePaths must not be null, since reading its Length would throw before any tag is
        // set; the paths are joined with commas, so ["a","b"] becomes "a,b".
        var activity = _activitySource.StartActivity("RouteSelection", ActivityKind.Internal);
        activity?.SetTag("route.destination", destinationNodeId);
        activity?.SetTag("route.available_paths_count", availablePaths.Length);
        activity?.SetTag("route.available_paths", string.Join(",", availablePaths));
        activity?.SetTag("route.timestamp", DateTime.UtcNow.ToString("O"));
        return activity;
    }

    /// <summary>
    /// Starts a discovery operation span.
    /// </summary>
    public Activity? StartDiscoveryActivity(string discoveryType, string targetNetwork)
    {
        var activity = _activitySource.StartActivity("NetworkDiscovery", ActivityKind.Internal);
        activity?.SetTag("discovery.type", discoveryType);
        activity?.SetTag("discovery.target_network", targetNetwork);
        activity?.SetTag("discovery.timestamp", DateTime.UtcNow.ToString("O"));
        return activity;
    }

    /// <summary>
    /// Starts a handshake operation span.
    /// </summary>
    public Activity? StartHandshakeActivity(string peerNodeId, string handshakeType)
    {
        var activity = _activitySource.StartActivity("Handshake", ActivityKind.Client);
        activity?.SetTag("peer.node_id", peerNodeId);
        activity?.SetTag("handshake.type", handshakeType);
        activity?.SetTag("handshake.timestamp", DateTime.UtcNow.ToString("O"));
        return activity;
    }

    /// <summary>
    /// Records a successful connection establishment.
    /// </summary>
    public void RecordConnectionEstablished(string peerNodeId, string endpoint, TimeSpan duration,
        string protocol = "wireguard")
    {
        // The using statement ends the span when this method returns, so its own duration is near
        // zero; the real connection time travels in the duration_ms tag.
        using var activity = StartConnectionActivity(peerNodeId, "establish");
        activity?.SetTag("connection.endpoint", endpoint);
        activity?.SetTag("connection.duration_ms", duration.TotalMilliseconds);
        activity?.SetTag("connection.success", true);
        activity?.SetTag("connection.protocol", protocol);
        activity?.SetTag("connection.timestamp_completed", DateTime.UtcNow.ToString("O"));

        _logger.Debug("Connection established to {Peer} via {Endpoint} in {Duration}ms using {Protocol}",
            peerNodeId, endpoint, duration.TotalMilliseconds, protocol);
    }

    /// <summary>
    /// Records a connection failure.
    /// </summary>
    public void RecordConnectionFailed(string peerNodeId, string reason, string? endpoint = null, Exception? exception = null)
    {
        // Failures reuse the "establish" connection type, so the success tag is what separates
        // them from successful connections.
        using var activity = StartConnectionActivity(peerNodeId, "establish");
        activity?.SetTag("connection.success", false);
        activity?.SetTag("connection.error", reason);
        activity?.SetTag("connection.timestamp_failed", DateTime.UtcNow.ToString("O"));
        
        // The endpoint tag is added only when one is known, unlike on the success path.
        if (endpoint != null)
        {
            activity?.SetTag("connection.endpoint", endpoint);
        }
        
        if (exception != null)
        {
            activity?.SetTag("error.type", exception.GetType().Name);
            activity?.SetTag("error.message", exception.Message);
            // StackTrace is null for an exception that was created but never thrown.
            activity?.SetTag("error.stack_trace", exception.StackTrace);
        }

        // Marks the span as failed, with the reason as its status description, so backends can
        // filter on error status.
        activity?.SetStatus(ActivityStatusCode.Error, reason);
        _logger.Warning(exception, "Connection to {Peer} failed: {Reason}", peerNodeId, reason);
    }

    /// <summary>
    /// Records route selection with quality metrics.
    /// </summary>
    public void RecordRouteSelection(string destinationNodeId, string selectedPath, double score, string[] evaluatedPaths)
    {
        // The span is started directly rather than through StartRouteSelectionActivity, so it has
        // no available_paths_count tag; evaluatedPaths must not be null or string.Join throws.
        using var activity = _activitySource.StartActivity("RouteSelection", ActivityKind.Internal);
        activity?.SetTag("route.destination", destinationNodeId);
        activity?.SetTag("route.selected_path", selectedPath);
        activity?.SetTag("route.score", score);
        activity?.SetTag("route.evaluated_paths", string.Join(",", evaluatedPaths));
        activity?.SetTag("route.timestamp", DateTime.UtcNow.ToString("O"));

        _logger.Debug("Route selected to {Destination} via {Path} with score {Score}",
            destinationNodeId, selectedPath, score);
    }

    /// <summary>
    /// Records peer quality change event.
    /// </summary>
    public void RecordQualityChange(string peerNodeId, string oldQuality, string newQuality, 
        double latencyMs, double packetLoss = 0)
    {
        using var activity = _activitySource.StartActivity("QualityChange", ActivityKind.Internal);
        activity?.SetTag("peer.node_id", peerNodeId);
        activity?.SetTag("quality.old", oldQuality);
        activity?.SetTag("quality.new", newQuality);
        activity?.SetTag("quality.latency_ms", latencyMs);
        // The tag name suggests a percentage, but packetLoss is stored exactly as passed.
        activity?.SetTag("quality.packet_loss_percent", packetLoss);
        activity?.SetTag("quality.timestamp", DateTime.UtcNow.ToString("O"));

        _logger.Debug("Quality change for {Peer}: {OldQuality} -> {NewQuality} (latency: {Latency}ms, loss: {Loss}%)",
            peerNodeId, oldQuality, newQuality, latencyMs, packetLoss);
    }

    /// <summary>
    /// Records successful data transfer completion.
    /// </summary>
    public void RecordDataTransferCompleted(string peerNodeId, long bytesSent, long bytesReceived, 
        TimeSpan duration, string transferType = "default")
    {
        // The planned byte count is filled with bytesSent, so bytes_planned and bytes_sent carry
        // the same value here.
        using var activity = StartDataTransferActivity(peerNodeId, bytesSent, transferType);
        activity?.SetTag("data.bytes_sent", bytesSent);
        activity?.SetTag("data.bytes_received", bytesReceived);
        activity?.SetTag("data.duration_ms", duration.TotalMilliseconds);
        // The value is kilobytes (1024 bytes) per second. For example, 2048 sent plus 2048
        // received over 2 s gives 4096 / 1024 / 2 = 2. A zero duration divides by zero and yields
        // Infinity, or NaN when no bytes moved.
        activity?.SetTag("data.throughput_kbps", (bytesSent + bytesReceived) / 1024.0 / duration.TotalSeconds);
        activity?.SetTag("data.timestamp_completed", DateTime.UtcNow.ToString("O"));

        _logger.Debug("Data transfer to {Peer} completed: {BytesSent} sent, {BytesReceived} received in {Duration}ms",
            peerNodeId, bytesSent, bytesReceived, duration.TotalMilliseconds);
    }

    /// <summary>
    /// Records data transfer failure.
    /// </summary>
    public void RecordDataTransferFailed(string peerNodeId, string reason, long bytesAttempted, 
        Exception? exception = null)
    {
        // No transfer type is passed, so the span gets the "default" type.
        using var activity = StartDataTransferActivity(peerNodeId, bytesAttempted);
        activity?.SetTag("data.bytes_attempted", bytesAttempted);
        activity?.SetTag("data.error", reason);
        activity?.SetTag("data.timestamp_failed", DateTime.UtcNow.ToString("O"));
        
        if (exception != null)
        {
            // Unlike connection failures, only the type and message are kept here, with no stack
            // trace.
            activity?.SetTag("error.type", exception.GetType().Name);
            activity?.SetTag("error.message", exception.Message);
        }

        activity?.SetStatus(ActivityStatusCode.Error, reason);
        _logger.Warning(exception, "Data transfer to {Peer} failed: {Reason}", peerNodeId, reason);
    }

    /// <summary>
    /// Records discovery completion.
    /// </summary>
    public void RecordDiscoveryResult(string discoveryType, int nodesDiscovered, TimeSpan duration, bool success = true)
    {
        // The target network is always "default", whatever discovery ran.
        using var activity = StartDiscoveryActivity(discoveryType, "default");
        activity?.SetTag("discovery.success", success);
        activity?.SetTag("discovery.nodes_discovered", nodesDiscovered);
        activity?.SetTag("discovery.duration_ms", duration.TotalMilliseconds);
        activity?.SetTag("discovery.timestamp_completed", DateTime.UtcNow.ToString("O"));

        // Only a failed discovery sets an error status; the log entry stays at Debug either way.
        if (!success)
        {
            activity?.SetStatus(ActivityStatusCode.Error, "Discovery failed");
        }

        _logger.Debug("Discovery {Type} completed: {Nodes} nodes found in {Duration}ms", 
            discoveryType, nodesDiscovered, duration.TotalMilliseconds);
    }

    /// <summary>
    /// Records handshake completion.
    /// </summary>
    public void RecordHandshakeCompleted(string peerNodeId, string handshakeType, TimeSpan duration, bool success = true)
    {
        using var activity = StartHandshakeActivity(peerNodeId, handshakeType);
        activity?.SetTag("handshake.success", success);
        activity?.SetTag("handshake.duration_ms", duration.TotalMilliseconds);
        activity?.SetTag("handshake.timestamp_completed", DateTime.UtcNow.ToString("O"));

        // As with discovery, success only affects the span status, and the outcome is also visible
        // in the log message.
        if (!success)
        {
            activity?.SetStatus(ActivityStatusCode.Error, "Handshake failed");
        }

        _logger.Debug("Handshake {Type} with {Peer} completed in {Duration}ms (success: {Success})",
            handshakeType, peerNodeId, duration.TotalMilliseconds, success);
    }

    /// <summary>
    /// Creates a nested activity (e.g., data transfer within a connection).
    /// </summary>
    public Activity? CreateNestedActivity(string name, ActivityContext parentContext)
    {
        // The parent is given explicitly instead of being taken from Activity.Current. This lets a
        // span be attached to a parent on another async flow or thread.
        return _activitySource.StartActivity(name, ActivityKind.Internal, parentContext);
    }

    /// <summary>
    /// Gets the current active activity (if any).
    /// </summary>
    public Activity? CurrentActivity => Activity.Current;

    /// <summary>
    /// Disposes telemetry resources.
    /// </summary>
    public void Dispose()
    {
        // Repeated calls return here, so disposing twice is harmless.
        if (_disposed) return;
        
        _disposed = true;
        // Disposing the provider shuts down its processors and exporters.
        _tracerProvider?.Dispose();
        _activitySource?.Dispose();
    }
}
