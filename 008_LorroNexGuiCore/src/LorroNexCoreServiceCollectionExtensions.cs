/*
 * Registers the GUI core's shared services and page view models as singletons, so each resolution
 * of one of these types yields the same instance for the container's lifetime. ShellViewModel
 * receives most of the page view models and services through its constructor, which is why they
 * are singletons too. The extension method returns the collection so that calls can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Core;

/// <summary>
/// Registers application-layer services and ViewModels into an IServiceCollection.
/// </summary>
public static class LorroNexCoreServiceCollectionExtensions
{
    /// <summary>
    /// 注册 trafficMonitorService、serviceProcessManager、httpPingService、remoteApiService、
    /// elevationCoordinator、每个业务域 ViewModel 与 ShellViewModel。平台相关的服务
    /// （IClipboardService/IWindowService/INotificationService/IDiagnosticsServiceStrategy/
    /// ILocalApiService/IGuiSettingsService/IWireGuardManager）由各平台 DI 扩展自行注册。
    /// </summary>
    public static IServiceCollection AddLorroNexGuiCoreServices(this IServiceCollection services)
    {
        // A null collection throws before anything is registered, so a caller never gets a partly
        // filled container.
        ArgumentNullException.ThrowIfNull(services);

        services.AddSingleton<ITrafficMonitorService, TrafficMonitorService>();
        services.AddSingleton<IServiceProcessManager, ServiceProcessManager>();
        services.AddSingleton<IHttpPingService, HttpPingService>();
        // RemoteApiService is registered only as its concrete type, so consumers must ask for that
        // class itself, as ShellViewModel's constructor does.
        services.AddSingleton<RemoteApiService>();
        // The Windows coordinator is registered on every platform; ShellViewModel calls its
        // elevation paths only after an OperatingSystem.IsWindows check.
        services.AddSingleton<IServiceElevationCoordinator, WindowsServiceElevationCoordinator>();

        services.AddSingleton<DashboardViewModel>();
        services.AddSingleton<PeersViewModel>();
        services.AddSingleton<NodesViewModel>();
        services.AddSingleton<DnsViewModel>();
        services.AddSingleton<TrafficViewModel>();
        services.AddSingleton<LogsViewModel>();
        services.AddSingleton<AclViewModel>();
        services.AddSingleton<ConfigViewModel>();
        services.AddSingleton<DiagnosticsViewModel>();
        services.AddSingleton<NetworkCheckViewModel>();
        services.AddSingleton<AiAssistantViewModel>();
        services.AddSingleton<SettingsViewModel>();
        services.AddSingleton<LoginViewModel>();
        services.AddSingleton<NetworkSelectionViewModel>();

        services.AddSingleton<ShellViewModel>();

        return services;
    }
}
