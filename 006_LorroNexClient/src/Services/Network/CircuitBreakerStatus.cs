namespace LorroNex.Client.Services.Network;

/// <summary>
/// Snapshot of a <see cref="CircuitBreaker"/>.
/// </summary>
public class CircuitBreakerStatus
{
    public string Name { get; set; } = string.Empty;
    public CircuitBreakerState State { get; set; }
    public int FailureCount { get; set; }
    public int HalfOpenSuccessCount { get; set; }
    public DateTime? OpenedAt { get; set; }
}
