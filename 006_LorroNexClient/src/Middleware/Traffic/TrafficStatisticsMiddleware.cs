using System.Collections.Concurrent;
using LorroNex.Client.Core.Services.Traffic;
using Serilog;

namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// Traffic statistics middleware - collects network traffic statistics
/// 流量统计中间件 - 收集网络流量统计信息
/// </summary>
public class TrafficStatisticsMiddleware : ITrafficStatisticsMiddleware, IDisposable
{
    private readonly TrafficHistoryStore _historyStore;
    private readonly ILogger _logger;

    /// <summary>
    /// Rate calculation interval (seconds)
    /// 速率计算间隔(秒)
    /// </summary>
    private const int RateCalculationIntervalSeconds = 2;

    /// <summary>
    /// History snapshot interval (seconds)
    /// 历史快照间隔(秒)
    /// </summary>
    private const int HistorySnapshotIntervalSeconds = 60;

    /// <summary>
    /// Rate averaging window size (seconds)
    /// 速率平滑窗口大小(秒)
    /// </summary>
    private const int RateWindowSizeSeconds = 10;

    /// <summary>
    /// Stale peer cleanup interval (seconds)
    /// 过期对等端清理间隔(秒)
    /// </summary>
    private const int PeerCleanupIntervalSeconds = 300;

    /// <summary>
    /// Peer inactive threshold (seconds) - peers not seen within this period will be cleaned up
    /// 对等端无活动阈值(秒) - 此时间内未活动的对等端将被清理
    /// </summary>
    private const int PeerInactiveThresholdSeconds = 600;

    /// <summary>
    /// Per-peer traffic records (lock-free concurrent dictionary)
    /// 每个对等端的流量记录(无锁并发字典)
    /// </summary>
    private readonly ConcurrentDictionary<string, PeerTrafficRecord> _peerRecords = new();

    /// <summary>
    /// Traffic statistics start time
    /// 流量统计开始时间
    /// </summary>
    private readonly DateTime _startTime = DateTime.UtcNow;

    /// <summary>
    /// Total bytes sent (interlocked operations, thread-safe)
    /// 总发送字节数(原子操作,线程安全)
    /// </summary>
    private long _totalBytesSent;

    /// <summary>
    /// Total bytes received (interlocked operations, thread-safe)
    /// 总接收字节数(原子操作,线程安全)
    /// </summary>
    private long _totalBytesReceived;

    /// <summary>
    /// Total packets sent
    /// 总发送数据包数
    /// </summary>
    private long _totalPacketsSent;

    /// <summary>
    /// Total packets received
    /// 总接收数据包数
    /// </summary>
    private long _totalPacketsReceived;

    /// <summary>
    /// Rate calculation timer
    /// 速率计算定时器
    /// </summary>
    private readonly Timer _rateCalculationTimer;

    /// <summary>
    /// History snapshot timer
    /// 历史快照定时器
    /// </summary>
    private readonly Timer _historySnapshotTimer;

    /// <summary>
    /// Stale peer cleanup timer - periodically removes inactive peers to prevent memory leak
    /// 过期对等端清理定时器 - 定期清理无活动的对等端以防止内存泄漏
    /// </summary>
    private readonly Timer _peerCleanupTimer;

    /// <summary>
    /// Whether disposed
    /// 是否已释放
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Timers start at once. The first rate pass comes after 2 s, the first snapshot after 60 s and
    /// the first cleanup after 300 s.
    /// </summary>
    public TrafficStatisticsMiddleware(TrafficHistoryStore historyStore)
    {
        _historyStore = historyStore;
        _logger = Log.ForContext<TrafficStatisticsMiddleware>();

        // Start rate calculation timer
        _rateCalculationTimer = new Timer(
            CalculateRates,
            null,
            TimeSpan.FromSeconds(RateCalculationIntervalSeconds),
            TimeSpan.FromSeconds(RateCalculationIntervalSeconds));

        // Start history snapshot timer
        _historySnapshotTimer = new Timer(
            TakeHistorySnapshot,
            null,
            TimeSpan.FromSeconds(HistorySnapshotIntervalSeconds),
            TimeSpan.FromSeconds(HistorySnapshotIntervalSeconds));

        // Start peer cleanup timer (every 5 minutes)
        _peerCleanupTimer = new Timer(
            CleanupInactivePeers,
            null,
            TimeSpan.FromSeconds(PeerCleanupIntervalSeconds),
            TimeSpan.FromSeconds(PeerCleanupIntervalSeconds));

        _logger.Information("TrafficStatisticsMiddleware initialized");
    }

