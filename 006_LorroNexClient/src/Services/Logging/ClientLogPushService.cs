using System.Text.Json;
using Serilog.Events;

namespace LorroNex.Client.Services.Logging;

/// <summary>
/// Settings shared with ClientLogPushSink: the level below which lines are not queued for upload
/// (null queues everything) and the JSON options each queued line is written with.
/// </summary>
public static class ClientLogPushService
{
    public static LogEventLevel? CurrentMinLevel { get; set; }

    public static JsonSerializerOptions JsonOpts { get; } = new()
    {
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = false
    };
}
