/*
 * Reconnect, heartbeat and connection-timeout settings in seconds, plus the DERP metrics port and
 * a message queue capacity of 1000 by default.
 */
namespace LorroNex.Client.Models.Config;

public class ConnectionConfig
{
    public bool EnableAutoReconnect { get; set; } = true;

    public int ReconnectIntervalSeconds { get; set; } = 5;

    public int MaxReconnectAttempts { get; set; }

    public int HeartbeatIntervalSeconds { get; set; } = 10;

    public int ConnectionTimeoutSeconds { get; set; } = 30;

    /// <summary>
    /// Port for DERP server Prometheus metrics endpoint (default: 9091).
    /// </summary>
    public int DerpMetricsPort { get; set; } = 9091;

    public int MessageQueueCapacity { get; set; } = 1000;
}