    public void OnPacketSent(string peerPublicKey, int packetSize)
    {
        // Packets with a null or empty key are ignored entirely, even in the totals.
        if (_disposed || string.IsNullOrEmpty(peerPublicKey))
            return;

        // Totals are updated before the peer record. They still count traffic from peers that
        // cleanup later removes.
        Interlocked.Add(ref _totalBytesSent, packetSize);
        Interlocked.Increment(ref _totalPacketsSent);

        // Under contention the factory may run more than once, but only one record is stored and
        // returned.
        var record = _peerRecords.GetOrAdd(peerPublicKey, key => new PeerTrafficRecord(key));
        record.RecordSend(packetSize);
    }

    public void OnPacketReceived(string peerPublicKey, int packetSize)
    {
        if (_disposed || string.IsNullOrEmpty(peerPublicKey))
            return;

        Interlocked.Add(ref _totalBytesReceived, packetSize);
        Interlocked.Increment(ref _totalPacketsReceived);

        var record = _peerRecords.GetOrAdd(peerPublicKey, key => new PeerTrafficRecord(key));
        record.RecordReceive(packetSize);
    }

    public PeerTrafficStats GetPeerStats(string peerPublicKey)
    {
        // An unknown or removed peer gets a record with only its key set. Counters and rates are
        // zero, and the times are default.
        if (_peerRecords.TryGetValue(peerPublicKey, out var record))
            return record.ToStats();

        return new PeerTrafficStats { PeerPublicKey = peerPublicKey };
    }

    public IReadOnlyDictionary<string, PeerTrafficStats> GetAllPeerStats()
    {
        var result = new Dictionary<string, PeerTrafficStats>();
        // Enumeration tolerates concurrent adds and removes, but the result is not one point in
        // time.
        foreach (var kvp in _peerRecords)
        {
            result[kvp.Key] = kvp.Value.ToStats();
        }
        return result;
    }

    public TrafficSummary GetSummary()
    {
        // The same timestamp is used for the active check and for SnapshotTime.
        var compileTime = DateTime.UtcNow;
        double totalSendRate = 0;
        double totalReceiveRate = 0;
        int activePeers = 0;

        foreach (var record in _peerRecords.Values)
        {
            // Rates are summed over every record, idle or not. An idle peer's rate falls to zero
            // once its 10 s window fills with zero samples.
            totalSendRate += record.CurrentSendRateBps;
            totalReceiveRate += record.CurrentReceiveRateBps;

            // Consider as active if there's activity within 60 seconds
            if ((compileTime - record.LastActivity).TotalSeconds < 60)
            {
                activePeers++;
            }
        }

        return new TrafficSummary
        {
            TotalBytesSent = Interlocked.Read(ref _totalBytesSent),
            TotalBytesReceived = Interlocked.Read(ref _totalBytesReceived),
            TotalPacketsSent = Interlocked.Read(ref _totalPacketsSent),
            TotalPacketsReceived = Interlocked.Read(ref _totalPacketsReceived),
            CurrentTotalSendRateBps = totalSendRate,
            CurrentTotalReceiveRateBps = totalReceiveRate,
            ActivePeerCount = activePeers,
            TotalPeerCount = _peerRecords.Count,
            StartTime = _startTime,
            SnapshotTime = compileTime
        };
    }

    public IReadOnlyList<TrafficSnapshot> GetHistory(DateTime? since = null, DateTime? until = null)
    {
        // The result is capped at 10000 snapshots. At one per minute that is about 6.9 days, plus
        // any taken on Reset or Dispose.
        return _historyStore.GetSnapshots(since, until, 10000);
    }

