/*
 * Backs a diagnostics screen by reading service state from a process manager and a local API,
 * turning it into localized display properties, and running network probes. The probes launch
 * system tools such as ping, nslookup and traceroute, and there is also an HTTP speed test.
 * RefreshCoreAsync fills the status fields and keeps the last API status in _lastStatus.
 * ApplyLanguageChanged reuses that cached status to re-translate fields without calling the API
 * again. RunAllChecksAsync refreshes first, then derives pass/fail checks from the cached status
 * and finishes with ping and DNS runs. Reports are plain text handed out through the ReportCopied
 * and ReportExportRequested events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels
{
    public partial class DiagnosticsViewModel : ObservableObject, IDisposable
    {
        private readonly Services.ILocalApiService _localApiService;
        private readonly Services.IServiceProcessManager _serviceProcessManager;
        private readonly ILogger<DiagnosticsViewModel>? _logger;
        /// <summary>
        /// Volatile because a language change can be posted to the UI context and run after Dispose
        /// on another thread. Both OnLanguageChanged and the posted callback read this flag.
        /// </summary>
        private volatile bool _disposed;
        /// <summary>
        /// Captured at construction. If the view model is built on the UI thread, later
        /// language-change events raised on other threads are posted back here. When there is no
        /// context it is null and updates run inline.
        /// </summary>
        private readonly SynchronizationContext? _uiSyncContext = SynchronizationContext.Current;
        /// <summary>
        /// Shared by every instance through the static client. The two-minute
        /// PooledConnectionLifetime makes pooled connections get replaced periodically rather than
        /// live for the whole process.
        /// </summary>
        private static readonly SocketsHttpHandler _speedTestHandler = new()
        {
            PooledConnectionLifetime = TimeSpan.FromMinutes(2)
        };
        /// <summary>
        /// Static initializers run in textual order, so _speedTestHandler above is already set when
        /// CreateSpeedTestHttpClient runs. Moving this field above it would pass a null handler.
        /// </summary>
        private static readonly System.Net.Http.HttpClient _speedTestHttp = CreateSpeedTestHttpClient();
        /// <summary>
        /// Last non-null status from GetStatusAsync, or null after a refresh where the API gave
        /// none. RunAllChecksAsync and ApplyLanguageChanged read the raw values here instead of the
        /// localized display strings.
        /// </summary>
        private Models.ConnectionStatusInfo? _lastStatus;
        [ObservableProperty]
        private bool _isRunning;
        [ObservableProperty]
        private string _overallStatus = LocalizationService.Instance.T("Diagnostics_NotRun");

        [ObservableProperty]
        private string _apiEndpoint = "http://127.0.0.1:52399";

        [ObservableProperty]
        private bool _isApiAvailable;

        [ObservableProperty]
        private bool _isServiceRunning;

        [ObservableProperty]
        private string _serviceStatus = LocalizationService.Instance.T("Diagnostics_Unknown");

        [ObservableProperty]
        private string _osInfo = string.Empty;

        [ObservableProperty]
        private string _dotnetInfo = string.Empty;

        [ObservableProperty]
        private string _hostname = string.Empty;

        [ObservableProperty]
        private string _interfaceName = LocalizationService.Instance.T("Diagnostics_NotConnected");

        [ObservableProperty]
        private string _nodeId = string.Empty;

        [ObservableProperty]
        private string _virtualIp = LocalizationService.Instance.T("Diagnostics_Unassigned");

        [ObservableProperty]
        private string _serverUrl = LocalizationService.Instance.T("Diagnostics_NotRegistered");

        [ObservableProperty]
        private string _wireGuardStatus = LocalizationService.Instance.T("Diagnostics_NotEstablished");

        [ObservableProperty]
        private string _clientVersion = string.Empty;

        [ObservableProperty]
        private string _lastError = string.Empty;

        [ObservableProperty]
        private string _connectionTime = string.Empty;

        [ObservableProperty]
        private int _peerCount;

        [ObservableProperty]
        private int _onlinePeerCount;

        [ObservableProperty]
        private long _totalBytesSent;

        [ObservableProperty]
        private long _totalBytesReceived;

        [ObservableProperty]
        private string _pingResult = string.Empty;

        [ObservableProperty]
        private string _tracerouteResult = string.Empty;

        [ObservableProperty]
        private string _dnsLookupResult = string.Empty;

        [ObservableProperty]
        private double _downloadSpeedMbps;

        [ObservableProperty]
        private double _uploadSpeedMbps;

        [ObservableProperty]
        private int _downloadLatencyMs;

        [ObservableProperty]
        private double _speedTestProgress;

        [ObservableProperty]
        private string _speedTestStatus = LocalizationService.Instance.T("Diagnostics_NotRun");

        /// <summary>
        /// Matched by exact string in the switch inside RunSpeedTestAsync, so these values must
        /// stay in step with the SpeedTestServers entries.
        /// </summary>
        [ObservableProperty]
        private string _selectedSpeedTestServer = "Cloudflare";

        /// <summary>
        /// Used only when SelectedSpeedTestServer is "Custom" and this string is non-empty.
        /// Otherwise the switch falls back to the default download URL.
        /// </summary>
        [ObservableProperty]
        private string _customSpeedTestUrl = "https://speed.cloudflare.com/__down?bytes=10485760";

        /// <summary>
        /// Shared target for ping, traceroute and the MTU test. Each run re-validates it with
        /// TryValidateDiagnosticTarget.
        /// </summary>
        [ObservableProperty]
        private string _selectedPingTarget = "1.1.1.1";

        [ObservableProperty]
        private string _mtuResult = string.Empty;

        [ObservableProperty]
        private string _dnsLookupTarget = "github.com";

        public ObservableCollection<string> PingTargets { get; } = new()
        {
            "1.1.1.1",
            "8.8.8.8",
            "208.67.222.222",
            "github.com",
            "cloudflare.com"
        };

        public ObservableCollection<string> SpeedTestServers { get; } = new()
        {
            "Cloudflare",
            "Speedtest.net",
            "Fast.com",
            "Custom"
        };

        /// <summary>
        /// Rebuilt on each RunAllChecksAsync call and written to the report by BuildReport.
        /// </summary>
        public Collections.RangeObservableCollection<DiagnosticCheck> Checks { get; } = new();
        /// <summary>
        /// Filled from GetDerpLatencyAsync during a successful refresh.
        /// </summary>
        public Collections.RangeObservableCollection<DerpServerInfo> DerpServers { get; } = new();
        /// <summary>
        /// Filled from the netcheck result's peer list in LoadNetcheckAsync.
        /// </summary>
        public Collections.RangeObservableCollection<NetcheckPeerInfo> NetcheckPeers { get; } = new();

        [ObservableProperty]
        private string _logFilePath = string.Empty;

        [ObservableProperty]
        private string _natTypeText = LocalizationService.Instance.T("Diagnostics_NotRun");

        [ObservableProperty]
        private string _natEndpointText = string.Empty;

        [ObservableProperty]
        private string _holePunchingText = string.Empty;

        [ObservableProperty]
        private string _derpRelayText = string.Empty;

        [ObservableProperty]
        private string _relayBytesText = string.Empty;

        [ObservableProperty]
        private string _pathSummaryText = string.Empty;

        [ObservableProperty]
        private string _netcheckHintsText = string.Empty;

        [ObservableProperty]
        private bool _isNetcheckRunning;

        /// <summary>
        /// The user-agent header is added once to the default headers, so every speed-test request
        /// from the shared client carries it.
        /// </summary>
        private static System.Net.Http.HttpClient CreateSpeedTestHttpClient()
        {
            var client = new System.Net.Http.HttpClient(_speedTestHandler)
            {
                Timeout = TimeSpan.FromSeconds(30)
            };
            client.DefaultRequestHeaders.UserAgent.ParseAdd("LorroNex/1.0");
            return client;
        }

        /// <summary>
        /// Builds the commands, captures environment details and subscribes to LanguageChanged on
        /// the LocalizationService singleton. That subscription keeps a reference to this instance
        /// until Dispose removes it.
        /// </summary>
        public DiagnosticsViewModel(LorroNex.Gui.Core.Services.ILocalApiService localApiService, LorroNex.Gui.Core.Services.IServiceProcessManager serviceProcessManager, Microsoft.Extensions.Logging.ILogger<DiagnosticsViewModel>? logger = null)
        {
            _localApiService = localApiService;
            _serviceProcessManager = serviceProcessManager;
            _logger = logger;

            // Every probe command shares the !IsRunning predicate, so only one probe is offered at
            // a time.
            RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsRunning);
            RunAllCommand = new AsyncRelayCommand(RunAllChecksAsync, () => !IsRunning);
            PingCommand = new AsyncRelayCommand(RunPingAsync, () => !IsRunning);
            DnsLookupCommand = new AsyncRelayCommand(RunDnsLookupAsync, () => !IsRunning);
            TracerouteCommand = new AsyncRelayCommand(RunTracerouteAsync, () => !IsRunning);
            SpeedTestCommand = new AsyncRelayCommand(RunSpeedTestAsync, () => !IsRunning);
            MtuTestCommand = new AsyncRelayCommand(RunMtuTestAsync, () => !IsRunning);
            // Opening logs, copying and exporting have no CanExecute predicate and stay available
            // while a probe runs.
            OpenLogFolderCommand = new RelayCommand(OpenLogFolder);
            CopyReportCommand = new RelayCommand(CopyReport);
            ExportReportCommand = new AsyncRelayCommand(ExportReportAsync);
            // Netcheck has its own busy flag, so it can run beside the other probes. It asks for a
            // probe, while refreshes pass probe: false.
            NetcheckCommand = new AsyncRelayCommand(() => LoadNetcheckAsync(probe: true), () => !IsNetcheckRunning);

            try
            {
                // All environment reads share one try. If ResolveServiceLogDirectory throws, the
                // fields above are already set, and LogFilePath stays empty, which makes
                // OpenLogFolder a no-op.
                OsInfo = $"{Environment.OSVersion}, {(Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit")}";
                DotnetInfo = $"{Environment.Version}";
                Hostname = Environment.MachineName;
                LogFilePath = LogsViewModel.ResolveServiceLogDirectory();
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Diagnostics] Failed to initialize log path");
            }

            LocalizationService.Instance.LanguageChanged += OnLanguageChanged;
        }

        /// <summary>
        /// The event may arrive on any thread. When it does not arrive on the captured UI context
        /// it is posted there, and the disposed check is repeated inside the callback because
        /// Dispose can run between posting and execution.
        /// </summary>
        private void OnLanguageChanged(object? sender, string e)
        {
            if (_disposed)
            {
                return;
            }

            if (_uiSyncContext != null && SynchronizationContext.Current != _uiSyncContext)
            {
                _uiSyncContext.Post(_ =>
                {
                    if (!_disposed) ApplyLanguageChanged();
                }, null);
                return;
            }

            ApplyLanguageChanged();
        }

        /// <summary>
        /// Re-translates status fields from the cached _lastStatus, using the same choices as
        /// RefreshCoreAsync but without another API call. NodeId, LastError and the netcheck texts
        /// are not reset here.
        /// </summary>
        private void ApplyLanguageChanged()
        {
            ServiceStatus = IsServiceRunning ? LocalizationService.Instance.T("Diagnostics_ServiceRunning") : LocalizationService.Instance.T("Diagnostics_ServiceStopped");
            var s = _lastStatus;
            if (s != null)
            {
                // This replaces whatever OverallStatus showed before, including a check summary
                // written by RunAllChecksAsync.
                OverallStatus = LocalizationService.Instance.T("Diagnostics_Normal");
                VirtualIp = string.IsNullOrEmpty(s.VirtualIp) ? LocalizationService.Instance.T("Diagnostics_Unassigned") : s.VirtualIp;
                ServerUrl = string.IsNullOrEmpty(s.ServerUrl) ? LocalizationService.Instance.T("Diagnostics_NotRegistered") : s.ServerUrl;
                InterfaceName = string.IsNullOrEmpty(s.InterfaceName) ? LocalizationService.Instance.T("Diagnostics_NotConnected") : s.InterfaceName;
                WireGuardStatus = s.IsWireguardUp ? LocalizationService.Instance.T("Diagnostics_Established") : LocalizationService.Instance.T("Diagnostics_NotEstablished");
                ClientVersion = s.ClientVersion ?? LocalizationService.Instance.T("Diagnostics_Unknown");
                ApiEndpoint = LocalizationService.Instance.T("Diagnostics_ApiViaLocalService");
            }
            else
            {
                OverallStatus = IsServiceRunning
                    ? LocalizationService.Instance.T("Diagnostics_ServiceRunningApiNotReady")
                    : LocalizationService.Instance.T("Diagnostics_ServiceUnavailable");
                var placeholder = LocalizationService.Instance.T("Diagnostics_Placeholder");
                VirtualIp = placeholder;
                ServerUrl = placeholder;
                InterfaceName = placeholder;
                WireGuardStatus = placeholder;
                ClientVersion = placeholder;
            }
        }

        /// <summary>
        /// Idempotent: a second call returns at once. It only detaches the LanguageChanged handler.
        /// The static speed-test client is shared across instances, so it is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            try
            {
                LocalizationService.Instance.LanguageChanged -= OnLanguageChanged;
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Diagnostics] Error unsubscribing LanguageChanged");
            }
        }

        public IAsyncRelayCommand RefreshCommand { get; }
        public IAsyncRelayCommand RunAllCommand { get; }
        public IAsyncRelayCommand PingCommand { get; }
        public IAsyncRelayCommand DnsLookupCommand { get; }
        public IAsyncRelayCommand TracerouteCommand { get; }
        public IAsyncRelayCommand SpeedTestCommand { get; }
        public IAsyncRelayCommand MtuTestCommand { get; }
        public IRelayCommand OpenLogFolderCommand { get; }
        public IRelayCommand CopyReportCommand { get; }
        public IAsyncRelayCommand ExportReportCommand { get; }
        public IAsyncRelayCommand NetcheckCommand { get; }

        /// <summary>
        /// Re-entry is refused while a netcheck is in flight, and the finally block always clears
        /// the flag, so a failure cannot block later calls. A null result resets the texts to their
        /// not-run state. Exceptions are only logged, so fields already assigned before the failure
        /// keep their new values.
        /// </summary>
        private async Task LoadNetcheckAsync(bool probe)
        {
            if (IsNetcheckRunning)
            {
                return;
            }

            IsNetcheckRunning = true;
            try
            {
                var info = await _localApiService.GetNetcheckAsync(probe);
                if (info == null)
                {
                    NatTypeText = LocalizationService.Instance.T("Diagnostics_NotRun");
                    HolePunchingText = string.Empty;
                    DerpRelayText = LocalizationService.Instance.T("Diagnostics_Unknown");
                    RelayBytesText = string.Empty;
                    PathSummaryText = string.Empty;
                    NetcheckHintsText = string.Empty;
                    NetcheckPeers.ReplaceAll(Array.Empty<NetcheckPeerInfo>());
                    return;
                }

                if (info.Nat != null)
                {
                    // Prefers the human-readable description and falls back to the raw NAT type
                    // when the description is empty.
                    NatTypeText = string.IsNullOrEmpty(info.Nat.Description) ? info.Nat.Type : info.Nat.Description;
                    NatEndpointText = info.Nat.PublicEndpoint ?? string.Empty;
                    var hole = info.Nat.SupportsHolePunching
                        ? LocalizationService.Instance.T("Diagnostics_NetcheckYes")
                        : LocalizationService.Instance.T("Diagnostics_NetcheckNo");
                    // Produces the localized yes/no answer, a separator dot, then the difficulty
                    // formatted through the localized template.
                    HolePunchingText = hole + " · " + string.Format(LocalizationService.Instance.T("Diagnostics_NetcheckDifficulty"), info.Nat.TraversalDifficulty);
                }
                else
                {
                    NatTypeText = LocalizationService.Instance.T("Diagnostics_Unknown");
                    NatEndpointText = string.Empty;
                    HolePunchingText = string.Empty;
                }

                if (info.Derp != null)
                {
                    if (!info.Derp.Connected)
                    {
                        DerpRelayText = LocalizationService.Instance.T("Diagnostics_NotConnected");
                        RelayBytesText = string.Empty;
                    }
                    else
                    {
                        // Shows the relay hostname when present, otherwise its id.
                        DerpRelayText = LocalizationService.Instance.T("Diagnostics_Established")
                                        + " · " + (info.Derp.ServerHostname ?? info.Derp.ServerId);
                        // For example, BytesSent 1536 and BytesReceived 500 give "1.5 KB" and "500
                        // B". The relay-peer suffix is appended only when ActiveRelays is above
                        // zero.
                        RelayBytesText = $"{LocalizationService.Instance.T("Diagnostics_Sent")} {FormatBytes(info.Derp.BytesSent)} / {LocalizationService.Instance.T("Diagnostics_Received")} {FormatBytes(info.Derp.BytesReceived)}"
                                         + (info.Derp.ActiveRelays > 0 ? $" · relay peers {info.Derp.ActiveRelays}" : string.Empty);
                    }
                }
                else
                {
                    DerpRelayText = LocalizationService.Instance.T("Diagnostics_Unknown");
                    RelayBytesText = string.Empty;
                }

                // Summary, Peers and Hints are read without null checks. Any exception from here
                // on is caught below and logged.
                PathSummaryText = $"{LocalizationService.Instance.T("Diagnostics_NetcheckDirect")} {info.Summary.Direct} / {LocalizationService.Instance.T("Diagnostics_NetcheckRelayed")} {info.Summary.Relayed} / {LocalizationService.Instance.T("Diagnostics_NetcheckIdle")} {info.Summary.Idle}";
                NetcheckPeers.ReplaceAll(info.Peers);
                // One hint per line, each prefixed with a bullet. An empty list yields an empty
                // string.
                NetcheckHintsText = info.Hints.Count == 0
                    ? string.Empty
                    : string.Join("\n", info.Hints.Select(h => "· " + h));
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Diagnostics] LoadNetcheck failed");
            }
            finally
            {
                IsNetcheckRunning = false;
            }
        }

        /// <summary>
        /// Uses 1024-based units. For example, 1536 gives "1.5 KB", 5,368,709,120 gives "5.00 GB",
        /// and negative values fall into the first branch as plain bytes.
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            if (bytes < 1024) return $"{bytes} B";
            if (bytes < 1024L * 1024) return $"{bytes / 1024.0:F1} KB";
            if (bytes < 1024L * 1024 * 1024) return $"{bytes / 1024.0 / 1024:F1} MB";
            return $"{bytes / 1024.0 / 1024 / 1024:F2} GB";
        }

        /// <summary>
        /// Skips while any probe holds IsRunning. RunAllChecksAsync calls RefreshCoreAsync directly
        /// because it has already set the flag itself.
        /// </summary>
        public async Task RefreshAsync()
        {
            if (IsRunning)
            {
                return;
            }
            await RefreshCoreAsync();
        }

        private async Task RefreshCoreAsync()
        {
            try
            {
                // Starts from the process manager's view. A successful API status below can still
                // flip IsServiceRunning to true.
                IsServiceRunning = _serviceProcessManager.IsServiceRunning;
                ServiceStatus = IsServiceRunning ? LocalizationService.Instance.T("Diagnostics_ServiceRunning") : LocalizationService.Instance.T("Diagnostics_ServiceStopped");

                // A null status is treated as the API not being ready, and the else branch fills
                // the fields with placeholders.
                var status = await _localApiService.GetStatusAsync();
                if (status != null)
                {
                    // Cached so that RunAllChecksAsync and language changes can reuse the raw
                    // values.
                    _lastStatus = status;
                    IsApiAvailable = true;
                    OverallStatus = LocalizationService.Instance.T("Diagnostics_Normal");
                    NodeId = status.NodeId;
                    VirtualIp = string.IsNullOrEmpty(status.VirtualIp) ? LocalizationService.Instance.T("Diagnostics_Unassigned") : status.VirtualIp;
                    ServerUrl = string.IsNullOrEmpty(status.ServerUrl) ? LocalizationService.Instance.T("Diagnostics_NotRegistered") : status.ServerUrl;
                    InterfaceName = string.IsNullOrEmpty(status.InterfaceName) ? LocalizationService.Instance.T("Diagnostics_NotConnected") : status.InterfaceName;
                    WireGuardStatus = status.IsWireguardUp ? LocalizationService.Instance.T("Diagnostics_Established") : LocalizationService.Instance.T("Diagnostics_NotEstablished");
                    ClientVersion = status.ClientVersion ?? LocalizationService.Instance.T("Diagnostics_Unknown");
                    LastError = status.ErrorMessage ?? string.Empty;

                    if (status.IsWireguardUp && status.ConnectedSince.HasValue)
                    {
                        // ConnectedSince is treated as UTC. ConvertTimeFromUtc throws for a value
                        // whose Kind is Local, and that exception would land in the outer catch.
                        var local = TimeZoneInfo.ConvertTimeFromUtc(status.ConnectedSince.Value, TimeZoneInfo.Local);
                        ConnectionTime = local.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        ConnectionTime = string.Empty;
                    }

                    // API 可达 = 服务已运行，校正可能与进程管理器不同步的 IsServiceRunning。
                    if (!IsServiceRunning)
                    {
                        IsServiceRunning = true;
                        ServiceStatus = LocalizationService.Instance.T("Diagnostics_ServiceRunning");
                    }

                    // Fetched only after a status arrived. Its result is read directly, so an
                    // exception here skips the DERP and netcheck loads.
                    var dashboard = await _localApiService.GetDashboardAsync();
                    PeerCount = dashboard.TotalPeers;
                    OnlinePeerCount = dashboard.OnlinePeers;
                    TotalBytesSent = dashboard.TotalBytesSent;
                    TotalBytesReceived = dashboard.TotalBytesReceived;

                    try
                    {
                        // Wrapped in its own try, so a DERP latency failure is logged and the
                        // refresh still goes on to netcheck.
                        var derpList = await _localApiService.GetDerpLatencyAsync();
                        DerpServers.ReplaceAll(derpList);
                    }
                    catch (Exception ex)
                    {
                        _logger?.LogDebug(ex, "[Diagnostics] Failed to load DERP latency");
                    }

                    // LoadNetcheckAsync catches its own errors and returns at once if a netcheck
                    // is already running.
                    await LoadNetcheckAsync(probe: false);
                    ApiEndpoint = LocalizationService.Instance.T("Diagnostics_ApiViaLocalService");
                }
                else
                {
                    // Clearing the cache makes every status-based check in RunAllChecksAsync fail,
                    // and makes ApplyLanguageChanged show placeholders.
                    _lastStatus = null;
                    IsApiAvailable = false;
                    OverallStatus = IsServiceRunning
                        ? LocalizationService.Instance.T("Diagnostics_ServiceRunningApiNotReady")
                        : LocalizationService.Instance.T("Diagnostics_ServiceUnavailable");
                    var placeholder = LocalizationService.Instance.T("Diagnostics_Placeholder");
                    NodeId = placeholder;
                    VirtualIp = placeholder;
                    ServerUrl = placeholder;
                    InterfaceName = placeholder;
                    WireGuardStatus = placeholder;
                    ClientVersion = placeholder;
                    LastError = string.Empty;
                    ConnectionTime = string.Empty;
                    PeerCount = 0;
                    OnlinePeerCount = 0;
                    TotalBytesSent = 0;
                    TotalBytesReceived = 0;
                }
            }
            catch (Exception ex)
            {
                // Only availability and OverallStatus change here. The other fields and
                // _lastStatus keep whatever they held before the exception.
                IsApiAvailable = false;
                OverallStatus = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
                _logger?.LogDebug(ex, "[Diagnostics] RefreshAsync failed");
            }
            finally
            {
                // Makes the bound buttons re-read their CanExecute predicates after the refresh.
                RunAllCommand.NotifyCanExecuteChanged();
                RefreshCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Runs a refresh, then builds checks, then runs ping and DNS, all under one IsRunning
        /// section. There is no catch here: RefreshCoreAsync and the ping and DNS cores handle
        /// their own errors, but anything else propagates after the finally clears the flag.
        /// </summary>
        public async Task RunAllChecksAsync()
        {
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            try
            {
                await RefreshCoreAsync();
                // Cleared only after the refresh, so a report built during the refresh still lists
                // the previous checks.
                Checks.Clear();

                // These flags come from _lastStatus rather than the display properties. Those
                // properties hold non-empty fallbacks such as the localized "unassigned" text, so
                // testing them would always pass.
                var hasInterfaceName = !string.IsNullOrEmpty(_lastStatus?.InterfaceName);
                var isWireguardUp = _lastStatus?.IsWireguardUp ?? false;
                var hasVirtualIp = !string.IsNullOrEmpty(_lastStatus?.VirtualIp);
                var hasServerUrl = !string.IsNullOrEmpty(_lastStatus?.ServerUrl);
                var hasNodeId = !string.IsNullOrEmpty(_lastStatus?.NodeId);
                var hasClientVersion = !string.IsNullOrEmpty(_lastStatus?.ClientVersion);

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_ServiceProcess"),
                    IsServiceRunning,
                    IsServiceRunning ? LocalizationService.Instance.T("Diagnostics_ServiceRunningDetail") : LocalizationService.Instance.T("Diagnostics_ServiceNotRunningDetail"));

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_ApiAvailable"),
                    IsApiAvailable,
                    IsApiAvailable ? LocalizationService.Instance.T("Diagnostics_ApiReadyDetail") : LocalizationService.Instance.T("Diagnostics_ApiNotReadyDetail"));

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_NetworkInterface"),
                    hasInterfaceName,
                    string.Format(LocalizationService.Instance.T("Diagnostics_InterfaceDetail"), InterfaceName));

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_WireGuard"),
                    isWireguardUp,
                    isWireguardUp ? LocalizationService.Instance.T("Diagnostics_WireGuardUpDetail") : LocalizationService.Instance.T("Diagnostics_WireGuardDownDetail"));

                // Ids longer than 20 characters show their first 20 plus an ellipsis. For example,
                // a 32-character id displays 20 characters and "…".
                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_NodeId"),
                    hasNodeId,
                    NodeId.Length > 20 ? NodeId.Substring(0, 20) + "…" : NodeId);

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_VirtualIp"),
                    hasVirtualIp,
                    VirtualIp);

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_Server"),
                    hasServerUrl,
                    ServerUrl);

                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_ClientVersion"),
                    hasClientVersion,
                    ClientVersion);

                // Passes when the status carried no error message.
                await AddCheckAsync(
                    LocalizationService.Instance.T("Diagnostics_Check_ErrorState"),
                    string.IsNullOrEmpty(LastError),
                    string.IsNullOrEmpty(LastError) ? LocalizationService.Instance.T("Diagnostics_NoError") : LastError);

                // Added only when the tunnel is up with a known start time, so the list holds
                // either nine or ten checks.
                if (isWireguardUp && !string.IsNullOrEmpty(ConnectionTime))
                {
                    await AddCheckAsync(
                        LocalizationService.Instance.T("Diagnostics_Check_ConnectionTime"),
                        true,
                        ConnectionTime);
                }

                // Ping and DNS results go to PingResult and DnsLookupResult only, not into Checks.
                await RunPingCoreAsync();
                await RunDnsLookupCoreAsync();

                // For example, seven passing out of ten checks formats the summary template with 7
                // and 10.
                var passed = Checks.Count(c => c.Passed);
                OverallStatus = string.Format(LocalizationService.Instance.T("Diagnostics_ChecksSummary"), passed, Checks.Count);
            }
            finally
            {
                IsRunning = false;
                RunAllCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// The 50 ms pause after each add lets entries appear one by one, so ten checks add about
        /// half a second.
        /// </summary>
        private async Task AddCheckAsync(string name, bool passed, string detail)
        {
            Checks.Add(new DiagnosticCheck
            {
                Name = name,
                Passed = passed,
                Detail = detail,
                Timestamp = DateTime.Now
            });
            await Task.Delay(50);
        }

        public async Task RunPingAsync()
        {
            // Each public probe entry point checks and sets IsRunning itself, while its Core
            // method assumes the caller already holds the flag.
            if (IsRunning) return;
            IsRunning = true;
            try
            {
                await RunPingCoreAsync();
            }
            finally
            {
                IsRunning = false;
                RunAllCommand.NotifyCanExecuteChanged();
                PingCommand.NotifyCanExecuteChanged();
            }
        }

        private static bool TryValidateDiagnosticTarget(string? rawTarget, out string target)
        {
            target = (rawTarget ?? string.Empty).Trim();
            if (target.Length == 0 || target.Length > 253 || target[0] == '-')
            {
                return false;
            }

            foreach (var ch in target)
            {
                var isSafe = char.IsAsciiLetterOrDigit(ch)
                    || ch == '-'
                    || ch == '.'
                    || ch == ':'
                    || ch == '_';
                if (!isSafe)
                {
                    return false;
                }
            }

            return true;
        }

        private async Task RunPingCoreAsync()
        {
            try
            {
                if (!TryValidateDiagnosticTarget(SelectedPingTarget, out var target))
                {
                    PingResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), "Invalid target host or IP");
                    return;
                }

                PingResult = string.Format(LocalizationService.Instance.T("Diagnostics_PingRunning"), target);

                // Sends four echo requests: Windows takes the count with -n, other systems with
                // -c.
                var args = OperatingSystem.IsWindows()
                    ? new[] { "-n", "4", target }
                    : new[] { "-c", "4", target };

                // The tool output replaces the in-progress message once the process exits or the
                // 30-second limit cuts it off.
                PingResult = await RunProcessAsync("ping", args);
            }
            catch (Exception ex)
            {
                PingResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
            }
        }

        public async Task RunDnsLookupAsync()
        {
            if (IsRunning) return;
            IsRunning = true;
            try
            {
                await RunDnsLookupCoreAsync();
            }
            finally
            {
                IsRunning = false;
                DnsLookupCommand.NotifyCanExecuteChanged();
            }
        }

        private async Task RunDnsLookupCoreAsync()
        {
            try
            {
                if (!TryValidateDiagnosticTarget(DnsLookupTarget, out var target))
                {
                    DnsLookupResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), "Invalid target domain or IP");
                    return;
                }

                DnsLookupResult = string.Format(LocalizationService.Instance.T("Diagnostics_NslookupRunning"), target);
                // The validated target is the sole argument, so nslookup queries it with the
                // system's default resolver.
                var args = new[] { target };

                DnsLookupResult = await RunProcessAsync("nslookup", args);
            }
            catch (Exception ex)
            {
                DnsLookupResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
            }
        }

        public async Task RunTracerouteAsync()
        {
            if (IsRunning) return;
            IsRunning = true;
            try
            {
                // Traceroute reuses the ping target rather than a field of its own.
                if (!TryValidateDiagnosticTarget(SelectedPingTarget, out var target))
                {
                    TracerouteResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), "Invalid target host or IP");
                    return;
                }
                TracerouteResult = string.Format(LocalizationService.Instance.T("Diagnostics_TracerouteRunning"), target);

                var command = OperatingSystem.IsWindows() ? "tracert" : "traceroute";
                // Both variants cap the trace at 10 hops.
                var args = OperatingSystem.IsWindows()
                    ? new[] { "-h", "10", target }
                    : new[] { "-m", "10", target };

                TracerouteResult = await RunProcessAsync(command, args);
            }
            catch (Exception ex)
            {
                TracerouteResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
            }
            finally
            {
                IsRunning = false;
                TracerouteCommand.NotifyCanExecuteChanged();
            }
        }

        public async Task RunMtuTestAsync()
        {
            if (IsRunning) return;
            IsRunning = true;
            try
            {
                if (!TryValidateDiagnosticTarget(SelectedPingTarget, out var target))
                {
                    MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), "Invalid target host or IP");
                    return;
                }
                MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_MtuRunning"), target);

                // 二分查找探测实际通达的 MTU：28 字节 IP+ICMP 头 + payload ≤ 链路 MTU 时 ICMP 包才能传播。
                // Windows: ping -f（DF）禁止分片；Linux: -Mdo；macOS: -D。
                int lo = 28;      // 最小（MTU 内至少含报文头）
                // 1472 plus the 28 header bytes gives a 1500-byte packet.
                int hi = 1472;    // 以太网标准上限
                int bestMtu = 0;
                // Binary search over the payload size, about eleven probes for this range. For
                // example, on a 1500-byte path every probe succeeds and the last one, mid 1472,
                // sets bestMtu to 1500. Each probe waits up to about two seconds plus the 150 ms
                // pause.
                while (lo <= hi)
                {
                    int mid = (lo + hi) / 2;
                    bool ok = await SendMtuPingAsync(target, mid);
                    if (ok)
                    {
                        // Successive successes always have a larger mid, because lo only rises, so
                        // bestMtu grows with each success.
                        bestMtu = mid + 28;
                        lo = mid + 1;
                        MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_MtuProbeSuccess"), mid, bestMtu);
                    }
                    else
                    {
                        hi = mid - 1;
                        MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_MtuProbeFail"), mid, mid + 28);
                    }
                    await Task.Delay(150);
                }

                if (bestMtu > 0)
                {
                    // The third template argument is bestMtu minus 80. For example, a result of
                    // 1500 passes 1420.
                    MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_MtuResult"), bestMtu, bestMtu - 80, target);
                }
                else
                {
                    // bestMtu stays 0 only when even the smallest payload failed, for example when
                    // the host does not answer pings at all.
                    MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_MtuUncertain"), target);
                }
            }
            catch (Exception ex)
            {
                MtuResult = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
            }
            finally
            {
                IsRunning = false;
                MtuTestCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Sends one echo request that must not be fragmented. A zero exit code is the only success
        /// signal, and the output is discarded. The Windows -w and macOS -W values are 2000, while
        /// Linux gets -W 2. Any exception counts as a failed probe.
        /// </summary>
        private async Task<bool> SendMtuPingAsync(string target, int payloadSize)
        {
            try
            {
                var args = OperatingSystem.IsWindows()
                    ? new[] { "-n", "1", "-w", "2000", "-f", "-l", payloadSize.ToString(), target }
                    : OperatingSystem.IsMacOS()
                        ? new[] { "-c", "1", "-W", "2000", "-D", "-s", payloadSize.ToString(), target }
                        : new[] { "-c", "1", "-W", "2", "-M", "do", "-s", payloadSize.ToString(), target };

                var (exitCode, _) = await RunProcessWithExitAsync("ping", args);
                return exitCode == 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Progress moves from 0 to 0.1 for latency, up to 0.8 during the download, to 0.85 before
        /// the upload, and to 1.0 when done.
        /// </summary>
        public async Task RunSpeedTestAsync()
        {
            if (IsRunning) return;
            IsRunning = true;
            SpeedTestProgress = 0;
            DownloadSpeedMbps = 0;
            UploadSpeedMbps = 0;
            try
            {
                // 测延迟
                SpeedTestStatus = LocalizationService.Instance.T("Diagnostics_SpeedMeasuringLatency");
                var latencySw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    using var ping = new System.Net.NetworkInformation.Ping();
                    var reply = await ping.SendPingAsync("1.1.1.1", 2000);
                    latencySw.Stop();
                    DownloadLatencyMs = reply.Status == System.Net.NetworkInformation.IPStatus.Success
                        ? (int)reply.RoundtripTime
                        : (int)latencySw.ElapsedMilliseconds;
                }
                catch
                {
                    DownloadLatencyMs = (int)latencySw.ElapsedMilliseconds;
                }

                SpeedTestProgress = 0.1;

                // 测下载
                SpeedTestStatus = LocalizationService.Instance.T("Diagnostics_SpeedDownloading");
                // Unknown names, and "Custom" with an empty URL, fall back to the default download
                // URL.
                var downloadUrl = SelectedSpeedTestServer switch
                {
                    "Cloudflare" => "https://speed.cloudflare.com/__down?bytes=10485760",
                    "Speedtest.net" => "https://www.speedtest.net/speedtest-servers-static/speedtest.svg",
                    "Fast.com" => "https://fast.com/",
                    "Custom" when !string.IsNullOrEmpty(CustomSpeedTestUrl) => CustomSpeedTestUrl,
                    _ => "https://speed.cloudflare.com/__down?bytes=10485760"
                };

                var downloadSw = System.Diagnostics.Stopwatch.StartNew();
                long totalBytes = 0;

                // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                // below. A non-success status throws into the outer catch.
                using var response = await _speedTestHttp.GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead);
                response.EnsureSuccessStatusCode();
                using var stream = await response.Content.ReadAsStreamAsync();

                var buffer = new byte[81920];
                int read;
                // Reads 80 KB chunks until the body ends or five seconds pass.
                while ((read = await stream.ReadAsync(buffer)) > 0)
                {
                    totalBytes += read;
                    // The chunk that crossed the five-second mark is already counted before the
                    // loop breaks.
                    if (downloadSw.Elapsed.TotalSeconds >= 5)
                    {
                        break;
                    }
                    // For example, at 2.5 seconds the progress is 0.1 + 0.7 × 0.5 = 0.45.
                    SpeedTestProgress = 0.1 + 0.7 * Math.Min(downloadSw.Elapsed.TotalSeconds / 5.0, 1.0);
                }

                downloadSw.Stop();
                // The 1 ms floor avoids dividing by zero on an instant or empty response.
                var seconds = Math.Max(downloadSw.Elapsed.TotalSeconds, 0.001);
                // Decimal megabits per second. For example, 10,485,760 bytes in 4 s is 83,886,080
                // bits, or about 20.97 Mbps.
                DownloadSpeedMbps = totalBytes * 8.0 / 1_000_000 / seconds;

                SpeedTestProgress = 0.85;

                // 测上传（使用 Cloudflare __up 端点）
                SpeedTestStatus = LocalizationService.Instance.T("Diagnostics_SpeedUploading");
                // Upload problems only zero the upload figure and do not fail the whole test.
                try
                {
                    // A single 64 KiB random payload. For example, 524,288 bits in 0.5 s gives
                    // about 1.05 Mbps.
                    var uploadData = new byte[65536];
                    new Random().NextBytes(uploadData);
                    var uploadSw = System.Diagnostics.Stopwatch.StartNew();
                    // After five seconds the token cancels the post, which throws into the catch
                    // below and reports 0.
                    using var uploadCts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                    using var content = new ByteArrayContent(uploadData);
                    var uploadUrl = "https://speed.cloudflare.com/__up";
                    // The timing covers the whole request and response, not only the bytes sent.
                    using var uploadResponse = await _speedTestHttp.PostAsync(uploadUrl, content, uploadCts.Token);
                    uploadSw.Stop();
                    if (uploadResponse.IsSuccessStatusCode)
                    {
                        var uploadSeconds = Math.Max(uploadSw.Elapsed.TotalSeconds, 0.001);
                        UploadSpeedMbps = uploadData.Length * 8.0 / 1_000_000 / uploadSeconds;
                    }
                    else
                    {
                        UploadSpeedMbps = 0;
                    }
                }
                catch
                {
                    UploadSpeedMbps = 0;
                }

                SpeedTestProgress = 1.0;
                // The summary template receives latency, download speed and upload speed, in that
                // order.
                SpeedTestStatus = string.Format(LocalizationService.Instance.T("Diagnostics_SpeedCompleted"), DownloadLatencyMs, DownloadSpeedMbps, UploadSpeedMbps);
            }
            catch (Exception ex)
            {
                // Failures before the upload, such as a bad download status, reset progress to 0.
                // The speed fields keep the zeros set at the start or any value already computed.
                SpeedTestStatus = string.Format(LocalizationService.Instance.T("Diagnostics_ErrorPrefix"), ex.Message);
                SpeedTestProgress = 0;
            }
            finally
            {
                IsRunning = false;
                SpeedTestCommand.NotifyCanExecuteChanged();
                RunAllCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Discards the exit code and turns a launch failure, such as a missing executable, into
        /// readable text instead of throwing.
        /// </summary>
        private static async Task<string> RunProcessAsync(string fileName, IReadOnlyList<string> args)
        {
            try
            {
                var (_, text) = await RunProcessWithExitAsync(fileName, args);
                return text;
            }
            catch (Exception ex)
            {
                return string.Format(LocalizationService.Instance.T("Diagnostics_ProcessFailed"), fileName, ex.Message);
            }
        }

        /// <summary>
        /// Both output streams start reading before the wait, so a child that fills one pipe cannot
        /// stall. After 30 seconds the process tree is killed, and the method returns -1 with the
        /// partial stdout plus a marker line.
        /// </summary>
        private static async Task<(int exitCode, string output)> RunProcessWithExitAsync(string fileName, IReadOnlyList<string> args)
        {
            // 使用 ArgumentList 逐项传参，避免命令注入
            var startInfo = new ProcessStartInfo
            {
                FileName = fileName,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            foreach (var a in args)
            {
                startInfo.ArgumentList.Add(a);
            }

            // Process.Start can return null, and that case is turned into an exception carrying
            // the tool name.
            using var proc = Process.Start(startInfo)
                ?? throw new InvalidOperationException(string.Format(LocalizationService.Instance.T("Diagnostics_ProcessStartFailed"), fileName));
            var stdoutTask = proc.StandardOutput.ReadToEndAsync();
            var stderrTask = proc.StandardError.ReadToEndAsync();
            try
            {
                await proc.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(30));
            }
            catch (TimeoutException)
            {
                // Kill errors are ignored, for example when the process exited just after the
                // timeout.
                try { proc.Kill(entireProcessTree: true); }
                catch { }
                // In the timeout path only stdout is returned, and stderr is dropped.
                var partial = await stdoutTask;
                return (-1, partial + "\n[超时，已终止]");
            }
            var output = await stdoutTask;
            var error = await stderrTask;
            // Stdout is preferred. Stderr is returned only when stdout is empty or whitespace, and
            // the exit code is passed through either way.
            return (proc.ExitCode, string.IsNullOrWhiteSpace(output) ? error : output);
        }

        /// <summary>
        /// Does nothing while the path is empty. It creates the folder first so the opener has a
        /// target. Windows opens it through shell execute, macOS with "open", and other systems
        /// with "xdg-open".
        /// </summary>
        private void OpenLogFolder()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(LogFilePath))
                {
                    return;
                }

                if (!Directory.Exists(LogFilePath))
                {
                    Directory.CreateDirectory(LogFilePath);
                }

                ProcessStartInfo startInfo;
                if (OperatingSystem.IsWindows())
                {
                    startInfo = new ProcessStartInfo
                    {
                        FileName = LogFilePath,
                        UseShellExecute = true
                    };
                }
                else if (OperatingSystem.IsMacOS())
                {
                    startInfo = new ProcessStartInfo
                    {
                        FileName = "open",
                        UseShellExecute = false
                    };
                    startInfo.ArgumentList.Add(LogFilePath);
                }
                else
                {
                    startInfo = new ProcessStartInfo
                    {
                        FileName = "xdg-open",
                        UseShellExecute = false
                    };
                    startInfo.ArgumentList.Add(LogFilePath);
                }

                // The using disposes only the Process handle, which does not stop the launched
                // program.
                using (Process.Start(startInfo))
                {
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Diagnostics] Failed to open log folder");
            }
        }

        /// <summary>
        /// Builds the report and hands it to ReportCopied subscribers. With no subscribers nothing
        /// is done.
        /// </summary>
        private void CopyReport()
        {
            try
            {
                var report = BuildReport();
                ReportCopied?.Invoke(this, report);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "[Diagnostics] Failed to copy diagnostic report");
            }
        }

        /// <summary>
        /// Handlers receive a default file name and a file-type filter and return the chosen path.
        /// A null or empty path means the export is cancelled. With several handlers attached, the
        /// delegate call returns only the last one's result.
        /// </summary>
        public event Func<string, string, Task<string>>? ReportExportRequested;

        private async Task ExportReportAsync()
        {
            try
            {
                var report = BuildReport();
                // Without an export handler, the report is delivered through ReportCopied instead
                // of being written to a file.
                if (ReportExportRequested == null)
                {
                    ReportCopied?.Invoke(this, report);
                    return;
                }

                // Default name uses a local timestamp in yyyyMMdd-HHmmss form.
                var defaultName = $"lorronex-diag-{DateTime.Now:yyyyMMdd-HHmmss}.txt";
                var filePath = await ReportExportRequested(defaultName, "Text files (*.txt)|*.txt|All files (*.*)|*.*");

                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                await File.WriteAllTextAsync(filePath, report);
                // ReportCopied is reused here to deliver a confirmation message, so subscribers
                // may receive either a report or a message.
                ReportCopied?.Invoke(this, string.Format(LocalizationService.Instance.T("Diagnostics_ReportExportedTo"), filePath));
            }
            catch (Exception ex)
            {
                _logger?.LogWarning(ex, "[Diagnostics] Failed to export diagnostic report");
            }
        }

        /// <summary>
        /// Builds a snapshot of the current, already localized properties, followed by the check
        /// list and the last ping and DNS output. It does not trigger any refresh.
        /// </summary>
        private string BuildReport()
        {
            var sb = new StringBuilder();
            sb.AppendLine("=== LorroNex Diagnostics Report ===");
            sb.AppendLine($"Time: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine($"Hostname: {Hostname}");
            sb.AppendLine($"OS: {OsInfo}");
            sb.AppendLine($".NET: {DotnetInfo}");
            sb.AppendLine($"Service: {ServiceStatus}");
            sb.AppendLine($"API: {(IsApiAvailable ? "OK" : "Down")}");
            sb.AppendLine($"NodeId: {NodeId}");
            sb.AppendLine($"Interface: {InterfaceName}");
            sb.AppendLine($"VirtualIp: {VirtualIp}");
            sb.AppendLine($"Server: {ServerUrl}");
            sb.AppendLine($"WireGuard: {WireGuardStatus}");
            sb.AppendLine($"ClientVersion: {ClientVersion}");
            if (!string.IsNullOrEmpty(ConnectionTime))
            {
                sb.AppendLine($"ConnectedSince: {ConnectionTime}");
            }
            if (!string.IsNullOrEmpty(LastError))
            {
                sb.AppendLine($"LastError: {LastError}");
            }
            sb.AppendLine($"Peers: {PeerCount} ({OnlinePeerCount} online)");
            // N0 formats with thousands separators of the current culture.
            sb.AppendLine($"Total Sent: {TotalBytesSent:N0} bytes");
            sb.AppendLine($"Total Received: {TotalBytesReceived:N0} bytes");
            sb.AppendLine();
            sb.AppendLine("=== Checks ===");
            foreach (var check in Checks)
            {
                sb.AppendLine($"[{(check.Passed ? "OK" : "FAIL")}] {check.Name}: {check.Detail}");
            }
            sb.AppendLine();
            sb.AppendLine("=== Ping ===");
            sb.AppendLine(PingResult);
            sb.AppendLine();
            sb.AppendLine("=== DNS ===");
            sb.AppendLine(DnsLookupResult);
            return sb.ToString();
        }

        /// <summary>
        /// Carries either the full report text or, after an export, the localized confirmation
        /// message.
        /// </summary>
        public event EventHandler<string>? ReportCopied;
    }
}
