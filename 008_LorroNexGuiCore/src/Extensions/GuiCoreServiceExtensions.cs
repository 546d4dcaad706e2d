/*
 * Registers the GUI's logging, local API client, service control, tray, notification, settings,
 * authentication and status-push services plus the shared ViewModels in a dependency-injection
 * container, picking OS-specific implementations when first resolved. TryAdd registrations keep an
 * earlier registration of the same type, so a host can register its own first; for plain Add
 * registrations the last one added wins when a single instance is resolved.
 * StatusSubscriptionService is one singleton exposed as itself, as a hosted service and as
 * IStatusPushHealth, which TrafficMonitorService reads. AddGuiCoreViewModels repeats only the
 * ViewModel, network-check and AI registrations.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using LorroNex.Client.Core.Services.Auth;
using LorroNex.Client.Services;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Core.Extensions;

/// <summary>
/// 桌面 UI（MAUI、Avalonia）共享的 Core 服务与 ViewModel 注册。
/// 子类可在调用本方法后 Replace 或 TryAddSingleton 覆盖仅空壳可用的服务。
/// </summary>
public static class GuiCoreServiceExtensions
{
    public static IServiceCollection AddGuiCore(this IServiceCollection services)
    {
        // AddLogging runs this callback during the call, so ResolveLogFilePath creates the log
        // directory at registration time, not on first log write.
        services.AddLogging(builder =>
        {
            builder.AddDebug();
            builder.SetMinimumLevel(LogLevel.Information);
            // HTTP client and hosting categories are raised to Warning so per-request Information
            // logs stay out of the debug and file output.
            builder.AddFilter("System.Net.Http", LogLevel.Warning);
            builder.AddFilter("Microsoft.Extensions.Http", LogLevel.Warning);
            builder.AddFilter("Microsoft.Extensions.Hosting", LogLevel.Warning);
            // 同时追加到文件日志，方便 GUI 问题排查（存储到 %AppData%\LorroNex\logs）
            builder.AddProvider(new FileLoggerProvider(ResolveLogFilePath()));
        });

        // 必须为单例：桌面 GUI 每次导航到「仪表盘」都会 CreateViewModel，若每次 new HttpClient 会因为 Timeout=0 与 Dispose 留下真连接而导致托盘里一连串断开。
        // 静态 HttpClient 在进程生命周期内也不会 Dispose。
        services.AddSingleton<ILocalApiService>(sp =>
        {
            // Pooled connections are replaced after two minutes and no proxy is used, so local API
            // traffic never routes through a system proxy.
            var clientHandler = new SocketsHttpHandler
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(2),
                UseProxy = false
            };
            // Requests pass through AuthTokenDelegatingHandler first, then reach the socket
            // handler that opens connections.
            var handler = new AuthTokenDelegatingHandler { InnerHandler = clientHandler };
            // 单次请求超时，避免 10061 时 ws 长时间卡在连接建立中
            var h = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            // Because this is a singleton factory it runs once, so every consumer shares this one
            // HttpClient and handler chain.
            return new LocalApiService(h, sp.GetRequiredService<ILogger<LocalApiService>>());
        });

        // GetService returns null when IStatusPushHealth is not registered; here it is registered
        // below, resolving to the StatusSubscriptionService singleton.
        services.AddSingleton<ITrafficMonitorService>(sp =>
        {
            return new TrafficMonitorService(
                sp.GetRequiredService<ILocalApiService>(),
                sp.GetRequiredService<ILogger<TrafficMonitorService>>(),
                sp.GetService<IStatusPushHealth>());
        });

        services.AddSingleton<IServiceProcessManager, ServiceProcessManager>();

        // Registered on every OS as the default; any coordinator added earlier, for example a test
        // double, is kept instead.
        services.TryAddSingleton<IServiceElevationCoordinator, WindowsServiceElevationCoordinator>();

        // Chosen at first resolve: launchd on macOS, systemd on Linux. Every other OS falls
        // through to the controller built with the name "LorroNex Service".
        services.AddSingleton<ISystemServiceController>(sp =>
        {
            if (OperatingSystem.IsMacOS())
            {
                return new MacLaunchdServiceController(
                    sp.GetRequiredService<ILogger<MacLaunchdServiceController>>());
            }
            if (OperatingSystem.IsLinux())
            {
                return new LinuxSystemdServiceController(
                    sp.GetRequiredService<ILogger<LinuxSystemdServiceController>>());
            }

            // Reached on Windows and on any OS that is neither macOS nor Linux.
            var logger = sp.GetRequiredService<ILogger<SystemServiceController>>();
            return new SystemServiceController("LorroNex Service", logger);
        });

        services.AddSingleton<ITrayIconService>(sp =>
        {
            var logger = sp.GetRequiredService<ILogger<TrayIconService>>();
            // Only Windows gets a real tray icon; other platforms get a no-op implementation so
            // callers never need a platform check.
            if (OperatingSystem.IsWindows())
            {
                return new TrayIconService(logger);
            }

            return new NoopTrayIconService();
        });
        services.AddSingleton<INotificationService, NotificationService>();
        services.AddSingleton<IGuiSettingsService, GuiSettingsService>();
        // Registered only as its concrete type, so consumers must ask for RemoteApiService, not an
        // interface.
        services.AddSingleton<RemoteApiService>();
        // ClientAuthService below depends on this store, so both use TryAdd to keep any earlier
        // desktop-layer registration consistent.
        services.TryAddSingleton<UserCredentialStore>();
        // TryAddSingleton：避免覆盖桌面层已注册的统一认证 ClientAuthService
        services.TryAddSingleton(sp => new ClientAuthService(
            sp.GetRequiredService<UserCredentialStore>(),
            sp.GetService<LorroNex.Client.Services.IConfigService>()));
        // TryAdd keeps a host-provided session service if one was registered first.
        services.TryAddSingleton<IAccountSessionService, AccountSessionService>();
        // Started and stopped by the host along with the other hosted services.
        services.AddHostedService<GuiHeartbeatService>();

        // StatusSubscriptionService：WebSocket 推送订阅服务（单例 + HostedService）
        services.AddSingleton<StatusSubscriptionService>();
        // Forwarding to the existing singleton matters: registering the type directly as a hosted
        // service would construct a second instance whose connection state IStatusPushHealth would
        // not reflect.
        services.AddHostedService(sp => sp.GetRequiredService<StatusSubscriptionService>());

        // StatusSubscriptionService → IStatusPushHealth：供 TrafficMonitorService 判断推送通道健康
        services.AddSingleton<IStatusPushHealth>(sp => sp.GetRequiredService<StatusSubscriptionService>());

        // Many VMs (DashboardViewModel) subscribe to singleton services (ILocalApiService, ITrafficMonitorService)
        // via WeakReferenceMessenger, so they are registered as singletons to receive status updates from StatusSubscriptionService.
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DashboardViewModel>();
        // Each ViewModel uses TryAdd, so a UI host can pre-register its own instance or subclass
        // for any of these types before calling AddGuiCore.
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.PeersViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NodesViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DnsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.TrafficViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.LogsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AclViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.ConfigViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AdvancedNetworkViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DiagnosticsViewModel>();
        // Network check service + view model
        services.TryAddSingleton<INetworkCheckService, NetworkCheckService>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NetworkCheckViewModel>();
        // AI assistant (backend chat with SSE, not CLI)
        services.TryAddSingleton<IAiAssistantService, AiAssistantService>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AiAssistantViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.SettingsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.LoginViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NetworkSelectionViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.ShellViewModel>();

        // Returns the same collection so calls can be chained.
        return services;
    }

    /// <summary>文件日志路径：%AppData%\LorroNex\logs\gui-debug.log</summary>
    private static string ResolveLogFilePath()
    {
        // ApplicationData is the roaming profile folder on Windows and usually ~/.config on Linux
        // and macOS under .NET.
        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (string.IsNullOrEmpty(appData))
        {
            // If ApplicationData comes back empty, logs go under the user profile instead, e.g.
            // ~/.lorronex/LorroNex/logs/gui-debug.log.
            appData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");
        }

        // CreateDirectory creates any missing parents and does nothing if the folder already
        // exists, so the file logger can open its file.
        var dir = System.IO.Path.Combine(appData, "LorroNex", "logs");
        System.IO.Directory.CreateDirectory(dir);
        return System.IO.Path.Combine(dir, "gui-debug.log");
    }
    /// <summary>
    /// 确保 ViewModel 已注册（供仅依赖服务接口、未调用 <see cref="AddGuiCore"/> 的场景使用）。
    /// 一般应用请使用 <see cref="AddGuiCore"/>。
    /// </summary>
    public static IServiceCollection AddGuiCoreViewModels(this IServiceCollection services)
    {
        // Must be singleton: messages received on ANY thread (status_updated, account metrics).
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DashboardViewModel>();
        // When AddGuiCore has already run, every TryAdd here is a no-op, so calling both methods
        // registers nothing twice.
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.PeersViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NodesViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DnsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.TrafficViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.LogsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AclViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.ConfigViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AdvancedNetworkViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.DiagnosticsViewModel>();
        // Network check service + view model
        services.TryAddSingleton<INetworkCheckService, NetworkCheckService>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NetworkCheckViewModel>();
        // AI assistant (backend chat with SSE, not CLI)
        services.TryAddSingleton<IAiAssistantService, AiAssistantService>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.AiAssistantViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.SettingsViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.LoginViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.NetworkSelectionViewModel>();
        services.TryAddSingleton<LorroNex.Gui.Core.ViewModels.ShellViewModel>();
        return services;
    }
}
