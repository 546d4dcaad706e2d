// Part of the plain stand-in for the LorroNex coordination server (see Program.cs): the HTTP routes the client, service and GUI call.
using System.Text.Json;
using LorroNex.Coordination.V1;

namespace LorroNex.CoordinationServer;

/// <summary>
/// The HTTP/1.1 routes the client (006), the service (009) and the GUI (008) call on the same
/// base URL. Node routes take the `X-Node-Token` header; account routes take
/// `Authorization: Bearer &lt;token from /api/v1/auth/login&gt;`.
/// </summary>
public static class RestApi
{
    private record LoginRequest(string? Email, string? Password);
    private record ExitNodeRequest(string? ExitNodeId);
    private record ChatRequest(string? Message, Guid? ConversationId, string? ClientContext);

    public static void MapRestApi(this WebApplication app)
    {
        var state = app.Services.GetRequiredService<CoordinationState>();

        app.MapGet("/health", () => new { status = "healthy", timestamp = DateTime.UtcNow });

        app.MapGet("/api/v1/derp-servers", () => new
        {
            servers = state.Settings.DerpServers.Select(d => new
            {
                id = d.Id,
                name = d.Name,
                hostname = d.Hostname,
                port = d.Port,
                stunPort = d.StunPort,
                region = d.Region,
                publicKey = d.PublicKey,
                score = 100,
                currentConnections = 0,
                maxConnections = 10000,
                healthy = true,
                useHttps = d.Port == 443 || d.Port == 8443
            })
        });

        // ── Account (ClientAuthService) ─────────────────────────────────────

        app.MapPost("/api/v1/auth/login", (LoginRequest body) =>
        {
            var token = state.Login(body.Email ?? string.Empty, body.Password ?? string.Empty);
            if (token == null)
                return Results.Json(new { message = "invalid email or password" }, statusCode: 401);
            var user = state.FindUser(token)!;
            return Results.Ok(new
            {
                token,
                user = new { email = user.Email, role = user.Role }
            });
        });

        app.MapGet("/api/v1/auth/my-networks", (HttpRequest request) =>
        {
            var user = state.FindUser(BearerToken(request));
            if (user == null)
                return Results.Json(new { message = "session invalid or expired" }, statusCode: 401);
            return Results.Ok(state.NetworksOf(user).Select(n => new
            {
                networkId = n.Id,
                name = n.Name,
                role = user.Role,
                cidr = n.Settings.Cidr,
                needsApproval = n.Settings.NeedsApproval
            }));
        });

        app.MapPost("/api/v1/auth/logout", (HttpRequest request) =>
        {
            var token = BearerToken(request);
            if (token != null)
                state.Logout(token);
            return Results.NoContent();
        });

        // An admin of the network approves a node that registered as PENDING.
        app.MapPost("/api/v1/networks/{networkId}/nodes/{serverNodeId}/approve", (string networkId, string serverNodeId, HttpRequest request) =>
        {
            var user = state.FindUser(BearerToken(request));
            if (user == null)
                return Results.Json(new { message = "session invalid or expired" }, statusCode: 401);
            var network = state.FindNetwork(networkId);
            if (network == null || !state.NetworksOf(user).Contains(network) || user.Role != "admin")
                return Results.Json(new { message = "not an admin of this network" }, statusCode: 403);
            lock (state.Sync)
            {
                var node = network.Nodes.FirstOrDefault(n => n.ServerNodeId.ToString() == serverNodeId);
                if (node == null)
                    return Results.Json(new { message = "node not found" }, statusCode: 404);
                state.Approve(node);
                return Results.Ok(new { nodeId = node.ServerNodeId, status = "authorized" });
            }
        });

        // ── Node routes (X-Node-Token) ──────────────────────────────────────

        app.MapGet("/api/v1/node/self/status", (HttpRequest request) => WithNode(state, request, node => Results.Ok(new
        {
            networkActive = true,
            enabled = true,
            nodeId = node.ServerNodeId,
            status = StatusName(node.Status),
            virtualIp = node.VirtualIp,
            networkId = node.Network.Id,
            networkName = node.Network.Name,
            networkCidr = node.Network.Settings.Cidr,
            hostname = node.Hostname,
            osName = node.OsName,
            clientVersion = node.ClientVersion,
            isSubnetRouter = node.IsSubnetRouter,
            subnetCidr = node.SubnetCidrs.FirstOrDefault(),
            isExitNode = false,
            lastSeen = node.LastSeen
        })));

        app.MapGet("/api/v1/node/self/peers", (HttpRequest request) => WithNode(state, request, node => Results.Ok(
            node.Network.Nodes.Where(n => n != node && n.Status == NodeStatus.Authorized).Select(n => new
            {
                nodeId = n.ServerNodeId,
                hostname = n.Hostname,
                publicKey = n.PublicKey,
                virtualIp = n.VirtualIp,
                endpoints = n.Endpoints,
                osName = n.OsName,
                platform = n.Platform,
                clientVersion = n.ClientVersion,
                isOnline = n.IsOnline,
                isSubnetRouter = n.IsSubnetRouter,
                isExitNode = false,
                lastSeen = n.LastSeen
            }).ToList())));

        app.MapGet("/api/v1/node/self/dashboard", (HttpRequest request) => WithNode(state, request, node => Results.Ok(new
        {
            networkActive = true,
            networkName = node.Network.Name,
            networkCidr = node.Network.Settings.Cidr,
            totalNodes = node.Network.Nodes.Count,
            onlineNodes = node.Network.Nodes.Count(n => n.IsOnline),
            myNodeId = node.ServerNodeId,
            myVirtualIp = node.VirtualIp,
            myHostname = node.Hostname,
            myOsName = node.OsName,
            myClientVersion = node.ClientVersion,
            myStatus = StatusName(node.Status)
        })));

        app.MapPost("/api/v1/exit-nodes/client/use/{serverNodeId}", (string serverNodeId, ExitNodeRequest body, HttpRequest request) =>
            WithNode(state, request, node =>
            {
                if (node.ServerNodeId.ToString() != serverNodeId)
                    return Results.Json(new { message = "node token does not belong to this node" }, statusCode: 403);
                if (!node.Network.Nodes.Any(n => n != node && n.ServerNodeId.ToString() == body.ExitNodeId))
                    return Results.Json(new { message = "exit node not found" }, statusCode: 404);
                node.ExitNodeId = body.ExitNodeId;
                return Results.Ok(new { ok = true });
            }));

        app.MapDelete("/api/v1/exit-nodes/client/use/{serverNodeId}", (string serverNodeId, HttpRequest request) =>
            WithNode(state, request, node =>
            {
                if (node.ServerNodeId.ToString() != serverNodeId)
                    return Results.Json(new { message = "node token does not belong to this node" }, statusCode: 403);
                node.ExitNodeId = null;
                return Results.Ok(new { ok = true });
            }));

        // ── AI assistant: no model; the answer is made from the message received ──

        app.MapGet("/api/v1/ai/config", (HttpRequest request) => WithNode(state, request, _ => Results.Ok(new
        {
            available = true,
            model = "none (coordination stand-in)",
            allowConfigWrite = false,
            suggestedPrompts = Array.Empty<string>()
        })));

        app.MapGet("/api/v1/ai/conversations", (HttpRequest request) => WithNode(state, request, node => Results.Ok(
            node.Conversations.Select(c => new
            {
                conversationId = c.Id,
                title = c.Title,
                messageCount = c.Messages.Count,
                lastMessageAt = c.Messages.LastOrDefault()?.CreatedAt
            }).ToList())));

        app.MapGet("/api/v1/ai/conversations/{id:guid}/messages", (Guid id, HttpRequest request) => WithNode(state, request, node =>
        {
            var conversation = node.Conversations.FirstOrDefault(c => c.Id == id);
            return conversation == null
                ? Results.Json(new { message = "conversation not found" }, statusCode: 404)
                : Results.Ok(conversation.Messages.Select(m => new { id = m.Id, role = m.Role, content = m.Content, createdAt = m.CreatedAt }).ToList());
        }));

        app.MapPost("/api/v1/ai/chat", async (ChatRequest body, HttpContext http) =>
        {
            var message = body.Message ?? string.Empty;
            var answer = $"The coordination stand-in has no model. You wrote: {message}";
            Guid conversationId;
            lock (state.Sync)
            {
                var node = state.FindNodeByToken(http.Request.Headers["X-Node-Token"].ToString());
                if (node == null)
                {
                    http.Response.StatusCode = 401;
                    return;
                }
                var conversation = node.Conversations.FirstOrDefault(c => c.Id == body.ConversationId);
                if (conversation == null)
                {
                    conversation = new AiConversation { Title = message.Length > 40 ? message[..40] : message };
                    node.Conversations.Add(conversation);
                }
                conversation.Messages.Add(new AiMessage(Guid.NewGuid(), "user", message, DateTime.UtcNow));
                conversation.Messages.Add(new AiMessage(Guid.NewGuid(), "assistant", answer, DateTime.UtcNow));
                conversationId = conversation.Id;
            }

            http.Response.ContentType = "text/event-stream; charset=utf-8";
            http.Response.Headers.CacheControl = "no-cache";
            await WriteEventAsync(http.Response, "conversation", new { conversationId });
            await WriteEventAsync(http.Response, "delta", new { text = answer });
            await WriteEventAsync(http.Response, "done", new { });
        });
    }

    private static async Task WriteEventAsync(HttpResponse response, string name, object data)
    {
        await response.WriteAsync($"event: {name}\ndata: {JsonSerializer.Serialize(data)}\n\n");
        await response.Body.FlushAsync();
    }

    private static IResult WithNode(CoordinationState state, HttpRequest request, Func<Node, IResult> action)
    {
        lock (state.Sync)
        {
            var node = state.FindNodeByToken(request.Headers["X-Node-Token"].ToString());
            return node == null
                ? Results.Json(new { message = "node token invalid or expired" }, statusCode: 401)
                : action(node);
        }
    }

    private static string? BearerToken(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : null;
    }

    private static string StatusName(NodeStatus status) => status == NodeStatus.Authorized ? "authorized" : "pending";
}
