/*
 * One control server entry with its URL, priority, weight (1 by default), health-check path,
 * region and source label.
 */
namespace LorroNex.Client.Models.Config;

public class ControlServerConfig
{
    public string Url { get; set; } = string.Empty;

    public int Priority { get; set; }

    public int Weight { get; set; } = 1;

    public string HealthCheckEndpoint { get; set; } = "/health";

    public string Region { get; set; } = "default";

    public string Source { get; set; } = "user";
}