    /// <summary>
    /// Reset all traffic statistics (current snapshot + per-peer records + totals)
    /// Flushes history to SQLite first to preserve snapshots prior to reset.
    /// 重置所有流量统计(当前快照 + 每个对等端记录 + 总计)
    /// 重置前先将历史刷新到 SQLite，确保重置前的快照不丢失。
    /// </summary>
    public void Reset()
    {
        // Flush current summary to history before clearing live counters
        TakeHistorySnapshot(null);
        _historyStore.Flush();

        // Peer records go before the totals. Both start fresh, but first-seen times restart for
        // every peer.
        _peerRecords.Clear();
        Interlocked.Exchange(ref _totalBytesSent, 0);
        Interlocked.Exchange(ref _totalBytesReceived, 0);
        Interlocked.Exchange(ref _totalPacketsSent, 0);
        Interlocked.Exchange(ref _totalPacketsReceived, 0);
        _logger.Information("Traffic statistics reset (history preserved in SQLite)");
    }

    #region Private Methods

    /// <summary>
    /// Calculate rates for all peers
    /// 计算所有对等端的速率
    /// </summary>
    private void CalculateRates(object? state)
    {
        // Disposing a timer does not wait for a callback already running, so callbacks can still
        // arrive after Dispose.
        if (_disposed) return;

        try
        {
            var now = DateTime.UtcNow;

            foreach (var record in _peerRecords.Values)
            {
                record.CalculateRate(now);
            }
        }
        catch (Exception ex)
        {
            // The error is logged, not rethrown. An unhandled exception on a timer thread would
            // end the process.
            _logger.Error(ex, "Error calculating traffic rates");
        }
    }

    /// <summary>
    /// Take history snapshot
    /// 获取历史快照
    /// </summary>
    private void TakeHistorySnapshot(object? state)
    {
        if (_disposed) return;

        AddHistorySnapshot();
    }

    /// <summary>
    /// Add the current summary to the history store
    /// 将当前汇总添加到历史存储
    /// </summary>
    private void AddHistorySnapshot()
    {
        try
        {
            var summary = GetSummary();

            var snapshot = new TrafficSnapshot
            {
                Timestamp = summary.SnapshotTime,
                BytesSent = summary.TotalBytesSent,
                BytesReceived = summary.TotalBytesReceived,
                PacketsSent = summary.TotalPacketsSent,
                PacketsReceived = summary.TotalPacketsReceived,
                SendRateBps = summary.CurrentTotalSendRateBps,
                ReceiveRateBps = summary.CurrentTotalReceiveRateBps,
                ActivePeerCount = summary.ActivePeerCount
            };

            _historyStore.AddSnapshot(snapshot);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error taking traffic history snapshot");
        }
    }

