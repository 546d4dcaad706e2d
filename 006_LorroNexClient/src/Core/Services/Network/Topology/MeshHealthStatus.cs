namespace LorroNex.Client.Core.Services.Network.Topology;

/// <summary>
/// Mesh topology health status
/// </summary>
public class MeshHealthStatus
{
    /// <summary>
    /// Is the topology healthy?
    /// </summary>
    public bool IsHealthy { get; set; }

    /// <summary>
    /// List of issues
    /// </summary>
    public IReadOnlyList<string> Issues { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Health percentage (0-100)
    /// </summary>
    public double HealthPercentage { get; set; }

    /// <summary>
    /// Detailed topology statistics
    /// </summary>
    public MeshTopologyStats Stats { get; set; } = new();
}

/// <summary>
/// Information about a node in the mesh
/// </summary>
public class MeshNodeInfo
{
    /// <summary>
    /// Node identifier
    /// </summary>
    public string NodeId { get; set; } = string.Empty;

    /// <summary>
    /// Is this the local node?
    /// </summary>
    public bool IsLocal { get; set; }

    /// <summary>
    /// When the node joined the mesh
    /// </summary>
    public DateTime JoinedAt { get; set; }

    /// <summary>
    /// Last time the node connected
    /// </summary>
    public DateTime? LastConnectedAt { get; set; }

    /// <summary>
    /// Last time the node disconnected
    /// </summary>
    public DateTime? LastDisconnectedAt { get; set; }

    /// <summary>
    /// Current connection count
    /// </summary>
    public int ConnectionCount { get; set; }

    /// <summary>
    /// Total connections made
    /// </summary>
    public int TotalConnections { get; set; }

    /// <summary>
    /// Average latency
    /// </summary>
    public double AverageLatency { get; set; }

    /// <summary>
    /// Additional node metadata
    /// </summary>
    public Dictionary<string, object> Metadata { get; } = new();
}

/// <summary>
/// Mesh topology statistics
/// </summary>
public class MeshTopologyStats
{
    /// <summary>
    /// Total nodes in topology
    /// </summary>
    public int TotalNodes { get; set; }

    /// <summary>
    /// Connected peers count
    /// </summary>
    public int ConnectedPeers { get; set; }

    /// <summary>
    /// Pending connections count
    /// </summary>
    public int PendingConnections { get; set; }

    /// <summary>
    /// Total possible connections
    /// </summary>
    public int TotalPossibleConnections { get; set; }

    /// <summary>
    /// Average latency across mesh
    /// </summary>
    public double AverageLatency { get; set; }

    /// <summary>
    /// Connectivity ratio: ConnectedPeers / (TotalNodes - 1)
    /// </summary>
    public double ConnectivityRatio
    {
        get
        {
            // Returns 0 whenever TotalPossibleConnections is zero or negative, whatever the other
            // counts are. Example: 5 nodes and 3 connected peers give 3 / 4 = 0.75.
            if (TotalPossibleConnections <= 0) return 0;
            return (double)ConnectedPeers / (TotalNodes - 1); // Connected to all but self
        }
    }

    /// <summary>
    /// Maximum connections supported for current node count
    /// </summary>
    public int MaxConnectionsSupported { get; set; }
}

/// <summary>
/// Event args for a connected peer
/// </summary>
public class PeerConnectedEventArgs : EventArgs
{
    public string PeerId { get; }

    public PeerConnectedEventArgs(string peerId)
    {
        // A null peer ID throws here rather than surfacing later in handlers.
        PeerId = peerId ?? throw new ArgumentNullException(nameof(peerId));
    }
}

/// <summary>
/// Event args for a disconnected peer
/// </summary>
public class PeerDisconnectedEventArgs : EventArgs
{
    public string PeerId { get; }
    public string Reason { get; }

    public PeerDisconnectedEventArgs(string peerId, string? reason = "Unknown")
    {
        PeerId = peerId ?? throw new ArgumentNullException(nameof(peerId));
        // An omitted reason and an explicit null both end up as "Unknown", so Reason is never
        // null.
        Reason = reason ?? "Unknown";
    }
}

/// <summary>
/// Event args for topology changes
/// </summary>
public class TopologyChangedEventArgs : EventArgs
{
    public TopologyType TopologyType { get; }
    public string NodeId { get; }
    public NodeRole Role { get; }

    /// <summary>
    /// No null checks are made. Values are stored exactly as passed.
    /// </summary>
    public TopologyChangedEventArgs(TopologyType topologyType, string nodeId, NodeRole role)
    {
        TopologyType = topologyType;
        NodeId = nodeId;
        Role = role;
    }
}

/// <summary>
/// Topology report for monitoring/debugging
/// </summary>
public class TopologyReport
{
    public DateTime GeneratedAt { get; set; }
    public TopologyType TopologyType { get; set; }
    public string? LocalNodeId { get; set; }
    public NodeRole LocalRole { get; set; }
    /// <summary>
    /// Starts empty and is filled by HubSpokeTopology.GenerateReport, one entry per Hub.
    /// </summary>
    public List<HubInfo> Hubs { get; set; } = new();
}
