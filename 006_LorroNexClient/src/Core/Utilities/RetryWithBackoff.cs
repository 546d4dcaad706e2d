/*
 * Runs an async operation up to a fixed number of attempts. Between failures it waits a delay that
 * starts at the initial value, is multiplied by the factor after each wait, and never exceeds the
 * maximum. Cancellation is rethrown at once. Exceptions rejected by shouldRetry escape without
 * retry or logging. After the last allowed failure, the final exception is logged and thrown. The
 * non-generic overload wraps its action so it reuses the same loop.
 */
using System.Diagnostics;

namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// 轻量级重试策略工具类，提供指数退避重试支持。
///
/// 退避公式：delay_n = min(initial_delay * backoff^n, max_delay)
/// 默认参数：maxAttempts=3, initialDelay=200ms, backoffFactor=2, maxDelay=10s
/// </summary>
public sealed class RetryWithBackoff
{
    private readonly int _maxAttempts;
    private readonly TimeSpan _initialDelay;
    private readonly double _backoffFactor;
    private readonly TimeSpan _maxDelay;

    /// <summary>
    /// 构造一个重试策略实例。
    /// </summary>
    /// <param name="maxAttempts">最大重试次数，包含首次调用（>= 1），默认3</param>
    /// <param name="initialDelay">初始退避延迟，默认200ms</param>
    /// <param name="backoffFactor">退避倍数因子，默认2.0（200ms → 400ms → 800ms）</param>
    /// <param name="maxDelay">退避延迟上限，默认10秒</param>
    public RetryWithBackoff(int maxAttempts = 3,
        TimeSpan? initialDelay = null,
        double backoffFactor = 2.0,
        TimeSpan? maxDelay = null)
    {
        // The count includes the first call, so 1 means a single try with no retries.
        if (maxAttempts < 1)
            throw new ArgumentOutOfRangeException(nameof(maxAttempts));

        _maxAttempts = maxAttempts;
        _initialDelay = initialDelay ?? TimeSpan.FromMilliseconds(200);
        _backoffFactor = backoffFactor;
        _maxDelay = maxDelay ?? TimeSpan.FromSeconds(10);
    }

    /// <summary>
    /// 执行操作并在遇到瞬态故障时自动重试。
    /// 首次调用失败后，每次重试前等待按指数退避计算的延迟时间。
    /// </summary>
    /// <typeparam name="T">操作的返回值类型</typeparam>
    /// <param name="action">要执行的操作，接收当前尝试次数（从1开始）作为参数</param>
    /// <param name="operationName">操作名称，用于日志记录</param>
    /// <param name="shouldRetry">自定义重试条件判断，为null时重试所有异常；返回true表示可重试该异常</param>
    /// <param name="ct">取消令牌</param>
    /// <returns>操作执行结果</returns>
    /// <exception cref="OperationCanceledException">当调用方取消操作时</exception>
    public async Task<T> ExecuteAsync<T>(
        Func<int, Task<T>> action,
        string operationName,
        Func<Exception, bool>? shouldRetry = null,
        CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(action);

        var sw = Stopwatch.StartNew();
        Exception? lastEx = null;
        TimeSpan delay = _initialDelay;

        // With the defaults, attempt 1 fails and waits 200ms, attempt 2 fails and waits 400ms, and
        // attempt 3 fails and leaves the loop without waiting, for 600ms of total delay.
        for (int attempt = 1; attempt <= _maxAttempts; attempt++)
        {
            // Checked before every attempt, so a token cancelled during the action stops the loop
            // before the next call.
            ct.ThrowIfCancellationRequested();

            try
            {
                return await action(attempt).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Any OperationCanceledException from the action is rethrown, even one not caused
                // by ct.
                throw; // 取消操作不重试，直接向上层传播
            }
            catch (Exception ex) when (shouldRetry is null || shouldRetry(ex))
            {
                lastEx = ex;

                if (attempt >= _maxAttempts)
                    break; // 达到最大重试次数，退出循环

                Serilog.Log.Warning(ex,
                    "Operation {Op} failed attempt {Attempt}/{Max}, retrying in {Delay}ms",
                    operationName, attempt, _maxAttempts, (long)delay.TotalMilliseconds);

                // Cancellation during the wait throws from inside this handler, so it leaves the
                // method directly.
                await Task.Delay(delay, ct).ConfigureAwait(false);

                // The cap holds the delay steady: with a 5s initial delay and factor 2, the next
                // value is 10s and every later one stays 10s.
                var next = TimeSpan.FromMilliseconds(delay.TotalMilliseconds * _backoffFactor);
                delay = next > _maxDelay ? _maxDelay : next;
            }
        }

        Serilog.Log.Error(lastEx, "Operation {Op} still failed after {Max} retries, total elapsed {Elapsed}ms",
            operationName, _maxAttempts, sw.ElapsedMilliseconds);
        // lastEx is always set here, since every iteration either returns, throws, or records its
        // exception before the final break.
        throw lastEx ?? new InvalidOperationException($"操作 {operationName} 失败但未捕获异常");
    }

    /// <summary>
    /// 执行无返回值的操作并在失败时自动重试。
    /// 重载版本，适用于只需要重试、不需要返回值的场景。
    /// </summary>
    /// <param name="action">要执行的操作，接收当前尝试次数作为参数</param>
    /// <param name="operationName">操作名称，用于日志记录</param>
    /// <param name="shouldRetry">自定义重试条件判断，为null时重试所有异常</param>
    /// <param name="ct">取消令牌</param>
    public Task ExecuteAsync(
        Func<int, Task> action,
        string operationName,
        Func<Exception, bool>? shouldRetry = null,
        CancellationToken ct = default)
    {
        // The wrapper returns null so the generic loop handles retry and logging; the result is
        // discarded when the Task<object?> is returned as a plain Task.
        return ExecuteAsync(async attempt =>
        {
            await action(attempt).ConfigureAwait(false);
            return (object?)null;
        }, operationName, shouldRetry, ct);
    }
}
