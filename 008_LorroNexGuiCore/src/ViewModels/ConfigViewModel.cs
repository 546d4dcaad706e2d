/*
 * Backs a configuration screen. It loads the environment list, the node's hostname and the
 * advanced network settings from the local API service, and exposes async commands to add, delete
 * and switch environments, generate a key pair, save the hostname, and import or export the
 * configuration as YAML. Each command that changes environments or imports calls the service first
 * and then RefreshAsync, so the collection is reloaded from the service. File dialogs are handed
 * to the UI through two events. Failures are reported through StatusMessage or ImportExportStatus
 * rather than thrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class ConfigViewModel : ObservableObject
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<ConfigViewModel>? _logger;

    /// <summary>
    /// Each change runs OnSelectedEnvironmentChanged, which makes the delete and set-active
    /// commands re-check whether they can run.
    /// </summary>
    [ObservableProperty]
    private ConfigEnvironment? _selectedEnvironment;

    [ObservableProperty]
    private string? _statusMessage;

    [ObservableProperty]
    private string? _importExportStatus;

    /// <summary>
    /// Set to true while an import or export runs and cleared in their finally blocks. The
    /// canExecute checks of both commands read it, and so does the guard at the start of
    /// ImportConfigAsync.
    /// </summary>
    [ObservableProperty]
    private bool _isImportExportBusy;

    /// <summary>
    /// RefreshAsync replaces the whole contents in one ReplaceAll call rather than merging.
    /// </summary>
    public RangeObservableCollection<ConfigEnvironment> ConfigEnvironments { get; } = new();

    [ObservableProperty]
    private string _hostname = string.Empty;

    /// <summary>
    /// Flipped by ToggleKeyGenWarning and set back to false after a key pair is generated.
    /// </summary>
    [ObservableProperty]
    private bool _showKeyGenWarning;

    public AdvancedNetworkViewModel AdvancedNetwork { get; }

    /// <summary>
    /// Raised when the consumer should show a save file dialog.
    /// Parameters: (defaultFileName, filters). Returns selected file path or null if cancelled.
    /// </summary>
    public event Func<string, string, Task<string?>>? SaveFileDialogRequested;

    /// <summary>
    /// Raised when the consumer should show an open file dialog.
    /// Parameter: filters. Returns selected file path or null if cancelled.
    /// </summary>
    public event Func<string, Task<string?>>? OpenFileDialogRequested;

    public ConfigViewModel(ILocalApiService localApiService, AdvancedNetworkViewModel advancedNetwork, ILogger<ConfigViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;
        AdvancedNetwork = advancedNetwork;

        RefreshCommand = new AsyncRelayCommand(RefreshAsync);
        AddEnvironmentCommand = new AsyncRelayCommand(AddEnvironmentAsync);
        // A canExecute lambda is only re-evaluated when NotifyCanExecuteChanged is called. For the
        // selection-based commands this happens in OnSelectedEnvironmentChanged.
        DeleteEnvironmentCommand = new AsyncRelayCommand(DeleteEnvironmentAsync, () => SelectedEnvironment != null);
        SetActiveCommand = new AsyncRelayCommand(SetActiveAsync, () => SelectedEnvironment != null);
        GenerateKeyPairCommand = new AsyncRelayCommand(GenerateKeyPairAsync);
        ExportConfigCommand = new AsyncRelayCommand(ExportConfigAsync, () => !IsImportExportBusy);
        ImportConfigCommand = new AsyncRelayCommand(ImportConfigAsync, () => !IsImportExportBusy);
        SaveHostnameCommand = new AsyncRelayCommand(SaveHostnameAsync);
    }

    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand AddEnvironmentCommand { get; }
    public IAsyncRelayCommand DeleteEnvironmentCommand { get; }
    public IAsyncRelayCommand SetActiveCommand { get; }
    public IAsyncRelayCommand GenerateKeyPairCommand { get; }
    public IAsyncRelayCommand ExportConfigCommand { get; }
    public IAsyncRelayCommand ImportConfigCommand { get; }
    public IAsyncRelayCommand SaveHostnameCommand { get; }

    partial void OnSelectedEnvironmentChanged(ConfigEnvironment? value)
    {
        DeleteEnvironmentCommand.NotifyCanExecuteChanged();
        SetActiveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// The three loads run in sequence. An exception stops the remaining steps and is only logged
    /// at Debug level. For example, if GetNodeInfoAsync throws, the list has already been replaced,
    /// but Hostname and AdvancedNetwork keep their old values. Because the exception is swallowed
    /// here, callers that await this method still go on to set their success message.
    /// </summary>
    public async Task RefreshAsync()
    {
        try
        {
            var envs = await _localApiService.GetConfigEnvironmentsAsync();
            ConfigEnvironments.ReplaceAll(envs);

            var nodeInfo = await _localApiService.GetNodeInfoAsync();
            // A missing node or a blank hostname leaves the current Hostname as it is instead of
            // clearing it.
            if (nodeInfo != null && !string.IsNullOrWhiteSpace(nodeInfo.Hostname))
            {
                Hostname = nodeInfo.Hostname;
            }

            await AdvancedNetwork.RefreshAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[Config] Failed to load config environments");
        }
    }

    private async Task AddEnvironmentAsync()
    {
        try
        {
            // The new entry gets a localized default name and a URL that is only the scheme.
            var env = new ConfigEnvironment
            {
                Name = LocalizationService.Instance.T("Config_NewEnvDefaultName"),
                ServerUrl = "https://"
            };
            await _localApiService.AddConfigEnvironmentAsync(env);
            await RefreshAsync();
            StatusMessage = LocalizationService.Instance.T("Config_EnvAdded");
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
    }

    private async Task DeleteEnvironmentAsync()
    {
        if (SelectedEnvironment == null) return;
        try
        {
            // Environments are addressed by Name in delete and switch calls.
            await _localApiService.DeleteConfigEnvironmentAsync(SelectedEnvironment.Name);
            await RefreshAsync();
            StatusMessage = LocalizationService.Instance.T("Config_EnvDeleted");
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
    }

    private async Task SetActiveAsync()
    {
        if (SelectedEnvironment == null) return;
        try
        {
            await _localApiService.SwitchConfigEnvironmentAsync(SelectedEnvironment.Name);
            await RefreshAsync();
            // The name is read from SelectedEnvironment again after RefreshAsync has reloaded the
            // list.
            StatusMessage = string.Format(LocalizationService.Instance.T("Config_SwitchedEnv"), SelectedEnvironment.Name);
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
    }

    private async Task GenerateKeyPairAsync()
    {
        try
        {
            // The service returns a path, which is inserted into the localized status text.
            var path = await _localApiService.GenerateKeyPairAsync();
            StatusMessage = string.Format(LocalizationService.Instance.T("Config_KeyGenerated"), path);
            ShowKeyGenWarning = false;
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), ex.Message);
        }
    }

    public void ToggleKeyGenWarning()
    {
        ShowKeyGenWarning = !ShowKeyGenWarning;
    }

    private async Task ExportConfigAsync()
    {
        IsImportExportBusy = true;
        try
        {
            var yaml = await _localApiService.GetConfigYamlAsync();
            // If the service returns null or empty YAML, this is reported, and no dialog is shown.
            if (string.IsNullOrEmpty(yaml))
            {
                ImportExportStatus = LocalizationService.Instance.T("Config_ExportEmpty");
                return;
            }

            var filePath = await ShowSaveFileDialogAsync("lorronex-config.yaml", "YAML files (*.yaml)|*.yaml|All files (*.*)|*.*");
            // A null result (cancelled) or an empty one (no handler attached) ends without any
            // status message. The finally block still clears the busy flag.
            if (string.IsNullOrEmpty(filePath)) return;

            // WriteAllTextAsync creates the file or overwrites an existing one.
            await File.WriteAllTextAsync(filePath, yaml);
            ImportExportStatus = string.Format(LocalizationService.Instance.T("Config_ExportedTo"), filePath);
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Config] Failed to export config");
            ImportExportStatus = string.Format(LocalizationService.Instance.T("Config_ExportFailed"), ex.Message);
        }
        finally
        {
            IsImportExportBusy = false;
        }
    }

    private async Task ImportConfigAsync()
    {
        // Returns at once if an import or export is already running, so a second call cannot
        // overlap the first.
        if (IsImportExportBusy) return;

        IsImportExportBusy = true;
        try
        {
            var filePath = await ShowOpenFileDialogAsync("YAML files (*.yaml)|*.yaml|All files (*.*)|*.*");
            if (string.IsNullOrEmpty(filePath)) return;

            var yaml = await File.ReadAllTextAsync(filePath);
            // The file text is passed to the service unchanged. The refresh below then reloads
            // environments, hostname and network settings from the result.
            await _localApiService.ImportConfigYamlAsync(yaml);
            ImportExportStatus = string.Format(LocalizationService.Instance.T("Config_ImportedFrom"), filePath);

            await RefreshAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Config] Failed to import config");
            ImportExportStatus = string.Format(LocalizationService.Instance.T("Config_ImportFailed"), ex.Message);
        }
        finally
        {
            IsImportExportBusy = false;
        }
    }

    private async Task SaveHostnameAsync()
    {
        try
        {
            // Null, empty or whitespace-only input is rejected before any service call.
            if (string.IsNullOrWhiteSpace(Hostname))
            {
                StatusMessage = LocalizationService.Instance.T("Config_HostnameEmpty");
                return;
            }
            // The trimmed value is sent, while the bound Hostname and the status message keep the
            // untrimmed text. For example, " node1 " is sent as "node1".
            await _localApiService.UpdateHostnameAsync(Hostname.Trim());
            StatusMessage = string.Format(LocalizationService.Instance.T("Config_HostnameUpdated"), Hostname);
        }
        catch (Exception ex)
        {
            StatusMessage = string.Format(LocalizationService.Instance.T("Config_HostnameSaveFailed"), ex.Message);
        }
    }

    private async Task<string?> ShowSaveFileDialogAsync(string defaultFileName, string filters)
    {
        // With no subscriber this returns an empty string, which ExportConfigAsync treats the same
        // as a cancelled dialog. With several subscribers, invoking the delegate returns the last
        // handler's result.
        if (SaveFileDialogRequested == null) return string.Empty;
        return await SaveFileDialogRequested(defaultFileName, filters);
    }

    private async Task<string?> ShowOpenFileDialogAsync(string filters)
    {
        // Same rule as the save dialog: no subscriber gives an empty string, and the import stops
        // quietly.
        if (OpenFileDialogRequested == null) return string.Empty;
        return await OpenFileDialogRequested(filters);
    }
}
