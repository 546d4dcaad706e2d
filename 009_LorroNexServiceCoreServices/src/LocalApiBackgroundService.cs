/*
 * Hosted service that starts the local HTTP API a short while after the host starts and stops it
 * on shutdown. ExecuteAsync waits two seconds, reads the port from configuration and awaits
 * StartAsync. Errors during start are logged rather than rethrown, so ExecuteAsync completes
 * normally.
 */
using Microsoft.Extensions.Hosting;
using Serilog;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 本地 API 后台服务，在宿主启动时启动本地 HTTP API
/// </summary>
public class LocalApiBackgroundService : BackgroundService
{
    private readonly ILorroNexLocalApiService _localApiService;
    private readonly IConfigService _configService;

    public LocalApiBackgroundService(
        ILorroNexLocalApiService localApiService,
        IConfigService configService)
    {
        _localApiService = localApiService;
        _configService = configService;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // 等待一小段时间确保其他服务已初始化
        await Task.Delay(TimeSpan.FromSeconds(2), stoppingToken);

        try
        {
            // Falls back to 52399 when the config, its Api section or the port is null.
            var port = _configService.Config?.Api?.LocalApiPort ?? 52399;
            Log.Information("Starting local API service on port {Port}", port);
            await _localApiService.StartAsync(port, stoppingToken);
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
            Log.Information("Local API service startup cancelled");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to start local API service");
        }
    }

    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        Log.Information("Stopping local API service");
        // The API is stopped before base.StopAsync signals stoppingToken and waits for
        // ExecuteAsync.
        await _localApiService.StopAsync();
        await base.StopAsync(cancellationToken);
    }
}
