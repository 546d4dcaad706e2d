namespace LorroNex.Client.Models;

public class DerpServerInfo
{
    public string Id { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public string Hostname { get; set; } = string.Empty;

    public int Port { get; set; } = 443;

    /// <summary>
    /// STUN port for NAT traversal discovery
    /// </summary>
    public int StunPort { get; set; } = 53478;

    /// <summary>
    /// WebSocket port for DERP communication (for WSS protocol)
    /// If > 0, it is used instead of Port
    /// </summary>
    public int WebSocketPort { get; set; } = 0;

    /// <summary>
    /// Current number of connections to this DERP server
    /// </summary>
    public int CurrentConnections { get; set; } = 0;

    /// <summary>
    /// Latency average in milliseconds
    /// </summary>
    public double? LatencyAvg { get; set; }

    /// <summary>
    /// Latency 95th percentile in milliseconds
    /// </summary>
    public double? LatencyP95 { get; set; }

    public string Region { get; set; } = string.Empty;

    /// <summary>
    /// int.MaxValue makes an unmeasured server compare as slower than any measured one.
    /// </summary>
    public int Latency { get; set; } = int.MaxValue;

    public bool IsHealthy { get; set; } = true;

    public int Score { get; set; } = 100;

    public string? PublicKey { get; set; }

    /// <summary>
    /// Whether this is a relay anchor server (NAT relay)
    /// </summary>
    public bool IsRelayAnchor { get; set; } = false;

    public int MaxConnections { get; set; } = 10000;

    public bool UseHttps { get; set; } = true;

    public double GetUsagePercent()
    {
        // A MaxConnections of 0 or less means no known limit. Usage and LoadRatio then report 0,
        // and IsFull is always false.
        if (MaxConnections <= 0) return 0;
        // Percent form of LoadRatio: 2500 of 10000 gives 25.
        return (double)CurrentConnections / MaxConnections * 100;
    }

    /// <summary>
    /// Gets the effective DERP WebSocket port to use
    /// Returns WebSocketPort if configured, otherwise falls back to Port
    /// </summary>
    public int EffectiveDerpPort => WebSocketPort > 0 ? WebSocketPort : Port;

    public bool IsFull()
    {
        if (MaxConnections <= 0) return false;
        // Full at 90 % of capacity, truncated. 10000 is full at 9000. 15 gives (int)13.5 = 13.
        return CurrentConnections >= (int)(MaxConnections * 0.9);
    }

    public double LoadRatio
    {
        get
        {
            if (MaxConnections <= 0) return 0;
            return (double)CurrentConnections / MaxConnections;
        }
    }
}
