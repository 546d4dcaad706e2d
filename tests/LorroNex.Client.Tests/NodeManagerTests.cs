using System.Reflection;
using Grpc.Net.Client;
using LorroNex.Client.Exceptions;
using LorroNex.Client.Services;
using LorroNex.Coordination.V1;
using LorroNex.Shared.Models.Common;

namespace LorroNex.Client.Tests;

[Collection(ClientEnvironmentCollection.Name)]
public sealed class NodeManagerTests : IDisposable
{
    private readonly ClientEnvironment _env;
    private readonly CoordinationServerProcess _server =
        new("--Networks:0:Name=Test", "--Networks:0:JoinCode=test", "--Networks:0:Cidr=100.64.7.0/24");

    public NodeManagerTests(ClientEnvironment env) => _env = env;

    public void Dispose() => _server.Dispose();

    [Fact]
    public async Task RegistersAndReadsBackVirtualIpAndPeers()
    {
        var peer = await RegisterPeerAsync("test");
        var config = await NewConfigAsync();
        await using var node = NewNodeManager(config);

        await node.RegisterAsync(_server.Url, null, "test");

        Assert.Equal(NodeRegistrationStatus.Authorized, node.RegistrationStatus);
        Assert.StartsWith("100.64.7.", config.Config.Network.VirtualIp);
        Assert.NotEqual(peer.VirtualIp, config.Config.Network.VirtualIp);
        Assert.False(string.IsNullOrEmpty(config.Config.Control.NodeToken));
        var nodes = await node.GetAllNetworkNodesAsync();
        Assert.Contains(nodes, n => n.VirtualIp == peer.VirtualIp && n.Hostname == "peer-host");
    }

    [Fact]
    public async Task RejectedNodeTokenIsRefreshedWithTheRefreshToken()
    {
        var config = await RegisteredConfigAsync();
        config.Config.Control.NodeToken = "expired-node-token";
        await config.SaveConfigAsync(config.Config);
        await using var node = NewNodeManager(config);

        Assert.True(await node.SyncStatusFromServerAsync());

        Assert.NotEqual("expired-node-token", config.Config.Control.NodeToken);
        Assert.False(string.IsNullOrEmpty(config.Config.Control.NodeToken));
    }

    [Fact]
    public async Task UnrecoverableTokenLeadsToAutomaticReRegistration()
    {
        var config = await RegisteredConfigAsync();
        config.Config.Control.NodeToken = "expired-node-token";
        config.Config.Control.RefreshToken = "expired-refresh-token";
        await config.SaveConfigAsync(config.Config);
        await using var node = NewNodeManager(config);

        Assert.False(await node.SyncStatusFromServerAsync());

        var deadline = DateTime.UtcNow.AddSeconds(15);
        while (string.IsNullOrEmpty(config.Config.Control.NodeToken) && DateTime.UtcNow < deadline)
            await Task.Delay(100);
        Assert.False(string.IsNullOrEmpty(config.Config.Control.NodeToken));
        Assert.StartsWith("100.64.7.", config.Config.Network.VirtualIp);
    }

    [Fact]
    public async Task NoAutomaticReRegistrationWhileDisabled()
    {
        var config = await RegisteredConfigAsync();
        config.Config.Control.NodeToken = "expired-node-token";
        config.Config.Control.RefreshToken = "expired-refresh-token";
        await config.SaveConfigAsync(config.Config);
        await using var node = NewNodeManager(config);
        node.DisableAutoReRegisterUntilNextRegistration();

        Assert.False(await node.SyncStatusFromServerAsync());

        await Task.Delay(TimeSpan.FromSeconds(2));
        Assert.True(string.IsNullOrEmpty(config.Config.Control.NodeToken));
    }

    [Fact]
    public async Task LicenceRejectionSurfacesAsRegistrationRejected()
    {
        using var unlicensed = new CoordinationServerProcess(
            "--Networks:0:JoinCode=test", "--LicenseImported=false");
        var config = await NewConfigAsync();
        await using var node = NewNodeManager(config);

        var ex = await Assert.ThrowsAsync<RegistrationRejectedException>(
            () => node.RegisterAsync(unlicensed.Url, null, "test"));

        Assert.Contains(".lic", ex.Message);
        Assert.True(string.IsNullOrEmpty(config.Config.Control.NodeToken));
    }

    private async Task<ConfigService> NewConfigAsync()
    {
        _env.NewDataDirectory();
        var config = new ConfigService();
        await config.InitializeAsync();
        return config;
    }

    /// <summary>A node registered by one manager, whose config a second manager then starts from (as after a restart).</summary>
    private async Task<ConfigService> RegisteredConfigAsync()
    {
        var config = await NewConfigAsync();
        await using (var first = NewNodeManager(config))
        {
            await first.RegisterAsync(_server.Url, null, "test");
        }
        Assert.False(string.IsNullOrEmpty(config.Config.Control.RefreshToken));
        return config;
    }

    private static NodeManager NewNodeManager(ConfigService config)
    {
        var node = new NodeManager(config, new KeyManager(config), new CoordinationClientFactory(config),
            new WireGuardNETService(config.ConfigPath), new RoutingService(), new ExitNodeService(config));
        // The user has not asked to connect, so an authorized registration does not bring up a tunnel here.
        typeof(NodeManager).GetField("_userWantsConnected", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(node, 0);
        return node;
    }

    private async Task<RegisterNodeResponse> RegisterPeerAsync(string joinCode)
    {
        using var channel = GrpcChannel.ForAddress(_server.Url);
        var client = new CoordinationService.CoordinationServiceClient(channel);
        var response = await client.RegisterNodeAsync(new RegisterNodeRequest
        {
            NetworkId = joinCode,
            NodeId = "peer-node",
            PublicKey = Convert.ToBase64String(WireGuard.NET.Crypto.X25519Crypto.GeneratePublicKey(WireGuard.NET.Crypto.X25519Crypto.GeneratePrivateKey())),
            Hostname = "peer-host"
        });
        Assert.True(response.Success);
        return response;
    }
}
