/*
 * Saves a changed configuration through one ConfigService into a fresh data directory and checks
 * the YAML on disk. A second ConfigService then loads it, and the test compares each field,
 * including the node id the first instance created.
 */
using LorroNex.Client.Services;

namespace LorroNex.Client.Tests;

/// <summary>
/// The collection runs these tests one at a time because they set process-wide environment
/// variables.
/// </summary>
[Collection(ClientEnvironmentCollection.Name)]
public sealed class ConfigServiceTests
{
    private readonly ClientEnvironment _env;

    public ConfigServiceTests(ClientEnvironment env) => _env = env;

    [Fact]
    public async Task ConfigSurvivesYamlRoundTrip()
    {
        // The data directory is set before either ConfigService is created, so both read and write
        // inside it.
        var dir = _env.NewDataDirectory();
        var first = new ConfigService();
        await first.InitializeAsync();
        var config = first.Config;
        config.Control.ServerUrl = "http://127.0.0.1:5080";
        config.Control.TokenExpiresAt = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        config.Network.VirtualIp = "100.64.0.7";
        config.Network.LastNetworkCode = "home-demo";
        config.Network.WireGuardModeString = "kernel";
        config.Network.SubnetRouter.AdvertisedRoutes.Add("192.168.10.0/24");
        config.NatTraversal.StunServers.Add("stun://127.0.0.1:3478");
        config.Logging.ModuleLevels["WireGuard.NET"] = "debug";
        await first.SaveConfigAsync(config);

        // Keys are written to the file in snake_case.
        var yaml = await File.ReadAllTextAsync(Path.Combine(dir, "config.yaml"));
        Assert.Contains("virtual_ip: 100.64.0.7", yaml);
        var second = new ConfigService();
        await second.InitializeAsync();
        var loaded = second.Config;

        Assert.Equal(config.Node.Id, loaded.Node.Id);
        Assert.Equal("http://127.0.0.1:5080", loaded.Control.ServerUrl);
        // The loaded time is converted to UTC before comparing, since the original was set as UTC.
        Assert.Equal(config.Control.TokenExpiresAt, loaded.Control.TokenExpiresAt?.ToUniversalTime());
        Assert.Equal("100.64.0.7", loaded.Network.VirtualIp);
        Assert.Equal("home-demo", loaded.Network.LastNetworkCode);
        Assert.Equal("kernel", loaded.Network.WireGuardModeString);
        Assert.Equal(new[] { "192.168.10.0/24" }, loaded.Network.SubnetRouter.AdvertisedRoutes);
        Assert.Equal(new[] { "stun://127.0.0.1:3478" }, loaded.NatTraversal.StunServers);
        Assert.Equal("debug", loaded.Logging.ModuleLevels["WireGuard.NET"]);
    }
}
