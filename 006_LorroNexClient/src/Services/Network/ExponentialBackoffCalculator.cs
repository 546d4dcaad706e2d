namespace LorroNex.Client.Services.Network;

/// <summary>
/// Exponential backoff: baseDelayMs * 2^attempt, capped at maxDelayMs, with optional ± jitter.
/// fallbackMs is used when the inputs give no usable delay (negative attempt, base or cap not positive).
/// </summary>
public static class ExponentialBackoffCalculator
{
    public static TimeSpan Calculate(int attempt, int baseDelayMs, int maxDelayMs, int fallbackMs, double jitterRatio = 0.1)
    {
        if (attempt < 0 || baseDelayMs <= 0 || maxDelayMs <= 0)
            return TimeSpan.FromMilliseconds(Math.Max(0, fallbackMs));

        // 2^attempt overflows quickly; past 30 doublings every delay is at the cap anyway.
        var exponent = Math.Min(attempt, 30);
        var delay = Math.Min((double)baseDelayMs * Math.Pow(2, exponent), maxDelayMs);

        if (jitterRatio > 0)
        {
            var jitter = delay * jitterRatio * (Random.Shared.NextDouble() * 2 - 1);
            delay = Math.Clamp(delay + jitter, 0, maxDelayMs);
        }

        return TimeSpan.FromMilliseconds(delay);
    }
}
