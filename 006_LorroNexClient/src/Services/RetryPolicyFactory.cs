/*
 * Builds Polly retry policies whose waits all come from one delay routine driven by RetryConfig.
 * That routine picks either a fixed interval or exponential growth, capped at MaxBackoffMs. Two
 * bounded policies retry only retryable gRPC errors and timeouts, up to MaxRetries times. The
 * unbounded policy retries any exception with no limit and caps every wait again. Each retry is
 * logged as a warning before the wait.
 */
using Grpc.Core;
using Polly;
using Polly.Retry;
using Serilog;
using System;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// Retry policy factory — supports exponential backoff and infinite retry
/// </summary>
public static class RetryPolicyFactory
{
    /// <summary>
    /// Create default retry policy (retry gRPC temporary errors)
    /// </summary>
    public static AsyncRetryPolicy CreateDefaultRetryPolicy(RetryConfig? config = null)
    {
        // A null config falls back to RetryConfig's defaults, so callers may omit it.
        config ??= new RetryConfig();

        // Only RpcExceptions whose status GrpcExceptionHelper treats as retryable, and
        // TimeoutExceptions, cause a retry; any other exception reaches the caller at once. Since
        // MaxRetries counts retries, the action can run up to MaxRetries + 1 times.
        return Policy
            .Handle<RpcException>(ex => GrpcExceptionHelper.IsRetryableError(ex.StatusCode))
            .Or<TimeoutException>()
            .WaitAndRetryAsync(
                retryCount: config.MaxRetries,
                retryAttempt => CalculateDelay(retryAttempt, config),
                onRetry: (exception, timeSpan, retryCount, context) =>
                {
                    Log.Warning(
                        "gRPC call failed, retry #{RetryCount}, waiting {Delay}s: {Error}",
                        retryCount,
                        timeSpan.TotalSeconds,
                        exception.Message);
                });
    }

    /// <summary>
    /// Create infinite retry policy (for connection establishment)
    /// </summary>
    public static AsyncRetryPolicy CreateInfiniteRetryPolicy(RetryConfig? config = null)
    {
        config ??= new RetryConfig();

        // The cap is applied here as well because the fixed-interval branch of CalculateDelay
        // returns RetryIntervalMs without limiting it.
        var maxDelay = TimeSpan.FromMilliseconds(config.MaxBackoffMs);

        // Any exception type triggers another attempt, and no retry count is set.
        return Policy
            .Handle<Exception>()
            .WaitAndRetryForeverAsync(
                retryAttempt =>
                {
                    // Polly numbers attempts from 1. With interval 1000, multiplier 2 and cap
                    // 30000, the waits run 1000, 2000, 4000, 8000, 16000, then 30000 from the
                    // sixth attempt on.
                    var delay = CalculateDelay(retryAttempt, config);
                    return delay > maxDelay ? maxDelay : delay;
                },
                onRetry: (exception, retryDelay) =>
                {
                    Log.Warning(
                        "Connection retry failed, retrying in {Delay}s: {Error}",
                        retryDelay.TotalSeconds,
                        exception.Message);
                });
    }

    /// <summary>
    /// Create exponential backoff retry policy
    /// </summary>
    public static AsyncRetryPolicy CreateExponentialBackoffPolicy(RetryConfig? config = null)
    {
        config ??= new RetryConfig();

        // Handles the same exceptions with the same delays as CreateDefaultRetryPolicy; only the
        // log text differs.
        return Policy
            .Handle<RpcException>(ex => GrpcExceptionHelper.IsRetryableError(ex.StatusCode))
            .Or<TimeoutException>()
            .WaitAndRetryAsync(
                retryCount: config.MaxRetries,
                retryAttempt => CalculateDelay(retryAttempt, config),
                onRetry: (exception, timeSpan, retryCount, context) =>
                {
                    Log.Warning(
                        "Operation failed, retry #{RetryCount}, waiting {Delay}s: {Error}",
                        retryCount,
                        timeSpan.TotalSeconds,
                        exception.Message);
                });
    }

    /// <summary>
    /// Calculate delay time (with exponential backoff)
    /// </summary>
    private static TimeSpan CalculateDelay(int retryAttempt, RetryConfig config)
    {
        // With backoff off, every retry waits RetryIntervalMs, whatever the attempt number.
        if (!config.UseExponentialBackoff)
        {
            return TimeSpan.FromMilliseconds(config.RetryIntervalMs);
        }

        // Exponential backoff: interval * (multiplier ^ (attempt - 1))
        var delayMs = config.RetryIntervalMs * Math.Pow(config.BackoffMultiplier, retryAttempt - 1);
        // Comparing in milliseconds before building a TimeSpan keeps very large powers from ever
        // reaching TimeSpan.FromMilliseconds.
        var maxDelayMs = TimeSpan.FromMilliseconds(config.MaxBackoffMs);

        // Example: interval 1000, multiplier 2, attempt 4 gives 8000 ms. With MaxBackoffMs 5000
        // the result is 5000 ms instead.
        return delayMs > maxDelayMs.TotalMilliseconds
            ? maxDelayMs
            : TimeSpan.FromMilliseconds(delayMs);
    }
}
