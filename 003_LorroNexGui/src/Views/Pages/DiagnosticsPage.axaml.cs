/*
 * Code-behind for a diagnostics page that connects two view-model events to platform services:
 * copying report text to the clipboard and showing a save-file picker for export. It tracks the
 * single view model it is subscribed to. It swaps the handlers when the data context changes or
 * the page loads, and removes them on unload.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;
using Serilog;

namespace LorroNex.Gui.Views.Pages;

public partial class DiagnosticsPage : UserControl
{
    /// <summary>
    /// The view model whose events are currently hooked, or null when none is, so the handlers can
    /// be removed later.
    /// </summary>
    private DiagnosticsViewModel? _subscribedVm;

    public DiagnosticsPage()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        // Loaded reuses the data-context handler so a page that was unloaded and shown again
        // subscribes again; because that handler unsubscribes first, running it twice never leaves
        // duplicate handlers.
        Loaded += OnDataContextChanged;
        Unloaded += OnUnloaded;
    }

    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        // Unsubscribe from old VM
        if (_subscribedVm != null)
        {
            _subscribedVm.ReportCopied -= OnReportCopied;
            _subscribedVm.ReportExportRequested -= OnReportExportRequested;
            _subscribedVm = null;
        }

        // Subscribe to new VM
        if (DataContext is DiagnosticsViewModel vm)
        {
            vm.ReportCopied += OnReportCopied;
            vm.ReportExportRequested += OnReportExportRequested;
            _subscribedVm = vm;
        }
    }

    private void OnUnloaded(object? sender, EventArgs e)
    {
        if (_subscribedVm != null)
        {
            _subscribedVm.ReportCopied -= OnReportCopied;
            _subscribedVm.ReportExportRequested -= OnReportExportRequested;
            _subscribedVm = null;
        }
    }

    private void OnReportCopied(object? sender, string text)
    {
        // The copy is posted to the UI thread, and any failure is only logged at debug level and
        // never reaches the caller.
        Dispatcher.UIThread.Post(async () =>
        {
            try
            {
                var topLevel = TopLevel.GetTopLevel(this);
                if (topLevel?.Clipboard is { } clipboard)
                {
                    await clipboard.SetTextAsync(text);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[DiagnosticsPage] Error copying to clipboard");
            }
        });
    }

    private async Task<string?> OnReportExportRequested(string defaultFileName, string filters)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        // With no storage provider the method returns an empty string rather than null, the same
        // result as a cancelled picker.
        if (topLevel?.StorageProvider == null) return string.Empty;

        var options = ConfigPage.ParseFiltersPublic(filters);

        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = LocalizationService.Instance.T("Dialog_SaveDiagnostics"),
            SuggestedFileName = defaultFileName,
            FileTypeChoices = options
        });

        // A cancelled picker, or a file with no local path, gives null here, which becomes an
        // empty string.
        return file?.TryGetLocalPath() ?? string.Empty;
    }
}