    /// <summary>
    /// Remove inactive peer records (not seen within PeerInactiveThresholdSeconds)
    /// 移除无活动的对等端记录(超过 PeerInactiveThresholdSeconds 未活动)
    /// </summary>
    private void CleanupInactivePeers(object? state)
    {
        if (_disposed) return;

        try
        {
            // Cleanup runs every 300 s against a 600 s threshold. A silent peer is therefore
            // dropped between 10 and 15 minutes after its last packet.
            var threshold = DateTime.UtcNow.AddSeconds(-PeerInactiveThresholdSeconds);
            var toRemove = new List<string>();

            foreach (var kvp in _peerRecords)
            {
                if (kvp.Value.LastActivity < threshold)
                {
                    toRemove.Add(kvp.Key);
                }
            }

            foreach (var key in toRemove)
            {
                // Removing a peer drops its counters and peak. The global totals keep its bytes,
                // so they can exceed the sum of the per-peer stats.
                _peerRecords.TryRemove(key, out _);
            }

            if (toRemove.Count > 0)
            {
                _logger.Debug("Cleaned up {Count} inactive peer records (inactive > {Threshold}s)",
                    toRemove.Count, PeerInactiveThresholdSeconds);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error cleaning up inactive peer records");
        }
    }

    #endregion

    public void Dispose()
    {
        if (_disposed) return;
        // The flag is set first so packet handlers and timer callbacks stop. The final snapshot
        // below calls AddHistorySnapshot directly, because TakeHistorySnapshot returns once
        // disposed.
        _disposed = true;

        _rateCalculationTimer.Dispose();
        _historySnapshotTimer.Dispose();
        _peerCleanupTimer.Dispose();

        // Final history snapshot before shutdown
        AddHistorySnapshot();

        // Flush remaining history to SQLite
        _historyStore.Flush();

        _logger.Information("TrafficStatisticsMiddleware disposed");
    }

    /// <summary>
    /// Traffic record for a single peer (lock-free design using ConcurrentDictionary + Interlocked + Volatile)
    /// 单个对等端的流量记录(无锁设计使用 ConcurrentDictionary + Interlocked + Volatile)
    /// </summary>
    private class PeerTrafficRecord
    {
        private readonly string _publicKey;
        private long _bytesSent;
        private long _bytesReceived;
        private long _packetsSent;
        private long _packetsReceived;

        /// <summary>
        /// Bytes at last rate calculation
        /// 上次速率计算时的字节数
        /// </summary>
        private long _lastRateCalcBytesSent;
        private long _lastRateCalcBytesReceived;
        private long _lastRateCalcTicks;

        /// <summary>
        /// Last activity timestamp (UTC Ticks, thread-safe via Volatile/Interlocked)
        /// 最后活动时间戳(UTC Ticks,通过 Volatile/Interlocked 线程安全)
        /// </summary>
        private long _lastActivityTicks;
        private long _firstSeenTicks;

        /// <summary>
        /// Current send rate (bits per second, thread-safe via Volatile)
        /// 当前发送速率(比特/秒,通过 Volatile 线程安全)
        /// </summary>
        private double _currentSendRateBps;
        private double _currentReceiveRateBps;

        /// <summary>
        /// Peak send rate (thread-safe via Volatile)
        /// 峰值发送速率(通过 Volatile 线程安全)
        /// </summary>
        private double _peakSendRateBps;
        private double _peakReceiveRateBps;

        /// <summary>
        /// Thread-safe getter for current send rate
        /// 当前发送速率的线程安全读取
        /// </summary>
        public double CurrentSendRateBps => Volatile.Read(ref _currentSendRateBps);

        /// <summary>
        /// Thread-safe getter for current receive rate
        /// 当前接收速率的线程安全读取
        /// </summary>
        public double CurrentReceiveRateBps => Volatile.Read(ref _currentReceiveRateBps);

        /// <summary>
        /// Thread-safe getter for peak send rate
        /// 峰值发送速率的线程安全读取
        /// </summary>
        public double PeakSendRateBps => Volatile.Read(ref _peakSendRateBps);

        /// <summary>
        /// Thread-safe getter for peak receive rate
        /// 峰值接收速率的线程安全读取
        /// </summary>
        public double PeakReceiveRateBps => Volatile.Read(ref _peakReceiveRateBps);

        /// <summary>
        /// Thread-safe getter for first seen time
        /// 首次见面时间的线程安全读取
        /// </summary>
        public DateTime FirstSeen => new DateTime(Volatile.Read(ref _firstSeenTicks), DateTimeKind.Utc);

        /// <summary>
        /// Thread-safe getter for last activity time
        /// 最后活动时间的线程安全读取
        /// </summary>
        public DateTime LastActivity => new DateTime(Volatile.Read(ref _lastActivityTicks), DateTimeKind.Utc);
        /// <summary>
        /// Sample lists are guarded by _sampleLock, while counters and timestamps stay lock-free.
        /// </summary>
        private readonly LinkedList<RateSample> _sendSamples = new();
        private readonly LinkedList<RateSample> _recvSamples = new();
        private readonly object _sampleLock = new();

        public PeerTrafficRecord(string publicKey)
        {
            _publicKey = publicKey;
            var now = DateTime.UtcNow;
            Volatile.Write(ref _firstSeenTicks, now.Ticks);
            Volatile.Write(ref _lastActivityTicks, now.Ticks);
            // The baseline starts at creation, so the first rate covers the time since the record
            // was created.
            Volatile.Write(ref _lastRateCalcTicks, now.Ticks);
        }

        /// <summary>
        /// Record send (lock-free using Interlocked for counters, Volatile for timestamps)
        /// 记录发送(计数器使用 Interlocked 无锁,时间戳使用 Volatile)
        /// </summary>
        public void RecordSend(int bytes)
        {
            Interlocked.Add(ref _bytesSent, bytes);
            Interlocked.Increment(ref _packetsSent);
            Volatile.Write(ref _lastActivityTicks, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// Record receive (lock-free using Interlocked for counters, Volatile for timestamps)
        /// 记录接收(计数器使用 Interlocked 无锁,时间戳使用 Volatile)
        /// </summary>
        public void RecordReceive(int bytes)
        {
            Interlocked.Add(ref _bytesReceived, bytes);
            Interlocked.Increment(ref _packetsReceived);
            Volatile.Write(ref _lastActivityTicks, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// Calculate rate (called by timer, protected by lock to pair samples and rate updates)
        /// 计算速率(由定时器调用,用锁保护样本和速率更新的配对)
        /// </summary>
        public void CalculateRate(DateTime now)
        {
            var totalSend = Interlocked.Read(ref _bytesSent);
            var totalRecv = Interlocked.Read(ref _bytesReceived);

            var lastCalc = new DateTime(Volatile.Read(ref _lastRateCalcTicks), DateTimeKind.Utc);

            // Deltas are measured against the totals read above. Bytes recorded after that read
            // fall into the next interval.
            var deltaSend = totalSend - _lastRateCalcBytesSent;
            var deltaRecv = totalRecv - _lastRateCalcBytesReceived;
            var elapsedSeconds = (now - lastCalc).TotalSeconds;

            // If no time has passed, or the clock stepped back, no sample is added. The baseline
            // below still moves to now, so those bytes never show up in any rate.
            if (elapsedSeconds > 0)
            {
                // Bytes since the last pass are turned into bits per second. For example, 5000
                // bytes over 2 s gives 2500 B/s, which is 20000 bps.
                var sendRateBps = (deltaSend / elapsedSeconds) * 8;
                var recvRateBps = (deltaRecv / elapsedSeconds) * 8;

                lock (_sampleLock)
                {
                    // Add sample
                    _sendSamples.AddLast(new RateSample(now, sendRateBps));
                    _recvSamples.AddLast(new RateSample(now, recvRateBps));

                    // Remove expired samples
                    var cutoff = now.AddSeconds(-RateWindowSizeSeconds);
                    // With a 10 s window and a 2 s timer, about five or six samples are kept. A
                    // sample exactly at the cutoff stays, because the test is strictly older.
                    while (_sendSamples.Count > 0 && _sendSamples.First!.Value.Timestamp < cutoff)
                        _sendSamples.RemoveFirst();
                    while (_recvSamples.Count > 0 && _recvSamples.First!.Value.Timestamp < cutoff)
                        _recvSamples.RemoveFirst();

                    // Calculate average rate
                    var avgSend = _sendSamples.Count > 0 ? _sendSamples.Average(s => s.RateBps) : 0;
                    var avgRecv = _recvSamples.Count > 0 ? _recvSamples.Average(s => s.RateBps) : 0;

                    Volatile.Write(ref _currentSendRateBps, avgSend);
                    Volatile.Write(ref _currentReceiveRateBps, avgRecv);

                    // The peak is the highest smoothed average, not the highest raw sample. It is
                    // never lowered; it goes away only when the record is dropped by cleanup or
                    // Reset.
                    if (avgSend > Volatile.Read(ref _peakSendRateBps))
                        Volatile.Write(ref _peakSendRateBps, avgSend);
                    if (avgRecv > Volatile.Read(ref _peakReceiveRateBps))
                        Volatile.Write(ref _peakReceiveRateBps, avgRecv);
                }
            }

            // Update records
            _lastRateCalcBytesSent = totalSend;
            _lastRateCalcBytesReceived = totalRecv;
            Volatile.Write(ref _lastRateCalcTicks, now.Ticks);
        }

        /// <summary>
        /// Convert to statistics model
        /// 转换为统计模型
        /// </summary>
        public PeerTrafficStats ToStats()
        {
            // Each field is read separately, so counters and rates may come from slightly
            // different moments.
            return new PeerTrafficStats
            {
                PeerPublicKey = _publicKey,
                BytesSent = Interlocked.Read(ref _bytesSent),
                BytesReceived = Interlocked.Read(ref _bytesReceived),
                PacketsSent = Interlocked.Read(ref _packetsSent),
                PacketsReceived = Interlocked.Read(ref _packetsReceived),
                CurrentSendRateBps = CurrentSendRateBps,
                CurrentReceiveRateBps = CurrentReceiveRateBps,
                PeakSendRateBps = PeakSendRateBps,
                PeakReceiveRateBps = PeakReceiveRateBps,
                FirstSeen = FirstSeen,
                LastActivity = LastActivity
            };
        }
    }

    /// <summary>
    /// Rate sample
    /// 速率样本
    /// </summary>
    private record struct RateSample(DateTime Timestamp, double RateBps);
}
