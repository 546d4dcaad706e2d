namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// A known STUN server and what was last measured about it.
/// </summary>
public class StunServerInfo
{
    public string Host { get; set; } = string.Empty;
    public int Port { get; set; } = StunUrl.DefaultPort;
    /// <summary>Where the entry came from (config, derp, manual).</summary>
    public string Source { get; set; } = "config";
    public bool IsReachable { get; set; }
    public double? LatencyMs { get; set; }
    public DateTime? LastCheckedAt { get; set; }

    public override string ToString() => $"{Host}:{Port}";
}
