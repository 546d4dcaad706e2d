/*
 * Chooses a transport mode for a peer link from measured quality and both sides' NAT types, and
 * holds the mode currently in force. RecommendMode applies a fixed order of rules: consecutive
 * failures first, then packet loss, then the NAT pair, then the quality level. SelectBestModeAsync
 * only proposes a mode and stores it with a reason; the switch happens only when a caller passes a
 * mode to ApplyMode, which raises ModeChanged. Both methods share one 30-second throttle that only
 * ApplyMode resets, and RecordMetrics keeps a bounded per-mode history of samples.
 */
using Serilog;
using System.Collections.Concurrent;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// 自适应传输层接口
/// </summary>
public interface IAdaptiveTransport
{
    /// <summary>
    /// 当前传输模式
    /// </summary>
    TransportMode CurrentMode { get; }

    /// <summary>
    /// 模式变更事件
    /// </summary>
    event EventHandler<TransportModeChangedEventArgs>? ModeChanged;

    /// <summary>
    /// 根据网络条件推荐最佳传输模式
    /// </summary>
    TransportMode RecommendMode(TransportQuality quality, NatType localNat, NatType remoteNat);

    /// <summary>
    /// 异步选择最佳传输模式
    /// </summary>
    Task<TransportMode> SelectBestModeAsync(TransportQuality quality, NatType localNat, NatType remoteNat);

    /// <summary>
    /// 应用传输模式
    /// </summary>
    void ApplyMode(TransportMode newMode, string reason);

    /// <summary>
    /// 获取当前推荐的传输模式
    /// </summary>
    TransportMode? GetRecommendedMode();

    /// <summary>
    /// 获取最近一次推荐的原因
    /// </summary>
    string? GetLastRecommendReason();

    /// <summary>
    /// 记录传输质量指标
    /// </summary>
    void RecordMetrics(TransportMode mode, TransportQuality quality);
}

/// <summary>
/// 传输模式变更事件参数
/// </summary>
public class TransportModeChangedEventArgs : EventArgs
{
    /// <summary>
    /// Filled by ApplyMode with the mode in force before and after the switch, and the caller's
    /// reason text.
    /// </summary>
    public TransportMode OldMode { get; set; }
    public TransportMode NewMode { get; set; }
    public string Reason { get; set; } = string.Empty;
}

/// <summary>
/// 自适应传输层 — 根据网络条件自动选择最佳传输模式
/// </summary>
public class AdaptiveTransport : IAdaptiveTransport
{
    /// <summary>
    /// Serilog logger tagged with this class as source context, so log entries can be filtered per
    /// component.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Starts at the enum's default value until the first successful ApplyMode call.
    /// </summary>
    private TransportMode _currentMode;
    /// <summary>
    /// One sample history per mode, created in the constructor; the dictionary's set of keys does
    /// not change afterwards.
    /// </summary>
    private readonly ConcurrentDictionary<TransportMode, TransportMetrics> _metrics = new();
    /// <summary>
    /// Set only by SelectBestModeAsync when it proposes a change that passes the throttle; read
    /// back by GetRecommendedMode.
    /// </summary>
    private TransportMode? _lastRecommendedMode;
    private string? _lastRecommendReason;
    /// <summary>
    /// MinValue makes the first interval check pass, so the first switch is never held back by the
    /// throttle.
    /// </summary>
    private DateTime _lastModeChange = DateTime.MinValue;

    /// <summary>
    /// Throttle window: after a switch at t=0, ApplyMode at t=20 s is ignored, while at t=31 s it
    /// succeeds.
    /// </summary>
    private static readonly TimeSpan MinModeChangeInterval = TimeSpan.FromSeconds(30);

    public AdaptiveTransport()
    {
        _logger = Log.ForContext<AdaptiveTransport>();

        // 初始化各模式的指标容器
        _metrics[TransportMode.Udp] = new TransportMetrics();
        // Only these five modes get a container; RecordMetrics silently drops samples for any
        // other mode.
        _metrics[TransportMode.Kcp] = new TransportMetrics();
        _metrics[TransportMode.DerpRelay] = new TransportMetrics();
        _metrics[TransportMode.Tcp] = new TransportMetrics();
        _metrics[TransportMode.WebSocket] = new TransportMetrics();
    }

    public TransportMode CurrentMode => _currentMode;

    /// <summary>
    /// 模式变更事件
    /// </summary>
    public event EventHandler<TransportModeChangedEventArgs>? ModeChanged;

