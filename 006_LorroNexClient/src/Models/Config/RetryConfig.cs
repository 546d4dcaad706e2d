/*
 * Settings holder for retries: 3 retries, a 1000 ms first interval, a 2.0 backoff multiplier
 * capped at 30000 ms, and two separate exponential-backoff switches, both on by default.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// 重试策略（config.yaml 的 retry 节），由 RetryPolicyFactory 使用。
/// </summary>
public class RetryConfig
{
    public int MaxRetries { get; set; } = 3;
    public int RetryIntervalMs { get; set; } = 1000;
    public double BackoffMultiplier { get; set; } = 2.0;
    public int MaxBackoffMs { get; set; } = 30000;
    public bool UseExponentialBackoff { get; set; } = true;
    public bool EnableExponentialBackoff { get; set; } = true;
}
