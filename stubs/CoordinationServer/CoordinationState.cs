// Part of the plain stand-in for the LorroNex coordination server (see Program.cs): the in-memory networks, nodes, tokens and sessions.
using System.Net;
using System.Security.Cryptography;
using System.Threading.Channels;
using Google.Protobuf.WellKnownTypes;
using LorroNex.Coordination.V1;

namespace LorroNex.CoordinationServer;

public sealed class Network
{
    public required NetworkSettings Settings { get; init; }
    public required Guid Id { get; init; }
    public string Name => string.IsNullOrEmpty(Settings.Name) ? Settings.JoinCode : Settings.Name;
    public long Version { get; set; } = 1;
    public List<Node> Nodes { get; } = [];
}

public sealed class Node
{
    public required Network Network { get; init; }
    public Guid ServerNodeId { get; } = Guid.NewGuid();
    public string NodeId { get; set; } = string.Empty;
    public string PublicKey { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public List<string> Endpoints { get; set; } = [];
    public string Platform { get; set; } = string.Empty;
    public string OsName { get; set; } = string.Empty;
    public string ClientVersion { get; set; } = string.Empty;
    public bool IsSubnetRouter { get; set; }
    public List<string> SubnetCidrs { get; set; } = [];
    public string ClientKey { get; set; } = string.Empty;
    public required string VirtualIp { get; init; }
    public NodeStatus Status { get; set; }
    public DateTime LastSeen { get; set; } = DateTime.UtcNow;
    public string? ExitNodeId { get; set; }
    public List<NetworkChange> PendingChanges { get; } = [];
    public List<Channel<NodeStateEvent>> Subscribers { get; } = [];
    public List<AiConversation> Conversations { get; } = [];

    /// <summary>Online while heartbeats keep coming (the client counts a stream stale after 180 s).</summary>
    public bool IsOnline => DateTime.UtcNow - LastSeen < TimeSpan.FromSeconds(180);

    public PeerInfo ToPeerInfo() => new()
    {
        NodeId = ServerNodeId.ToString(),
        PublicKey = PublicKey,
        VirtualIp = VirtualIp,
        Hostname = Hostname,
        Endpoints = { Endpoints },
        Status = IsOnline ? NodeStatus.Online : NodeStatus.Offline,
        LastSeen = Timestamp.FromDateTime(LastSeen),
        IsSubnetRouter = IsSubnetRouter,
        SubnetCidr = SubnetCidrs.FirstOrDefault() ?? string.Empty,
        SubnetCidrs = { SubnetCidrs },
        NetworkCidr = Network.Settings.Cidr,
        OsName = OsName,
        Platform = Platform,
        ClientVersion = ClientVersion,
        DisplayName = Hostname
    };
}

public sealed class AiConversation
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Title { get; init; } = string.Empty;
    public List<AiMessage> Messages { get; } = [];
}

public sealed record AiMessage(Guid Id, string Role, string Content, DateTime CreatedAt);

/// <summary>
/// All state of the stand-in, in memory and behind one lock: networks from the settings, the
/// nodes that registered, their tokens and the user sessions.
/// </summary>
public sealed class CoordinationState
{
    private readonly Dictionary<string, (Node Node, DateTime ExpiresAt)> _nodeTokens = new();
    private readonly Dictionary<string, Node> _refreshTokens = new();
    private readonly Dictionary<string, UserSettings> _sessions = new();

    public CoordinationState(ServerSettings settings)
    {
        Settings = settings;
        Networks = settings.Networks
            .Select(n => new Network { Settings = n, Id = Guid.TryParse(n.Id, out var id) ? id : Guid.NewGuid() })
            .ToList();
    }

    public object Sync { get; } = new();
    public ServerSettings Settings { get; }
    public List<Network> Networks { get; }

    public Network? FindNetwork(string idOrCode) => Networks.FirstOrDefault(n =>
        string.Equals(n.Id.ToString(), idOrCode, StringComparison.OrdinalIgnoreCase)
        || string.Equals(n.Settings.Id, idOrCode, StringComparison.OrdinalIgnoreCase)
        || (!string.IsNullOrEmpty(n.Settings.JoinCode) && string.Equals(n.Settings.JoinCode, idOrCode, StringComparison.OrdinalIgnoreCase)));

    public IEnumerable<Network> NetworksOf(UserSettings user) =>
        user.Networks.Select(FindNetwork).OfType<Network>().Distinct();

    // ── Tokens ──────────────────────────────────────────────────────────────

    public static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    /// <summary>Call under <see cref="Sync"/>.</summary>
    public (string NodeToken, string RefreshToken, DateTime ExpiresAt) IssueTokens(Node node)
    {
        var expiresAt = DateTime.UtcNow.AddMinutes(Settings.TokenLifetimeMinutes);
        var nodeToken = NewToken();
        var refreshToken = NewToken();
        _nodeTokens[nodeToken] = (node, expiresAt);
        _refreshTokens[refreshToken] = node;
        return (nodeToken, refreshToken, expiresAt);
    }

