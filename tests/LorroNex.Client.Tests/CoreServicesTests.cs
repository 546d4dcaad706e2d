/*
 * Checks the client's service wiring and key storage under the shared ClientEnvironment fixture,
 * with each test first pointing it at a new data directory. One builds the host's extra
 * registrations plus AddLorroNexCore and resolves every registered type; the other checks the Unix
 * mode of the key directory.
 */
using LorroNex.Client.Core.Extensions;
using LorroNex.Client.Services;
using Microsoft.Extensions.DependencyInjection;

namespace LorroNex.Client.Tests;

[Collection(ClientEnvironmentCollection.Name)]
public sealed class CoreServicesTests
{
    private readonly ClientEnvironment _env;

    public CoreServicesTests(ClientEnvironment env) => _env = env;

    [Fact]
    public async Task EveryServiceAddLorroNexCoreRegistersCanBeCreated()
    {
        _env.NewDataDirectory();
        var services = new ServiceCollection();
        // What the host (009 AddLorroNexServiceCore) registers beside AddLorroNexCore.
        services.AddSingleton<ConfigService>();
        // The interface forwards to the concrete singleton, so both resolve one instance.
        services.AddSingleton<IConfigService>(sp => sp.GetRequiredService<ConfigService>());
        services.AddSingleton<IKeyManager, KeyManager>();
        services.AddSingleton<IRoutingService, RoutingService>();
        services.AddSingleton<IWireGuardService>(_ => new WireGuardNETService(Path.GetTempPath()));
        services.AddLorroNexCore();
        await using var provider = services.BuildServiceProvider();

        // Distinct handles types registered more than once; GetServices returns every
        // registration, a constructor failure throws, and the null filter catches factories that
        // return null.
        foreach (var serviceType in services.Select(d => d.ServiceType).Distinct())
        {
            Assert.NotEmpty(provider.GetServices(serviceType).Where(s => s != null));
        }
    }

    [SkippableFact]
    [System.Runtime.Versioning.UnsupportedOSPlatform("windows")]
    public void FileKeyStorageKeepsItsKeyDirectoryOwnerOnly()
    {
        // The platform attribute does not skip the test by itself; Skip.If does.
        Skip.If(OperatingSystem.IsWindows(), "Unix file modes only");
        _env.NewDataDirectory();
        using var storage = new FileSecureKeyStorage();

        // Expected mode is 0700: the owner may read, write and enter the directory, and nobody
        // else has access.
        Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute,
            File.GetUnixFileMode(ClientPaths.ResolveKeyDirectory()));
    }
}
