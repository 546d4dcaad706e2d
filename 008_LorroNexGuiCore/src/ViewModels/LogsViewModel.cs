/*
 * Loads up to 200 recent log entries from the local API, optionally filtered by level, and shows
 * them newest first. A timer refreshes them automatically while the view is active. OnActivated
 * and OnDeactivated start and stop that timer, and the property-change hooks re-run them when
 * settings change. Export writes the shown entries to a path that an event subscriber supplies.
 * Opening the log directory launches the platform's file manager on the folder that
 * ResolveServiceLogDirectory computes.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class LogsViewModel : ObservableObject, IDisposable
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<LogsViewModel>? _logger;
    /// <summary>
    /// Created in the constructor but only started by OnActivated; it is set to null by Dispose,
    /// which is why every use checks for null.
    /// </summary>
    private System.Timers.Timer? _autoRefreshTimer;
    private bool _disposed;
    /// <summary>
    /// Captured on the thread that builds the view model, so timer ticks from the thread pool can
    /// be posted back to it.
    /// </summary>
    private readonly System.Threading.SynchronizationContext? _syncContext = System.Threading.SynchronizationContext.Current;

    [ObservableProperty]
    private string _selectedLogLevel = "All";

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ExportLogsCommand))]
    private bool _isLoading;

    [ObservableProperty]
    private string? _lastError;

    [ObservableProperty]
    private bool _autoRefresh = true;

    [ObservableProperty]
    private int _refreshIntervalSeconds = 3;

    [ObservableProperty]
    private DateTime? _lastUpdated;

    public ObservableCollection<string> LogLevels { get; } = new()
    {
        "All", "Debug", "Information", "Warning", "Error"
    };

    public RangeObservableCollection<LogEntry> Logs { get; } = new();
    public bool IsEmpty => Logs.Count == 0;

    public LogsViewModel(
        ILocalApiService localApiService,
        ILogger<LogsViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;

        // The refresh command is disabled while a load is in progress.
        RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsLoading);
        OpenLogDirectoryCommand = new AsyncRelayCommand(OpenLogDirectoryAsync);
        // Export needs both an idle state and at least one entry to write.
        ExportLogsCommand = new AsyncRelayCommand(ExportLogsAsync, () => !IsLoading && Logs.Count > 0);

        // The interval starts at the default 3 seconds; OnActivated recomputes it before starting
        // the timer.
        _autoRefreshTimer = new System.Timers.Timer(RefreshIntervalSeconds * 1000);
        _autoRefreshTimer.Elapsed += OnAutoRefreshTimerElapsed;
    }

    private void OnAutoRefreshTimerElapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        // Ticks arrive on a pool thread, so they are marshalled to the captured context when one
        // exists; without a context the refresh runs inline.
        if (_syncContext != null && System.Threading.SynchronizationContext.Current != _syncContext)
        {
            _syncContext.Post(async _ => await RefreshSafelyAsync(), null);
        }
        else
        {
            _ = RefreshSafelyAsync();
        }
    }

    /// <summary>
    /// Callers discard the returned task, so this catches anything RefreshAsync lets escape and
    /// logs it at debug level.
    /// </summary>
    private async Task RefreshSafelyAsync()
    {
        try
        {
            await RefreshAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[Logs] Auto-refresh timer elapsed handler threw");
        }
    }

    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand OpenLogDirectoryCommand { get; }
    public IAsyncRelayCommand ExportLogsCommand { get; }

    /// <summary>
    /// A subscriber gets a suggested file name and a file-dialog filter string, and returns the
    /// chosen path, or null or empty if the user cancels.
    /// </summary>
    public event Func<string, string, Task<string?>>? LogExportRequested;

    private async Task ExportLogsAsync()
    {
        try
        {
            if (LogExportRequested == null)
            {
                LastError = LocalizationService.Instance.T("Logs_ExportUnavailable");
                return;
            }

            var path = await LogExportRequested.Invoke(
                $"lorronex-logs-{DateTime.Now:yyyyMMdd-HHmmss}.txt",
                "Text files (*.txt)|*.txt|All files (*.*)|*.*");
            // A null or empty path means the user cancelled, so the method returns without
            // touching LastError.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var text = new System.Text.StringBuilder();
            foreach (var log in Logs)
            {
                // Entries are written in display order, newest first, with one line such as
                // "[14:05:09] [Warning] message" per entry.
                text.AppendLine($"[{log.Timestamp:HH:mm:ss}] [{log.Level}] {log.Message}");
            }
            await System.IO.File.WriteAllTextAsync(path, text.ToString());
            // Clears any earlier export error once the write succeeds.
            LastError = null;
        }
        catch (Exception ex)
        {
            // Surfaced via LastError as well so the UI can display it in addition to the debug log.
            LastError = string.Format(LocalizationService.Instance.T("Logs_ExportFailed"), ex.Message);
            _logger?.LogDebug(ex, "[Logs] Failed to export logs");
        }
    }

    public async Task RefreshAsync()
    {
        // Overlapping calls from the timer, a level change and the command return at once instead
        // of running a second fetch.
        if (IsLoading)
        {
            return;
        }

        IsLoading = true;
        LastError = null;

        try
        {
            // "All" maps to null, which requests logs of every level.
            var level = SelectedLogLevel == "All" ? null : SelectedLogLevel;
            var logs = await _localApiService.GetLogsAsync(200, level);

            // Display logs in reverse order (newest first)
            Logs.ReplaceAll(logs.AsEnumerable().Reverse());

            LastUpdated = DateTime.Now;
            // IsEmpty is computed from Logs and raises no change event of its own, so it is raised
            // here after the collection is replaced.
            OnPropertyChanged(nameof(IsEmpty));
        }
        catch (Exception ex)
        {
            // On failure the previous entries remain in Logs and only the error text changes.
            LastError = ex.Message;
            _logger?.LogDebug(ex, "Failed to load logs from local API");
        }
        finally
        {
            IsLoading = false;
        }
    }

    private async Task OpenLogDirectoryAsync()
    {
        try
        {
            var logDir = ResolveServiceLogDirectory();

            // Creating the folder lets the file manager open it even before any log file exists.
            if (!System.IO.Directory.Exists(logDir))
            {
                System.IO.Directory.CreateDirectory(logDir);
            }

            // Windows uses explorer, macOS uses open, and every other platform falls through to
            // xdg-open; the path is quoted in case it contains spaces.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = $"\"{logDir}\"",
                    UseShellExecute = true
                });
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "open",
                    Arguments = $"\"{logDir}\"",
                    UseShellExecute = true
                });
            }
            else // Linux
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "xdg-open",
                    Arguments = $"\"{logDir}\"",
                    UseShellExecute = true
                });
            }

            _logger?.LogInformation("Opened log directory: {Dir}", logDir);
        }
        catch (Exception ex)
        {
            LastError = LocalizationService.Instance.Logs_OpenDirectoryFailed(ex.Message);
            _logger?.LogWarning(ex, "Failed to open log directory");
            await Task.CompletedTask;
        }
    }

    /// <summary>
    /// Resolve the directory where the Service writes its log files: <c>LORRONEX_DATA_DIR/logs</c>
    /// when that variable is set, <c>~/.lorronex/logs</c> otherwise.
    /// </summary>
    internal static string ResolveServiceLogDirectory()
    {
        var dataDir = Environment.GetEnvironmentVariable("LORRONEX_DATA_DIR");
        // A value that is empty or only whitespace is treated as unset.
        if (string.IsNullOrWhiteSpace(dataDir))
        {
            dataDir = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                ".lorronex");
        }
        return System.IO.Path.Combine(dataDir, "logs");
    }

    public void OnActivated()
    {
        if (_disposed) return; // No-op after disposal
        if (_autoRefreshTimer != null && AutoRefresh)
        {
            // The interval is clamped to at least 1 second, so 0 or -5 becomes 1000 ms.
            _autoRefreshTimer.Interval = Math.Max(1, RefreshIntervalSeconds) * 1000;
            _autoRefreshTimer.Start();
        }
        // Loads once immediately, whether or not auto-refresh is on.
        _ = RefreshAsync();
    }

    public void OnDeactivated()
    {
        if (_disposed) return; // No-op after disposal
        _autoRefreshTimer?.Stop();
    }

    public void Dispose()
    {
        // Idempotency check
        if (_disposed) return;
        _disposed = true;

        if (_autoRefreshTimer != null)
        {
            // The handler is detached before stopping, so a tick raised during teardown does not
            // start a refresh.
            _autoRefreshTimer.Elapsed -= OnAutoRefreshTimerElapsed;
            _autoRefreshTimer.Stop();
            _autoRefreshTimer.Dispose();
            _autoRefreshTimer = null;
        }
    }

    partial void OnSelectedLogLevelChanged(string value)
    {
        if (_disposed) return;
        // A level change reloads right away with the new filter.
        _ = RefreshAsync();
    }

    partial void OnAutoRefreshChanged(bool value)
    {
        if (_disposed) return;
        if (value)
        {
            // Turning auto-refresh on also triggers an immediate load through OnActivated.
            OnActivated();
        }
        else
        {
            OnDeactivated();
        }
    }

    partial void OnRefreshIntervalSecondsChanged(int value)
    {
        if (_disposed) return;
        if (_autoRefreshTimer != null)
        {
            // A new interval takes effect on the timer at once; with a value of 0 or less the
            // clamp gives 1000 ms.
            _autoRefreshTimer.Interval = Math.Max(1, value) * 1000;
        }
    }
}
