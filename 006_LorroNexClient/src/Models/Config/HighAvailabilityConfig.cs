/*
 * Failover settings: enabled by default, a 30-second failover timeout, and health checks every 10
 * seconds with a threshold of 3 failures.
 */
namespace LorroNex.Client.Models.Config;

public class HighAvailabilityConfig
{
    public bool Enabled { get; set; } = true;

    public int FailoverTimeoutSeconds { get; set; } = 30;

    public int HealthCheckIntervalSeconds { get; set; } = 10;

    public int HealthCheckFailureThreshold { get; set; } = 3;
}
