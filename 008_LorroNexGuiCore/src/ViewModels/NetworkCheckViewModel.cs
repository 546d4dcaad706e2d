/*
 * Runs the network check service and collects each result item as the service reports it. Items
 * are marshalled onto the UI context when one exists, and the Ok, Warning and Fail counters are
 * updated per item. When the run ends without cancellation, a localized summary is built from the
 * counts. Each run gets its own cancellation source, which Cancel signals.
 */
using System.Collections.ObjectModel;
using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class NetworkCheckViewModel : ObservableObject
{
    private readonly INetworkCheckService _checkService;
    private readonly ILogger<NetworkCheckViewModel>? _logger;
    /// <summary>
    /// Replaced at the start of each run and signalled by Cancel.
    /// </summary>
    private CancellationTokenSource? _cts;

    public ObservableCollection<NetworkCheckItem> Items { get; } = new();

    [ObservableProperty]
    private bool _isRunning;

    [ObservableProperty]
    private string _summary = string.Empty;

    [ObservableProperty]
    private int _okCount;

    [ObservableProperty]
    private int _warningCount;

    [ObservableProperty]
    private int _failCount;

    [ObservableProperty]
    private bool _hasResult;

    public NetworkCheckViewModel(
        INetworkCheckService checkService,
        DiagnosticsViewModel diagnostics,
        ILogger<NetworkCheckViewModel>? logger = null)
    {
        _checkService = checkService;
        _logger = logger;
        Summary = LocalizationService.Instance.T("NetCheck_NotRun");
        Diagnostics = diagnostics;
    }

    public DiagnosticsViewModel Diagnostics { get; }

    [RelayCommand]
    private async Task RunAsync()
    {
        // A second run request while one is active is ignored.
        if (IsRunning)
        {
            return;
        }

        // Cancels and disposes any source left from an earlier run before creating a fresh one.
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        var token = _cts.Token;

        IsRunning = true;
        HasResult = false;
        Items.Clear();
        OkCount = WarningCount = FailCount = 0;
        Summary = LocalizationService.Instance.T("NetCheck_Running");

        try
        {
            var uiContext = System.Threading.SynchronizationContext.Current;
            await _checkService.RunAsync(item =>
            {
                // Only post when there is a UI SynchronizationContext;
                // fall back to the inline path when running headless.
                if (uiContext != null)
                {
                    uiContext.Post(_ => AddItem(item), null);
                }
                else
                {
                    AddItem(item);
                }
            }, token).ConfigureAwait(true);

            // A run stopped by cancellation without throwing leaves HasResult false and no final
            // summary.
            if (!token.IsCancellationRequested)
            {
                Recount();
                Summary = BuildSummary();
                HasResult = true;
            }
        }
        catch (OperationCanceledException)
        {
            Summary = LocalizationService.Instance.T("NetCheck_Cancelled");
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "Network check failed");
            Summary = string.Format(LocalizationService.Instance.T("NetCheck_Error"), ex.Message);
        }
        finally
        {
            IsRunning = false;
        }
    }

    public void Cancel()
    {
        // Tolerates a source that has already been disposed, so Cancel never throws.
        try { _cts?.Cancel(); } catch (ObjectDisposedException) { }
    }

    private void Recount()
    {
        OkCount = Items.Count(i => i.State == NetworkCheckState.Ok);
        WarningCount = Items.Count(i => i.State == NetworkCheckState.Warning);
        FailCount = Items.Count(i => i.State == NetworkCheckState.Fail);
    }

    /// <summary>
    /// Failures take precedence over warnings: with 2 failures and 3 warnings out of 10 items, the
    /// fail message is formatted with 2 and 10.
    /// </summary>
    private string BuildSummary()
    {
        if (FailCount > 0)
        {
            return string.Format(LocalizationService.Instance.T("NetCheck_SummaryFail"), FailCount, Items.Count);
        }
        if (WarningCount > 0)
        {
            return string.Format(LocalizationService.Instance.T("NetCheck_SummaryWarn"), WarningCount, Items.Count);
        }
        return string.Format(LocalizationService.Instance.T("NetCheck_SummaryOk"), Items.Count);
    }

    // Helper: called from the check callback above
    private void AddItem(NetworkCheckItem item)
    {
        Items.Add(item);
        // Recounting on every item keeps the counters current while the check is still running.
        Recount();
    }
}
