namespace LorroNex.Client.Services.Network;

/// <summary>
/// Settings for <see cref="CircuitBreaker"/>.
/// </summary>
public class CircuitBreakerOptions
{
    /// <summary>Failures within the time window that open the circuit.</summary>
    public int FailureThreshold { get; set; } = 5;

    /// <summary>How long the circuit stays open before a half-open trial.</summary>
    public int CircuitBreakerDurationSeconds { get; set; } = 30;

    /// <summary>Calls let through while half-open.</summary>
    public int HalfOpenMaxAttempts { get; set; } = 3;

    /// <summary>Successes while half-open that close the circuit.</summary>
    public int SuccessThreshold { get; set; } = 2;

    /// <summary>Only failures this recent count toward the threshold.</summary>
    public int TimeWindowSeconds { get; set; } = 60;
}