    /// <summary>Call under <see cref="Sync"/>. Null for an unknown, expired or revoked token.</summary>
    public Node? FindNodeByToken(string? token)
    {
        if (string.IsNullOrEmpty(token) || !_nodeTokens.TryGetValue(token, out var entry))
            return null;
        if (entry.ExpiresAt <= DateTime.UtcNow || !entry.Node.Network.Nodes.Contains(entry.Node))
        {
            _nodeTokens.Remove(token);
            return null;
        }
        return entry.Node;
    }

    /// <summary>Call under <see cref="Sync"/>. The refresh token is used up.</summary>
    public Node? TakeRefreshToken(string token)
    {
        if (string.IsNullOrEmpty(token) || !_refreshTokens.Remove(token, out var node))
            return null;
        return node.Network.Nodes.Contains(node) ? node : null;
    }

    /// <summary>Call under <see cref="Sync"/>. Returns how many tokens were revoked.</summary>
    public int RevokeTokens(Node node)
    {
        var access = _nodeTokens.Where(t => t.Value.Node == node).Select(t => t.Key).ToList();
        var refresh = _refreshTokens.Where(t => t.Value == node).Select(t => t.Key).ToList();
        access.ForEach(t => _nodeTokens.Remove(t));
        refresh.ForEach(t => _refreshTokens.Remove(t));
        return access.Count + refresh.Count;
    }

    // ── Users ───────────────────────────────────────────────────────────────

    public string? Login(string email, string password)
    {
        var user = Settings.Users.FirstOrDefault(u =>
            string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase) && u.Password == password);
        if (user == null)
            return null;
        var token = NewToken();
        lock (Sync)
            _sessions[token] = user;
        return token;
    }

    public UserSettings? FindUser(string? token)
    {
        if (string.IsNullOrEmpty(token))
            return null;
        lock (Sync)
            return _sessions.GetValueOrDefault(token);
    }

    public void Logout(string token)
    {
        lock (Sync)
            _sessions.Remove(token);
    }

    // ── Nodes ───────────────────────────────────────────────────────────────

    /// <summary>Call under <see cref="Sync"/>. Null when the network's CIDR has no free address left.</summary>
    public static string? AllocateAddress(Network network)
    {
        var parts = network.Settings.Cidr.Split('/');
        var prefix = int.Parse(parts[1]);
        var bytes = IPAddress.Parse(parts[0]).GetAddressBytes();
        var baseAddress = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]) & (prefix == 0 ? 0 : uint.MaxValue << (32 - prefix));
        var hostCount = prefix >= 31 ? 0 : (1u << (32 - prefix)) - 2;
        var used = network.Nodes.Select(n => n.VirtualIp).ToHashSet();
        for (uint i = 1; i <= hostCount; i++)
        {
            var a = baseAddress + i;
            var ip = new IPAddress(new[] { (byte)(a >> 24), (byte)(a >> 16), (byte)(a >> 8), (byte)a }).ToString();
            if (!used.Contains(ip))
                return ip;
        }
        return null;
    }

    /// <summary>
    /// Call under <see cref="Sync"/>. Tells the other authorized nodes of the network that
    /// <paramref name="node"/> joined, left or changed: queued for their next heartbeat answer
    /// and pushed to their node-state subscriptions.
    /// </summary>
    public static void NotifyPeers(Node node, ChangeType type)
    {
        node.Network.Version++;
        var peer = node.ToPeerInfo();
        var now = Timestamp.FromDateTime(DateTime.UtcNow);
        foreach (var other in node.Network.Nodes)
        {
            if (other == node || other.Status != NodeStatus.Authorized)
                continue;
            other.PendingChanges.Add(new NetworkChange { Type = type, Peer = peer, Timestamp = now });
            Publish(other, new NodeStateEvent
            {
                Status = other.Status,
                Enabled = true,
                VirtualIp = other.VirtualIp,
                OccurredAt = now,
                Reason = "peers-changed",
                ChangeType = type switch
                {
                    ChangeType.PeerJoined => "added",
                    ChangeType.PeerLeft => "removed",
                    _ => "updated"
                },
                ChangedPeer = peer
            });
        }
    }

    /// <summary>Call under <see cref="Sync"/>.</summary>
    public static void Publish(Node node, NodeStateEvent evt)
    {
        foreach (var subscriber in node.Subscribers)
            subscriber.Writer.TryWrite(evt);
    }

    /// <summary>Call under <see cref="Sync"/>.</summary>
    public void Approve(Node node)
    {
        if (node.Status == NodeStatus.Authorized)
            return;
        node.Status = NodeStatus.Authorized;
        Publish(node, new NodeStateEvent
        {
            Status = NodeStatus.Authorized,
            Enabled = true,
            VirtualIp = node.VirtualIp,
            OccurredAt = Timestamp.FromDateTime(DateTime.UtcNow),
            Reason = "approved"
        });
        NotifyPeers(node, ChangeType.PeerJoined);
    }

    /// <summary>Call under <see cref="Sync"/>.</summary>
    public int Remove(Node node)
    {
        var wasAuthorized = node.Status == NodeStatus.Authorized;
        node.Network.Nodes.Remove(node);
        foreach (var subscriber in node.Subscribers)
            subscriber.Writer.TryComplete();
        if (wasAuthorized)
            NotifyPeers(node, ChangeType.PeerLeft);
        return RevokeTokens(node);
    }
}
