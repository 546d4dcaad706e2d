using Microsoft.Extensions.Hosting;
using Serilog;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Connects the node at start when the config holds a registered node and allows automatic
/// reconnection, and reconnects when config.yaml is edited outside the service (FileConfigCache).
/// </summary>
public class AutoConnectBackgroundService : BackgroundService
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5);

    private readonly INodeManager _nodeManager;
    private readonly IConfigService _configService;
    private readonly FileConfigCache _fileConfigCache;

    public AutoConnectBackgroundService(INodeManager nodeManager, IConfigService configService, FileConfigCache fileConfigCache)
    {
        _nodeManager = nodeManager;
        _configService = configService;
        _fileConfigCache = fileConfigCache;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _fileConfigCache.UpdateSnapshot();

        if (ShouldAutoConnect(_configService.Config))
        {
            Log.Information("AutoConnect: registered node found in config, connecting");
            await ConnectAsync(restart: false);
        }

        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(PollInterval, stoppingToken);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (!_fileConfigCache.HasChanged())
            {
                continue;
            }

            _fileConfigCache.UpdateSnapshot();
            // The service's own saves update the loaded config before the file, so only an edit
            // made outside the service changes what the connection depends on.
            var before = ConnectionKey(_configService.Config);
            await _configService.RefreshCacheAsync(stoppingToken);
            var config = _configService.Config;
            if (ConnectionKey(config) == before)
            {
                continue;
            }

            Log.Information("AutoConnect: config.yaml changed outside the service");
            // A node the user disconnected stays disconnected.
            if (_nodeManager.UserWantsConnected && ShouldAutoConnect(config))
            {
                await ConnectAsync(restart: true);
            }
        }
    }

    private async Task ConnectAsync(bool restart)
    {
        try
        {
            if (restart && (_nodeManager.IsRunning || _nodeManager.IsStarting))
            {
                await _nodeManager.StopAsync();
            }
            await _nodeManager.StartAsync();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "AutoConnect: connect failed");
        }
    }

    private static bool ShouldAutoConnect(ClientConfig config) =>
        config.Connection.EnableAutoReconnect
        && !string.IsNullOrEmpty(config.Control.ServerUrl)
        && !string.IsNullOrEmpty(config.Control.NodeToken)
        && !string.IsNullOrEmpty(config.Network.VirtualIp);

    private static string ConnectionKey(ClientConfig config) => string.Join("|",
        config.Control.ServerUrl, config.Control.NodeToken, config.Node.Id, config.Network.NetworkId,
        config.Network.VirtualIp, config.Network.InterfaceName, config.Network.Mtu, config.Network.ListenPort);
}
