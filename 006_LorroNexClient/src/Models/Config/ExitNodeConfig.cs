/*
 * Exit node settings: whether the feature is enabled and in use, the chosen node by id and virtual
 * IP, automatic switching on failure, and a 30-second health check interval.
 */
namespace LorroNex.Client.Models.Config;

public class ExitNodeConfig
{
    public bool Enabled { get; set; }

    public bool UseExitNode { get; set; }

    public string ExitNodeId { get; set; } = string.Empty;

    public string ExitNodeVirtualIp { get; set; } = string.Empty;

    public bool AutoSwitchOnFailure { get; set; } = true;

    public int HealthCheckIntervalSeconds { get; set; } = 30;
}
