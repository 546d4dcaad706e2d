namespace LorroNex.Client.Services;

/// <summary>
/// 健康状态
/// </summary>
public enum HealthStatus
{
    /// <summary>
    /// Healthy is 0, so a default HealthStatus reports healthy.
    /// </summary>
    Healthy,
    Degraded,
    Unhealthy
}
