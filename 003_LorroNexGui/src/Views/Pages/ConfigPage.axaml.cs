/*
 * Connects a config view model's file-dialog requests to Avalonia's storage provider. When the
 * data context changes, the handlers move from the previous view model to the new one, and on
 * unload they are removed. Each handler shows a picker, converts the pipe-delimited filter string
 * into picker file types, and answers with a local path or an empty string.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Views.Pages;

/// <summary>ConfigPage.xaml 的后置代码。</summary>
public partial class ConfigPage : UserControl
{
    /// <summary>
    /// Kept so the handlers can be detached from the exact instance they were attached to, even
    /// after DataContext has already changed.
    /// </summary>
    private ConfigViewModel? _subscribedVm;

    public ConfigPage()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        Unloaded += OnUnloaded;
    }

    private void OnDataContextChanged(object? sender, EventArgs e)
    {
        // Detaching first means a view model that has been replaced no longer reaches this page's
        // dialogs.
        if (_subscribedVm != null)
        {
            _subscribedVm.SaveFileDialogRequested -= OnSaveFileDialogRequested;
            _subscribedVm.OpenFileDialogRequested -= OnOpenFileDialogRequested;
            _subscribedVm = null;
        }

        if (DataContext is ConfigViewModel vm)
        {
            vm.SaveFileDialogRequested += OnSaveFileDialogRequested;
            vm.OpenFileDialogRequested += OnOpenFileDialogRequested;
            _subscribedVm = vm;
        }
    }

    private void OnUnloaded(object? sender, EventArgs e)
    {
        if (_subscribedVm != null)
        {
            _subscribedVm.SaveFileDialogRequested -= OnSaveFileDialogRequested;
            _subscribedVm.OpenFileDialogRequested -= OnOpenFileDialogRequested;
            _subscribedVm = null;
        }
    }

    private async Task<string> OnSaveFileDialogRequested(string defaultFileName, string filters)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        // With no top-level window or storage provider, no dialog can be shown, so the caller gets
        // an empty string, just as if the user had cancelled.
        if (topLevel?.StorageProvider == null)
            return string.Empty;

        var fileTypes = ParseFiltersPublic(filters);
        var result = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = LocalizationService.Instance.T("Dialog_SaveConfig"),
            SuggestedFileName = defaultFileName,
            FileTypeChoices = fileTypes
        });

        // A cancelled dialog and a file without a local path both yield null, which becomes an
        // empty string.
        return result?.TryGetLocalPath() ?? string.Empty;
    }

    private async Task<string> OnOpenFileDialogRequested(string filters)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        if (topLevel?.StorageProvider == null)
            return string.Empty;

        var fileTypes = ParseFiltersPublic(filters);
        var results = await topLevel.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = LocalizationService.Instance.T("Dialog_SelectConfig"),
            FileTypeFilter = fileTypes,
            AllowMultiple = false
        });

        // Multiple selection is off, so the first entry is the whole answer.
        return results.Count > 0 ? (results[0].TryGetLocalPath() ?? string.Empty) : string.Empty;
    }

    /// <summary>将 WinForms 风格的过滤器字符串（"CLI 配置 (*.conf)|*.conf|全部文件 (*.*)|*.*"）
    /// 转换为 Avalonia <see cref="FilePickerFileType"/> 列表。</summary>
    public static List<FilePickerFileType> ParseFiltersPublic(string filters)
    {
        var list = new List<FilePickerFileType>();
        if (string.IsNullOrWhiteSpace(filters)) return list;

        // 简单解析：按 '|' 分割成语言环境描述+模式对
        var parts = filters.Split('|');
        // Steps by two over description/pattern pairs. With "A|*.a|B" there are three parts, so
        // only A is added and the unpaired B is dropped.
        for (int i = 0; i + 1 < parts.Length; i += 2)
        {
            var name = parts[i].Trim();
            // "*.conf; *.txt" becomes ["*.conf", "*.txt"], and a segment like ";;" adds no entry.
            var patterns = parts[i + 1].Trim().Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim()).ToArray();
            list.Add(new FilePickerFileType(name) { Patterns = patterns });
        }

        return list;
    }
}
