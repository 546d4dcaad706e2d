// Part of the plain stand-in for the LorroNex coordination server (see Program.cs): the gRPC services of coordination.proto.
using System.Threading.Channels;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using LorroNex.Coordination.V1;

namespace LorroNex.CoordinationServer;

internal static class NodeAuth
{
    /// <summary>
    /// Call under <see cref="CoordinationState.Sync"/>. The token comes from the `node-token`
    /// metadata, else from the request's node_token field.
    /// </summary>
    public static Node Authenticate(this CoordinationState state, ServerCallContext context, string bodyToken)
    {
        var token = context.RequestHeaders.GetValue("node-token");
        if (string.IsNullOrEmpty(token))
            token = bodyToken;
        var node = state.FindNodeByToken(token)
            ?? throw new RpcException(new Status(StatusCode.Unauthenticated, "node token invalid or expired"));
        node.LastSeen = DateTime.UtcNow;
        return node;
    }
}

public sealed class CoordinationGrpcService(CoordinationState state) : CoordinationService.CoordinationServiceBase
{
    private static RegisterNodeResponse Reject(int code, string message) =>
        new() { Success = false, ErrorInfo = new ErrorInfo { Code = code, Message = message } };

    public override Task<RegisterNodeResponse> RegisterNode(RegisterNodeRequest request, ServerCallContext context)
    {
        if (!state.Settings.LicenseImported)
            return Task.FromResult(Reject(402, "license not imported"));

        UserSettings? user = null;
        if (!string.IsNullOrEmpty(request.UserToken))
        {
            user = state.FindUser(request.UserToken);
            if (user == null)
                return Task.FromResult(Reject(401, "user token invalid or expired"));
        }

        // network_id holds an id or a join code; without one a logged-in user's first network is taken.
        var network = !string.IsNullOrEmpty(request.NetworkId)
            ? state.FindNetwork(request.NetworkId)
            : user != null ? state.NetworksOf(user).FirstOrDefault() : null;
        if (network == null)
            return Task.FromResult(Reject(404, "network not found"));
        if (user != null && !state.NetworksOf(user).Contains(network))
            return Task.FromResult(Reject(403, "user is not a member of this network"));

        lock (state.Sync)
        {
            var node = network.Nodes.FirstOrDefault(n => !string.IsNullOrEmpty(request.NodeId) && n.NodeId == request.NodeId);
            var isNew = node == null;
            if (node == null)
            {
                var ip = CoordinationState.AllocateAddress(network);
                if (ip == null)
                    return Task.FromResult(Reject(409, "no free address left in the network"));
                node = new Node
                {
                    Network = network,
                    VirtualIp = ip,
                    Status = network.Settings.NeedsApproval ? NodeStatus.Pending : NodeStatus.Authorized,
                    ClientKey = string.IsNullOrEmpty(request.PreviousClientKey) ? Guid.NewGuid().ToString() : request.PreviousClientKey
                };
                network.Nodes.Add(node);
            }

            var changed = node.PublicKey != request.PublicKey || node.Hostname != request.Hostname
                || !node.Endpoints.SequenceEqual(request.Endpoints);
            node.NodeId = request.NodeId;
            node.PublicKey = request.PublicKey;
            node.Hostname = request.Hostname;
            node.Endpoints = request.Endpoints.ToList();
            node.Platform = request.Platform;
            node.OsName = request.OsName;
            node.ClientVersion = string.IsNullOrEmpty(request.ClientVersion) ? request.Version : request.ClientVersion;
            node.IsSubnetRouter = request.IsSubnetRouter;
            node.SubnetCidrs = request.SubnetCidrs.ToList();
            node.LastSeen = DateTime.UtcNow;

            if (node.Status == NodeStatus.Authorized && (isNew || changed))
                CoordinationState.NotifyPeers(node, isNew ? ChangeType.PeerJoined : ChangeType.PeerUpdated);

            var (nodeToken, refreshToken, expiresAt) = state.IssueTokens(node);
            var response = new RegisterNodeResponse
            {
                Success = true,
                Status = node.Status,
                NodeToken = nodeToken,
                RefreshToken = refreshToken,
                TokenExpiresAt = Timestamp.FromDateTime(expiresAt),
                VirtualIp = node.VirtualIp,
                NetworkCidr = network.Settings.Cidr,
                NetworkId = network.Id.ToString(),
                NetworkName = network.Name,
                ServerNodeId = node.ServerNodeId.ToString(),
                ClientKey = node.ClientKey
            };
            response.DerpServers.AddRange(DerpServers(state.Settings, string.Empty));
            return Task.FromResult(response);
        }
    }

