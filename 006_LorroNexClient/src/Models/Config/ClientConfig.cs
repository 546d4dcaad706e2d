/*
 * Root client configuration that groups the settings sections for node, control plane, network,
 * DERP, NAT traversal, logging, UI, connection, timeouts, retry, API and proxy. Each section
 * property starts as a new default instance, so a freshly constructed ClientConfig has no null
 * sections.
 */
namespace LorroNex.Client.Models.Config;

public class ClientConfig
{
    public string Version { get; set; } = "1.0";

    public NodeConfig Node { get; set; } = new();

    public ControlPlaneConfig Control { get; set; } = new();

    public NetworkConfig Network { get; set; } = new();

    public DerpConfig Derp { get; set; } = new();

    public NatTraversalConfig NatTraversal { get; set; } = new();

    public LoggingConfig Logging { get; set; } = new();

    public UiConfig Ui { get; set; } = new();

    public ConnectionConfig Connection { get; set; } = new();

    public TimeoutConfig Timeouts { get; set; } = new();

    public RetryConfig Retry { get; set; } = new();

    /// <summary>
    /// Inside this namespace ApiConfig resolves to the Config-namespace class, not the Models
    /// subclass.
    /// </summary>
    public ApiConfig Api { get; set; } = new();

    public ProxyConfig Proxy { get; set; } = new();
}