    /// <summary>
    /// 根据网络条件推荐最佳传输模式
    /// </summary>
    public TransportMode RecommendMode(TransportQuality quality, NatType localNat, NatType remoteNat)
    {
        // Pure decision with no state change, apart from debug logging inside the rule chain.
        return DetermineRecommendedMode(quality, localNat, remoteNat);
    }

    /// <summary>
    /// 异步选择最佳传输模式
    /// </summary>
    public Task<TransportMode> SelectBestModeAsync(TransportQuality quality, NatType localNat, NatType remoteNat)
    {
        // Same rule chain as RecommendMode; what follows only decides whether to report it as a
        // change.
        var newMode = RecommendMode(quality, localNat, remoteNat);

        if (newMode == _currentMode)
        {
            // No change is proposed, and the stored recommendation and reason stay as they were.
            return Task.FromResult(newMode);
        }

        // 防止频繁切换（最小间隔30秒）
        if (DateTime.UtcNow - _lastModeChange < MinModeChangeInterval)
        {
            _logger.Debug("Transport mode recommendation suppressed (too frequent): {Current} -> {Recommended}",
                _currentMode, newMode);
            // Returns the current mode so the caller sees no change; the stored recommendation is
            // left unchanged.
            return Task.FromResult(_currentMode);
        }

        _logger.Information("Transport mode recommended: {OldMode} -> {NewMode} (Quality: {Quality}, Local NAT: {LocalNat}, Remote NAT: {RemoteNat})",
            _currentMode, newMode, quality.Level, localNat, remoteNat);

        // Recorded for GetRecommendedMode; CurrentMode is not touched here, because switching is
        // ApplyMode's job.
        _lastRecommendedMode = newMode;
        // P1 renders loss as a percentage with one decimal, so 0.123 becomes about 12.3 %, and
        // latency is rounded to whole milliseconds.
        _lastRecommendReason = $"Quality={quality.Level}, PacketLoss={quality.PacketLossRate:P1}, Latency={quality.LatencyMs:F0}ms";

        return Task.FromResult(newMode);
    }

    /// <summary>
    /// 应用传输模式
    /// </summary>
    public void ApplyMode(TransportMode newMode, string reason)
    {
        // Reapplying the current mode is a no-op: no timestamp update, log entry or event.
        if (newMode == _currentMode)
        {
            return;
        }

        // 防止频繁切换
        if (DateTime.UtcNow - _lastModeChange < MinModeChangeInterval)
        {
            _logger.Debug("Transport mode apply suppressed (too frequent): {Current} -> {NewMode}",
                _currentMode, newMode);
            return;
        }

        // Kept before the overwrite so the event can report the transition.
        var oldMode = _currentMode;
        _currentMode = newMode;
        // Restarts the 30-second window for both ApplyMode and SelectBestModeAsync.
        _lastModeChange = DateTime.UtcNow;

        _logger.Information("Transport mode applied: {OldMode} -> {NewMode} (Reason: {Reason})",
            oldMode, newMode, reason);

        // Raised synchronously after the state is updated, so handlers already see the new
        // CurrentMode.
        ModeChanged?.Invoke(this, new TransportModeChangedEventArgs
        {
            OldMode = oldMode,
            NewMode = newMode,
            Reason = reason
        });
    }

    /// <summary>
    /// 获取当前推荐的传输模式
    /// </summary>
    public TransportMode? GetRecommendedMode()
    {
        return _lastRecommendedMode;
    }

    /// <summary>
    /// 获取最近一次推荐的原因
    /// </summary>
    public string? GetLastRecommendReason()
    {
        return _lastRecommendReason;
    }

    /// <summary>
    /// 记录传输质量指标
    /// </summary>
    public void RecordMetrics(TransportMode mode, TransportQuality quality)
    {
        // TryGetValue is used instead of the indexer so an unknown mode is ignored rather than
        // throwing.
        if (_metrics.TryGetValue(mode, out var metrics))
        {
            metrics.Record(quality);
        }
    }