    public override async Task Heartbeat(IAsyncStreamReader<HeartbeatRequest> requestStream,
        IServerStreamWriter<HeartbeatResponse> responseStream, ServerCallContext context)
    {
        await foreach (var request in requestStream.ReadAllAsync(context.CancellationToken))
        {
            HeartbeatResponse response;
            lock (state.Sync)
            {
                var node = state.FindNodeByToken(request.NodeToken);
                if (node == null)
                {
                    response = new HeartbeatResponse
                    {
                        Ok = false,
                        ErrorInfo = new ErrorInfo { Code = 401, Message = "node token invalid or expired" }
                    };
                }
                else
                {
                    node.LastSeen = DateTime.UtcNow;
                    if (request.Endpoints.Count > 0 && !node.Endpoints.SequenceEqual(request.Endpoints))
                    {
                        node.Endpoints = request.Endpoints.ToList();
                        if (node.Status == NodeStatus.Authorized)
                            CoordinationState.NotifyPeers(node, ChangeType.PeerUpdated);
                    }

                    response = new HeartbeatResponse
                    {
                        Ok = true,
                        NextHeartbeatIn = Duration.FromTimeSpan(TimeSpan.FromSeconds(state.Settings.HeartbeatIntervalSeconds)),
                        VirtualIp = node.VirtualIp,
                        NetworkCidr = node.Network.Settings.Cidr
                    };
                    response.Changes.AddRange(node.PendingChanges);
                    node.PendingChanges.Clear();

                    var exitNode = node.Network.Nodes.FirstOrDefault(n => n.ServerNodeId.ToString() == node.ExitNodeId);
                    if (exitNode != null)
                    {
                        response.ExitNodeConfig = new ExitNodeConfig
                        {
                            UseExitNode = true,
                            ExitNodeId = node.ExitNodeId,
                            ExitNodeVirtualIp = exitNode.VirtualIp
                        };
                    }
                }
            }
            await responseStream.WriteAsync(response);
        }
    }

    public override Task<GetNetworkPeersResponse> GetNetworkPeers(GetNetworkPeersRequest request, ServerCallContext context)
    {
        lock (state.Sync)
        {
            var node = state.Authenticate(context, request.NodeToken);
            var version = node.Network.Version.ToString();
            if (request.KnownNetmapVersion == version)
                return Task.FromResult(new GetNetworkPeersResponse { Unchanged = true, NetmapVersion = version });

            var response = new GetNetworkPeersResponse { NetmapVersion = version };
            response.Peers.AddRange(node.Network.Nodes
                .Where(n => n != node && n.Status == NodeStatus.Authorized)
                .Select(n => n.ToPeerInfo()));
            return Task.FromResult(response);
        }
    }

    public override Task<GetDerpServersResponse> GetDerpServers(GetDerpServersRequest request, ServerCallContext context)
    {
        var response = new GetDerpServersResponse();
        response.Servers.AddRange(DerpServers(state.Settings, request.Region));
        return Task.FromResult(response);
    }

    internal static IEnumerable<DerpServer> DerpServers(ServerSettings settings, string region) => settings.DerpServers
        .Where(d => string.IsNullOrEmpty(region) || string.Equals(d.Region, region, StringComparison.OrdinalIgnoreCase))
        .Select(d => new DerpServer
        {
            Id = d.Id,
            Name = d.Name,
            Region = d.Region,
            Hostname = d.Hostname,
            Port = d.Port,
            StunPort = d.StunPort,
            WebsocketPort = d.WebsocketPort,
            PublicKey = d.PublicKey,
            Score = 100,
            Enabled = true,
            Healthy = true,
            MaxConnections = 10000
        });

    public override Task<ReportEndpointsResponse> ReportEndpoints(ReportEndpointsRequest request, ServerCallContext context)
    {
        lock (state.Sync)
        {
            var node = state.Authenticate(context, request.NodeToken);
            if (!node.Endpoints.SequenceEqual(request.Endpoints))
            {
                node.Endpoints = request.Endpoints.ToList();
                if (node.Status == NodeStatus.Authorized)
                    CoordinationState.NotifyPeers(node, ChangeType.PeerUpdated);
            }
            return Task.FromResult(new ReportEndpointsResponse { Success = true });
        }
    }

