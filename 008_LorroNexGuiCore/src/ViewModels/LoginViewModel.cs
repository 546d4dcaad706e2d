/*
 * Drives the login window in one of two modes, selected by IsAccountMode. Email login signs in
 * through the account session, fetches the account's networks and raises LoginSucceeded. An
 * invite-code join only saves the server address and raises JoinRequested, leaving the actual join
 * to the window. Each command can run only when IsBusy is false and the fields it reads are
 * non-blank. Each command sets IsBusy and clears messages while it runs. The trimmed server
 * address is written to the GUI settings only when it differs from the stored one.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>登录页的「加入网络」动作事件参数。</summary>
public class JoinWithInviteEventArgs(string serverUrl, string inviteCode) : EventArgs
{
    /// <summary>
    /// Both values arrive already trimmed from ExecuteJoinWithInviteAsync.
    /// </summary>
    public string ServerUrl { get; } = serverUrl;
    public string InviteCode { get; } = inviteCode;
}

/// <summary>邮箱登录成功事件参数，携带账号下的网络列表。</summary>
public class LoginSucceededEventArgs(IReadOnlyList<Client.Models.Auth.MyNetworkInfo> networks) : EventArgs
{
    /// <summary>
    /// When raised by ExecuteLoginAsync, this list is never empty.
    /// </summary>
    public IReadOnlyList<Client.Models.Auth.MyNetworkInfo> Networks { get; } = networks;
}

/// <summary>
/// 登录窗口 ViewModel。
/// 邮箱登录：登录账号 + 拉取账号下的网络列表（「我的网络」模式）。
/// 邀请码：仅在无账号的情况下，通过邀请码直接加入单个网络（「加入网络」模式，需要网络地址）。
/// </summary>
public partial class LoginViewModel : ObservableObject
{
    private readonly IAccountSessionService _accountSession;
    private readonly IGuiSettingsService _guiSettings;
    private readonly ILogger<LoginViewModel>? _logger;

    /// <summary>
    /// Seeded from the saved register address and read by both commands, so a change re-checks
    /// both.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    [NotifyCanExecuteChangedFor(nameof(JoinWithInviteCommand))]
    private string _serverUrl;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private string _email = string.Empty;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private string _password = string.Empty;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(JoinWithInviteCommand))]
    private string _inviteCode = string.Empty;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    [NotifyCanExecuteChangedFor(nameof(JoinWithInviteCommand))]
    private bool _isBusy;

    [ObservableProperty]
    private string? _errorMessage;

    [ObservableProperty]
    private string? _infoMessage;

    // 单选：true = 邮箱登录（账号模式），false = 邀请码（加入网络模式）
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsInviteMode))]
    private bool _isAccountMode = true;

    /// <summary>是否为「加入网络」模式（邀请码）。</summary>
    public bool IsInviteMode => !IsAccountMode;

    public LoginViewModel(
        IAccountSessionService accountSession,
        IGuiSettingsService guiSettings,
        ILogger<LoginViewModel>? logger = null)
    {
        _accountSession = accountSession;
        _guiSettings = guiSettings;
        _logger = logger;
        _serverUrl = guiSettings.RegisterServerUrl;

        // The predicates are re-evaluated only through the NotifyCanExecuteChangedFor attributes
        // on the fields they read.
        LoginCommand = new AsyncRelayCommand(ExecuteLoginAsync, CanLogin);
        JoinWithInviteCommand = new AsyncRelayCommand(ExecuteJoinWithInviteAsync, CanJoinWithInvite);

        // Clearing messages on a mode switch keeps an error from one mode from showing in the
        // other.
        SwitchToAccountModeCommand = new RelayCommand(() =>
        {
            IsAccountMode = true;
            ClearMessages();
        });
        SwitchToInviteModeCommand = new RelayCommand(() =>
        {
            IsAccountMode = false;
            ClearMessages();
        });
    }

    public IAsyncRelayCommand LoginCommand { get; }
    public IAsyncRelayCommand JoinWithInviteCommand { get; }
    public IRelayCommand SwitchToAccountModeCommand { get; }
    public IRelayCommand SwitchToInviteModeCommand { get; }

    /// <summary>邮箱登录成功，携带网络列表，由窗口跳转数据层页面。</summary>
    public event EventHandler<LoginSucceededEventArgs>? LoginSucceeded;

    /// <summary>邀请码加入请求，由窗口执行加入并登录。</summary>
    public event EventHandler<JoinWithInviteEventArgs>? JoinRequested;

    /// <summary>
    /// Whitespace-only input counts as missing. For example, an Email of "  " disables login.
    /// </summary>
    private bool CanLogin() => !IsBusy
        && !string.IsNullOrWhiteSpace(ServerUrl)
        && !string.IsNullOrWhiteSpace(Email)
        && !string.IsNullOrWhiteSpace(Password);

    private bool CanJoinWithInvite() => !IsBusy
        && !string.IsNullOrWhiteSpace(ServerUrl)
        && !string.IsNullOrWhiteSpace(InviteCode);

    private void ClearMessages()
    {
        ErrorMessage = null;
        InfoMessage = null;
    }

    private async Task ExecuteLoginAsync()
    {
        if (IsBusy) return;
        IsBusy = true;
        ClearMessages();
        try
        {
            // Trimmed once, so login and persistence use the same value. The password is passed
            // untrimmed, while the email is trimmed.
            var serverUrl = ServerUrl.Trim();
            await _accountSession.LoginAsync(serverUrl, Email.Trim(), Password);
            // Runs only after LoginAsync returns without throwing, so a failed login never
            // overwrites the saved address.
            await PersistServerUrlAsync(serverUrl);

            // 登录成功：拉取账号下的网络列表，进入「我的网络」模式
            var networks = await _accountSession.GetMyNetworksAsync();
            // The mode is set directly here, not through SwitchToInviteModeCommand, so the hint
            // set below is not cleared.
            if (networks.Count == 0)
            {
                // 空账号：引导切到邀请码模式，由用户输入邀请码加入第一个网络
                IsAccountMode = false;
                Password = string.Empty;
                InfoMessage = LocalizationService.Instance.T("Login_NoNetworksHint");
                _logger?.LogInformation("[Login] no networks under account {Email}, guiding to join via invite code", Email);
                return;
            }

            // Cleared before the event is raised, so the password is not kept after a successful
            // login.
            Password = string.Empty;
            LoginSucceeded?.Invoke(this, new LoginSucceededEventArgs(networks));
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Login] login failed");
            // The exception text is shown to the user as is. IsBusy is reset in finally on every
            // path.
            ErrorMessage = ex.Message;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task ExecuteJoinWithInviteAsync()
    {
        if (IsBusy) return;
        IsBusy = true;
        ClearMessages();
        try
        {
            var serverUrl = ServerUrl.Trim();
            // If saving throws, JoinRequested is not raised and the error message is shown
            // instead.
            await PersistServerUrlAsync(serverUrl);
            // 加入/登录的编排交由窗口处理
            JoinRequested?.Invoke(this, new JoinWithInviteEventArgs(serverUrl, InviteCode.Trim()));
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Login] invite code join failed");
            ErrorMessage = ex.Message;
        }
        finally
        {
            // Cleared as soon as the synchronous Invoke returns. Any work a handler continues
            // asynchronously is not covered by IsBusy.
            IsBusy = false;
        }
    }

    private async Task PersistServerUrlAsync(string serverUrl)
    {
        if (string.Equals(_guiSettings.RegisterServerUrl, serverUrl, StringComparison.Ordinal))
            return;
        _guiSettings.RegisterServerUrl = serverUrl;
        await _guiSettings.SaveAsync();
        // Listeners are notified only after the save completes, so they read the stored value.
        _guiSettings.NotifyChanged();
    }
}
