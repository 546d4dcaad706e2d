using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// Settings page: the server URL and network ID or invite code (saved in gui-settings.json,
/// where the shell reads them for connect), account login and network selection, unregister,
/// and the "always on" system service.
/// </summary>
public partial class SettingsViewModel : ObservableObject, IDisposable
{
    private readonly ILocalApiService _localApiService;
    private readonly IGuiSettingsService _guiSettings;
    private readonly IServiceProcessManager _serviceProcessManager;
    private readonly IAccountSessionService? _accountSession;
    private readonly ILogger<SettingsViewModel>? _logger;
    private ISystemServiceController? _systemServiceController;
    /// <summary>
    /// While true, ReadSettings leaves NetworkIdOrCode untouched so typed text is not overwritten.
    /// </summary>
    private bool _isEditingNetworkCode;

    [ObservableProperty]
    private string _serverUrl = string.Empty;

    [ObservableProperty]
    private string _networkIdOrCode = string.Empty;

    /// <summary>A registered node keeps its network; it must be unregistered to change it.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNetworkIdOrCodeReadOnly))]
    [NotifyCanExecuteChangedFor(nameof(UnregisterCommand))]
    private bool _isRegistered;

    [ObservableProperty]
    private bool _isAlwaysOnAvailable;

    [ObservableProperty]
    private bool _isAlwaysOn;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    [NotifyCanExecuteChangedFor(nameof(UnregisterCommand))]
    [NotifyCanExecuteChangedFor(nameof(ToggleAlwaysOnCommand))]
    private bool _isBusy;

    [ObservableProperty]
    private string? _statusMessage;

    [ObservableProperty]
    private bool _isLoggedIn;

    [ObservableProperty]
    private string _accountEmail = string.Empty;

    public SettingsViewModel(
        ILocalApiService localApiService,
        IGuiSettingsService guiSettings,
        IServiceProcessManager serviceProcessManager,
        IAccountSessionService? accountSession = null,
        ILogger<SettingsViewModel>? logger = null)
    {
        _accountSession = accountSession;
        _localApiService = localApiService;
        _guiSettings = guiSettings;
        _serviceProcessManager = serviceProcessManager;
        _logger = logger;
        // Handlers are removed in Dispose. Both services can outlive this view model.
        _guiSettings.SettingsChanged += OnGuiSettingsChanged;
        if (_accountSession != null)
            _accountSession.SessionChanged += OnSessionChanged;
        // Uses the settings currently in memory. LoadAsync reads them again after loading from
        // disk.
        ReadSettings();
        // Called directly to set the initial values. Without a session service it gives false and
        // an empty email.
        OnSessionChanged(null, EventArgs.Empty);
    }

    /// <summary>The user asks to log in to an account (the shell opens the login page).</summary>
    public event EventHandler? AccountLoginRequested;

    /// <summary>Server URL or network were saved; the shell connects with them.</summary>
    public event EventHandler? NetworkSwitchRequested;

    /// <summary>The user asks to pick one of the account's networks.</summary>
    public event EventHandler? NetworkSelectionRequested;

    public event EventHandler<UnregisterCompletedEventArgs>? UnregisterCompleted;

    public bool IsNetworkIdOrCodeReadOnly => IsRegistered;

    public async Task LoadAsync()
    {
        // Continuations stay on the captured context, because the properties set next drive
        // bindings.
        await _guiSettings.LoadAsync().ConfigureAwait(true);
        ReadSettings();
        if (_systemServiceController != null)
        {
            // The state query starts an external command, so it runs off the calling thread before
            // IsInstalled is read.
            await Task.Run(_systemServiceController.QueryStatePublic).ConfigureAwait(true);
            IsAlwaysOn = _systemServiceController.IsInstalled;
        }
    }

    public void SetSystemServiceController(ISystemServiceController? controller)
    {
        _systemServiceController = controller;
        IsAlwaysOnAvailable = controller != null;
        // A null controller hides the toggle and reads as not always-on.
        IsAlwaysOn = controller?.IsInstalled == true;
    }

