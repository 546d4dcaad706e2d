using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using LorroNex.Client.Core.Extensions;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Logging;
using LorroNex.Service.Core.Services;

namespace LorroNex.Service.Core;

/// <summary>
/// The service's data directory, its start-up logger and the registration of everything the
/// service's hosted services, controllers and gRPC service take.
/// </summary>
public static class ServiceCoreServiceCollectionExtensions
{
    /// <summary>
    /// <c>LORRONEX_DATA_DIR</c> when set, else <c>~/.lorronex</c>. The token, port, lock and log
    /// files of the service live here.
    /// </summary>
    public static string GetDataDirectory()
    {
        var fromEnv = Environment.GetEnvironmentVariable("LORRONEX_DATA_DIR");
        if (!string.IsNullOrWhiteSpace(fromEnv))
        {
            return fromEnv;
        }

        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");
    }

    /// <summary>
    /// Logs to the console and to the service log file until the host's logger takes over. The
    /// logger is a reloadable one, which UseSerilog reconfigures and freezes when the host is built.
    /// </summary>
    public static void CreateBootstrapLogger(string dataDirectory)
    {
        var logPath = Path.Combine(dataDirectory, "logs", "lorronex-service-.log");
        Directory.CreateDirectory(Path.GetDirectoryName(logPath)!);
        EnsureLogUtf8Bom(logPath);

        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Information()
            .WriteTo.Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
            .WriteTo.File(
                logPath,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                shared: true,
                rollingInterval: RollingInterval.Day,
                encoding: new UTF8Encoding(true))
            .CreateBootstrapLogger();
    }

    /// <summary>
    /// Writes a UTF-8 BOM into today's log file when that file does not exist yet.
    /// </summary>
    public static void EnsureLogUtf8Bom(string logPath) => LoggingReloader.EnsureLogUtf8Bom(logPath);

    public static IServiceCollection AddLorroNexServiceCore(this IServiceCollection services, string dataDirectory)
    {
        // Network, NAT traversal, DERP and traffic pieces of the client library.
        services.AddLorroNexCore();

        services.AddSingleton<ConfigService>();
        services.AddSingleton<IConfigService>(sp => sp.GetRequiredService<ConfigService>());
        services.AddSingleton<IKeyManager, KeyManager>();
        services.AddSingleton<ICoordinationClientFactory, CoordinationClientFactory>();
        services.AddSingleton<IRoutingService, RoutingService>();
        services.AddSingleton<ITrafficRuleEngine, TrafficRuleEngine>();
        services.AddSingleton<IClientUpdateService, ClientUpdateService>();
        services.AddSingleton<IWireGuardService>(sp =>
        {
            var modeText = sp.GetRequiredService<IConfigService>().Config.Network.WireGuardModeString;
            var mode = Enum.TryParse<WireGuardMode>(modeText, ignoreCase: true, out var parsed) ? parsed : WireGuardMode.Userspace;
            return WireGuardServiceFactory.CreateService(Path.Combine(dataDirectory, "wireguard"), mode);
        });
        services.AddSingleton<NodeManager>();
        services.AddSingleton<INodeManager>(sp => sp.GetRequiredService<NodeManager>());

        services.AddSingleton<ILorroNexLocalApiService, LorroNexLocalApiService>();
        services.AddSingleton<IGrpcApiService, GrpcApiService>();
        services.AddSingleton<AsyncServiceFactory>();
        services.AddSingleton<IAuditLogService>(_ => new AuditLogService(dataDirectory));
        services.AddSingleton<IConfigValidator, ServiceConfigValidator>();
        services.AddSingleton<IGuiHeartbeatTracker, GuiHeartbeatTracker>();
        services.AddSingleton<FileConfigCache>();
        services.AddSingleton<IKeyStoreService>(_ =>
            OperatingSystem.IsLinux() ? new LinuxKeyStoreService()
            : OperatingSystem.IsMacOS() ? new MacOsKeyStoreService()
            : new FileKeyStoreService());
        services.AddSingleton<ExitNodeDiagnosticService>();

        // The coordination server's REST clients take the server URL the config holds when they
        // are asked for, so they are made per use.
        services.AddHttpClient();
        services.AddTransient<IExitNodeApiService>(sp => new ExitNodeApiService(CreateHttpClient(sp), ServerUrl(sp)));
        services.AddTransient<ITrafficRuleApiService>(sp => new TrafficRuleApiService(CreateHttpClient(sp), ServerUrl(sp)));
        services.AddTransient<ILicenseApiService>(sp => new LicenseApiService(CreateHttpClient(sp), ServerUrl(sp)));

        // The status stream's endpoint subscribes to the same instance that runs as hosted service.
        services.AddSingleton<NodeStatusBroadcaster>();
        services.AddHostedService(sp => sp.GetRequiredService<NodeStatusBroadcaster>());
        services.AddHostedService<SleepWakeMonitorService>();

        return services;
    }

    private static HttpClient CreateHttpClient(IServiceProvider sp) =>
        sp.GetRequiredService<IHttpClientFactory>().CreateClient();

    private static string ServerUrl(IServiceProvider sp) =>
        sp.GetRequiredService<IConfigService>().Config.Control.ServerUrl;
}
