namespace LorroNex.Gui.Core.Services;

/// <summary>One DERP server's reachability (GET derp latency).</summary>
public class DerpServerInfo
{
    public string Name { get; set; } = string.Empty;
    public bool Healthy { get; set; }
    public double LatencyMs { get; set; }
}

/// <summary>A row of the diagnostics run.</summary>
public class DiagnosticCheck
{
    public string Name { get; set; } = string.Empty;
    public string Detail { get; set; } = string.Empty;
    public bool Passed { get; set; }
    public DateTime Timestamp { get; set; }
}

public class NetcheckNatInfo
{
    public string Type { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string? PublicEndpoint { get; set; }
    public bool SupportsHolePunching { get; set; }
    public int TraversalDifficulty { get; set; }
}

public class NetcheckDerpInfo
{
    public string ServerId { get; set; } = string.Empty;
    public string? ServerHostname { get; set; }
    public bool Connected { get; set; }
    public int ActiveRelays { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
}

/// <summary>One peer's path in the netcheck report.</summary>
public class NetcheckPeerInfo
{
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
}
