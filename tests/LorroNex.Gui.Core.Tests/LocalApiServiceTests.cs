/*
 * Tests LocalApiService against the service process started by ServiceFixture. ServiceCollection
 * ties every class marked with its name to one shared ServiceFixture instance, so the service
 * starts once for all of them, and xUnit does not run those classes in parallel with each other.
 */
using Microsoft.Extensions.Logging.Abstractions;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.Tests;

[CollectionDefinition(Name)]
public sealed class ServiceCollection : ICollectionFixture<ServiceFixture>
{
    public const string Name = "service";
}

[Collection(ServiceCollection.Name)]
public sealed class LocalApiServiceTests(ServiceFixture service)
{
    internal static LocalApiService CreateClient() =>
        new(new HttpClient(new AuthTokenDelegatingHandler { InnerHandler = new SocketsHttpHandler { UseProxy = false } })
            { Timeout = TimeSpan.FromSeconds(10) },
            NullLogger<LocalApiService>.Instance);

    [Fact]
    public async Task Finds_port_and_token_of_the_running_service_and_reads_status_and_peers()
    {
        var api = CreateClient();

        // The port found must be the one the fixture wrote into config.yaml as local_api_port.
        Assert.Equal(service.ApiPort, await api.EnsurePortAndGetAsync());
        Assert.True(await api.PingAsync());
        var status = await api.GetStatusAsync();
        var peers = await api.GetPeersAsync();

        // The token is a static field, so it is shared by every LocalApiService in this process
        // and must equal the trimmed token file.
        Assert.Equal(File.ReadAllText(Path.Combine(service.DataDir, LocalApiService.TokenFileName)).Trim(), LocalApiService.s_currentAuthToken);
        Assert.True(Enum.IsDefined(status.State));
        Assert.NotNull(peers);
        Assert.True(api.IsApiAvailable);
    }

    [Fact]
    public async Task A_stale_token_is_replaced_from_the_token_file_after_a_401()
    {
        var api = CreateClient();
        await api.EnsurePortAndGetAsync();
        // Overwriting the shared static token makes the next request carry a token that the
        // service does not accept.
        LocalApiService.s_currentAuthToken = "stale-token-of-an-earlier-service-run";

        var status = await api.GetStatusAsync();

        Assert.NotNull(status);
        Assert.NotEqual("stale-token-of-an-earlier-service-run", LocalApiService.s_currentAuthToken);
    }
}