    public override Task<GetNodeStatusResponse> GetNodeStatus(GetNodeStatusRequest request, ServerCallContext context)
    {
        lock (state.Sync)
        {
            var node = state.Authenticate(context, request.NodeToken);
            return Task.FromResult(new GetNodeStatusResponse
            {
                Ok = true,
                ServerNodeId = node.ServerNodeId.ToString(),
                NodeId = node.NodeId,
                Status = node.Status,
                Enabled = true,
                VirtualIp = node.VirtualIp,
                NetworkId = node.Network.Id.ToString(),
                NetworkCidr = node.Network.Settings.Cidr,
                NetworkActive = true,
                LastSeen = Timestamp.FromDateTime(node.LastSeen)
            });
        }
    }

    public override Task<UnregisterNodeResponse> UnregisterNode(UnregisterNodeRequest request, ServerCallContext context)
    {
        lock (state.Sync)
        {
            var node = state.Authenticate(context, request.NodeToken);
            return Task.FromResult(new UnregisterNodeResponse { Ok = true, RevokedTokens = state.Remove(node) });
        }
    }

    public override async Task SubscribeNodeState(SubscribeNodeStateRequest request,
        IServerStreamWriter<NodeStateEvent> responseStream, ServerCallContext context)
    {
        var channel = Channel.CreateUnbounded<NodeStateEvent>();
        Node node;
        lock (state.Sync)
        {
            node = state.Authenticate(context, request.NodeToken);
            node.Subscribers.Add(channel);
        }
        try
        {
            await foreach (var evt in channel.Reader.ReadAllAsync(context.CancellationToken))
                await responseStream.WriteAsync(evt);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            lock (state.Sync)
                node.Subscribers.Remove(channel);
        }
    }

    public override Task<ReportMagicDnsResolvesResponse> ReportMagicDnsResolves(ReportMagicDnsResolvesRequest request, ServerCallContext context)
    {
        lock (state.Sync)
            state.Authenticate(context, request.NodeToken);
        return Task.FromResult(new ReportMagicDnsResolvesResponse { AcceptedCount = request.Events.Count });
    }
}

public sealed class AuthGrpcService(CoordinationState state) : AuthService.AuthServiceBase
{
    public override Task<RefreshTokenResponse> RefreshToken(RefreshTokenRequest request, ServerCallContext context)
    {
        lock (state.Sync)
        {
            var node = state.TakeRefreshToken(request.RefreshToken)
                ?? throw new RpcException(new Status(StatusCode.Unauthenticated, "refresh token invalid or expired"));
            var (nodeToken, refreshToken, expiresAt) = state.IssueTokens(node);
            return Task.FromResult(new RefreshTokenResponse
            {
                AccessToken = nodeToken,
                RefreshToken = refreshToken,
                ExpiresAt = Timestamp.FromDateTime(expiresAt)
            });
        }
    }
}

/// <summary>The stand-in keeps no offline messages: the queue is always empty.</summary>
public sealed class OfflineMessageGrpcService(CoordinationState state) : OfflineMessageService.OfflineMessageServiceBase
{
    public override Task<GetOfflineMessagesResponse> GetOfflineMessages(GetOfflineMessagesRequest request, ServerCallContext context)
    {
        lock (state.Sync)
            state.Authenticate(context, request.NodeToken);
        return Task.FromResult(new GetOfflineMessagesResponse());
    }

    public override Task<AcknowledgeMessageResponse> AcknowledgeMessage(AcknowledgeMessageRequest request, ServerCallContext context)
    {
        lock (state.Sync)
            state.Authenticate(context, request.NodeToken);
        return Task.FromResult(new AcknowledgeMessageResponse { Success = true });
    }
}

public sealed class DiagnosticGrpcService(CoordinationState state) : DiagnosticService.DiagnosticServiceBase
{
    public override Task<ReportDiagnosticResultResponse> ReportDiagnosticResult(ReportDiagnosticResultRequest request, ServerCallContext context)
    {
        lock (state.Sync)
            state.Authenticate(context, request.NodeToken);
        return Task.FromResult(new ReportDiagnosticResultResponse { Received = true });
    }
}
