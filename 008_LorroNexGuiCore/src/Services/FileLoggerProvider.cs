using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Appends log lines (<c>time [level] category: message</c>, then the exception) to one file,
/// such as %AppData%/LorroNex/logs/gui-debug.log.
/// </summary>
public sealed class FileLoggerProvider : ILoggerProvider
{
    private readonly string _path;
    private readonly object _writeLock = new();

    public FileLoggerProvider(string path)
    {
        _path = path;
    }

    public ILogger CreateLogger(string categoryName) => new FileLogger(this, categoryName);

    public void Dispose()
    {
    }

    private void Write(string line)
    {
        lock (_writeLock)
        {
            try
            {
                File.AppendAllText(_path, line);
            }
            catch (IOException)
            {
                // A locked or vanished log file loses the line; logging never fails the caller.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    private sealed class FileLogger(FileLoggerProvider provider, string category) : ILogger
    {
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            if (!IsEnabled(logLevel))
                return;
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{logLevel}] {category}: {formatter(state, exception)}{Environment.NewLine}";
            if (exception != null)
                line += exception + Environment.NewLine;
            provider.Write(line);
        }
    }
}
