/*
 * Carries telemetry settings: an OTLP exporter switch (off by default), service name, version and
 * environment defaults, a console exporter and baggage enabled by default, a local OTLP endpoint,
 * and initially empty default tags.
 */
using System.Collections.Generic;

namespace LorroNex.Client.Core.Services.Telemetry;

public class TelemetryConfiguration
{
    public bool EnableOtlpExporter { get; set; }
    public string ServiceName { get; set; } = "LorroNex.Client";
    public string ServiceVersion { get; set; } = "1.0.0";
    public string Environment { get; set; } = "production";
    public bool EnableConsoleExporter { get; set; } = true;
    public string OtlpEndpoint { get; set; } = "http://localhost:4317";
    public bool EnableBaggage { get; set; } = true;
    public Dictionary<string, string> DefaultTags { get; set; } = new();
}
