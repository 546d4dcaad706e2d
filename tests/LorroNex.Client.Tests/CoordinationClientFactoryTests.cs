using System.Net;
using System.Net.Sockets;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;

namespace LorroNex.Client.Tests;

/// <summary>
/// The auth fixture's server serves as the live endpoint.
/// </summary>
public class CoordinationClientFactoryTests(AuthServerFixture server) : IClassFixture<AuthServerFixture>
{
    /// <summary>Only Config is read by the factory and the endpoint selector.</summary>
    private sealed class FixedConfig(ClientConfig config) : IConfigService
    {
        public ClientConfig Config { get; } = config;
        public string ConfigPath => string.Empty;
        public string CurrentEnvironment => string.Empty;
        public Task InitializeAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task SaveConfigAsync(ClientConfig config, CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task<ClientConfig> LoadConfigAsync() => Task.FromResult(Config);
        public Task RefreshCacheAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task SetEnvironmentAsync(string environment) => Task.CompletedTask;
        public Task<IEnumerable<string>> ListEnvironmentsAsync() => Task.FromResult(Enumerable.Empty<string>());
        public Task<ClientConfig> LoadEnvironmentConfigAsync(string environment) => Task.FromResult(Config);
        public Task<bool> ResolveEnvironmentForServerAsync(string serverUrl, CancellationToken cancellationToken = default) => Task.FromResult(false);
    }

    [Fact]
    public async Task FailoverSkipsAnUnreachableServerAndConnectsToTheLiveOne()
    {
        // The port is bound and released at once, so nothing listens at deadUrl.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var deadUrl = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();

        var config = new ClientConfig();
        // The dead server is listed at priority 0 and also passed as the starting URL, so failover
        // has to move past it to reach the live one.
        config.Control.Servers.Add(new ControlServerConfig { Url = deadUrl, Priority = 0 });
        config.Control.Servers.Add(new ControlServerConfig { Url = server.Url, Priority = 1 });
        var factory = new CoordinationClientFactory(new FixedConfig(config));

        // Cast to the concrete type to read CurrentServer.
        var client = (HighAvailabilityCoordinationClient)await factory.CreateAndConnectWithFailoverAsync(deadUrl);
        try
        {
            Assert.Equal(server.Url, client.CurrentServer?.Url);
        }
        finally
        {
            // Disposed in finally, so the connection closes even when the assert fails.
            await client.DisposeAsync();
        }
    }
}
