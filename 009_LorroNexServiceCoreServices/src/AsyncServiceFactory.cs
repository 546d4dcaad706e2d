using Microsoft.Extensions.DependencyInjection;
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Gives the network manager and WireGuard service of the service's container to callers that are
/// not created by it (controllers, the gRPC service).
/// </summary>
public class AsyncServiceFactory
{
    private readonly IServiceProvider _serviceProvider;

    public AsyncServiceFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public Task<NetworkManager> GetNetworkManagerAsync() =>
        Task.FromResult(_serviceProvider.GetRequiredService<NetworkManager>());

    public Task<IWireGuardService> GetWireGuardServiceAsync() =>
        Task.FromResult(_serviceProvider.GetRequiredService<IWireGuardService>());
}
