using System.Reflection;
using LorroNex.Client.Models;
using LorroNex.Client.Services;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Tests;

[Collection(ClientEnvironmentCollection.Name)]
public sealed class NetworkManagerTests
{
    private readonly ClientEnvironment _env;

    public NetworkManagerTests(ClientEnvironment env) => _env = env;

    [Fact]
    public async Task OnlyTheConfiguredExitNodeGetsTheDefaultRoutes()
    {
        _env.NewDataDirectory();
        var config = new ConfigService();
        await config.InitializeAsync();
        config.Config.Network.ExitNode.Enabled = true;
        config.Config.Network.ExitNode.ExitNodeId = "exit";
        var wireGuard = DispatchProxy.Create<IWireGuardService, RecordingWireGuard>();
        var network = new NetworkManager(wireGuard, config, null!, null!);
        Assert.True(network.TrySetExistingInterface(config.Config.Network.InterfaceName));

        await network.AddPeerAsync(new PeerInfo { NodeId = "exit", PublicKey = "exit-key", VirtualIp = "100.64.7.2" });
        await network.AddPeerAsync(new PeerInfo { NodeId = "other", PublicKey = "other-key", VirtualIp = "100.64.7.3" });

        var added = ((RecordingWireGuard)(object)wireGuard).Added;
        Assert.Contains("0.0.0.0/1", added.Single(p => p.PublicKey == "exit-key").AllowedIps);
        Assert.Equal(new[] { "100.64.7.3/32" }, added.Single(p => p.PublicKey == "other-key").AllowedIps);
    }

    /// <summary>Stands in for the tunnel: records added peers, every other call does nothing.</summary>
    public class RecordingWireGuard : DispatchProxy
    {
        public List<WireGuardPeer> Added { get; } = new();

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            if (targetMethod!.Name == nameof(IWireGuardService.AddPeerAsync))
                Added.Add((WireGuardPeer)args![1]!);
            return targetMethod.ReturnType == typeof(Task) ? Task.CompletedTask : null;
        }
    }
}
