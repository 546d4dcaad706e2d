/*
 * Registers TestApp as the Avalonia test application, so AvaloniaFact tests run on the headless
 * platform. Also provides a log sink that collects binding warnings for the duration of a test.
 */
using Avalonia;
using Avalonia.Headless;
using Avalonia.Logging;
using LorroNex.Gui;
using LorroNex.Gui.Tests;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

namespace LorroNex.Gui.Tests;

/// <summary>The real App (its styles and resources) on the headless platform.</summary>
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>()
        .UseHeadless(new AvaloniaHeadlessPlatformOptions());
}

/// <summary>Collects binding errors that Avalonia logs while a test runs.</summary>
public sealed class BindingErrorSink : ILogSink, IDisposable
{
    /// <summary>
    /// The field initializer runs before the constructor body, so this captures the sink that was
    /// installed before this one replaced it.
    /// </summary>
    private readonly ILogSink? _previous = Logger.Sink;
    public List<string> Errors { get; } = new();

    public BindingErrorSink() => Logger.Sink = this;

    /// <summary>
    /// Only warnings and errors from the Binding area are kept.
    /// </summary>
    public bool IsEnabled(LogEventLevel level, string area) =>
        level >= LogEventLevel.Warning && area == LogArea.Binding;

    public void Log(LogEventLevel level, string area, object? source, string messageTemplate) =>
        Log(level, area, source, messageTemplate, Array.Empty<object?>());

    public void Log(LogEventLevel level, string area, object? source, string messageTemplate, params object?[] propertyValues)
    {
        if (!IsEnabled(level, area)) return;
        // Locked because Avalonia may log from threads other than the test's.
        lock (Errors) Errors.Add($"{source?.GetType().Name}: {messageTemplate} [{string.Join(", ", propertyValues)}]");
    }

    /// <summary>
    /// Puts back the earlier sink.
    /// </summary>
    public void Dispose() => Logger.Sink = _previous;
}