    /// <summary>
    /// 根据网络条件确定推荐的传输模式
    /// 决策逻辑:
    /// - 连续失败 >= 7：DERP Relay（所有直连和TCP都不行）
    /// - 连续失败 >= 5：WebSocket（HTTP 80/443 穿透）
    /// - 连续失败 >= 3：TCP（最稳定，绕过UDP限速）
    /// - 丢包 >= 40%：WebSocket（UDP几乎不可用）
    /// - 丢包 >= 15%：TCP（绕过UDP限速）
    /// - 双方都是 Symmetric NAT：质量优秀时 DERP Relay，否则 UDP
    /// - 质量优秀/良好/可接受：UDP
    /// - 质量较差：效果差的NAT组合用 DerpRelay，否则用 UDP
    /// - 质量严重：TCP（最稳定的降级方案）
    /// </summary>
    private TransportMode DetermineRecommendedMode(TransportQuality quality, NatType localNat, NatType remoteNat)
    {
        // 连续失败次数很高，直接推荐最可靠的方案
        if (quality.ConsecutiveFailures >= 7)
        {
            // Failure checks come before loss checks: four failures with 50% loss still yield Tcp,
            // not WebSocket.
            _logger.Debug("Too many consecutive failures ({Failures}), recommending DERP relay", quality.ConsecutiveFailures);
            return TransportMode.DerpRelay;
        }

        // 连续失败5-6次：WebSocket（HTTP端口穿透能力最强）
        if (quality.ConsecutiveFailures >= 5)
        {
            _logger.Debug("Consecutive failures {Failures} >= 5, recommending WebSocket transport", quality.ConsecutiveFailures);
            return TransportMode.WebSocket;
        }

        // 连续失败3-4次：TCP（绕过UDP隧道）
        if (quality.ConsecutiveFailures >= 3)
        {
            _logger.Debug("Consecutive failures {Failures} >= 3, recommending TCP transport", quality.ConsecutiveFailures);
            return TransportMode.Tcp;
        }

        // 丢包>=40%：UDP几乎不可用，启用WebSocket
        if (quality.PacketLossRate >= 0.40)
        {
            // Reached only with fewer than three failures; for example, a loss of 0.45 yields
            // WebSocket.
            _logger.Debug("Packet loss {Loss:P0} >= 40%, UDP effectively unusable, recommending WebSocket", quality.PacketLossRate);
            return TransportMode.WebSocket;
        }

        // 丢包>=15%：UDP限速/阻断严重，启用TCP
        if (quality.PacketLossRate >= 0.15)
        {
            // Loss in the range 0.15 up to but not including 0.40 lands here; for example, 0.20
            // yields Tcp.
            _logger.Debug("Packet loss {Loss:P0} >= 15%, recommending TCP to bypass UDP throttling", quality.PacketLossRate);
            return TransportMode.Tcp;
        }

        // 双方都是 Symmetric NAT
        if (localNat == NatType.Symmetric && remoteNat == NatType.Symmetric)
        {
            // The comparison uses the QualityLevel enum's ordering, so any level ordered at or
            // above Good counts.
            if (quality.Level >= QualityLevel.Good)
            {
                return TransportMode.Udp;
            }
            // A symmetric pair below Good goes to the relay, since this branch returns before the
            // level switch.
            return TransportMode.DerpRelay;
        }

        // 按质量等级推荐
        return quality.Level switch
        {
            QualityLevel.Excellent => TransportMode.Udp, // 优秀时首选UDP，延迟最低
            QualityLevel.Good => TransportMode.Udp,      // 良好时主推UDP
            QualityLevel.Fair => TransportMode.Udp,      // 可接受继续UDP
            QualityLevel.Poor => (localNat == NatType.Symmetric || remoteNat == NatType.Symmetric)
                ? TransportMode.DerpRelay : TransportMode.Udp,
            QualityLevel.Critical => TransportMode.Tcp,  // 最稳定的降级方案
            _ => TransportMode.Udp,
        };
    }

    /// <summary>
    /// 传输指标统计
    /// </summary>
    private class TransportMetrics
    {
        /// <summary>
        /// A per-mode lock, so recording for one mode never blocks another.
        /// </summary>
        private readonly object _lock = new();
        private readonly List<TransportQuality> _samples = new();
        /// <summary>
        /// Cap on the sliding window per mode.
        /// </summary>
        private const int MaxSamples = 100;

        public void Record(TransportQuality quality)
        {
            lock (_lock)
            {
                _samples.Add(quality);
                if (_samples.Count > MaxSamples)
                {
                    // Drops the oldest sample, so the list keeps the newest 100 in arrival order.
                    _samples.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Unweighted mean over the window; returns null when nothing has been recorded yet.
        /// </summary>
        public TransportQuality? GetAverage()
        {
            lock (_lock)
            {
                if (_samples.Count == 0) return null;

                // Only the four numeric fields are averaged; Level and ConsecutiveFailures keep
                // their defaults in the result.
                return new TransportQuality
                {
                    PacketLossRate = _samples.Average(s => s.PacketLossRate),
                    LatencyMs = _samples.Average(s => s.LatencyMs),
                    JitterMs = _samples.Average(s => s.JitterMs),
                    ThroughputMbps = _samples.Average(s => s.ThroughputMbps)
                };
            }
        }
    }
}
