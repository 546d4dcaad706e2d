/*
 * Collects log events as one-line JSON strings in a single shared, bounded in-memory queue so
 * another component can pull and upload them. Emit renders each event and skips it when it is
 * below the push level currently set on ClientLogPushService. When the queue already holds
 * MaxQueueLines entries, Emit discards the oldest line and counts the loss. Drain hands queued
 * lines to the caller in arrival order, and DroppedLines and PendingLines report the loss count
 * and the backlog.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using Serilog.Core;
using Serilog.Events;
namespace LorroNex.Client.Services.Logging;
public sealed class ClientLogPushSink : ILogEventSink
{
    public static ClientLogPushSink Instance { get; } = new ClientLogPushSink();
    internal const int MaxQueueLines = 5000;
    private readonly ConcurrentQueue<string> _queue = new ConcurrentQueue<string>();
    private int _droppedLines;
    private ClientLogPushSink()
    {
    }

    public void Emit(LogEvent logEvent)
    {
        // Any failure while rendering or queuing is swallowed, so a logging call does not throw
        // into its caller.
        try
        {
            string text = RenderLine(logEvent);
            if (text == null)
            {
                return;
            }
            // Eviction is oldest-first: the new line still goes in, and the discarded one is
            // counted in _droppedLines.
            if (_queue.Count >= MaxQueueLines)
            {
                _queue.TryDequeue(out string _);
                System.Threading.Interlocked.Increment(ref _droppedLines);
            }
            _queue.Enqueue(text);
        }
        catch
        {
        }
    }

    internal int Drain(List<string> buffer, int maxLines)
    {
        int num = 0;
        string result;
        // Stops at maxLines or when the queue empties, whichever comes first, and returns how many
        // lines were appended to buffer. With maxLines 0, nothing is taken.
        while (num < maxLines && _queue.TryDequeue(out result))
        {
            buffer.Add(result);
            num++;
        }

        return num;
    }

    internal int DroppedLines => _droppedLines;
    internal int PendingLines => _queue.Count;

    private static string? RenderLine(LogEvent? e)
    {
        LogEventLevel? currentMinLevel = ClientLogPushService.CurrentMinLevel;
        if (currentMinLevel.HasValue)
        {
#pragma warning disable CS8602
            // An event below the current push level renders to null, which Emit treats as skip.
            // When no level is set, every event passes.
            if ((int)e.Level < (int)currentMinLevel.GetValueOrDefault())
            {
                return null;
            }
#pragma warning restore CS8602
        }
        string? text = null;
        if (e.Properties.TryGetValue("SourceContext", out var value) && value is Serilog.Events.ScalarValue scalarValue && scalarValue.Value is string text2)
        {
            // Keeps only the last segment of the source context, so LorroNex.Client.Services.Foo
            // becomes module Foo.
            int num = text2.LastIndexOf('.');
            text = ((num >= 0) ? text2.Substring(num + 1) : text2);
        }
        Dictionary<string, object> dictionary = new Dictionary<string, object>
        {
#pragma warning disable CS8602
            ["ts"] = e.Timestamp.UtcDateTime.ToString("o"),
            ["level"] = MapLevel(e.Level),
#pragma warning restore CS8602
            ["message"] = e.RenderMessage(null)
        };
        if (!string.IsNullOrEmpty(text))
        {
            dictionary["module"] = text;
        }
        if (e.Exception != null)
        {
            // Only the exception's type name and message go into the line, not its stack trace.
            dictionary["exception"] = $"{e.Exception!.GetType().Name}: {e.Exception!.Message}";
        }

        return JsonSerializer.Serialize(dictionary, ClientLogPushService.JsonOpts);
    }

    private static string MapLevel(LogEventLevel level)
    {
        // Error, Fatal and any level not listed all map to error.
        return level switch
        {
#pragma warning disable IDE0066
            LogEventLevel.Verbose => "trace",
            LogEventLevel.Debug => "debug",
            LogEventLevel.Information => "info",
            LogEventLevel.Warning => "warn",
#pragma warning restore IDE0066
            _ => "error",
        };
    }
}
