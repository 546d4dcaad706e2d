/*
 * Code-behind for a log list page. It answers its view model's export request by showing a
 * save-file picker and returning the chosen local path. A double-tap copies the selected entry to
 * the clipboard as one formatted line. The event subscription follows the DataContext and is
 * dropped on unload.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Platform.Storage;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Views.Pages;

public partial class LogsPage : UserControl
{
    /// <summary>
    /// Remembers the view model currently subscribed to, so the handler can be detached from that
    /// same instance later.
    /// </summary>
    private LogsViewModel? _subscribedVm;

    public LogsPage()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        Unloaded += OnUnloaded;
    }

    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        // Detach from the previous view model first, so a replaced view model no longer calls into
        // this page.
        if (_subscribedVm != null)
        {
            _subscribedVm.LogExportRequested -= OnLogExportRequested;
            _subscribedVm = null;
        }
        if (DataContext is LogsViewModel vm)
        {
            vm.LogExportRequested += OnLogExportRequested;
            _subscribedVm = vm;
        }
    }

    private void OnUnloaded(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        if (_subscribedVm != null)
        {
            _subscribedVm.LogExportRequested -= OnLogExportRequested;
            _subscribedVm = null;
        }
    }

    private async void OnLogDoubleTapped(object? sender, TappedEventArgs e)
    {
        if (sender is not ListBox lb) return;
        if (lb.SelectedItem is not LorroNex.Gui.Core.Models.LogEntry entry) return;

        // Produces "[timestamp] [Level] [Category] Message", with the timestamp down to
        // milliseconds.
        var text = $"[{entry.Timestamp:yyyy-MM-dd HH:mm:ss.fff}] [{entry.Level}] [{entry.Category}] {entry.Message}";
        var topLevel = TopLevel.GetTopLevel(this);
        if (topLevel?.Clipboard != null)
        {
            // Clipboard errors are swallowed, so copying is best-effort.
            try { await topLevel.Clipboard.SetTextAsync(text); } catch { }
        }
    }

    private async Task<string> OnLogExportRequested(string defaultFileName, string filters)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        // An empty string is the "no file" result.
        if (topLevel?.StorageProvider == null) return string.Empty;

        var fileTypes = ConfigPage.ParseFiltersPublic(filters);
        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = LocalizationService.Instance.T("Dialog_SaveLog"),
            SuggestedFileName = defaultFileName,
            FileTypeChoices = fileTypes
        });
        // A cancelled picker or a file without a local path also yields an empty string.
        return file?.TryGetLocalPath() ?? string.Empty;
    }
}
