using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text.Json;
using Grpc.Core;
using LorroNex.Coordination.V1;
using Xunit;

namespace CoordinationServer.Tests;

public class CoordinationServerTests(ServerFixture server) : IClassFixture<ServerFixture>
{
    private CoordinationService.CoordinationServiceClient Client => new(server.Channel);

    private static Metadata Token(string token) => new() { { "node-token", token } };

    private static RegisterNodeRequest Register(string network, string hostname) => new()
    {
        NetworkId = network,
        NodeId = Guid.NewGuid().ToString(),
        PublicKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
        Hostname = hostname,
        Endpoints = { "192.0.2.10:41641" }
    };

    [Fact]
    public async Task SecondNodeSeesTheFirstAmongItsPeers()
    {
        var first = await Client.RegisterNodeAsync(Register("open", "first"));
        var second = await Client.RegisterNodeAsync(Register(ServerFixture.OpenNetworkId, "second"));
        Assert.Equal(NodeStatus.Authorized, second.Status);
        Assert.NotEqual(first.VirtualIp, second.VirtualIp);

        var peers = await Client.GetNetworkPeersAsync(new GetNetworkPeersRequest(), Token(second.NodeToken));
        var peer = Assert.Single(peers.Peers, p => p.NodeId == first.ServerNodeId);
        Assert.Equal(first.VirtualIp, peer.VirtualIp);

        using var heartbeat = Client.Heartbeat();
        await heartbeat.RequestStream.WriteAsync(new HeartbeatRequest { NodeToken = first.NodeToken });
        Assert.True(await heartbeat.ResponseStream.MoveNext());
        Assert.Contains(heartbeat.ResponseStream.Current.Changes,
            c => c.Type == ChangeType.PeerJoined && c.Peer.NodeId == second.ServerNodeId);
        await heartbeat.RequestStream.CompleteAsync();
    }

    [Fact]
    public async Task NodeOfNetworkNeedingApprovalIsPendingUntilAnAdminApproves()
    {
        var node = await Client.RegisterNodeAsync(Register("closed", "waiting"));
        Assert.True(node.Success);
        Assert.Equal(NodeStatus.Pending, node.Status);

        // Plain HTTP/1.1 on the same URL.
        using var http = new HttpClient { BaseAddress = new Uri(server.Url) };
        var login = await http.PostAsJsonAsync("/api/v1/auth/login", new { email = "admin@example.com", password = "secret" });
        var userToken = (await login.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("token").GetString();
        using var approve = new HttpRequestMessage(HttpMethod.Post, $"/api/v1/networks/{node.NetworkId}/nodes/{node.ServerNodeId}/approve");
        approve.Headers.Authorization = new("Bearer", userToken);
        (await http.SendAsync(approve)).EnsureSuccessStatusCode();

        var status = await Client.GetNodeStatusAsync(new GetNodeStatusRequest(), Token(node.NodeToken));
        Assert.Equal(NodeStatus.Authorized, status.Status);
    }

    [Fact]
    public async Task TokenOfUnregisteredNodeIsRefused()
    {
        var node = await Client.RegisterNodeAsync(Register("open", "leaving"));
        await Client.UnregisterNodeAsync(new UnregisterNodeRequest(), Token(node.NodeToken));

        var error = await Assert.ThrowsAsync<RpcException>(async () =>
            await Client.GetNodeStatusAsync(new GetNodeStatusRequest(), Token(node.NodeToken)));
        Assert.Equal(StatusCode.Unauthenticated, error.StatusCode);
    }

    [Fact]
    public async Task UnknownNetworkIsRejected()
    {
        var response = await Client.RegisterNodeAsync(Register("no-such-code", "stray"));
        Assert.False(response.Success);
        Assert.Equal(404, response.ErrorInfo.Code);
    }
}
