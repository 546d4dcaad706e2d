/*
 * Drives the main window: connection lifecycle, node registration and approval, the background
 * service process, navigation between page view models, the command palette, and transient error
 * and info banners. Connection state reaches it from three sources, all writing the same
 * observable properties: traffic-monitor events (OnConnectionStateChanged), SSE pushes
 * (OnStatusPushed) and polled reads (RefreshAllAsync, the dashboard timer, the approval-poll
 * timer). Callbacks that arrive off the UI thread are re-posted to a captured
 * SynchronizationContext through NeedsUiDispatch before they touch bound properties. A five-second
 * guard after a user Connect or Disconnect stops a stray Disconnected push from undoing the user's
 * transitional state. The intended order of calls is construction, then InitializeAsync
 * (subscribes, starts or checks the service, refreshes, may auto-connect), then ShutdownAsync,
 * which sets _isShutdown so that every later handler returns early.
 */
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Converters;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;
using LorroNex.Shared.Models.Common;
using LorroNex.Client.Models.Auth;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// Shell ViewModel（对齐 Windows 客户端左侧菜单 + Action Bar + Status Bar）
/// </summary>
public partial class ShellViewModel : ObservableObject
{
    /// <summary>
    /// Created by StartDashboardRefresh and torn down by StopDashboardRefresh; it is null whenever
    /// periodic dashboard refresh is not running.
    /// </summary>
    private System.Timers.Timer? _dashboardRefreshTimer;
    /// <summary>
    /// 0 or 1, swapped with Interlocked.Exchange, so a timer tick that finds a refresh still in
    /// flight skips instead of starting a second one.
    /// </summary>
    private int _isDashboardRefreshing;
    /// <summary>
    /// Records which flow started the current connect (plain button, login join, network pick), so
    /// the failure branch in ExecuteRegisterAsync can send the user back to the page they came
    /// from; ExecuteConnectAsync resets it in its finally block.
    /// </summary>
    private ConnectEntryPoint _connectEntryPoint = ConnectEntryPoint.Default;
    private readonly ILocalApiService _localApiService;
    private readonly ITrafficMonitorService _trafficMonitorService;
    private readonly IServiceProcessManager _serviceProcessManager;
    private readonly INotificationService _notificationService;
    private readonly IGuiSettingsService _guiSettings;
    private readonly RemoteApiService _remoteApiService;
    /// <summary>
    /// Optional SSE status feed; when it is null, no pushes arrive and PollApprovalStatusAsync
    /// never skips a tick on its account.
    /// </summary>
    private readonly StatusSubscriptionService? _statusSubscription;
    private readonly IAccountSessionService? _accountSession;
    private readonly IServiceElevationCoordinator _elevationCoordinator;
    private readonly ILogger<ShellViewModel>? _logger;
    /// <summary>
    /// Set once, by CaptureUiContextIfNeeded, from the first thread that has a non-test
    /// SynchronizationContext; it is the target for every cross-thread Post in this class.
    /// </summary>
    private SynchronizationContext? _uiContext;
    /// <summary>
    /// Volatile because timer, thread-pool and posted callbacks read it without locks; once
    /// ShutdownAsync sets it, handlers and async continuations return early.
    /// </summary>
    private volatile bool _isShutdown;
    /// <summary>
    /// DateTime.MinValue means no guard. ExecuteConnectAsync and ExecuteDisconnectAsync stamp it,
    /// and ConcludeUserOperationFailure resets it.
    /// </summary>
    private DateTime _lastUserOperationUtc = DateTime.MinValue;
    private static readonly TimeSpan DashboardRefreshInterval = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Example: the user clicks Connect at t=0; a Disconnected push at t=3 s is ignored while
    /// ConnectionState is Connecting, but the same push at t=6 s is applied.
    /// </summary>
    private static readonly TimeSpan UserOperationGuardWindow = TimeSpan.FromSeconds(5);
    /// <summary>连接阶段超时阈值：进入 Connecting 后超过此时间仍未转入终态时，
    /// 刷新逻辑会把状态栏文本替换为连接超时提示，防止用户看到永远卡在"连接中"的状态</summary>
    private static readonly TimeSpan ConnectingWatchdogThreshold = TimeSpan.FromSeconds(120);

    /// <summary>
    /// 连接状态等待器。<see cref="Wanted"/>：要等的状态集合（任意一个匹配即视为达成）。
    /// 等待方先把 waiter 注册进 <see cref="_stateWaiters"/> 再开始等待；<see cref="OnStatusPushed"/> 收到推送后
    /// 经 <see cref="OnConnectionStatePushedFromSse"/> 完成匹配的 waiter，这样不会漏掉注册间隙中发生的状态变化。
    /// </summary>
    private readonly struct StateWaiterEntry
    {
        public StateWaiterEntry(HashSet<ConnectionState> wanted, TaskCompletionSource<bool> tcs)
        {
            Wanted = wanted;
            Tcs = tcs;
        }

        public HashSet<ConnectionState> Wanted { get; }
        public TaskCompletionSource<bool> Tcs { get; }
    }

    /// <summary>
    /// Keyed by a fresh GUID per wait, so several waits can be pending at once. It is concurrent
    /// because OnConnectionStatePushedFromSse enumerates it on the UI thread while a waiter's
    /// finally block, resumed with ConfigureAwait(false), may remove its entry from a pool thread.
    /// </summary>
    private readonly ConcurrentDictionary<string, StateWaiterEntry> _stateWaiters = new();
    /// <summary>
    /// Stays -1 until a UI context is captured; NeedsUiDispatch compares it with the current thread
    /// id to avoid posting when already on the UI thread.
    /// </summary>
    private int _uiThreadId = -1;

    /// <summary>
    /// One token shared by every service call and timer wait; ShutdownAsync cancels it and it is
    /// never recreated, so this instance cannot be restarted after shutdown.
    /// </summary>
    private readonly CancellationTokenSource _shutdownCts = new();

    /// <summary>
    /// The generated setter also raises change notifications for the three computed visibility
    /// properties that read ConnectionState.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsDisconnected))]
    [NotifyPropertyChangedFor(nameof(IsConnectButtonVisible))]
    [NotifyPropertyChangedFor(nameof(IsDisconnectButtonVisible))]
    private ConnectionState _connectionState = ConnectionState.Disconnected;

    /// <summary>
    /// Read by the CanExecute predicates of Connect, Disconnect and Unregister, so a change
    /// re-queries those commands.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(DisconnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(UnregisterCommand))]
    private bool _isConnected;

    [ObservableProperty]
    private bool _isRegistered;

    /// <summary>
    /// True from the moment a connect starts until a terminal state arrives; it also gates
    /// Register, so registration cannot begin mid-connect from the UI.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(DisconnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(RegisterCommand))]
    [NotifyCanExecuteChangedFor(nameof(UnregisterCommand))]
    private bool _isConnecting;

