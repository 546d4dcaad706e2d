/*
 * Wraps a caller's delegate so that each run is timed, logged inside a logging scope, and turned
 * into a Result instead of letting most exceptions escape. Four entry points cover async and sync
 * actions, with or without a return value, and all follow the same steps: start a stopwatch, open
 * a scope, run the action, log, then return success or a failure. The failure text and code come
 * from the operation name, the exception message and GetErrorCode. ErrorHandler holds no per-call
 * state beyond its logger, so one instance can serve concurrent calls, and AddErrorHandling
 * registers it as a singleton.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace LorroNex.Shared.Infrastructure;

/// <summary>
/// 错误处理器实现
/// </summary>
public class ErrorHandler : IErrorHandler
{
    private readonly ILogger<ErrorHandler> _logger;

    public ErrorHandler(ILogger<ErrorHandler> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Awaits the action and wraps its value with Result.Success. Any exception other than
    /// OperationCanceledException becomes a failed Result. The correlation id is the first 8 hex
    /// digits of a fresh Guid in "N" format. It appears only in the log scope and is not put on the
    /// Result, so a caller cannot match a returned failure to its log lines through it. A null
    /// context is logged as an empty dictionary.
    /// </summary>
    public async Task<Result<TResult>> ExecuteAsync<TResult>(
        Func<Task<TResult>> action,
        string operationName,
        Dictionary<string, object>? context = null)
    {
        var stopwatch = Stopwatch.StartNew();

        // 生成关联ID
        var correlationId = Guid.NewGuid().ToString("N")[..8];

        // 设置日志作用域
        using (_logger.BeginScope(new Dictionary<string, object>
        {
            ["Operation"] = operationName,
            ["CorrelationId"] = correlationId,
            ["Context"] = context ?? new Dictionary<string, object>()
        }))
        {
            try
            {
                _logger.LogDebug("Starting operation {Operation}", operationName);

                // If action is null, the call throws NullReferenceException inside the try. The
                // general catch turns that into a failure with code INTERNAL_ERROR.
                var result = await action().ConfigureAwait(false);

                // Stopping the stopwatch before logging keeps the time spent writing the log out
                // of the reported ElapsedMs.
                stopwatch.Stop();
                _logger.LogDebug(
                    "Completed operation {Operation} in {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                return Result.Success(result);
            }
            catch (OperationCanceledException)
            {
                stopwatch.Stop();
                _logger.LogWarning(
                    "Operation {Operation} was cancelled after {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                // Cancellation is rethrown rather than returned, so callers still see a cancelled
                // task. This catch comes before the general one. Otherwise TaskCanceledException,
                // which derives from OperationCanceledException, would also become a failed
                // Result.
                throw; // 重新抛出取消异常
            }
            catch (Exception ex)
            {
                stopwatch.Stop();
                _logger.LogError(
                    ex,
                    "Operation {Operation} failed after {ElapsedMs}ms: {Error}",
                    operationName,
                    stopwatch.ElapsedMilliseconds,
                    ex.Message);

                // For example, operationName "LoadConfig" with a TimeoutException whose message is
                // "no reply" yields Error "LoadConfig failed: no reply" and ErrorCode "TIMEOUT".
                return Result.Failure<TResult>(
                    $"{operationName} failed: {ex.Message}",
                    GetErrorCode(ex));
            }
        }
    }

    /// <summary>
    /// Same flow as the generic overload, but for an action with no value, so success is a plain
    /// Result.Success().
    /// </summary>
    public async Task<Result> ExecuteAsync(
        Func<Task> action,
        string operationName,
        Dictionary<string, object>? context = null)
    {
        var stopwatch = Stopwatch.StartNew();

        var correlationId = Guid.NewGuid().ToString("N")[..8];

        using (_logger.BeginScope(new Dictionary<string, object>
        {
            ["Operation"] = operationName,
            ["CorrelationId"] = correlationId,
            ["Context"] = context ?? new Dictionary<string, object>()
        }))
        {
            try
            {
                _logger.LogDebug("Starting operation {Operation}", operationName);

                await action().ConfigureAwait(false);

                stopwatch.Stop();
                _logger.LogDebug(
                    "Completed operation {Operation} in {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                return Result.Success();
            }
            catch (OperationCanceledException)
            {
                stopwatch.Stop();
                _logger.LogWarning(
                    "Operation {Operation} was cancelled after {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                throw;
            }
            catch (Exception ex)
            {
                stopwatch.Stop();
                _logger.LogError(
                    ex,
                    "Operation {Operation} failed after {ElapsedMs}ms: {Error}",
                    operationName,
                    stopwatch.ElapsedMilliseconds,
                    ex.Message);

                return Result.Failure(
                    $"{operationName} failed: {ex.Message}",
                    GetErrorCode(ex));
            }
        }
    }

    /// <summary>
    /// Synchronous variant. It has no separate cancellation catch, so an OperationCanceledException
    /// here is logged as an error and returned as a failure with code INTERNAL_ERROR instead of
    /// being rethrown.
    /// </summary>
    public Result<TResult> Execute<TResult>(
        Func<TResult> action,
        string operationName,
        Dictionary<string, object>? context = null)
    {
        var stopwatch = Stopwatch.StartNew();
        var correlationId = Guid.NewGuid().ToString("N")[..8];

        using (_logger.BeginScope(new Dictionary<string, object>
        {
            ["Operation"] = operationName,
            ["CorrelationId"] = correlationId,
            ["Context"] = context ?? new Dictionary<string, object>()
        }))
        {
            try
            {
                _logger.LogDebug("Starting operation {Operation}", operationName);

                var result = action();

                stopwatch.Stop();
                _logger.LogDebug(
                    "Completed operation {Operation} in {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                return Result.Success(result);
            }
            catch (Exception ex)
            {
                stopwatch.Stop();
                _logger.LogError(
                    ex,
                    "Operation {Operation} failed after {ElapsedMs}ms: {Error}",
                    operationName,
                    stopwatch.ElapsedMilliseconds,
                    ex.Message);

                return Result.Failure<TResult>(
                    $"{operationName} failed: {ex.Message}",
                    GetErrorCode(ex));
            }
        }
    }

    /// <summary>
    /// Synchronous, valueless variant. It handles exceptions the same way as
    /// Execute&lt;TResult&gt;, including turning cancellation into an INTERNAL_ERROR failure.
    /// </summary>
    public Result Execute(
        Action action,
        string operationName,
        Dictionary<string, object>? context = null)
    {
        var stopwatch = Stopwatch.StartNew();
        var correlationId = Guid.NewGuid().ToString("N")[..8];

        using (_logger.BeginScope(new Dictionary<string, object>
        {
            ["Operation"] = operationName,
            ["CorrelationId"] = correlationId,
            ["Context"] = context ?? new Dictionary<string, object>()
        }))
        {
            try
            {
                _logger.LogDebug("Starting operation {Operation}", operationName);

                action();

                stopwatch.Stop();
                _logger.LogDebug(
                    "Completed operation {Operation} in {ElapsedMs}ms",
                    operationName,
                    stopwatch.ElapsedMilliseconds);

                return Result.Success();
            }
            catch (Exception ex)
            {
                stopwatch.Stop();
                _logger.LogError(
                    ex,
                    "Operation {Operation} failed after {ElapsedMs}ms: {Error}",
                    operationName,
                    stopwatch.ElapsedMilliseconds,
                    ex.Message);

                return Result.Failure(
                    $"{operationName} failed: {ex.Message}",
                    GetErrorCode(ex));
            }
        }
    }

    /// <summary>
    /// 根据异常类型名称获取错误代码
    /// </summary>
    private static string GetErrorCode(Exception ex)
    {
        // Matches the exact short type name only. Derived types such as
        // ArgumentOutOfRangeException or LorroNexException get INTERNAL_ERROR, and a
        // LorroNexException's numeric code is not carried over. A type with one of these names
        // from any namespace matches too.
        return ex.GetType().Name switch
        {
            "ArgumentException" => "INVALID_ARGUMENT",
            "ArgumentNullException" => "NULL_ARGUMENT",
            "InvalidOperationException" => "INVALID_OPERATION",
            "TimeoutException" => "TIMEOUT",
            "UnauthorizedAccessException" => "UNAUTHORIZED",
            "KeyNotFoundException" => "NOT_FOUND",
            _ => "INTERNAL_ERROR"
        };
    }
}

/// <summary>
/// 错误处理器扩展
/// </summary>
public static class ErrorHandlerExtensions
{
    /// <summary>
    /// 注册错误处理器服务
    /// </summary>
    public static IServiceCollection AddErrorHandling(this IServiceCollection services)
    {
        // Resolving this singleton needs ILogger<ErrorHandler> to be resolvable from the same
        // container, for example through logging registration.
        services.AddSingleton<IErrorHandler, ErrorHandler>();
        return services;
    }
}