    public void UpdateRegisteredState(bool isRegistered) => IsRegistered = isRegistered;

    /// <summary>While the user types, saved-settings updates leave the field alone.</summary>
    public void BeginNetworkCodeEdit() => _isEditingNetworkCode = true;

    public void EndNetworkCodeEdit() => _isEditingNetworkCode = false;

    [RelayCommand(CanExecute = nameof(CanSave))]
    private async Task SaveAsync()
    {
        IsBusy = true;
        try
        {
            _guiSettings.RegisterServerUrl = ServerUrl.Trim();
            _guiSettings.RegisterNetworkIdOrCode = NetworkIdOrCode.Trim();
            await _guiSettings.SaveAsync().ConfigureAwait(true);
            // SettingsChanged reaches this view model too. The fields then show the trimmed
            // values, the network field only when it is not being edited.
            _guiSettings.NotifyChanged();
            StatusMessage = null;
            // Raised only after a successful save. A failed save shows its message and nothing is
            // switched.
            NetworkSwitchRequested?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            StatusMessage = ex.Message;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private bool CanSave() => !IsBusy;

    [RelayCommand]
    private void Login() => AccountLoginRequested?.Invoke(this, EventArgs.Empty);

    /// <summary>Opens the choice among the logged-in account's networks.</summary>
    [RelayCommand]
    private void SwitchNetwork() => NetworkSelectionRequested?.Invoke(this, EventArgs.Empty);

    [RelayCommand(CanExecute = nameof(CanUnregister))]
    private async Task UnregisterAsync()
    {
        IsBusy = true;
        try
        {
            var result = await _localApiService.UnregisterAsync().ConfigureAwait(true);
            StatusMessage = result.Message;
            // The registered state clears only on success. UnregisterCompleted carries the result
            // either way, but is not raised when the call throws.
            if (result.Success)
                IsRegistered = false;
            UnregisterCompleted?.Invoke(this, new UnregisterCompletedEventArgs(result));
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Settings] unregister failed");
            StatusMessage = ex.Message;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private bool CanUnregister() => IsRegistered && !IsBusy;

    /// <summary>Installs the service as a system service (started with the system) or removes it.</summary>
    [RelayCommand(CanExecute = nameof(CanToggleAlwaysOn))]
    private async Task ToggleAlwaysOnAsync()
    {
        var controller = _systemServiceController;
        if (controller == null)
            return;
        IsBusy = true;
        try
        {
            // Acts on the installed state at the moment of the click.
            var ok = controller.IsInstalled
                ? await controller.UninstallAsync().ConfigureAwait(true)
                : await controller.EnsureInstalledAndRunningAsync(_serviceProcessManager.ServiceExePath).ConfigureAwait(true);
            if (!ok)
                StatusMessage = string.Format(LocalizationService.Instance.T("Common_Failed"), _serviceProcessManager.LastStartError ?? controller.ServiceName);
            // Read back from the controller rather than assumed from the result.
            IsAlwaysOn = controller.IsInstalled;
        }
        finally
        {
            // Exceptions from the controller are not caught here, but IsBusy is still reset.
            IsBusy = false;
        }
    }

    private bool CanToggleAlwaysOn() => _systemServiceController != null && !IsBusy;

    private void ReadSettings()
    {
        ServerUrl = _guiSettings.RegisterServerUrl ?? string.Empty;
        if (!_isEditingNetworkCode)
            NetworkIdOrCode = _guiSettings.RegisterNetworkIdOrCode ?? string.Empty;
    }

    private void OnGuiSettingsChanged(object? sender, EventArgs e) => ReadSettings();

    private void OnSessionChanged(object? sender, EventArgs e)
    {
        IsLoggedIn = _accountSession?.IsLoggedIn == true;
        // Empty when there is no session service or no current session.
        AccountEmail = _accountSession?.CurrentSession?.User.Email ?? string.Empty;
    }

    public void Dispose()
    {
        _guiSettings.SettingsChanged -= OnGuiSettingsChanged;
        if (_accountSession != null)
            _accountSession.SessionChanged -= OnSessionChanged;
    }
}
