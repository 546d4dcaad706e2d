namespace LorroNex.Client.Services.Network;

/// <summary>
/// Snapshot of a <see cref="CircuitBreaker"/>.
/// </summary>
public class CircuitBreakerStatus
{
    public CircuitBreakerState State { get; set; }
    public int FailureCount { get; set; }
}