    /// <summary>
    /// Set by OnIsConnectingChanged only while it is null, so repeated true assignments keep the
    /// first timestamp; it is cleared when IsConnecting turns false. The 120-second watchdog in the
    /// refresh methods measures from this value.
    /// </summary>
    private DateTime? _connectingSinceUtc;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(DisconnectCommand))]
    private bool _isDisconnecting;

    /// <summary>
    /// Starts true so that Connect, Disconnect and Restart stay disabled until InitializeAsync
    /// reaches its finally block.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(DisconnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(RestartServiceCommand))]
    private bool _isInitializing = true;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RestartServiceCommand))]
    private bool _isRestartingService;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    private bool _isRefreshing;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(UnregisterCommand))]
    private bool _isUnregistering;

    [ObservableProperty]
    private bool _isApiAvailable;

    [ObservableProperty]
    private bool _isServiceRunning;

    [ObservableProperty]
    private bool _isDarkTheme;

    [ObservableProperty]
    private string _statusText = "";

    [ObservableProperty]
    private string? _errorMessage;

    [ObservableProperty]
    private string? _errorHint;

    [ObservableProperty]
    private string? _infoMessage;

    /// <summary>
    /// Cancels the pending 2.5-second auto-clear of InfoMessage; it is replaced on every change so
    /// only the latest message gets a timer.
    /// </summary>
    private CancellationTokenSource? _infoClearCts;

    /// <summary>
    /// Same role for the 8-second ErrorMessage auto-clear.
    /// </summary>
    private CancellationTokenSource? _errorClearCts;

    [ObservableProperty]
    private NavigationPage _currentPage = NavigationPage.Dashboard;

    [ObservableProperty]
    private string _registerServerUrl = string.Empty;

    [ObservableProperty]
    private string _registerNetworkIdOrCode = string.Empty;

    /// <summary>
    /// Network GUID reported by node-info during RefreshAllAsync; IsRequestedNetworkMismatched
    /// compares GUID input against it.
    /// </summary>
    private string? _knownRegisteredNetworkId;
    /// <summary>
    /// Trimmed network text of the last successful registration in this session;
    /// IsRequestedNetworkMismatched compares non-GUID input against it, and ExecuteUnregisterAsync
    /// clears it.
    /// </summary>
    private string? _sessionRegisteredNetworkCode;

    [ObservableProperty]
    private string _registrationMessage = string.Empty;

    [ObservableProperty]
    private NodeRegistrationStatus _registrationState = NodeRegistrationStatus.NotRegistered;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsConnectButtonVisible))]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    [NotifyCanExecuteChangedFor(nameof(RegisterCommand))]
    private bool _isWaitingForApproval;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RegisterCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConnectCommand))]
    private bool _isRegistering;

    [ObservableProperty]
    private string _commandPaletteQuery = string.Empty;

    /// <summary>
    /// AllCommands holds every palette entry; FilteredCommands is the subset shown for the current
    /// query. Both are rebuilt with ReplaceAll so a filter change raises one Reset notification
    /// instead of one per item.
    /// </summary>
    public RangeObservableCollection<CommandItem> AllCommands { get; } = new();
    public RangeObservableCollection<CommandItem> FilteredCommands { get; } = new();

    [ObservableProperty]
    private bool _isSidebarCollapsed;

    [ObservableProperty]
    private bool _isNotificationPanelOpen;

    [ObservableProperty]
    private bool _hasUnreadNotifications;

    [ObservableProperty]
    private bool _isCommandPaletteOpen;

    [ObservableProperty]
    private bool _isLoggedIn;

    [ObservableProperty]
    private string _currentAccountEmail = string.Empty;

    [ObservableProperty]
    private bool _isAclAvailable = true;

    /// <summary>
    /// Five-second approval poll that runs only while RegistrationState is Pending; started and
    /// stopped by ApplyRegistrationStatus.
    /// </summary>
    private System.Timers.Timer? _approvalPollTimer;
    /// <summary>
    /// Fallback posting target used when _uiContext is null; the constructor, InitializeAsync and
    /// StartApprovalPolling fill it from whatever context is available.
    /// </summary>
    private SynchronizationContext? _approvalSyncContext;
    /// <summary>
    /// Interlocked 0/1 flag held for the whole poll, including the part posted to the UI thread, so
    /// poll ticks never overlap.
    /// </summary>
    private int _isApprovalPolling;
    /// <summary>
    /// Ensures one automatic connect per Pending-to-Authorized transition; every Pending, Rejected
    /// or NotRegistered outcome resets it.
    /// </summary>
    private bool _autoConnectTriggeredForThisAuth;

    /// <summary>
    /// Builds the palette entries with text localized at call time, so the titles stay in the
    /// language active when this ran; RebuildCommandPalette calls it again after a language change.
    /// It appends without clearing, so callers must start from empty collections.
    /// </summary>
    private void InitializeCommands()
    {
        // Local delegate that shadows the static T helper below; both read
        // LocalizationService.Instance, so the result is the same.
        Func<string, string> T = LocalizationService.Instance.T;
        // Navigation entries set TargetPage and no Execute delegate; ExecutePaletteItem uses
        // TargetPage to switch the page and load its data.
        AllCommands.Add(new CommandItem { Id = "nav.dashboard", Title = $"{T("Nav_GoTo")} {T("Menu_Dashboard")}", Subtitle = T("Cmd_NavDashboardHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+1", IconPath = "M2 2h5v5H2z M9 2h5v5H9z M2 9h5v5H2z M9 9h5v5H9z", TargetPage = NavigationPage.Dashboard });
        AllCommands.Add(new CommandItem { Id = "nav.peers", Title = $"{T("Nav_GoTo")} {T("Menu_Peers")}", Subtitle = T("Cmd_NavPeersHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+2", IconPath = "M5 6a2.5 2.5 0 1 1 0-5 2.5 2.5 0 0 1 0 5z M11 6a2.5 2.5 0 1 1 0-5 2.5 2.5 0 0 1 0 5z M2 13.5c0-1.7 1.3-3 3-3s3 1.3 3 3 M8 13.5c0-1.7 1.3-3 3-3s3 1.3 3 3", TargetPage = NavigationPage.Peers });
        AllCommands.Add(new CommandItem { Id = "nav.nodes", Title = $"{T("Nav_GoTo")} {T("Menu_Nodes")}", Subtitle = T("Cmd_NavNodesHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+3", IconPath = "M2 3h12v8H2z M5 14h6 M8 11v3", TargetPage = NavigationPage.Nodes });
        AllCommands.Add(new CommandItem { Id = "nav.dns", Title = $"{T("Nav_GoTo")} {T("Menu_Dns")}", Subtitle = T("Cmd_NavDnsHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+4", IconPath = "M8 5.5v2.5l1.5 1.5 M8 2.5a5.5 5.5 0 1 1 0 11 5.5 5.5 0 0 1 0-11z", TargetPage = NavigationPage.Dns });
        AllCommands.Add(new CommandItem { Id = "nav.traffic", Title = $"{T("Nav_GoTo")} {T("Menu_Traffic")}", Subtitle = T("Cmd_NavTrafficHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+5", IconPath = "M2 13l3-4 3 2 3-5 3 3 M2 14h12", TargetPage = NavigationPage.Traffic });
        AllCommands.Add(new CommandItem { Id = "nav.logs", Title = $"{T("Nav_GoTo")} {T("Menu_Logs")}", Subtitle = T("Cmd_NavLogsHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+6", IconPath = "M4 2h6l3 3v9a1 1 0 0 1-1 1H4a1 1 0 0 1-1-1V3a1 1 0 0 1 1-1z M10 2v3h3 M6 8h4 M6 11h4", TargetPage = NavigationPage.Logs });
        AllCommands.Add(new CommandItem { Id = "nav.acl", Title = $"{T("Nav_GoTo")} {T("Menu_Acl")}", Subtitle = T("Cmd_NavAclHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+7", IconPath = "M8 2l5 2v4c0 3-2 5.5-5 6-3-0.5-5-3-5-6V4l5-2z M6 8l1.5 1.5L10 7", TargetPage = NavigationPage.Acl });
        AllCommands.Add(new CommandItem { Id = "nav.config", Title = $"{T("Nav_GoTo")} {T("Menu_Config")}", Subtitle = T("Cmd_NavConfigHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+8", IconPath = "M8 1.5l5.5 2.5v3.5c0 3-2 5.5-5.5 7-3.5-1.5-5.5-4-5.5-7V4z", TargetPage = NavigationPage.Config });
        AllCommands.Add(new CommandItem { Id = "nav.diagnostics", Title = T("Cmd_OpenDiagnostics"), Subtitle = T("Cmd_NavDiagnosticsHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+9", IconPath = "M5 8a3 3 0 1 1 6 0 3 3 0 0 1-6 0z M5 2h6 M5 14h6 M2 5v6 M14 5v6", TargetPage = NavigationPage.Diagnostics });
        AllCommands.Add(new CommandItem { Id = "nav.settings", Title = T("Cmd_OpenSettings"), Subtitle = T("Cmd_NavSettingsHint"), Category = T("Cmd_CategoryNavigation"), Shortcut = "Ctrl/Cmd+,", IconPath = "M8 1.5a6.5 6.5 0 1 0 0 13 6.5 6.5 0 0 0 0-13z M8 5v3l2 1.5", TargetPage = NavigationPage.Settings });
        // Action entries leave TargetPage null and wrap a command; the lambda reads the command
        // property when run, and the constructor assigns all commands before calling this method.
        AllCommands.Add(new CommandItem { Id = "action.connect", Title = T("Cmd_Connect"), Subtitle = T("Cmd_ConnectHint"), Category = T("Cmd_CategoryAction"), IconPath = "M5 8l2 2 4-4", Execute = () => ConnectCommand.Execute(null) });
        AllCommands.Add(new CommandItem { Id = "action.disconnect", Title = T("Cmd_Disconnect"), Subtitle = T("Cmd_DisconnectHint"), Category = T("Cmd_CategoryAction"), IconPath = "M4 4h8v8H4z", Execute = () => DisconnectCommand.Execute(null) });
        AllCommands.Add(new CommandItem { Id = "action.refresh", Title = T("Common_Refresh"), Subtitle = T("Cmd_RefreshHint"), Category = T("Cmd_CategoryAction"), Shortcut = "Ctrl/Cmd+R", IconPath = "M14 8a6 6 0 1 1-1.8-4.3 M13 2v3h-3", Execute = () => RefreshCommand.Execute(null) });
        // The register entry sets CurrentPage directly instead of using TargetPage, so choosing it
        // does not trigger RefreshPageDataAsync for Settings.
        AllCommands.Add(new CommandItem { Id = "action.register", Title = T("Cmd_RegisterNode"), Subtitle = T("Cmd_RegisterNodeHint"), Category = T("Cmd_CategoryAction"), IconPath = "M3 5h10M6 8h4M3 11h10", Execute = () => CurrentPage = NavigationPage.Settings });
        AllCommands.Add(new CommandItem { Id = "action.unregister", Title = T("Cmd_Unregister"), Subtitle = T("Cmd_UnregisterHint"), Category = T("Cmd_CategoryAction"), IconPath = "M4 4l8 8 M12 4l-8 8", Execute = () => UnregisterCommand.Execute(null) });
        AllCommands.Add(new CommandItem { Id = "action.restart", Title = T("Common_RestartService"), Subtitle = T("Cmd_RestartHint"), Category = T("Cmd_CategoryAction"), Shortcut = "Ctrl/Cmd+Shift+R", IconPath = "M14 8a6 6 0 1 1-1.8-4.3 M13 2v3h-3", Execute = () => RestartServiceCommand.Execute(null) });
        AllCommands.Add(new CommandItem { Id = "action.notifications", Title = T("Cmd_ToggleNotifications"), Subtitle = T("Cmd_ToggleNotificationsHint"), Category = T("Cmd_CategoryAction"), Shortcut = "Ctrl/Cmd+N", IconPath = "M3.5 7.5a4.5 4.5 0 0 1 9 0v2.5l1.5 2H2l1.5-2V7.5z M6.5 13a1.5 1.5 0 0 0 3 0", Execute = () => ToggleNotificationsCommand.Execute(null) });
        AllCommands.Add(new CommandItem { Id = "action.sidebar", Title = T("Cmd_ToggleSidebar"), Subtitle = T("Cmd_ToggleSidebarHint"), Category = T("Cmd_CategoryAction"), Shortcut = "Ctrl/Cmd+B", IconPath = "M3 3h10v10H3z M3 5h10 M6 3v10", Execute = () => ToggleSidebarCommand.Execute(null) });

        // IsPaletteEmpty is computed from FilteredCommands.Count and has no generated
        // notification, so it is raised by hand after every change to the filtered list.
        FilteredCommands.ReplaceAll(AllCommands);
        OnPropertyChanged(nameof(IsPaletteEmpty));
    }

    /// <summary>
    /// 语言切换后重建命令面板静态命令（标题/副标题/分类全部按当前语言重新生成）。
    /// 保留当前搜索关键字，刷新过滤结果。
    /// </summary>
    private void RebuildCommandPalette()
    {
        // The query is saved and written back because the palette is rebuilt from scratch; the
        // rebuilt filtered list ends up holding every new command, as InitializeCommands leaves
        // it.
        string keep = CommandPaletteQuery;
        AllCommands.Clear();
        FilteredCommands.Clear();
        // Both collections are emptied first because InitializeCommands only appends.
        InitializeCommands();
        CommandPaletteQuery = keep;            // 触发 OnCommandPaletteQueryChanged 重新过滤
        OnPropertyChanged(nameof(IsPaletteEmpty));
    }

    [RelayCommand]
    private void ExecutePaletteItem(CommandItem? item)
    {
        if (item == null) return;
        IsCommandPaletteOpen = false;
        if (item.TargetPage.HasValue)
        {
            CurrentPage = item.TargetPage.Value;
            // Not awaited: the page switch is immediate, and RefreshPageDataAsync catches and logs
            // its own failures.
            RefreshPageDataAsync(item.TargetPage.Value);
        }
        else
        {
            item.Execute?.Invoke();
        }
    }

    /// <summary>
    /// Handles ConnectionStateChanged from the traffic monitor and is also called directly by
    /// OnStatusPushed. It decides the displayed state with the user-operation guard, updates the
    /// transition flags and status text, and runs notifications and list clearing only on real
    /// transitions.
    /// </summary>
    private void OnConnectionStateChanged(object? sender, ConnectionState state)
    {
        if (_isShutdown) return;

        if (NeedsUiDispatch(out var ctx))
        {
            // Re-posts this same call to the UI context; on the UI thread NeedsUiDispatch returns
            // false, so the body below runs exactly once, there.
            ctx!.Post(_ => OnConnectionStateChanged(sender, state), null);
            return;
        }

        var prev = ConnectionState;
        var guardActive = IsUserOperationGuardActive();
        // Example: prev=Connecting, guard active, pushed Disconnected, so desired stays
        // Connecting; pushed Connected is applied as is; once the guard has expired every push is
        // applied.
        var desired = (guardActive && ShouldDeferPushState(prev, state)) ? prev : state;

        ConnectionState = desired;
        IsConnected = desired == ConnectionState.Connected;

        // MapTransitionFlags derives IsConnecting and IsDisconnecting from the state, the approval
        // flag and RegistrationState, so the connect button can also reflect a pending approval.
        var (flagConnecting, flagDisconnecting) = ConnectionStatusPresenter.MapTransitionFlags(
            desired, IsWaitingForApproval, RegistrationState);

        // Inside the guard window the flags set by the user's command are kept, so the busy
        // buttons do not flicker while the service catches up.
        if (guardActive)
        {
            flagConnecting = IsConnecting;
            flagDisconnecting = IsDisconnecting;
        }

        IsConnecting = flagConnecting;
        IsDisconnecting = flagDisconnecting;
        _logger?.LogDebug("[OnConnectionStateChanged] {Prev} -> {New} (guarded={Guard}, IsConnecting={Conn}, IsConnected={IsConn})",
            prev, desired, guardActive, IsConnecting, IsConnected);

        // Recomputed on every call, even without a state change, so a new ErrorMessage written
        // just before this call by OnStatusPushed shows in the status bar.
        StatusText = ConnectionStatusPresenter.MapStatusText(desired, ErrorMessage);

        // Side effects run only on an actual change, so repeated pushes of the same state neither
        // repeat notifications nor clear lists again.
        if (prev != desired)
        {
            if (desired == ConnectionState.Connecting)
            {
                Dashboard.ClearConnectionInfo();
            }

            if (desired is ConnectionState.Disconnected)
            {
                Peers.Clear();
                Nodes.Clear();
            }

            if (desired == ConnectionState.Connected && !IsServiceRunning)
                IsServiceRunning = true;

            if (desired == ConnectionState.Connected)
            {
                _notificationService.Show(T("Notify_Connected"), NotificationType.Success);
                // Not awaited; RefreshDashboardCountsAsync catches its own failures.
                RefreshDashboardCountsAsync();
            }
            else if (desired is ConnectionState.Disconnected && prev == ConnectionState.Connected)
            {
                _notificationService.Show(T("Notify_Disconnected"), NotificationType.Warning);
            }
            else if (desired == ConnectionState.Error)
            {
                _notificationService.Show(T("Notify_ConnectionError"), NotificationType.Error);
            }
        }

        // Called explicitly because Connect and Disconnect depend on several flags, and a guarded
        // call may leave the flags unchanged while the state moves.
        ConnectCommand.NotifyCanExecuteChanged();
        DisconnectCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Fetches dashboard statistics with the shutdown token and hands them to Dashboard.
    /// _isShutdown is checked again after the await because shutdown can begin while the request is
    /// in flight. Cancellation during shutdown is silent and other errors are logged at debug, so
    /// the caller never sees an exception.
    /// </summary>
    private async Task RefreshDashboardCountsAsync()
    {
        if (_isShutdown)
            return;

        try
        {
            var dashboard = await _localApiService.GetDashboardAsync(_shutdownCts.Token);

            if (_isShutdown)
                return;

            Dashboard.UpdateDashboard(dashboard);
        }
        catch (OperationCanceledException) when (_isShutdown)
        {
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[RefreshDashboardCountsAsync] failed to refresh dashboard node statistics");
        }
    }

    /// <summary>
    /// 以固定间隔刷新 Dashboard 的节点数统计（目标/在线）。
    /// </summary>
    private void StartDashboardRefresh()
    {
        if (_isShutdown)
            return;

        // Stopping first means repeated calls replace the timer instead of stacking several of
        // them.
        StopDashboardRefresh();
        // With AutoReset true, Elapsed fires on a pool thread every 10,000 ms until
        // StopDashboardRefresh.
        _dashboardRefreshTimer = new System.Timers.Timer(DashboardRefreshInterval.TotalMilliseconds)
        {
            AutoReset = true
        };

        _dashboardRefreshTimer.Elapsed += OnDashboardRefreshTimerElapsed;
        _dashboardRefreshTimer.Start();
    }

    /// <summary>
    /// async void because it is an event handler; the refresh is wrapped in try/catch so a failed
    /// tick is only logged.
    /// </summary>
    private async void OnDashboardRefreshTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        if (_isShutdown)
            return;

        if (NeedsUiDispatch(out var ctx))
        {
            // Hops to the UI thread first; the overlap flag is tested afterwards, on the UI
            // thread, so a tick posted while a refresh is running is discarded there.
            ctx!.Post(_ => OnDashboardRefreshTimerElapsed(sender, e), null);
            return;
        }

        // Exchange returns the previous value; a non-zero value means the last refresh is still
        // awaiting, for example a 15-second request spanning one 10-second tick, so this tick does
        // nothing.
        if (Interlocked.Exchange(ref _isDashboardRefreshing, 1) != 0)
            return;

        try
        {
            if (!_isShutdown)
                await RefreshDashboardCountsAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[DashboardRefresh] periodic dashboard refresh failed");
        }
        finally
        {
            // Released in finally so a thrown refresh cannot leave every later tick skipped.
            Interlocked.Exchange(ref _isDashboardRefreshing, 0);
        }
    }

    private void StopDashboardRefresh()
    {
        if (_dashboardRefreshTimer != null)
        {
            // The handler is detached before Stop and Dispose, and the field is nulled so
            // StartDashboardRefresh can create a fresh timer.
            _dashboardRefreshTimer.Elapsed -= OnDashboardRefreshTimerElapsed;
            _dashboardRefreshTimer.Stop();
            _dashboardRefreshTimer.Dispose();
            _dashboardRefreshTimer = null;
        }
    }

    /// <summary>
    /// 用户主动操作失败时调用：清零时间戳并强制把 Connecting/Disconnecting 翻回 Disconnected。
    /// </summary>
    private void ConcludeUserOperationFailure()
    {
        // Clearing the stamp ends the guard at once, so the next push is applied unfiltered
        // instead of waiting out the five seconds.
        _lastUserOperationUtc = DateTime.MinValue;
        if (ConnectionState is ConnectionState.Connecting or ConnectionState.Disconnecting)
        {
            // Only transitional states fall back; a Connected or Error state is left as it is
            // while both busy flags are cleared.
            ConnectionState = ConnectionState.Disconnected;
        }
        IsConnecting = false;
        IsDisconnecting = false;
    }

    /// <summary>
    /// False when no user operation is recorded; otherwise true while less than five seconds have
    /// passed since the last Connect or Disconnect.
    /// </summary>
    private bool IsUserOperationGuardActive()
    {
        if (_lastUserOperationUtc == DateTime.MinValue)
            return false;
        return DateTime.UtcNow - _lastUserOperationUtc < UserOperationGuardWindow;
    }

    /// <summary>
    /// Only a Disconnected push is deferred, and only while the user's state is Connecting or
    /// Disconnecting; Connected, Error and the rest always go through.
    /// </summary>
    private static bool ShouldDeferPushState(ConnectionState currentUser, ConnectionState pushed)
    {
        return (currentUser is ConnectionState.Connecting or ConnectionState.Disconnecting)
            && pushed == ConnectionState.Disconnected;
    }

    /// <summary>
    /// SSE 状态推送入口：解析状态后交给 OnConnectionStateChanged 统一处理，再同步 Dashboard、等待器与注册状态。
    /// <para>
    /// 守卫语义见 <see cref="ShouldDeferPushState"/>：用户操作保护窗内若服务器推回 Disconnected，视作噪声忽略；
    /// 其余状态无条件通过。
    /// </para>
    /// </summary>
    private void OnStatusPushed(object? sender, StatusEventPayload? payload)
    {
        if (_isShutdown)
            return;

        // A null payload means the SSE stream dropped; the current state is kept until the
        // background service reconnects and pushes again.
        if (payload == null)
        {
            _logger?.LogDebug("[SSE] state push connection lost, waiting for background service to reconnect.");
            return;
        }

        ConnectionState mapped;
        try
        {
            // Case-insensitive parse, so "connected" maps to Connected; an unknown name throws,
            // and the whole frame is then dropped.
            mapped = Enum.Parse<ConnectionState>(payload.State, ignoreCase: true);
        }
        catch
        {
            _logger?.LogWarning("[SSE] cannot parse state={State}, ignoring this frame", payload.State);
            return;
        }

        try
        {
            // Forwarded from the calling thread before any UI dispatch; a failure is only logged
            // so that the UI update still runs.
            _trafficMonitorService.SetConnectionState(mapped);
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[SSE] failed to forward state to traffic monitor");
        }

        // A blank registration field is read as NotRegistered rather than left unmapped.
        var canonicalReg = string.IsNullOrWhiteSpace(payload.RegistrationStatus)
            ? NodeRegistrationStatus.NotRegistered
            : NodeRegistrationStatusMapper.FromWireString(payload.RegistrationStatus);

        // Order matters here: ErrorMessage is set first so the state handler's status text uses
        // it; the state is applied before the waiters are completed, so a resumed waiter sees the
        // new ConnectionState; registration comes last, so ApplyRegistrationStatus texts override
        // the generic status text.
        if (NeedsUiDispatch(out var ctx))
        {
            // ApplyRegistrationStatus 等 UI 属性副作用必须在 UI 线程执行
            ctx!.Post(_ =>
            {
                if (_isShutdown) return;
                ErrorMessage = payload.ErrorMessage;
                OnConnectionStateChanged(this, mapped);
                ApplyStatusPayloadToDashboard(payload);
                OnConnectionStatePushedFromSse(mapped);
                ApplyRegistrationStatus(canonicalReg, RegistrationChangeSource.External, payload.NodeId, payload.VirtualIp, payload.VirtualIpv6);
            }, null);
            return;
        }

        // Same sequence inline when already on the UI thread or when no context exists, as in
        // tests.
        ErrorMessage = payload.ErrorMessage;
        OnConnectionStateChanged(this, mapped);
        ApplyStatusPayloadToDashboard(payload);
        OnConnectionStatePushedFromSse(mapped);
        ApplyRegistrationStatus(canonicalReg, RegistrationChangeSource.External, payload.NodeId, payload.VirtualIp, payload.VirtualIpv6);
    }

    /// <summary>
    /// 把 SSE 推送的虚拟 IP / 接口名 / 连接时长等同步到 Dashboard；
    /// 未连接、待审批或被拒绝时清空连接信息。
    /// </summary>
    private void ApplyStatusPayloadToDashboard(StatusEventPayload p)
    {
        // Clears the dashboard connection details when the node is not connected or not approved,
        // otherwise copies the pushed node, address, interface and timing fields onto it.
        if (Dashboard == null) return;

        // Unlike OnStatusPushed, an unparseable state counts as Disconnected here, which clears
        // the dashboard details.
        var mapped = Enum.TryParse<ConnectionState>(p.State, ignoreCase: true, out var s)
            ? s
            : ConnectionState.Disconnected;

        var reg = NodeRegistrationStatusMapper.FromWireString(p.RegistrationStatus);
        // Pending or Rejected registration clears the details even when the connection state
        // itself says connected.
        if (mapped is ConnectionState.Disconnected
            or ConnectionState.Pending
            or ConnectionState.Deleted
            or ConnectionState.Disabled
            || reg == NodeRegistrationStatus.Pending
            || reg == NodeRegistrationStatus.Rejected)
        {
            Dashboard.ClearConnectionInfo();
            return;
        }

        Dashboard.SetAssignedConnectionInfo(p.NodeId, p.VirtualIp, p.VirtualIpv6, p.InterfaceName);
        Dashboard.UpdateConnectedSince(p.ConnectedSince);

        // Hostname and ServerUrl are overwritten only when the push carries a non-blank value, so
        // a sparse frame keeps the last known values.
        if (!string.IsNullOrWhiteSpace(p.Hostname))
            Dashboard.Hostname = p.Hostname;
        if (!string.IsNullOrWhiteSpace(p.ServerUrl))
            Dashboard.ServerUrl = p.ServerUrl;
    }

    /// <summary>
    /// 完成所有正在等待该状态的 WaitForConnectionStateAsync 等待器。
    /// 这里只遍历并 TrySetResult，不触发任何 UI 副作用。
    /// </summary>
    private void OnConnectionStatePushedFromSse(ConnectionState newState)
    {
        // Completes every waiter whose set contains the new state; TrySetResult tolerates waiters
        // already completed or cancelled by ShutdownAsync. Entries are left in place and removed
        // by each waiter's own finally.
        foreach (var kv in _stateWaiters)
        {
            if (kv.Value.Wanted.Contains(newState))
                kv.Value.Tcs.TrySetResult(true);
        }
    }

    /// <summary>
    /// User connect flow: check settings, make sure the service runs (elevated start on Windows
    /// without admin rights), register if needed, refresh state quickly, refuse a network mismatch,
    /// skip if already Connected or Disconnecting, post the connect with one automatic
    /// re-registration when the node token is missing, then wait up to 8 s for a Connecting or
    /// Connected push. Any exception becomes ErrorMessage and clears the busy flags.
    /// </summary>
    private async Task ExecuteConnectAsync()
    {
        // Guards callers that bypass CanExecute, such as auto-connect after approval, startup
        // auto-connect and PersistSettingsAndConnectAsync.
        if (IsConnecting || IsRegistering || IsWaitingForApproval) return;
        IsConnecting = true;
        var connectSw = Stopwatch.StartNew();
        // Starts the five-second guard window against stray Disconnected pushes.
        _lastUserOperationUtc = DateTime.UtcNow;

        try
        {
            Dashboard.ClearConnectionInfo();

            // With no server URL or network set, account mode sends an unregistered user to
            // network selection or login; otherwise the user goes to Settings. Setting
            // ErrorMessage also clears IsConnecting through OnErrorMessageChanged.
            if (string.IsNullOrWhiteSpace(RegisterServerUrl) || string.IsNullOrWhiteSpace(RegisterNetworkIdOrCode))
            {
                ErrorMessage = LocalizationService.Instance.T("Connect_MissingSettings");
                StatusText = LocalizationService.Instance.T("Settings_OpenToSetRequired");
                if (_accountSession != null && !IsRegistered)
                {
                    if (IsLoggedIn)
                        await NavigateToNetworkSelectionOrLoginAsync();
                    else
                        CurrentPage = NavigationPage.Login;
                }
                else
                {
                    CurrentPage = NavigationPage.Settings;
                }
                return;
            }

            if (!IsServiceRunning)
            {
                var needElevatedStart = false;
                // Only a Windows process without admin rights whose service is InstalledStopped
                // needs the elevated start; every other case goes straight to the API wait below.
                if (OperatingSystem.IsWindows() && !_elevationCoordinator.IsRunningAsAdmin())
                {
                    var status = await _serviceProcessManager.QueryServiceInstallStatusAsync(_shutdownCts.Token);
                    needElevatedStart = status == ServiceInstallStatus.InstalledStopped;
                }

                if (needElevatedStart)
                {
                    StatusText = LocalizationService.Instance.T("Service_Starting");
                    ErrorMessage = null;
                    // Scheduled task first, elevated relaunch second. The relaunch result has
                    // three values: true is success, null takes the cancelled message, and false
                    // takes LastStartError or the admin hint.
                    if (!await _elevationCoordinator.StartServiceViaScheduledTaskAsync(_shutdownCts.Token))
                    {
                        var relaunched = await _elevationCoordinator.RestartServiceElevatedAsync(_shutdownCts.Token);
                        if (relaunched != true)
                        {
                            IsServiceRunning = false;
                            if (relaunched == null)
                            {
                                var cancelledMessage = LocalizationService.Instance.T("Service_RestartCancelled");
                                ErrorMessage = cancelledMessage;
                                StatusText = LocalizationService.Instance.T("Service_Unavailable_Admin");
                                _notificationService.Show(cancelledMessage, NotificationType.Warning);
                            }
                            else
                            {
                                var failMsg = _serviceProcessManager.LastStartError ?? LocalizationService.Instance.T("Service_FailedToStart_AdminHint");
                                ErrorMessage = failMsg;
                                StatusText = LocalizationService.Instance.T("Service_Unavailable_Admin");
                                _notificationService.Show(failMsg, NotificationType.Error);
                            }
                            return;
                        }
                    }

                    IsServiceRunning = true;
                }

                // After an elevated start the API gets 30 s; otherwise 3 s, which is enough to
                // spot a service that is already up while IsServiceRunning is stale.
                var serviceReady = await WaitForLocalApiAsync(
                    needElevatedStart ? TimeSpan.FromSeconds(30) : TimeSpan.FromSeconds(3));
                if (serviceReady)
                {
                    IsServiceRunning = true;
                    _logger?.LogInformation("[Connect] IsServiceRunning=false but API reachable, correcting flag and continuing to connect");
                }
                else
                {
                    StatusText = LocalizationService.Instance.T("Service_Starting");
                    ErrorMessage = null;
                    // Fallback: start through the process manager, then allow the API up to 30 s
                    // to answer.
                    var startResult = await _serviceProcessManager.StartServiceAsync(_shutdownCts.Token);
                    IsServiceRunning = startResult;
                    if (!IsServiceRunning)
                    {
                        ErrorMessage = LocalizationService.Instance.T("Status_ServiceUnavailable");
                        StatusText = LocalizationService.Instance.T("Status_ServiceUnavailable");
                        return;
                    }

                    if (!await WaitForLocalApiAsync(TimeSpan.FromSeconds(30)))
                    {
                        ErrorMessage = LocalizationService.Instance.T("Status_ServiceUnavailable");
                        StatusText = LocalizationService.Instance.T("Status_ServiceUnavailable");
                        return;
                    }
                }
            }

            _logger?.LogInformation("[ConnectTiming][GUI] phase=service-check elapsedMs={Ms} (total {Total}ms)", connectSw.ElapsedMilliseconds, connectSw.ElapsedMilliseconds);

            // When unregistered, IsConnecting is lowered while registration runs. Rejected or
            // NotRegistered ends the attempt; Pending returns and leaves the rest to approval
            // polling, which can trigger AutoConnectAfterApprovalAsync; Authorized continues into
            // the connect.
            if (!IsRegistered)
            {
                StatusText = LocalizationService.Instance.T("Connect_Registering");
                ErrorMessage = null;
                IsConnecting = false;
                await ExecuteRegisterAsync();
                if (RegistrationState is NodeRegistrationStatus.Rejected or NodeRegistrationStatus.NotRegistered)
                {
                    // ??= keeps the more specific text ExecuteRegisterAsync may already have set.
                    ErrorMessage ??= LocalizationService.Instance.T("Connect_RegisterFailed");
                    ConcludeUserOperationFailure();
                    return;
                }
                if (RegistrationState == NodeRegistrationStatus.Pending)
                    return;
                IsConnecting = true;
                _logger?.LogInformation("[ConnectTiming][GUI] phase=register elapsedMs={Ms} (total {Total}ms)", connectSw.ElapsedMilliseconds, connectSw.ElapsedMilliseconds);
            }

            // Reads the current state and initialises the remote API before the Connected,
            // Disconnecting and mismatch checks below rely on them.
            await RefreshConnectionStateFastAsync();

            // Example: registered to network GUID A while the user entered GUID B; the connect is
            // refused instead of silently joining A.
            if (IsRegistered && IsRequestedNetworkMismatched(RegisterNetworkIdOrCode))
            {
                var mismatchMsg = LocalizationService.Instance.T("Connect_NetworkMismatch");
                ErrorMessage = mismatchMsg;
                StatusText = LocalizationService.Instance.T("Status_ConnectionFailed");
                IsConnecting = false;
                _notificationService.Show(mismatchMsg, NotificationType.Error);
                _logger?.LogWarning(
                    "[Connect] entered network ID/invite code {Requested} does not match registered network (known GUID={KnownGuid}), blocked",
                    RegisterNetworkIdOrCode, _knownRegisteredNetworkId);
                return;
            }

            // The service may have brought the tunnel up on its own; posting connect again is
            // skipped.
            if (ConnectionState == ConnectionState.Connected)
            {
                _logger?.LogInformation("[Connect] skipping /api/connect: state is already Connected (service may have brought it up first).");
                StatusText = LocalizationService.Instance.T("Status_Connected");
                return;
            }

            // Returns without posting while the service tears the interface down; IsConnecting
            // stays set because finally keeps it during transitional states.
            if (ConnectionState == ConnectionState.Disconnecting)
            {
                _logger?.LogInformation(
                    "[Connect] skipping /api/connect: service is tearing down the interface ({State}), waiting for next poll.",
                    ConnectionState);
                return;
            }

            StatusText = LocalizationService.Instance.T("Status_Connecting");
            ErrorMessage = null;

            var netIdOrCode = RegisterNetworkIdOrCode;
            // A GUID-shaped value is sent as the network id, anything else as an invite code;
            // PostConnectAsync fills exactly one of the two arguments.
            var isNetworkId = Guid.TryParse(netIdOrCode, out _);
            var result = await PostConnectAsync(netIdOrCode, isNetworkId);

            // Legacy registrations (created before the node-token mechanism was added) have no local token file,
            // so the service reports a missing node token. Auto-register once so the backend issues a fresh token,
            // then retry /api/connect — users should never need to know about node tokens themselves.
            if (result is { Success: false } && IsMissingNodeTokenError(result.Message))
            {
                _logger?.LogWarning("[Connect] service reports missing node token ({Msg}), auto re-registering once then retrying connect", result.Message);
                IsRegistered = false;
                IsConnecting = false;
                await ExecuteRegisterAsync();
                if (RegistrationState is NodeRegistrationStatus.Rejected or NodeRegistrationStatus.NotRegistered)
                {
                    ErrorMessage ??= LocalizationService.Instance.T("Connect_RegisterFailed");
                    ConcludeUserOperationFailure();
                    return;
                }
                if (RegistrationState == NodeRegistrationStatus.Pending)
                    return;
                IsConnecting = true;
                result = await PostConnectAsync(netIdOrCode, isNetworkId);
            }

            // The snapshot is applied before the success check, so a failed connect still shows
            // the state the service reported.
            if (result?.Snapshot != null)
                ApplyConnectionSnapshot(result.Snapshot);

            if (result is { Success: false })
            {
                ErrorMessage = result.Message ?? LocalizationService.Instance.T("Status_ConnectionFailed");
                StatusText = LocalizationService.Instance.T("Status_ConnectionFailed");
                ConcludeUserOperationFailure();
                return;
            }

            _logger?.LogInformation("[ConnectTiming][GUI] phase=api-connect elapsedMs={Ms} (total {Total}ms)", connectSw.ElapsedMilliseconds, connectSw.ElapsedMilliseconds);
            // Returns at once if already Connecting or Connected; a timeout is only logged and the
            // state is left to later pushes.
            await WaitForConnectionStateAsync(ConnectionState.Connecting, ConnectionState.Connected, TimeSpan.FromSeconds(8));
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
            StatusText = LocalizationService.Instance.T("Status_ConnectionFailed");
            ConcludeUserOperationFailure();
        }
        finally
        {
            _logger?.LogInformation("[ConnectTiming][GUI] phase=total elapsedMs={Ms}", connectSw.ElapsedMilliseconds);
            // While the state is still Connecting or Disconnecting the busy flag stays raised, so
            // the button remains disabled until a push resolves it.
            if (ConnectionState != ConnectionState.Connecting && ConnectionState != ConnectionState.Disconnecting)
                IsConnecting = false;
            // Reset on every exit path so the next connect is not treated as coming from login or
            // network selection.
            _connectEntryPoint = ConnectEntryPoint.Default;
        }
    }

    private Task<OperationResult?> PostConnectAsync(string netIdOrCode, bool isNetworkId)
    {
        // Exactly one of the invite code and the network id is non-null, chosen by isNetworkId.
        return _localApiService.ConnectAsync(RegisterServerUrl, isNetworkId ? null : netIdOrCode, isNetworkId ? netIdOrCode : null);
    }

    /// <summary>
    /// Detects the service's missing-token error by substring: two localized phrases compared
    /// ordinally, or "node token" ignoring case. Null or blank messages return false.
    /// </summary>
    private static bool IsMissingNodeTokenError(string? message)
    {
        if (string.IsNullOrWhiteSpace(message))
            return false;

        return message.Contains("节点令牌", StringComparison.Ordinal)
               || message.Contains("令牌未找到", StringComparison.Ordinal)
               || message.Contains("node token", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True only when the request clearly names a different network than the registered one.
    /// Example: registered GUID A and requested GUID B gives true; an unknown registered GUID gives
    /// false; code "abc" against session code "ABC" gives false because the comparison ignores
    /// case.
    /// </summary>
    private bool IsRequestedNetworkMismatched(string? requested)
    {
        var req = requested?.Trim();
        if (string.IsNullOrEmpty(req))
            return false;
        if (Guid.TryParse(req, out _))
            return !string.IsNullOrEmpty(_knownRegisteredNetworkId)
                   && !string.Equals(req, _knownRegisteredNetworkId, StringComparison.OrdinalIgnoreCase);
        return !string.IsNullOrEmpty(_sessionRegisteredNetworkCode)
               && !string.Equals(req, _sessionRegisteredNetworkCode, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 等待连接状态进入 expectations 中的任意一个状态，最长等待其中最大的超时时长。
    /// 由状态推送经 <see cref="OnConnectionStatePushedFromSse"/> 唤醒；超时或关机取消时直接返回。
    /// </summary>
    private async Task WaitForConnectionStateAsync(params (ConnectionState expectedState, TimeSpan timeout)[] expectations)
    {
        // With no expectations, or after shutdown, there is nothing to wait for.
        if (expectations.Length == 0 || _isShutdown) return;
        var wanted = new HashSet<ConnectionState>(expectations.Select(e => e.expectedState));
        var sw = Stopwatch.StartNew();

        // No wait is needed when the current state is already one of the wanted ones.
        if (wanted.Contains(ConnectionState))
            return;

        // RunContinuationsAsynchronously keeps TrySetResult in OnConnectionStatePushedFromSse from
        // running this waiter's continuation inline inside the push handler.
        var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var waiterId = Guid.NewGuid().ToString("N");
        _stateWaiters[waiterId] = new StateWaiterEntry(wanted, tcs);
        try
        {
            // The longest timeout wins: (Connecting, 8 s) and (Connected, 8 s) give 8 s; the time
            // spent on setup is subtracted and clamped at zero.
            var maxTimeout = TimeSpan.FromTicks(expectations.Max(e => e.timeout.Ticks));
            var remaining = maxTimeout - sw.Elapsed;
            if (remaining < TimeSpan.Zero) remaining = TimeSpan.Zero;
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(_shutdownCts.Token);
            cts.CancelAfter(remaining);

            // The delay ends by its own time or by shutdown cancellation; Task.WhenAny does not
            // throw for a cancelled task, so both cases fall through to the timeout log.
            // ConfigureAwait(false) is acceptable because no bound property is written after this
            // point.
            var winner = await Task.WhenAny(tcs.Task, Task.Delay(remaining, cts.Token)).ConfigureAwait(false);
            if (winner == tcs.Task)
            {
                // 达成：取消延时任务
                cts.Cancel();
                // Awaiting the completed task surfaces a cancellation from ShutdownAsync, which is
                // swallowed here.
                try { await tcs.Task.ConfigureAwait(false); }
                catch { /* 取消路径被忽略 */ }
                return;
            }

            _logger?.LogDebug("[WaitForConnectionState] timed out after {Timeout}ms waiting for state {Wanted} (current {Current})",
                (int)maxTimeout.TotalMilliseconds,
                string.Join(",", wanted),
                ConnectionState);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Always removed, on success, timeout or cancellation, so entries never pile up.
            _stateWaiters.TryRemove(waiterId, out _);
        }
    }

    /// <summary>两个目标状态共用同一超时的简便重载。</summary>
    private Task WaitForConnectionStateAsync(
        ConnectionState desired1,
        ConnectionState desired2,
        TimeSpan timeout) => WaitForConnectionStateAsync((desired1, timeout), (desired2, timeout));

    /// <summary>
    /// User disconnect: posts the disconnect, applies any returned snapshot and waits up to 8 s for
    /// Disconnecting or Disconnected. It stamps the same guard as connect, so a stray push cannot
    /// flip the UI back mid-operation.
    /// </summary>
    private async Task ExecuteDisconnectAsync()
    {
        if (IsConnecting || IsDisconnecting) return;
        IsDisconnecting = true;
        _lastUserOperationUtc = DateTime.UtcNow;

        try
        {
            StatusText = LocalizationService.Instance.T("Status_Disconnecting");
            var result = await _localApiService.DisconnectAsync();
            if (result?.Snapshot != null)
                ApplyConnectionSnapshot(result.Snapshot);
            await WaitForConnectionStateAsync(ConnectionState.Disconnecting, ConnectionState.Disconnected, TimeSpan.FromSeconds(8));
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
            ConcludeUserOperationFailure();
        }
        finally
        {
            // As in connect, the busy flag stays up while the state is transitional, so a push
            // must finish the disconnect before the button is enabled again.
            if (ConnectionState != ConnectionState.Connecting && ConnectionState != ConnectionState.Disconnecting)
                IsDisconnecting = false;
        }
    }

    private async Task ExecuteRefreshAsync()
    {
        // A second refresh request while one is running returns at once; the finally block clears
        // the flag even when RefreshAllAsync throws.
        if (IsRefreshing) return;
        IsRefreshing = true;
        try { await RefreshAllAsync(); }
        finally { IsRefreshing = false; }
    }

    /// <summary>
    /// Applies a service snapshot as authoritative; unlike OnConnectionStateChanged it ignores the
    /// user-operation guard. Optional overrides supply the NodeId and VirtualIp from a register
    /// response. ErrorMessage is written before the flags are recomputed, so the IsConnecting reset
    /// done by OnErrorMessageChanged is replaced by the mapped value.
    /// </summary>
    private void ApplyConnectionSnapshot(ConnectionStatusInfo snapshot, string? overrideNodeId = null, string? overrideVirtualIp = null)
    {
        if (snapshot == null) return;
        ConnectionState = snapshot.State;
        IsConnected = snapshot.State == ConnectionState.Connected;
        ErrorMessage = snapshot.ErrorMessage;
        var (flagConnecting, flagDisconnecting) = ConnectionStatusPresenter.MapTransitionFlags(
            snapshot.State, IsWaitingForApproval, RegistrationState);
        IsConnecting = flagConnecting;
        IsDisconnecting = flagDisconnecting;

        StatusText = ConnectionStatusPresenter.MapStatusText(snapshot.State, snapshot.ErrorMessage);

        var snapReg = string.IsNullOrWhiteSpace(snapshot.RegistrationStatus)
            ? NodeRegistrationStatus.NotRegistered
            : NodeRegistrationStatusMapper.FromWireString(snapshot.RegistrationStatus);
        // Registration is only re-applied on a difference, so the Pending and Authorized branches
        // of ApplyRegistrationStatus do not run again for an unchanged state.
        if (snapReg != RegistrationState)
        {
            ApplyRegistrationStatus(snapReg, RegistrationChangeSource.External);
        }

        ConnectionStatusPresenter.ApplyToDashboard(Dashboard, snapshot, snapReg, overrideNodeId, overrideVirtualIp);

        // Deleted and Disabled also empty the peer and node lists here, while
        // OnConnectionStateChanged clears them only on Disconnected.
        if (snapshot.State == ConnectionState.Disconnected
            || snapshot.State == ConnectionState.Deleted
            || snapshot.State == ConnectionState.Disabled)
        {
            Peers.Clear();
            Nodes.Clear();
        }
        if (snapshot.State == ConnectionState.Connected && !IsServiceRunning)
            IsServiceRunning = true;
    }

    /// <summary>
    /// 连接前的快速状态刷新：初始化远端 API，只拉取连接/注册状态并更新 Dashboard，
    /// 不拉取对端、节点等数据；Connecting 持续超过阈值时提示连接超时。
    /// </summary>
    private async Task RefreshConnectionStateFastAsync()
    {
        // Lightweight version of RefreshAllAsync used just before connecting: it skips dashboard,
        // peers, nodes and node-info, and only logs its failures.
        var sw = Stopwatch.StartNew();
        try
        {
            IsApiAvailable = _localApiService.IsApiAvailable;

            try
            {
                var serverInfo = await _localApiService.GetServerConnectionInfoAsync();
                // The remote API is initialised only with both a URL and a token; otherwise it is
                // reset, so approval polling falls back to the local status endpoint.
                if (serverInfo != null && !string.IsNullOrWhiteSpace(serverInfo.ServerUrl) && !string.IsNullOrWhiteSpace(serverInfo.NodeToken))
                {
                    _remoteApiService.Initialize(serverInfo.ServerUrl, serverInfo.NodeToken);
                }
                else
                {
                    _remoteApiService.Reset();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[ConnectFastRefresh] RemoteApiService initialization failed (local service temporarily unreachable), staying in fallback mode");
            }

            var status = await _localApiService.GetStatusAsync();
            // A null status means the local API is busy; the current state is kept rather than
            // reset.
            if (status == null)
            {
                _logger?.LogDebug("[ConnectFastRefresh] GetStatusAsync returned null (local API busy/unreachable), keeping current state");
                return;
            }

            ErrorMessage = status.ErrorMessage;
            ConnectionState = status.State;
            IsConnected = status.State == ConnectionState.Connected;

            var (flagConnecting, flagDisconnecting) = ConnectionStatusPresenter.MapTransitionFlags(
                status.State, IsWaitingForApproval, RegistrationState);
            IsConnecting = flagConnecting;
            IsDisconnecting = flagDisconnecting;

            StatusText = ConnectionStatusPresenter.MapStatusText(status.State, status.ErrorMessage);

            if (status.State == ConnectionState.Connecting)
            {
                // Example: Connecting since 10:00:00 and now 10:02:01 gives 121 s > 120 s, so the
                // status bar shows the connecting-timeout text.
                if (_connectingSinceUtc is { } since && DateTime.UtcNow - since > ConnectingWatchdogThreshold)
                {
                    StatusText = LocalizationService.Instance.T("Status_ConnectingTimeout");
                }
            }

            var registrationStatus = string.IsNullOrWhiteSpace(status.RegistrationStatus)
                ? NodeRegistrationStatus.NotRegistered
                : NodeRegistrationStatusMapper.FromWireString(status.RegistrationStatus);

            ConnectionStatusPresenter.ApplyToDashboard(Dashboard, status, registrationStatus);
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[ConnectFastRefresh] failed, continuing with current state");
        }
        finally
        {
            sw.Stop();
            _logger?.LogInformation("[ConnectTiming][GUI] phase=fast-refresh elapsedMs={Ms}", sw.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// Full refresh: remote API setup, status, dashboard, peers, peer and node lists, then
    /// node-info and registration. Each later step has its own try, so one failing call does not
    /// stop the others. Only a throw from GetStatusAsync or the status mapping reaches the outer
    /// catch, which marks the API unavailable. All four commands are re-queried on every exit
    /// except the early return on a null status.
    /// </summary>
    private async Task RefreshAllAsync()
    {
        try
        {
            IsApiAvailable = _localApiService.IsApiAvailable;

            try
            {
                var serverInfo = await _localApiService.GetServerConnectionInfoAsync();
                if (serverInfo != null && !string.IsNullOrWhiteSpace(serverInfo.ServerUrl) && !string.IsNullOrWhiteSpace(serverInfo.NodeToken))
                {
                    _remoteApiService.Initialize(serverInfo.ServerUrl, serverInfo.NodeToken);
                }
                else
                {
                    _remoteApiService.Reset();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[RefreshAllAsync] RemoteApiService initialization failed (local service temporarily unreachable), staying in fallback mode");
            }

            var status = await _localApiService.GetStatusAsync();
            if (status == null)
            {
                _logger?.LogDebug("[RefreshAllAsync] GetStatusAsync returned null (local API busy/unreachable), keeping current state");
                return;
            }
            ErrorMessage = status.ErrorMessage;
            ConnectionState = status.State;
            IsConnected = status.State == ConnectionState.Connected;

            var (flagConnecting, flagDisconnecting) = ConnectionStatusPresenter.MapTransitionFlags(
                status.State, IsWaitingForApproval, RegistrationState);
            IsConnecting = flagConnecting;
            IsDisconnecting = flagDisconnecting;

            StatusText = ConnectionStatusPresenter.MapStatusText(status.State, status.ErrorMessage);

            if (status.State == ConnectionState.Connecting)
            {
                if (_connectingSinceUtc is { } since && DateTime.UtcNow - since > ConnectingWatchdogThreshold)
                {
                    _logger?.LogWarning("[ConnectingWatchdog] Connecting has lasted {ElapsedSec}s without completing, server state machine may be stuck, prompting user to reconnect",
                        (int)(DateTime.UtcNow - since).TotalSeconds);
                    StatusText = LocalizationService.Instance.T("Status_ConnectingTimeout");
                }
            }

            var registrationStatus = string.IsNullOrWhiteSpace(status.RegistrationStatus)
                ? NodeRegistrationStatus.NotRegistered
                : NodeRegistrationStatusMapper.FromWireString(status.RegistrationStatus);
            ConnectionStatusPresenter.ApplyToDashboard(Dashboard, status, registrationStatus);

            try
            {
                var dashboard = await _localApiService.GetDashboardAsync();
                Dashboard.UpdateDashboard(dashboard);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[RefreshAllAsync] GetDashboardAsync failed");
            }

            try
            {
                var peers = await _localApiService.GetPeersAsync();
                Dashboard.UpdatePeers(peers);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[RefreshAllAsync] GetPeersAsync failed");
            }

            try
            {
                // A Disconnected node has no peers or nodes to show, so the lists are cleared
                // instead of fetched.
                if (status.State == ConnectionState.Disconnected)
                {
                    Peers.Clear();
                    Nodes.Clear();
                }
                else
                {
                    await Peers.RefreshAsync();
                    await Nodes.RefreshAsync();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[RefreshAllAsync] Peers/Nodes refresh failed");
            }

            try
            {
                var nodeInfo = await _localApiService.GetNodeInfoAsync();
                // Trimmed, or null when blank, so IsRequestedNetworkMismatched compares against
                // the clean GUID.
                _knownRegisteredNetworkId = !string.IsNullOrWhiteSpace(nodeInfo.NetworkId)
                    ? nodeInfo.NetworkId.Trim()
                    : null;

                // Pending 状态视为"已提交注册"：服务端尚未分配 NodeId/VirtualIp 时也要让 UI 识别出待审批状态。
                var isPendingRegistration = string.Equals(
                    nodeInfo.RegistrationStatus, "Pending", StringComparison.OrdinalIgnoreCase);

                // 半注册：本地仅有残留的 NodeId 但 NodeToken 缺失时，无法用 token 连接，不能显示为"已注册"
                var hasNodeToken = nodeInfo.HasNodeToken ?? true;
                // Example: NodeId "n1", token present, VirtualIp empty and status not Pending
                // gives false, so the next connect registers again.
                IsRegistered = (!string.IsNullOrEmpty(nodeInfo.NodeId) && hasNodeToken && !string.IsNullOrEmpty(nodeInfo.VirtualIp))
                               || isPendingRegistration;
                if (!hasNodeToken && !string.IsNullOrEmpty(nodeInfo.NodeId))
                {
                    // 本地 token 文件缺失：视为未注册，连接按钮会走 register 分支触发重新注册。
                    _logger?.LogWarning("[RefreshAllAsync] local node token missing (NodeId={NodeId}, VirtualIp={Vip}) — treat as unregistered, connect will re-register",
                        nodeInfo.NodeId, nodeInfo.VirtualIp);
                }

                // 本地服务器地址/网络 ID 为空时，用 node-info 返回的值回填（不覆盖用户已经填好的值），随后持久化。
                var fillUrl = string.IsNullOrWhiteSpace(RegisterServerUrl) && !string.IsNullOrWhiteSpace(nodeInfo.ServerUrl);
                var fillNet = string.IsNullOrWhiteSpace(RegisterNetworkIdOrCode) && !string.IsNullOrWhiteSpace(nodeInfo.NetworkId);
                var needInfoBackfill = fillUrl || fillNet;
                if (needInfoBackfill)
                {
                    _logger?.LogInformation(
                        "[RefreshAllAsync] local registration info missing, backfilling from server node-info: ServerUrl={Url} (filled={FillUrl}), NetworkId={Net} (filled={FillNet})",
                        nodeInfo.ServerUrl, fillUrl,
                        nodeInfo.NetworkId, fillNet);
                    if (fillUrl)
                    {
                        RegisterServerUrl = nodeInfo.ServerUrl;
                        _guiSettings.RegisterServerUrl = nodeInfo.ServerUrl;
                    }
                    if (fillNet)
                    {
                        RegisterNetworkIdOrCode = nodeInfo.NetworkId;
                        _guiSettings.RegisterNetworkIdOrCode = nodeInfo.NetworkId;
                    }
                    // 持久化一次，避免下一次启动又要重新回填
                    try { await _guiSettings.SaveAsync(); }
                    catch (Exception ex)
                    {
                        _logger?.LogDebug(ex, "[RefreshAllAsync] failed to persist backfilled registration info (retry next round)");
                    }
                }

                // 半注册残留：NodeId 非空但未被视为已注册，下一次连接会走 register 分支重新注册。
                if (!IsRegistered &&
                    !string.IsNullOrEmpty(nodeInfo.NodeId) &&
                    !isPendingRegistration)
                {
                    _logger?.LogWarning("[HalfReg] detected partial registration residue: NodeId={NodeId} non-empty but VirtualIp empty, 将强制重走 register 分支重新注册到控制平面",
                        nodeInfo.NodeId);
                }
                // When the mapped status equals RegistrationState and is neither Authorized nor
                // Pending, ApplyRegistrationStatus returns early and the IsRegistered value
                // computed above stays; otherwise its branches may overwrite it.
                SyncRegistrationStateFromNodeInfo(nodeInfo.RegistrationStatus);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[RefreshAllAsync] GetNodeInfoAsync failed (service temporarily unreachable), keeping current IsRegistered value");
            }
        }
        catch (Exception ex)
        {
            // Reached when the status call itself fails, so the service is shown as unavailable.
            IsApiAvailable = false;
            StatusText = LocalizationService.Instance.T("Status_ServiceUnavailable");

            // Without this fallback a failed refresh during a transition would leave the connect
            // and disconnect buttons disabled.
            if (ConnectionState == ConnectionState.Connecting || ConnectionState == ConnectionState.Disconnecting)
            {
                _logger?.LogWarning(
                    "[RefreshAllAsync] local service unreachable but state stuck at {State}, forcing fallback to Disconnected (otherwise the button stays stuck)",
                    ConnectionState);
                ConnectionState = ConnectionState.Disconnected;
                IsConnected = false;
                IsConnecting = false;
                IsDisconnecting = false;
            }

            _logger?.LogDebug(ex, "[RefreshAllAsync] outer catch: refresh failed");
        }

        // Run after both success and failure so the buttons always reflect the final flags.
        ConnectCommand.NotifyCanExecuteChanged();
        DisconnectCommand.NotifyCanExecuteChanged();
        RegisterCommand.NotifyCanExecuteChanged();
        UnregisterCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Rejects xUnit's synchronization context so tests run handlers inline instead of posting to a
    /// context that may never pump.
    /// </summary>
    private static SynchronizationContext? CaptureUiSyncContext(SynchronizationContext? current)
    {
        if (current is null)
            return null;

        var typeName = current.GetType().FullName;
        if (typeName != null && typeName.StartsWith("Xunit.", StringComparison.Ordinal))
            return null;

        return current;
    }

    /// <summary>
    /// Captures at most once; a call from a thread without a usable context leaves both fields
    /// unset, so a later call can still capture.
    /// </summary>
    private void CaptureUiContextIfNeeded()
    {
        if (_uiContext == null)
        {
            var captured = CaptureUiSyncContext(SynchronizationContext.Current);
            if (captured != null)
            {
                _uiContext = captured;
                _uiThreadId = Environment.CurrentManagedThreadId;
            }
        }
    }

    /// <summary>
    /// Returns false when no context is known (handlers then run inline) or when on the recorded UI
    /// thread; otherwise true unless the current context is the target itself. Example: a
    /// System.Timers tick on a pool thread has a different thread id and a null current context, so
    /// it must post.
    /// </summary>
    private bool NeedsUiDispatch(out SynchronizationContext? ctx)
    {
        ctx = _uiContext ?? _approvalSyncContext;
        if (ctx == null)
            return false;

        if (_uiThreadId > 0 && Environment.CurrentManagedThreadId == _uiThreadId)
            return false;

        return !ReferenceEquals(SynchronizationContext.Current, ctx);
    }

    public bool IsDisconnected => ConnectionState == ConnectionState.Disconnected;

    /// <summary>
    /// Visible in every state except Connecting and Connected, and also while awaiting approval, so
    /// the user still sees a connect button during a pending registration.
    /// </summary>
    public bool IsConnectButtonVisible =>
        ConnectionState is not (ConnectionState.Connecting or ConnectionState.Connected) || IsWaitingForApproval;

    public bool IsDisconnectButtonVisible =>
        ConnectionState is ConnectionState.Connecting or ConnectionState.Connected;

    public string ServiceStatusText
    {
        get
        {
            // Priority: running beats initializing beats stopped; the partial change hooks below
            // raise this whenever one of those inputs changes.
            if (IsServiceRunning)
                return LocalizationService.Instance.Service_Running;
            if (IsInitializing)
                return LocalizationService.Instance.Service_Starting;
            return LocalizationService.Instance.Service_Stopped;
        }
    }

    /// <summary>
    /// Unlike NeedsUiDispatch, only the context reference is compared here, not the thread id.
    /// </summary>
    private void OnLanguageChanged(object? sender, string e)
    {
        if (_isShutdown) return;

        var ctx = _uiContext ?? _approvalSyncContext;
        if (ctx != null && !ReferenceEquals(SynchronizationContext.Current, ctx))
        {
            ctx.Post(_ => ApplyLanguageChanged(), null);
            return;
        }

        ApplyLanguageChanged();
    }

    private void ApplyLanguageChanged()
    {
        if (_isShutdown) return;

        // Re-translates the status text from the current state, because StatusText holds an
        // already-localized string.
        StatusText = ConnectionStatusPresenter.MapStatusText(ConnectionState, ErrorMessage);
        OnPropertyChanged(nameof(ServiceStatusText));
        OnPropertyChanged(nameof(ServiceStatusTooltip));
        try
        {
            RebuildCommandPalette();
        }
        catch (NullReferenceException)
        {
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[ShellViewModel] RebuildCommandPalette failed");
        }
    }

    public string ServiceStatusTooltip => IsServiceRunning
        ? LocalizationService.Instance.Service_StatusTip_Running
        : LocalizationService.Instance.Service_StatusTip_Stopped;

    public bool IsPaletteEmpty => FilteredCommands.Count == 0;

    public DashboardViewModel Dashboard { get; }
    public PeersViewModel Peers { get; }
    public NodesViewModel Nodes { get; }
    public DnsViewModel Dns { get; }
    public TrafficViewModel Traffic { get; }
    public LogsViewModel Logs { get; }
    public AclViewModel Acl { get; }
    public ConfigViewModel Config { get; }
    public DiagnosticsViewModel Diagnostics { get; }
    public NetworkCheckViewModel NetworkCheck { get; }
    public AiAssistantViewModel AiAssistant { get; }
    public SettingsViewModel Settings { get; }
    public LoginViewModel Login { get; }
    public NetworkSelectionViewModel NetworkSelection { get; }
    public INotificationService Notifications => _notificationService;

    /// <summary>
    /// Optional dependencies allow hosts and tests to omit account, login, assistant, subscription
    /// and elevation support. Fields and subscriptions are set up before the commands, and
    /// InitializeCommands runs last because the palette entries wrap those commands. No service
    /// call is made here; that work starts in InitializeAsync.
    /// </summary>
    public ShellViewModel(
        ILocalApiService localApiService,
        ITrafficMonitorService trafficMonitorService,
        IServiceProcessManager serviceProcessManager,
        INotificationService notificationService,
        IGuiSettingsService guiSettings,
        RemoteApiService remoteApiService,
        DashboardViewModel dashboard,
        PeersViewModel peers,
        NodesViewModel nodes,
        DnsViewModel dns,
        TrafficViewModel traffic,
        LogsViewModel logs,
        AclViewModel acl,
        ConfigViewModel config,
        DiagnosticsViewModel diagnostics,
        SettingsViewModel settings,
        ISystemServiceController? systemServiceController = null,
        StatusSubscriptionService? statusSubscription = null,
        ILogger<ShellViewModel>? logger = null,
        IAccountSessionService? accountSession = null,
        LoginViewModel? login = null,
        NetworkSelectionViewModel? networkSelection = null,
        NetworkCheckViewModel? networkCheck = null,
        AiAssistantViewModel? aiAssistant = null,
        IServiceElevationCoordinator? elevationCoordinator = null)
    {
        _localApiService = localApiService;
        _trafficMonitorService = trafficMonitorService;
        _serviceProcessManager = serviceProcessManager;
        _notificationService = notificationService;
        _guiSettings = guiSettings;
        _remoteApiService = remoteApiService;
        _statusSubscription = statusSubscription;
        _accountSession = accountSession;
        _logger = logger;
        // Without an injected coordinator a Windows one is built from the same process manager and
        // local API.
        _elevationCoordinator = elevationCoordinator ?? new WindowsServiceElevationCoordinator(serviceProcessManager, localApiService);

        // If construction runs on the UI thread its context is captured now; _approvalSyncContext
        // keeps a copy as the fallback target for later posts.
        CaptureUiContextIfNeeded();
        _approvalSyncContext = _uiContext;

        Dashboard = dashboard;
        Peers = peers;
        Nodes = nodes;
        Dns = dns;
        Traffic = traffic;
        Logs = logs;
        Acl = acl;
        Config = config;
        Diagnostics = diagnostics;
        // Optional view models are stored even when null; Login, NetworkSelection and AiAssistant
        // are null-checked before every use in this class.
        NetworkCheck = networkCheck!;

        AiAssistant = aiAssistant!;
        if (AiAssistant != null)
        {
            // Fire-and-forget initialization of the assistant.
            _ = AiAssistant.InitializeCommand.ExecuteAsync(null);
        }

        Settings = settings;

        Login = login!;
        NetworkSelection = networkSelection!;
        if (Login != null)
        {
            Login.LoginSucceeded += OnLoginSucceeded;
            Login.JoinRequested += OnLoginJoinRequested;
        }

        if (NetworkSelection != null)
        {
            NetworkSelection.NetworkSelected += OnNetworkSelected;
        }

        if (_accountSession != null)
        {
            _accountSession.SessionChanged += OnAccountSessionChanged;
            // Backing fields are written directly, so no change notification fires before bindings
            // exist.
            _isLoggedIn = _accountSession.IsLoggedIn;
            _currentAccountEmail = _accountSession.CurrentSession?.User.Email ?? string.Empty;
        }

        Settings.AccountLoginRequested += OnAccountLoginRequested;
        Settings.NetworkSwitchRequested += OnNetworkSwitchRequested;
        Settings.NetworkSelectionRequested += OnNetworkSelectionRequested;

        // 语言切换时：刷新顶栏状态 + 重建命令面板（静态命令按当前语言重新生成）。
        LocalizationService.Instance.LanguageChanged += OnLanguageChanged;

        Settings.UnregisterCompleted += OnSettingsUnregisterCompleted;
        Settings.SetSystemServiceController(systemServiceController);
        // Initial register settings are also read into backing fields, which keeps
        // OnGuiSettingsChanged from reacting during construction.
        _registerServerUrl = _guiSettings.RegisterServerUrl;
        _registerNetworkIdOrCode = _guiSettings.RegisterNetworkIdOrCode;

        // 监听跨 ViewModel 的 GuiSettings 变更，
        // 将其同步回 Shell 自身的 RegisterServerUrl / RegisterNetworkIdOrCode。
        _guiSettings.SettingsChanged += OnGuiSettingsChanged;

        StatusText = LocalizationService.Instance.T("Status_Disconnected");
        // Each predicate lists every flag that blocks the command; the NotifyCanExecuteChangedFor
        // attributes on those flags re-query it when one changes.
        ConnectCommand = new AsyncRelayCommand(
            ExecuteConnectAsync,
            () => !IsInitializing && !IsConnecting && !IsDisconnecting && !IsConnected && !IsWaitingForApproval && !IsRegistering);
        DisconnectCommand = new AsyncRelayCommand(
            ExecuteDisconnectAsync,
            () => !IsInitializing && !IsConnecting && !IsDisconnecting && IsConnected);
        RefreshCommand = new AsyncRelayCommand(
            ExecuteRefreshAsync,
            () => !IsRefreshing);
        RegisterCommand = new AsyncRelayCommand(
            ExecuteRegisterAsync,
            () => !IsConnecting && !IsRegistering && !IsWaitingForApproval);
        UnregisterCommand = new AsyncRelayCommand(
            ExecuteUnregisterAsync,
            () => IsConnected && !IsConnecting && !IsUnregistering);
        RestartServiceCommand = new AsyncRelayCommand(
            ExecuteRestartServiceAsync,
            () => !IsInitializing && !IsRestartingService);
        NavigateCommand = new RelayCommand<object>(ExecuteNavigate);
        ToggleSidebarCommand = new RelayCommand(() => IsSidebarCollapsed = !IsSidebarCollapsed);
        ToggleCommandPaletteCommand = new RelayCommand(() => IsCommandPaletteOpen = !IsCommandPaletteOpen);
        ToggleNotificationsCommand = new RelayCommand(() => IsNotificationPanelOpen = !IsNotificationPanelOpen);
        ToggleThemeCommand = new RelayCommand(() => IsDarkTheme = !IsDarkTheme);
        ClearErrorMessageCommand = new RelayCommand(() => ErrorMessage = null);
        // Blank text is ignored, so the command cannot clear a shown message.
        ShowInfoCommand = new RelayCommand<string>(msg =>
        {
            if (!string.IsNullOrWhiteSpace(msg))
            {
                InfoMessage = msg;
            }
        });

        // Drives HasUnreadNotifications; ShutdownAsync detaches it.
        _notificationService.Notifications.CollectionChanged += OnNotificationsChanged;
        InitializeCommands();
    }

    private void OnGuiSettingsChanged(object? sender, EventArgs e)
    {
        if (_isShutdown) return;

        // Ordinal comparison assigns only on a real change, so an unrelated settings change raises
        // no RegisterServerUrl or RegisterNetworkIdOrCode notification.
        if (!string.Equals(RegisterServerUrl, _guiSettings.RegisterServerUrl, StringComparison.Ordinal))
            RegisterServerUrl = _guiSettings.RegisterServerUrl;
        if (!string.Equals(RegisterNetworkIdOrCode, _guiSettings.RegisterNetworkIdOrCode, StringComparison.Ordinal))
            RegisterNetworkIdOrCode = _guiSettings.RegisterNetworkIdOrCode;

        // 服务器地址/邀请码可能刚被更新，让连接按钮立即重新计算可用性
        ConnectCommand.NotifyCanExecuteChanged();
    }

    private static string T(string key) => LocalizationService.Instance.T(key);

    public IAsyncRelayCommand ConnectCommand { get; }
    public IAsyncRelayCommand DisconnectCommand { get; }
    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand RegisterCommand { get; }
    public IAsyncRelayCommand UnregisterCommand { get; }
    public IAsyncRelayCommand RestartServiceCommand { get; }
    public ICommand NavigateCommand { get; }
    public ICommand ToggleSidebarCommand { get; }
    public ICommand ToggleCommandPaletteCommand { get; }
    public ICommand ToggleNotificationsCommand { get; }
    public IRelayCommand ToggleThemeCommand { get; }
    public IRelayCommand ClearErrorMessageCommand { get; }
    public IRelayCommand<string?> ShowInfoCommand { get; }

    /// <summary>
    /// Raised when the theme is switched (dark/light). The View subscribes to this
    /// to load the corresponding theme ResourceDictionary.
    /// </summary>
    public event EventHandler<bool>? ThemeChanged;

    /// <summary>
    /// 持久化主题偏好，下次启动自动恢复。
    /// </summary>
    private async Task SaveThemePreferenceAsync()
    {
        // Persistence failures are dropped; the theme still applies for the current session.
        try { await _guiSettings.SaveAsync().ConfigureAwait(false); }
        catch { /* ignore persist failures */ }
    }

    private void OnNotificationsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isShutdown) return;
        // Treats any notification in the list as unread.
        HasUnreadNotifications = _notificationService.Notifications.Count > 0;
    }

    /// <summary>
    /// "解除注册"完成回调：有快照时按快照同步 Shell 与 Dashboard，否则清空注册/连接状态并全量刷新。
    /// </summary>
    private void OnSettingsUnregisterCompleted(object? sender, UnregisterCompletedEventArgs e)
    {
        // Unregister done from Settings. A snapshot from the service is authoritative; without
        // one, registration and busy state are cleared by hand and a full refresh is started
        // without awaiting it. IsRegistered is forced false afterwards in both branches,
        // overriding whatever the snapshot path set.
        if (_isShutdown) return;
        try
        {
            _logger?.LogInformation("[UnregisterCompleted] unregistration completion callback received, syncing shell state and dashboard");
            if (e?.Result?.Snapshot is { } snap)
                ApplyConnectionSnapshot(snap);
            else
            {
                IsConnecting = false;
                IsDisconnecting = false;
                IsWaitingForApproval = false;
                RegistrationState = NodeRegistrationStatus.NotRegistered;
                RegistrationMessage = string.Empty;
                ErrorMessage = null;
                Dashboard.ClearConnectionInfo();
                RefreshAllAsync();
            }
            IsRegistered = false;
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[UnregisterCompleted] exception while syncing shell state");
        }
    }

    /// <summary>
    /// Restores a saved login; any failure counts as logged out instead of blocking initialisation.
    /// </summary>
    private async Task RestoreAccountSessionAsync()
    {
        if (_accountSession == null)
            return;

        try
        {
            var session = await _accountSession.TryRestoreSessionAsync();
            IsLoggedIn = session != null;
            CurrentAccountEmail = session?.User.Email ?? string.Empty;
            _logger?.LogInformation("[Auth] account session restore result: IsLoggedIn={IsLoggedIn}", IsLoggedIn);
        }
        catch (Exception ex)
        {
            IsLoggedIn = false;
            CurrentAccountEmail = string.Empty;
            _logger?.LogWarning(ex, "[Auth] failed to restore account session, treating as logged out");
        }
    }

    /// <summary>
    /// Session changes may arrive off the UI thread, so the handler posts itself first. A logout
    /// while unregistered leads straight to the Login page, since nothing can connect without
    /// registration.
    /// </summary>
    private void OnAccountSessionChanged(object? sender, EventArgs e)
    {
        if (_isShutdown) return;
        if (NeedsUiDispatch(out var ctx))
        {
            ctx!.Post(_ => OnAccountSessionChanged(sender, e), null);
            return;
        }
        if (_accountSession == null)
            return;
        IsLoggedIn = _accountSession.IsLoggedIn;
        CurrentAccountEmail = _accountSession.CurrentSession?.User.Email ?? string.Empty;
        if (!IsLoggedIn && !IsRegistered)
        {
            CurrentPage = NavigationPage.Login;
        }
    }

    private void OnAccountLoginRequested(object? sender, EventArgs e)
    {
        CurrentPage = NavigationPage.Login;
    }

    /// <summary>
    /// A network switch from Settings is a plain connect with the already-updated settings, so the
    /// entry point is reset to Default.
    /// </summary>
    private void OnNetworkSwitchRequested(object? sender, EventArgs e)
    {
        _connectEntryPoint = ConnectEntryPoint.Default;
        _ = PersistSettingsAndConnectAsync();
    }

    private async void OnNetworkSelectionRequested(object? sender, EventArgs e)
    {
        try
        {
            if (_isShutdown)
                return;
            await NavigateToNetworkSelectionOrLoginAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Auth] OnNetworkSelectionRequested failed");
        }
    }

    private void OnLoginSucceeded(object? sender, LoginSucceededEventArgs e)
    {
        if (NetworkSelection == null)
            return;
        NetworkSelection.LoadNetworks(e.Networks);
        CurrentPage = NavigationPage.NetworkSelection;
    }

    /// <summary>
    /// A blank invite code is ignored; otherwise the code is stored in both the view model and the
    /// settings, and a connect starts with LoginJoin as the entry point so a registration failure
    /// returns to Login.
    /// </summary>
    private void OnLoginJoinRequested(object? sender, JoinWithInviteEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(e.InviteCode))
            return;
        RegisterNetworkIdOrCode = e.InviteCode;
        _guiSettings.RegisterNetworkIdOrCode = e.InviteCode;
        _connectEntryPoint = ConnectEntryPoint.LoginJoin;
        _ = PersistSettingsAndConnectAsync();
    }

    /// <summary>
    /// As with invite codes, but a failure returns to the network selection page.
    /// </summary>
    private void OnNetworkSelected(object? sender, NetworkSelectedEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(e.NetworkId))
            return;
        RegisterNetworkIdOrCode = e.NetworkId;
        _guiSettings.RegisterNetworkIdOrCode = e.NetworkId;
        _connectEntryPoint = ConnectEntryPoint.NetworkSelection;
        _ = PersistSettingsAndConnectAsync();
    }

    /// <summary>
    /// Saves settings, then calls NotifyChanged only after a successful save; a save failure is
    /// logged and the connect still proceeds. The busy flag of network selection is cleared and the
    /// Dashboard shown before the connect, so progress is visible there.
    /// </summary>
    private async Task PersistSettingsAndConnectAsync()
    {
        try
        {
            await _guiSettings.SaveAsync();
            _guiSettings.NotifyChanged();
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Auth] failed to save GUI settings, continuing registration flow");
        }

        if (NetworkSelection != null)
            NetworkSelection.IsBusy = false;
        CurrentPage = NavigationPage.Dashboard;
        await ExecuteConnectAsync();
    }

    /// <summary>
    /// Without account support, Settings is the only place to configure a network. With at least
    /// one network the selection page opens; with none, Login switches off account mode and shows a
    /// hint; a fetch failure is shown on the Login page.
    /// </summary>
    private async Task NavigateToNetworkSelectionOrLoginAsync()
    {
        if (_accountSession == null || NetworkSelection == null || Login == null)
        {
            CurrentPage = NavigationPage.Settings;
            return;
        }

        try
        {
            var networks = await _accountSession.GetMyNetworksAsync();
            if (networks.Count > 0)
            {
                NetworkSelection.LoadNetworks(networks);
                CurrentPage = NavigationPage.NetworkSelection;
                return;
            }

            Login.IsAccountMode = false;
            Login.InfoMessage = LocalizationService.Instance.T("Login_NoNetworksHint");
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "[Auth] failed to fetch my networks");
            Login.ErrorMessage = ex.Message;
        }

        CurrentPage = NavigationPage.Login;
    }

    /// <summary>
    /// Returns the session's access token for registration, or null when there is no session
    /// support, no session or an error, so registration then goes ahead without it.
    /// </summary>
    private async Task<string?> GetCurrentUserTokenAsync()
    {
        if (_accountSession == null)
            return null;

        try
        {
            var session = await _accountSession.TryRestoreSessionAsync();
            return session?.AccessToken;
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[Auth] failed to get user token, registering without token");
            return null;
        }
    }

    /// <summary>
    /// Any non-shutdown failure of the ACL call hides the feature; ExecuteNavigate then refuses the
    /// ACL page.
    /// </summary>
    private async Task ProbeAclAvailabilityAsync()
    {
        try
        {
            if (_isShutdown)
                return;
            await _localApiService.GetAclRulesAsync(_shutdownCts.Token);
            IsAclAvailable = true;
        }
        catch (OperationCanceledException) when (_isShutdown)
        {
        }
        catch (Exception ex)
        {
            IsAclAvailable = false;
            _logger?.LogInformation(ex, "[ACL] 本地服务不支持 ACL 接口，入口已隐藏");
        }
    }

    /// <summary>
    /// Startup sequence: probe ACL, start restoring the session, check or start the service,
    /// subscribe to events, do a full refresh, start the dashboard timer, then either auto-connect
    /// a registered node or send an unregistered account user to login or network selection.
    /// IsInitializing stays true until the finally block, which keeps Connect, Disconnect and
    /// Restart disabled during startup.
    /// </summary>
    public async Task InitializeAsync()
    {
        if (_isShutdown)
            return;

        IsInitializing = true;
        _ = ProbeAclAvailabilityAsync();
        try
        {
            // Detaching before attaching means a second InitializeAsync call does not
            // double-subscribe.
            _serviceProcessManager.ServiceStateChanged -= OnServiceStateChanged;
            _serviceProcessManager.ServiceStateChanged += OnServiceStateChanged;

            // Started now and awaited later, so the session restore overlaps the service checks
            // and the refresh.
            var restoreSessionTask = RestoreAccountSessionAsync();
            var installStatus = await _serviceProcessManager.QueryServiceInstallStatusAsync(_shutdownCts.Token);
            _logger?.LogInformation("[ServiceInit] system service state={Status}, IsServiceRunning={Running}, IsInitializing={Init}",
                installStatus, _serviceProcessManager.IsServiceRunning, IsInitializing);

            switch (installStatus)
            {
                case ServiceInstallStatus.InstalledRunning:
                    IsServiceRunning = true;
                    StatusText = LocalizationService.Instance.T("Status_Connecting");
                    // An installed running service gets up to 60 s for its API to answer; if it
                    // does not, IsServiceRunning is lowered.
                    var apiReady = await WaitForLocalApiAsync(TimeSpan.FromSeconds(60));
                    IsServiceRunning = apiReady;
                    if (!apiReady)
                        StatusText = LocalizationService.Instance.T("Status_ServiceUnavailable");
                    break;

                // An installed but stopped service is not started here; the user starts it through
                // Connect or Restart.
                case ServiceInstallStatus.InstalledStopped:
                    IsServiceRunning = _serviceProcessManager.IsServiceRunning;
                    if (!IsServiceRunning)
                        StatusText = LocalizationService.Instance.T("Status_ServiceStopped");
                    break;

                default:
                    IsServiceRunning = _serviceProcessManager.IsServiceRunning;
                    if (!IsServiceRunning)
                    {
                        StatusText = LocalizationService.Instance.T("Status_Connecting");
                        // A child process counts as started once its API answers, within 30 s as
                        // on the connect path; the refresh below then reads its status.
                        var started = await _serviceProcessManager.StartServiceAsync(_shutdownCts.Token)
                            && await WaitForLocalApiAsync(TimeSpan.FromSeconds(30));
                        IsServiceRunning = started;
                        if (!started)
                            StatusText = LocalizationService.Instance.T("Status_ServiceUnavailable");
                    }
                    break;
            }

            if (_isShutdown)
                return;

            _trafficMonitorService.TrafficUpdated -= OnTrafficUpdated;
            _trafficMonitorService.TrafficUpdated += OnTrafficUpdated;
            _trafficMonitorService.ConnectionStateChanged -= OnConnectionStateChanged;
            _trafficMonitorService.ConnectionStateChanged += OnConnectionStateChanged;

            // A second capture attempt, for when the constructor ran on a thread without a
            // context.
            CaptureUiContextIfNeeded();
            if (_approvalSyncContext == null)
                _approvalSyncContext = _uiContext ?? CaptureUiSyncContext(SynchronizationContext.Current);

            if (_statusSubscription != null)
            {
                _statusSubscription.StatusUpdated -= OnStatusPushed;
                _statusSubscription.StatusUpdated += OnStatusPushed;
            }

            _trafficMonitorService.Start();
            // Awaited before the auto-connect decision because IsRegistered, ConnectionState and
            // the backfilled settings come from this refresh.
            await RefreshAllAsync();
            StartDashboardRefresh();
            await restoreSessionTask;

            if (_isShutdown)
                return;

            // Auto-connect only for a running service and a registered, disconnected, idle node
            // with both settings present.
            if (IsServiceRunning
                && IsRegistered
                && ConnectionState == ConnectionState.Disconnected
                && !string.IsNullOrWhiteSpace(RegisterServerUrl)
                && !string.IsNullOrWhiteSpace(RegisterNetworkIdOrCode)
                && !IsConnecting && !IsDisconnecting && !IsWaitingForApproval && !IsRegistering)
            {
                _logger?.LogInformation("[AutoConnect] node registered, auto-up on startup. IsRegistered={IsRegistered}, State={State}",
                    IsRegistered, ConnectionState);
                // Not awaited; the return skips the login navigation below, and IsInitializing
                // still drops in finally.
                _ = ExecuteConnectAsync();
                return;
            }

            _logger?.LogInformation("[AutoConnect] skipping auto-up on startup. IsServiceRunning={Running}, IsRegistered={Registered}, State={State}, HasUrl={HasUrl}, HasNetId={HasNetId}",
                IsServiceRunning, IsRegistered, ConnectionState,
                !string.IsNullOrWhiteSpace(RegisterServerUrl), !string.IsNullOrWhiteSpace(RegisterNetworkIdOrCode));

            if (_accountSession != null && !IsRegistered)
            {
                if (IsLoggedIn)
                    await NavigateToNetworkSelectionOrLoginAsync();
                else
                    CurrentPage = NavigationPage.Login;
            }
        }
        finally
        {
            IsInitializing = false;
        }
    }

    /// <summary>
    /// Sets _isShutdown first so in-flight handlers bail out, cancels the shared token, stops both
    /// timers and the message auto-clears, detaches every subscription, disposes the child view
    /// models and cancels pending state waiters. All of the work is synchronous; the method
    /// completes once it returns.
    /// </summary>
    public async Task ShutdownAsync()
    {
        _isShutdown = true;
        // Cancel can throw ObjectDisposedException if the source was disposed, which is ignored
        // here.
        try { _shutdownCts.Cancel(); }
        catch (ObjectDisposedException) { }

        StopApprovalPolling();
        StopDashboardRefresh();

        _errorClearCts?.Cancel();
        _errorClearCts?.Dispose();
        _errorClearCts = null;
        _infoClearCts?.Cancel();
        _infoClearCts?.Dispose();
        _infoClearCts = null;

        _trafficMonitorService.TrafficUpdated -= OnTrafficUpdated;
        _trafficMonitorService.ConnectionStateChanged -= OnConnectionStateChanged;
        _trafficMonitorService.Stop();
        _serviceProcessManager.ServiceStateChanged -= OnServiceStateChanged;
        _notificationService.Notifications.CollectionChanged -= OnNotificationsChanged;
        if (_statusSubscription != null)
            _statusSubscription.StatusUpdated -= OnStatusPushed;
        Settings.UnregisterCompleted -= OnSettingsUnregisterCompleted;
        _guiSettings.SettingsChanged -= OnGuiSettingsChanged;
        LocalizationService.Instance.LanguageChanged -= OnLanguageChanged;

        if (Login != null)
        {
            Login.LoginSucceeded -= OnLoginSucceeded;
            Login.JoinRequested -= OnLoginJoinRequested;
        }
        if (NetworkSelection != null)
            NetworkSelection.NetworkSelected -= OnNetworkSelected;
        if (_accountSession != null)
            _accountSession.SessionChanged -= OnAccountSessionChanged;

        Settings.AccountLoginRequested -= OnAccountLoginRequested;
        Settings.NetworkSwitchRequested -= OnNetworkSwitchRequested;
        Settings.NetworkSelectionRequested -= OnNetworkSelectionRequested;

        Settings.Dispose();
        Logs.Dispose();
        Diagnostics.Dispose();
        AiAssistant?.Dispose();

        // Cancelling each waiter makes WaitForConnectionStateAsync return immediately instead of
        // waiting out its timeout.
        foreach (var kv in _stateWaiters)
            kv.Value.Tcs.TrySetCanceled();
        _stateWaiters.Clear();

        await Task.CompletedTask;
    }

    /// <summary>
    /// Service up or down events may come from a background thread; the flag is written on the UI
    /// thread.
    /// </summary>
    private void OnServiceStateChanged(object? sender, bool isRunning)
    {
        if (_isShutdown) return;
        if (NeedsUiDispatch(out var ctx))
        {
            ctx!.Post(_ => OnServiceStateChanged(sender, isRunning), null);
            return;
        }
        IsServiceRunning = isRunning;
    }

    /// <summary>
    /// Traffic samples go to both the dashboard and the traffic page, always on the UI thread.
    /// </summary>
    private void OnTrafficUpdated(object? sender, TrafficDataPoint e)
    {
        if (_isShutdown) return;
        if (NeedsUiDispatch(out var ctx))
        {
            ctx!.Post(_ => OnTrafficUpdated(sender, e), null);
            return;
        }
        Dashboard.UpdateTraffic(e);
        Traffic.UpdateTraffic(e);
    }

    /// <summary>
    /// Accepts a NavigationPage value, a page name string or any object whose ToString names a
    /// page; parsing ignores case, so "peers" opens Peers. Unknown names are ignored.
    /// </summary>
    private void ExecuteNavigate(object? parameter)
    {
        if (parameter == null) return;

        var pageName = parameter switch
        {
            NavigationPage p => p.ToString(),
            string s => s,
            _ => parameter.ToString()
        };

        if (!Enum.TryParse<NavigationPage>(pageName, ignoreCase: true, out var page))
            return;

        // With ACL unsupported, the status bar shows a message and the page does not change.
        if (page == NavigationPage.Acl && !IsAclAvailable)
        {
            StatusText = LocalizationService.Instance.T("Menu_Acl") + "：当前本地服务不支持该功能（接口未实现），请升级服务端。";
            return;
        }

        CurrentPage = page;
        RefreshPageDataAsync(page);
    }

    /// <summary>
    /// Loads data for the page just opened; pages not listed, such as Dashboard, load nothing here.
    /// Failures are logged at debug and never reach the caller.
    /// </summary>
    private async Task RefreshPageDataAsync(NavigationPage page)
    {
        try
        {
            switch (page)
            {
                case NavigationPage.Peers:
                    await Peers.RefreshAsync();
                    break;
                case NavigationPage.Nodes:
                    await Nodes.RefreshAsync();
                    break;
                case NavigationPage.Dns:
                    await Dns.RefreshAsync();
                    break;
                case NavigationPage.Traffic:
                    await Traffic.RefreshTrafficInfoAsync();
                    break;
                case NavigationPage.Logs:
                    await Logs.RefreshAsync();
                    break;
                case NavigationPage.Acl:
                    await Acl.RefreshAsync();
                    break;
                case NavigationPage.Config:
                    await Config.RefreshAsync();
                    break;
                case NavigationPage.Diagnostics:
                    await Diagnostics.RefreshAsync();
                    break;
                case NavigationPage.Settings:
                    await Settings.LoadAsync();
                    break;
            }
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[Shell] Failed to refresh page data");
        }
    }

    public static string FormatBytes(long bytes) => Formatter.FormatBytes(bytes);

    /// <summary>
    /// Registers the node through the local service with the current server URL and network text,
    /// plus the user's access token when logged in. Failure clears registration state, shows a
    /// localized error and returns the user to the entry page; success applies the returned status
    /// and snapshot and initialises the remote API. IsRegistering is cleared in finally on every
    /// path.
    /// </summary>
    private async Task ExecuteRegisterAsync()
    {
        if (IsRegistering) return;
        IsRegistering = true;
        ErrorMessage = null;
        StatusText = LocalizationService.Instance.T("Status_Registering");
        _logger?.LogInformation("[Register] start. ServerUrl={ServerUrl}, NetworkIdOrCode={Id}", RegisterServerUrl, RegisterNetworkIdOrCode);

        try
        {
            var info = new NodeRegistrationInfo
            {
                ServerUrl = RegisterServerUrl,
                NetworkIdOrCode = RegisterNetworkIdOrCode
            };
            info.UserToken = await GetCurrentUserTokenAsync();

            var result = await _localApiService.RegisterAsync(info);
            RegistrationMessage = result.Message;
            _logger?.LogInformation("[Register] response: success={Success}, regStatus={RegStatus}, msg={Msg}",
                result.Success, result.RegistrationStatus, result.Message);

            if (!result.Success)
            {
                RegistrationState = NodeRegistrationStatus.NotRegistered;
                IsWaitingForApproval = false;
                IsRegistered = false;
                StopApprovalPolling();

                // Preference order for the shown text: translated error code, raw service message,
                // generic registration-failed text. The hint is only replaced when a new one
                // exists.
                var (translated, hint) = ApiErrorLocalizer.Translate(result.ErrorCode, result.Message);
                var errorText = !string.IsNullOrWhiteSpace(translated)
                    ? translated
                    : !string.IsNullOrWhiteSpace(result.Message)
                        ? result.Message
                        : LocalizationService.Instance.T("Status_RegistrationFailed");
                ErrorMessage = errorText;
                if (!string.IsNullOrEmpty(hint))
                    ErrorHint = hint;
                StatusText = LocalizationService.Instance.T("Status_RegistrationFailed");
                IsConnecting = false;
                _notificationService.Show(errorText, NotificationType.Error);

                // Routes the user back to where the connect began: Login for an invite join,
                // network selection for a picked network, Settings otherwise.
                switch (_connectEntryPoint)
                {
                    case ConnectEntryPoint.LoginJoin:
                        if (Login != null)
                        {
                            Login.IsAccountMode = false;
                            Login.ErrorMessage = errorText;
                        }
                        CurrentPage = NavigationPage.Login;
                        break;
                    case ConnectEntryPoint.NetworkSelection:
                        if (NetworkSelection != null)
                        {
                            NetworkSelection.IsBusy = false;
                            NetworkSelection.ErrorMessage = errorText;
                        }
                        CurrentPage = NavigationPage.NetworkSelection;
                        break;
                    default:
                        CurrentPage = NavigationPage.Settings;
                        break;
                }

                _logger?.LogWarning("[Register] failed: code={Code} msg={Msg}", result.ErrorCode, result.Message);
                return;
            }

            // Remembered so that a later connect with a different invite code is reported as a
            // mismatch.
            _sessionRegisteredNetworkCode = RegisterNetworkIdOrCode?.Trim();
            var registrationStatus = string.IsNullOrWhiteSpace(result.RegistrationStatus)
                ? NodeRegistrationStatus.NotRegistered
                : NodeRegistrationStatusMapper.FromWireString(result.RegistrationStatus);
            // Registration status is applied before the snapshot, and the snapshot then uses the
            // response's NodeId and VirtualIp as overrides for the dashboard.
            ApplyRegistrationStatus(registrationStatus, RegistrationChangeSource.RegisterResponse, result.NodeId, result.VirtualIp);

            if (result.Snapshot != null)
                ApplyConnectionSnapshot(result.Snapshot, result.NodeId, result.VirtualIp);

            // Success with no usable status triggers a full refresh so node-info can settle the
            // real registration state.
            if (registrationStatus == NodeRegistrationStatus.NotRegistered)
            {
                await RefreshAllAsync();
                return;
            }

            try
            {
                var serverInfo = await _localApiService.GetServerConnectionInfoAsync();
                if (serverInfo != null && !string.IsNullOrWhiteSpace(serverInfo.ServerUrl) && !string.IsNullOrWhiteSpace(serverInfo.NodeToken))
                {
                    _remoteApiService.Initialize(serverInfo.ServerUrl, serverInfo.NodeToken);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Register] failed to initialize RemoteApiService, falling back to local proxy");
            }
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
            RegistrationMessage = ex.Message;
            StatusText = LocalizationService.Instance.T("Status_RegistrationFailed");
        }
        finally
        {
            IsRegistering = false;
        }
    }

    private void StartApprovalPolling()
    {
        if (_isShutdown)
            return;

        // Any earlier timer is stopped first, so at most one approval poll timer exists.
        StopApprovalPolling();
        if (_approvalSyncContext == null)
            _approvalSyncContext = _uiContext ?? SynchronizationContext.Current;

        // Ticks every 5000 ms on pool threads until StopApprovalPolling.
        _approvalPollTimer = new System.Timers.Timer(5000)
        {
            AutoReset = true
        };
        _approvalPollTimer.Elapsed += OnApprovalPollTimerElapsed;
        _approvalPollTimer.Start();
    }

    /// <summary>
    /// Each tick runs one poll on the UI context when there is one. The overlap flag is held until
    /// the posted poll signals the TaskCompletionSource, so a slow poll makes later ticks skip
    /// instead of queueing.
    /// </summary>
    private async void OnApprovalPollTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        if (_isShutdown)
            return;

        if (Interlocked.Exchange(ref _isApprovalPolling, 1) != 0)
            return;

        try
        {
            var ctx = _uiContext ?? _approvalSyncContext;
            if (ctx != null)
            {
                var tcs = new TaskCompletionSource();
                ctx.Post(async _ =>
                {
                    try
                    {
                        if (!_isShutdown)
                            await PollApprovalStatusAsync();
                    }
                    catch (Exception ex)
                    {
                        _logger?.LogWarning(ex, "Approval polling (UI thread) failed");
                    }
                    finally
                    {
                        // Signalled in finally, so an exception in the poll cannot hold the
                        // overlap flag forever.
                        tcs.TrySetResult();
                    }
                }, null);
                await tcs.Task;
                return;
            }

            await PollApprovalStatusAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "Approval polling failed");
        }
        finally
        {
            Interlocked.Exchange(ref _isApprovalPolling, 0);
        }
    }

    private void StopApprovalPolling()
    {
        if (_approvalPollTimer != null)
        {
            _approvalPollTimer.Elapsed -= OnApprovalPollTimerElapsed;
            _approvalPollTimer.Stop();
            _approvalPollTimer.Dispose();
            _approvalPollTimer = null;
        }
    }

    /// <summary>
    /// One approval check: skipped while SSE is connected, since pushes already deliver
    /// registration changes; otherwise the remote self-status is tried first, with the local status
    /// as fallback. Errors are logged and retried on the next tick.
    /// </summary>
    private async Task PollApprovalStatusAsync()
    {
        if (_isShutdown)
            return;

        try
        {
            if (_statusSubscription != null && _statusSubscription.IsConnected)
                return;

            if (_remoteApiService.IsInitialized)
            {
                try
                {
                    var remoteStatus = await _remoteApiService.GetSelfStatusAsync(_shutdownCts.Token);
                    if (remoteStatus != null)
                    {
                        // Remote status strings go through the domain mapper, while local status
                        // uses the wire mapper.
                        var remoteCanonical = NodeRegistrationStatusMapper.FromDomainString(remoteStatus.Status);
                        ApplyRegistrationStatus(remoteCanonical, RegistrationChangeSource.ApprovalPoll, remoteStatus.NodeId, remoteStatus.VirtualIp, remoteStatus.VirtualIpv6);
                        return;
                    }
                }
                catch (OperationCanceledException) when (_isShutdown)
                {
                    return;
                }
                catch (Exception ex)
                {
                    _logger?.LogDebug(ex, "[ApprovalPoll] RemoteApiService.GetSelfStatusAsync failed, falling back to local /api/status");
                }
            }

            var status = await _localApiService.GetStatusAsync(_shutdownCts.Token);
            if (status == null)
            {
                _logger?.LogDebug("[ApprovalPoll] GetStatusAsync returned null (local API busy/unreachable), retry next tick");
                return;
            }

            var canonical = string.IsNullOrWhiteSpace(status.RegistrationStatus)
                ? NodeRegistrationStatus.NotRegistered
                : NodeRegistrationStatusMapper.FromWireString(status.RegistrationStatus);
            ApplyRegistrationStatus(canonical, RegistrationChangeSource.ApprovalPoll, status.NodeId, status.VirtualIp, status.VirtualIpv6);
        }
        catch (OperationCanceledException) when (_isShutdown)
        {
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[ApprovalPoll] GetStatusAsync failed, will retry next tick");
        }
    }

    /// <summary>
    /// Unregisters through the local service, applies any snapshot, forces NotRegistered, resets
    /// the remote API and forgets the session network code, then runs a full refresh. Errors only
    /// set ErrorMessage.
    /// </summary>
    private async Task ExecuteUnregisterAsync()
    {
        if (IsUnregistering) return;
        IsUnregistering = true;
        try
        {
            var result = await _localApiService.UnregisterAsync();
            if (result?.Snapshot != null)
                ApplyConnectionSnapshot(result.Snapshot);
            ApplyRegistrationStatus(NodeRegistrationStatus.NotRegistered, RegistrationChangeSource.Unregister);
            _remoteApiService.Reset();
            _sessionRegisteredNetworkCode = null;
            await RefreshAllAsync();
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
        }
        finally
        {
            IsUnregistering = false;
        }
    }

    /// <summary>
    /// Central registration state machine for every source. An unchanged NotRegistered or Rejected
    /// state returns early, while Pending and Authorized re-run so IP info and messages can update.
    /// Each branch sets IsRegistered, IsWaitingForApproval and the approval poll. A
    /// Pending-to-Authorized move reported by a poll or a push starts one automatic connect.
    /// </summary>
    private void ApplyRegistrationStatus(
        NodeRegistrationStatus canonical,
        RegistrationChangeSource source,
        string? nodeId = null,
        string? virtualIp = null,
        string? virtualIpv6 = null)
    {
        if (canonical == RegistrationState
            && canonical != NodeRegistrationStatus.Authorized
            && canonical != NodeRegistrationStatus.Pending)
            return;

        var previous = RegistrationState;
        RegistrationState = canonical;

        switch (canonical)
        {
            case NodeRegistrationStatus.Pending:
                IsWaitingForApproval = true;
                IsRegistered = true;
                IsConnecting = false;
                // Polling starts only on entering Pending, so a repeated Pending report does not
                // restart the timer.
                if (previous != NodeRegistrationStatus.Pending)
                    StartApprovalPolling();
                StatusText = LocalizationService.Instance.T("Status_PendingApproval");
                RegistrationMessage = LocalizationService.Instance.T("Status_PendingApproval");
                // Dashboard details are set only when both the node id and the address are
                // present.
                if (!string.IsNullOrWhiteSpace(nodeId) && !string.IsNullOrWhiteSpace(virtualIp))
                    Dashboard.SetAssignedConnectionInfo(nodeId, virtualIp, virtualIpv6);
                _autoConnectTriggeredForThisAuth = false;
                break;

            case NodeRegistrationStatus.Authorized:
                IsWaitingForApproval = false;
                IsRegistered = true;
                StopApprovalPolling();
                if (source is RegistrationChangeSource.ApprovalPoll or RegistrationChangeSource.External)
                {
                    RegistrationMessage = LocalizationService.Instance.T("Status_ApprovedJoining");
                    // The approval text is shown only on the first Authorized report; while
                    // Connected, the status bar keeps the connection text.
                    if (previous != NodeRegistrationStatus.Authorized)
                    {
                        StatusText = ConnectionState == ConnectionState.Connected
                            ? ConnectionStatusPresenter.MapStatusText(ConnectionState, ErrorMessage)
                            : LocalizationService.Instance.T("Status_ApprovedJoining");
                    }
                }
                else if (source == RegistrationChangeSource.RegisterResponse)
                {
                    StatusText = LocalizationService.Instance.T("Connect_RegisterSuccess");
                }
                break;

            case NodeRegistrationStatus.Rejected:
                IsWaitingForApproval = false;
                IsRegistered = false;
                StopApprovalPolling();
                var rejectedText = LocalizationService.Instance.T("Status_RegistrationRejected");
                // ??= keeps an earlier, more specific error.
                ErrorMessage ??= rejectedText;
                RegistrationMessage = rejectedText;
                StatusText = rejectedText;
                Dashboard.ClearConnectionInfo();
                // Pushes and node-info syncs do not notify, so only the user's own register call
                // or the approval poll shows a rejection toast.
                if (source is RegistrationChangeSource.RegisterResponse or RegistrationChangeSource.ApprovalPoll)
                    _notificationService?.Show(rejectedText, NotificationType.Error);
                _autoConnectTriggeredForThisAuth = false;
                break;

            default:
                IsWaitingForApproval = false;
                IsRegistered = false;
                StopApprovalPolling();
                _autoConnectTriggeredForThisAuth = false;
                break;
        }

        ConnectCommand.NotifyCanExecuteChanged();
        DisconnectCommand.NotifyCanExecuteChanged();
        RegisterCommand.NotifyCanExecuteChanged();
        UnregisterCommand.NotifyCanExecuteChanged();

        // Example: a poll reports Authorized right after Pending, the flag is still false, so one
        // auto-connect starts; a second Authorized report finds the flag set and does nothing.
        if ((source == RegistrationChangeSource.ApprovalPoll || source == RegistrationChangeSource.External)
            && canonical == NodeRegistrationStatus.Authorized
            && previous == NodeRegistrationStatus.Pending
            && !_autoConnectTriggeredForThisAuth)
        {
            _autoConnectTriggeredForThisAuth = true;
            _ = AutoConnectAfterApprovalAsync();
        }
    }

    /// <summary>
    /// Refreshes, then connects. After a failure it waits 30 s and, if still not connected, re-arms
    /// the flag; a new auto-connect still needs another Pending-to-Authorized move. Shutdown
    /// cancels the wait, and any error there is swallowed.
    /// </summary>
    private async Task AutoConnectAfterApprovalAsync()
    {
        try
        {
            if (_isShutdown)
                return;
            await RefreshAllAsync();
            if (_isShutdown)
                return;
            await ExecuteConnectAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "[ApplyRegistrationStatus] automatic ConnectAsync failed");
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(30), _shutdownCts.Token);
                if (!_isShutdown && ConnectionState != ConnectionState.Connected)
                {
                    _logger?.LogInformation("[ApplyRegistrationStatus] still not connected 30s after auto-connect failure, resetting guard to allow retry");
                    _autoConnectTriggeredForThisAuth = false;
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Blank node-info status is read as NotRegistered before entering the state machine.
    /// </summary>
    private void SyncRegistrationStateFromNodeInfo(string? registrationStatus)
    {
        var canonical = string.IsNullOrWhiteSpace(registrationStatus)
            ? NodeRegistrationStatus.NotRegistered
            : NodeRegistrationStatusMapper.FromWireString(registrationStatus);
        ApplyRegistrationStatus(canonical, RegistrationChangeSource.NodeInfoSync);
    }

    /// <summary>
    /// Pings the local API until it answers, the deadline passes or shutdown cancels, pausing 250
    /// ms for the first four attempts and 500 ms afterwards. Example with 3 s and instant pings:
    /// pings at 0, 0.25, 0.5, 0.75, 1.0, 1.5, 2.0 and 2.5 s, so eight attempts. Exceptions from
    /// PingAsync other than cancellation reach the caller.
    /// </summary>
    private async Task<bool> WaitForLocalApiAsync(TimeSpan timeout)
    {
        var deadline = DateTime.UtcNow + timeout;
        var attempt = 0;
        var token = _shutdownCts.Token;

        while (DateTime.UtcNow < deadline && !token.IsCancellationRequested)
        {
            attempt++;
            try
            {
                if (await _localApiService.PingAsync(token))
                    return true;
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                return false;
            }

            try
            {
                await Task.Delay(attempt <= 4 ? 250 : 500, token);
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        _logger?.LogWarning("[ServiceInit] local API not ready within {Timeout}s ({Attempt} attempts total).", timeout.TotalSeconds, attempt);
        return false;
    }

    /// <summary>
    /// Public entry for hosts, running the same restart logic as RestartServiceCommand.
    /// </summary>
    public Task ExecuteRestartServicePublic() => ExecuteRestartServiceAsync();

    /// <summary>
    /// Restart flow by case: on Windows with an installed service and no admin rights, a scheduled
    /// task starts or restarts it, with an elevated relaunch as fallback; with admin rights the
    /// service is installed and started; without an installed service a child process is restarted;
    /// other platforms use RestartServiceAsync. Each success waits 2 s and then runs a full
    /// refresh.
    /// </summary>
    private async Task ExecuteRestartServiceAsync()
    {
        if (IsInitializing) return;
        if (IsRestartingService) return;
        IsRestartingService = true;

        try
        {
            if (OperatingSystem.IsWindows())
            {
                var installStatus = await _serviceProcessManager.QueryServiceInstallStatusAsync(_shutdownCts.Token);
                bool restarted;

                if (installStatus is ServiceInstallStatus.InstalledStopped or ServiceInstallStatus.InstalledRunning)
                {
                    if (!_elevationCoordinator.IsRunningAsAdmin())
                    {
                        StatusText = LocalizationService.Instance.T("Service_Restarting");
                        ErrorMessage = null;

                        // A stopped service is started and a running one restarted, both through
                        // the scheduled task.
                        var viaScheduledTask = installStatus == ServiceInstallStatus.InstalledStopped
                            ? await _elevationCoordinator.StartServiceViaScheduledTaskAsync(_shutdownCts.Token)
                            : await _elevationCoordinator.RestartServiceViaScheduledTaskAsync(_shutdownCts.Token);

                        if (!viaScheduledTask)
                        {
                            var relaunched = await _elevationCoordinator.RestartServiceElevatedAsync(_shutdownCts.Token);
                            if (relaunched != true)
                            {
                                // If the local API still answers, the status bar keeps the
                                // connection text instead of claiming the service is unavailable.
                                var unavailableText = _localApiService.IsApiAvailable
                                    ? ConnectionStatusPresenter.MapStatusText(ConnectionState, null)
                                    : LocalizationService.Instance.T("Service_Unavailable_Admin");
                                if (relaunched == null)
                                {
                                    var cancelledMessage = LocalizationService.Instance.T("Service_RestartCancelled");
                                    StatusText = unavailableText;
                                    ErrorMessage = cancelledMessage;
                                    _notificationService.Show(cancelledMessage, NotificationType.Warning);
                                    return;
                                }

                                var adminHint = LocalizationService.Instance.T("Service_FailedToStart_AdminHint");
                                StatusText = unavailableText;
                                ErrorMessage = adminHint;
                                _notificationService.Show(adminHint, NotificationType.Error);
                                return;
                            }
                        }

                        await Task.Delay(2000, _shutdownCts.Token);
                        await RefreshAllAsync();
                        return;
                    }

                    ErrorMessage = null;
                    StatusText = LocalizationService.Instance.T("Service_Restarting");
                    restarted = await _serviceProcessManager.InstallAndStartServiceAsync(_shutdownCts.Token);
                }
                else
                {
                    ErrorMessage = null;
                    StatusText = LocalizationService.Instance.T("Service_Restarting");
                    restarted = await _serviceProcessManager.RestartAsChildProcessAsync(_shutdownCts.Token);
                }

                if (!restarted)
                {
                    var failMsg = _serviceProcessManager.LastStartError ?? LocalizationService.Instance.T("Service_FailedToStart_AdminHint");
                    StatusText = _localApiService.IsApiAvailable
                        ? ConnectionStatusPresenter.MapStatusText(ConnectionState, null)
                        : LocalizationService.Instance.T("Status_ServiceUnavailable");
                    ErrorMessage = failMsg;
                    _notificationService.Show(failMsg, NotificationType.Error);
                    return;
                }

                await Task.Delay(2000, _shutdownCts.Token);
                await RefreshAllAsync();
                return;
            }

            ErrorMessage = null;
            StatusText = LocalizationService.Instance.T("Service_Restarting");
            if (!await _serviceProcessManager.RestartServiceAsync(_shutdownCts.Token))
            {
                var failMsg = _serviceProcessManager.LastStartError ?? LocalizationService.Instance.T("Status_ServiceUnavailable");
                StatusText = _localApiService.IsApiAvailable
                    ? ConnectionStatusPresenter.MapStatusText(ConnectionState, null)
                    : LocalizationService.Instance.T("Status_ServiceUnavailable");
                ErrorMessage = failMsg;
                _notificationService.Show(failMsg, NotificationType.Error);
                return;
            }

            await Task.Delay(2000, _shutdownCts.Token);
            await RefreshAllAsync();
        }
        catch (OperationCanceledException) when (_isShutdown)
        {
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
        }
        finally
        {
            IsRestartingService = false;
        }
    }

    partial void OnIsRegisteredChanged(bool value)
    {
        // Keeps the Settings page's registered view in step with this flag.
        Settings?.UpdateRegisteredState(value);
    }

    partial void OnIsConnectingChanged(bool value)
    {
        if (value)
        {
            // ??= keeps the first start time, so the watchdog measures the whole connecting
            // period.
            _connectingSinceUtc ??= DateTime.UtcNow;
        }
        else
        {
            _connectingSinceUtc = null;
        }
    }

    partial void OnIsInitializingChanged(bool value)
    {
        OnPropertyChanged(nameof(ServiceStatusText));
        OnPropertyChanged(nameof(ServiceStatusTooltip));
    }

    partial void OnIsApiAvailableChanged(bool value)
    {
        OnPropertyChanged(nameof(ServiceStatusText));
        OnPropertyChanged(nameof(ServiceStatusTooltip));
    }

    partial void OnIsServiceRunningChanged(bool value)
    {
        OnPropertyChanged(nameof(ServiceStatusText));
        OnPropertyChanged(nameof(ServiceStatusTooltip));
    }

    /// <summary>
    /// Raises ThemeChanged for the view, then stores and saves the choice without awaiting, so the
    /// preference survives a restart.
    /// </summary>
    partial void OnIsDarkThemeChanged(bool value)
    {
        ThemeChanged?.Invoke(this, value);
        _guiSettings.Theme = value ? "Dark" : "Light";
        _ = SaveThemePreferenceAsync();
    }

    /// <summary>
    /// 出现错误时结束连接/注册中的状态，并在 8 秒后自动清除仍未变化的错误信息。
    /// </summary>
    partial void OnErrorMessageChanged(string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            if (IsConnecting)
                IsConnecting = false;
            if (IsRegistering)
                IsRegistering = false;
        }

        _errorClearCts?.Cancel();
        _errorClearCts?.Dispose();
        _errorClearCts = null;

        if (!string.IsNullOrWhiteSpace(value) && !_isShutdown)
        {
            _errorClearCts = CancellationTokenSource.CreateLinkedTokenSource(_shutdownCts.Token);
            var token = _errorClearCts.Token;
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(TimeSpan.FromSeconds(8), token).ConfigureAwait(false);
                    if (token.IsCancellationRequested || _isShutdown)
                        return;
                    var ctx = _uiContext ?? _approvalSyncContext;
                    ctx?.Post(_ =>
                    {
                        if (!_isShutdown && ErrorMessage == value)
                            ErrorMessage = null;
                    }, null);
                }
                catch (OperationCanceledException)
                {
                }
            });
        }
    }

    /// <summary>
    /// 提示信息在 2.5 秒后自动清除（期间未被替换时）。
    /// </summary>
    partial void OnInfoMessageChanged(string? value)
    {
        _infoClearCts?.Cancel();
        _infoClearCts?.Dispose();
        _infoClearCts = null;

        if (!string.IsNullOrWhiteSpace(value) && !_isShutdown)
        {
            _infoClearCts = CancellationTokenSource.CreateLinkedTokenSource(_shutdownCts.Token);
            var token = _infoClearCts.Token;
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(TimeSpan.FromSeconds(2.5), token).ConfigureAwait(false);
                    if (token.IsCancellationRequested || _isShutdown)
                        return;
                    var ctx = _uiContext ?? _approvalSyncContext;
                    ctx?.Post(_ =>
                    {
                        if (!_isShutdown && InfoMessage == value)
                            InfoMessage = null;
                    }, null);
                }
                catch (OperationCanceledException)
                {
                }
            });
        }
    }

    partial void OnIsCommandPaletteOpenChanged(bool value)
    {
        // Closing the palette empties the query, which restores the unfiltered list through
        // OnCommandPaletteQueryChanged.
        if (!value)
            CommandPaletteQuery = string.Empty;
    }

    /// <summary>
    /// Blank query shows every command; otherwise the trimmed text is matched as a case-insensitive
    /// substring of title, subtitle or category. Example: "dns" matches the DNS navigation entry
    /// through its title.
    /// </summary>
    partial void OnCommandPaletteQueryChanged(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            FilteredCommands.ReplaceAll(AllCommands);
            OnPropertyChanged(nameof(IsPaletteEmpty));
            return;
        }

        var query = value.Trim();
        var matches = AllCommands.Where(c =>
            (c.Title?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)
            || (c.Subtitle?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)
            || (c.Category?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false));
        FilteredCommands.ReplaceAll(matches);
        OnPropertyChanged(nameof(IsPaletteEmpty));
    }

    /// <summary>
    /// Entry points for a connect; ExecuteRegisterAsync uses it to choose the page shown after a
    /// failure.
    /// </summary>
    private enum ConnectEntryPoint
    {
        Default = 0,
        LoginJoin = 1,
        NetworkSelection = 2,
    }

    /// <summary>
    /// Who reported a registration change; ApplyRegistrationStatus uses it to choose texts,
    /// notifications and the auto-connect trigger.
    /// </summary>
    private enum RegistrationChangeSource
    {
        RegisterResponse = 0,
        ApprovalPoll = 1,
        NodeInfoSync = 2,
        Unregister = 3,
        External = 4,
    }
}
