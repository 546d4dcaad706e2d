/*
 * Configuration for one DERP relay server: identity, hostname and ports, region, health and TLS
 * flags, optional public key, and connection count and latency figures.
 */
namespace LorroNex.Client.Models.Config;

public class DerpServerConfig
{
    public string Id { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public string Hostname { get; set; } = string.Empty;

    public int Port { get; set; } = 443;

    /// <summary>
    /// The default STUN port here is 53478, unlike the 3478 default in CustomDerpServerConfig.
    /// </summary>
    public int StunPort { get; set; } = 53478;

    public string Region { get; set; } = string.Empty;

    public bool IsRelayAnchor { get; set; } = false;

    public int Score { get; set; } = 100;

    public int MaxConnections { get; set; } = 10000;

    public int WebSocketPort { get; set; } = 0;

    public bool Healthy { get; set; } = true;

    public bool UseHttps { get; set; } = true;

    public bool InsecureSkipVerify { get; set; } = false;

    public string? PublicKey { get; set; } = null;

    public int CurrentConnections { get; set; } = 0;

    public double LatencyAvg { get; set; } = 0.0;

    public double LatencyP95 { get; set; } = 0.0;
}
