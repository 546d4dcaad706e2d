/*
 * Holds the outcome of a port-prediction run and a thread-safe token-bucket limiter for pacing
 * probes. ProbeRateLimiter refills lazily: every read or acquire first credits the time elapsed
 * since the last refill, capped at the burst capacity, so no timer is needed. TryAcquire takes
 * tokens or fails at once, and WaitAsync polls it until it succeeds or is cancelled.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using LorroNex.Client.Services;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// 端口预测探测结果。
/// </summary>
public sealed class PortPredictionResult
{
    /// <summary>候选远端端点列表。永不为 null。</summary>
    public IReadOnlyList<IPEndPoint> Candidates { get; init; } = Array.Empty<IPEndPoint>();

    /// <summary>实际尝试绑定的本地 socket 数量（用于日志 / 监控）。</summary>
    public int AttemptedSockets { get; init; }

    /// <summary>成功绑定的本地 socket 数量。</summary>
    public int SuccessfulSockets { get; init; }

    /// <summary>总耗时。</summary>
    public TimeSpan Elapsed { get; init; }

    /// <summary>是否没有任何候选。</summary>
    public bool IsEmpty => Candidates.Count == 0;
}

/// <summary>
/// 探测限速器：令牌桶实现，按时间线性回填 token。
/// </summary>
public sealed class ProbeRateLimiter
{
    private readonly double _tokensPerMs;
    private readonly double _capacity;
    private readonly Func<long> _nowMs;

    private double _tokens;
    private long _lastMs;
    private readonly object _gate = new();

    /// <summary>
    /// 构造限速器。<paramref name="ratePerSecond"/> 是长期稳态速率；
    /// <paramref name="burst"/> 为瞬时突发容量（默认 = <paramref name="ratePerSecond"/>，
    /// 即启动时整段速率立即可用，后续按时间线性回填）。
    /// </summary>
    public ProbeRateLimiter(int ratePerSecond, int? burst = null, Func<long>? nowMs = null)
    {
        if (ratePerSecond <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(ratePerSecond), "探测速率必须为正数");
        }

        _tokensPerMs = ratePerSecond / 1_000.0;
        // A burst of zero or less becomes 1, so the bucket can always hold at least one token. The
        // bucket starts full.
        _capacity = Math.Max(1, burst ?? ratePerSecond);
        // The default clock converts Stopwatch ticks to milliseconds; callers can pass their own
        // clock instead.
        _nowMs = nowMs ?? (() => Stopwatch.GetTimestamp() * 1000L / Stopwatch.Frequency);
        _lastMs = _nowMs();
        _tokens = _capacity;
    }

    /// <summary>当前桶内 token 数（仅观测用）。</summary>
    public double AvailableTokens
    {
        get
        {
            lock (_gate)
            {
                Refill();
                return _tokens;
            }
        }
    }

    /// <summary>非阻塞尝试获取 <paramref name="count"/> 个 token。</summary>
    public bool TryAcquire(int count = 1)
    {
        if (count <= 0)
        {
            return true;
        }

        lock (_gate)
        {
            Refill();
            // The small tolerance lets a bucket that rounding left at, say, 0.9999999999 tokens
            // still grant one token.
            if (_tokens + 1e-9 < count)
            {
                return false;
            }
            _tokens -= count;
            return true;
        }
    }

    /// <summary>
    /// 异步等待至 <paramref name="count"/> 个 token 可用。
    /// 返回时已扣除相应 token。
    /// </summary>
    public async Task WaitAsync(int count = 1, CancellationToken cancellationToken = default)
    {
        // 轮询间隔；避免空循环烧 CPU
        const int MinWaitMs = 10;
        while (true)
        {
            if (count <= 0)
            {
                return;
            }
            if (TryAcquire(count))
            {
                return;
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Polls every 10 ms. A count above the capacity can never be granted, so such a call
            // ends only by cancellation.
            await Task.Delay(MinWaitMs, cancellationToken).ConfigureAwait(false);
        }
    }

    private void Refill()
    {
        var now = _nowMs();
        var elapsed = now - _lastMs;
        if (elapsed <= 0)
        {
            return;
        }
        _lastMs = now;
        // For example, at 50 per second (0.05 per ms), an empty bucket idle for 200 ms gains 10
        // tokens, never going above the capacity. A clock that has not advanced leaves both fields
        // unchanged.
        _tokens = Math.Min(_capacity, _tokens + elapsed * _tokensPerMs);
    }
}
