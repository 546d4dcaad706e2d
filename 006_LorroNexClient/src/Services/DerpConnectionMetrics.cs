using System;
using System.Collections.Concurrent;
using System.Linq;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// DERP 연결 품질 메트릭스
    /// </summary>
    public class DerpConnectionMetrics
    {
        private readonly ConcurrentQueue<LatencySample> _latencyHistory = new();
        private readonly ConcurrentQueue<PacketLossSample> _packetLossHistory = new();
        private readonly object _lockObject = new();
        private double _lastLatencySample = 0;
        private long _totalConnectionTimeMs = 0;
        private readonly ConcurrentQueue<ConnectionFailureRecord> _failureHistory = new();

        /// <summary>
        /// 총 핑 횟수
        /// </summary>
        public long TotalPingCount { get; private set; }

        /// <summary>
        /// 총 퐁 횟수
        /// </summary>
        public long TotalPongCount { get; private set; }

        /// <summary>
        /// 평균 지연시간 (ms)
        /// </summary>
        public double AverageLatencyMs { get; private set; }

        /// <summary>
        /// 최소 지연시간 (ms)
        /// </summary>
        public double MinLatencyMs { get; private set; } = double.MaxValue;

        /// <summary>
        /// 최대 지연시간 (ms)
        /// </summary>
        public double MaxLatencyMs { get; private set; }

        /// <summary>
        /// 마지막 지연시간 (ms)
        /// </summary>
        public double LastLatencyMs { get; private set; }

        /// <summary>
        /// 패킷 손실률 (0.0 - 1.0)
        /// </summary>
        public double PacketLossRate { get; private set; }

        /// <summary>
        /// 전송된 패킷 수
        /// </summary>
        public long PacketsSent { get; private set; }

        /// <summary>
        /// 수신된 패킷 수
        /// </summary>
        public long PacketsReceived { get; private set; }

        /// <summary>
        /// 손실된 패킷 수
        /// </summary>
        public long PacketsLost => PacketsSent - PacketsReceived;

        /// <summary>
        /// 지터 (패킷 지연시간 변동)
        /// </summary>
        public double JitterMs { get; private set; }

        /// <summary>
        /// 연결 시작 시간
        /// </summary>
        public DateTime ConnectionStartTime { get; set; }

        /// <summary>
        /// 연결 지속 시간
        /// </summary>
        public TimeSpan ConnectionDuration => DateTime.UtcNow - ConnectionStartTime;

        /// <summary>
        /// 재연결 횟수
        /// </summary>
        public int ReconnectCount { get; set; }

        // === 핸드셰이크 품질 추적 ===

        /// <summary>
        /// 총 연결 시도 횟수
        /// </summary>
        public long TotalConnectionAttempts { get; private set; }

        /// <summary>
        /// 성공한 연결 횟수
        /// </summary>
        public long SuccessfulConnections { get; private set; }

        /// <summary>
        /// 실패한 연결 횟수
        /// </summary>
        public long FailedConnections { get; private set; }

        /// <summary>
        /// 핸드셰이크 성공 횟수
        /// </summary>
        public long HandshakeSuccesses { get; private set; }

        /// <summary>
        /// 핸드셰이크 실패 횟수
        /// </summary>
        public long HandshakeFailures { get; private set; }

        /// <summary>
        /// 연결 성공률 (0.0 - 1.0)
        /// </summary>
        public double ConnectionSuccessRate => TotalConnectionAttempts > 0 ? (double)SuccessfulConnections / TotalConnectionAttempts : 0.0;

        /// <summary>
        /// 핸드셰이크 성공률 (0.0 - 1.0)
        /// </summary>
        public double HandshakeSuccessRate => (HandshakeSuccesses + HandshakeFailures) > 0 ? (double)HandshakeSuccesses / (HandshakeSuccesses + HandshakeFailures) : 0.0;

        /// <summary>
        /// 평균 연결 시간
        /// </summary>
        public TimeSpan AverageConnectionTime { get; private set; }

        /// <summary>
        /// 지연시간 기록
        /// </summary>
        /// <param name="latencyMs">지연시간 (ms)</param>
        public void RecordLatency(double latencyMs)
        {
            // One lock guards all writers, so a score read under the same lock sees a consistent
            // set of values.
            lock (_lockObject)
            {
                // Incremented before the running average so the divisor is the new sample count.
                // For example, an average of 40 over 3 pongs plus a new 80 gives (40*3+80)/4 = 50.
                TotalPongCount++;
                LastLatencyMs = latencyMs;

                if (latencyMs < MinLatencyMs)
                    MinLatencyMs = latencyMs;

                if (latencyMs > MaxLatencyMs)
                    MaxLatencyMs = latencyMs;

                // 이동 평균 계산
                AverageLatencyMs = ((AverageLatencyMs * (TotalPongCount - 1)) + latencyMs) / TotalPongCount;

                // 지터 계산 (연속된 지연시간의 차이)
                if (_lastLatencySample > 0)
                {
                    // Jitter is only updated from the second sample on. A sample of exactly 0 ms
                    // counts as no previous sample, so the sample after it adds no jitter.
                    var jitterSample = Math.Abs(latencyMs - _lastLatencySample);
                    // Each new difference carries 10% weight. For example, jitter 10 with samples
                    // 30 then 50 gives a difference of 20, so 10*0.9+20*0.1 = 11.
                    JitterMs = (JitterMs * 0.9) + (jitterSample * 0.1); // EWMA
                }
                _lastLatencySample = latencyMs;

                // 최근 샘플 저장
                _latencyHistory.Enqueue(new LatencySample
                {
                    Timestamp = DateTime.UtcNow,
                    LatencyMs = latencyMs
                });

                // History is trimmed on every record, so no sample older than 5 minutes survives a
                // call.
                CleanupOldSamples(_latencyHistory, TimeSpan.FromMinutes(5));
            }
        }

        /// <summary>
        /// 패킷 전송 기록
        /// </summary>
        public void RecordPacketSent()
        {
            lock (_lockObject)
            {
                PacketsSent++;
                UpdatePacketLossRate();
            }
        }

        /// <summary>
        /// 패킷 수신 기록
        /// </summary>
        public void RecordPacketReceived()
        {
            lock (_lockObject)
            {
                PacketsReceived++;
                UpdatePacketLossRate();
            }
        }

        /// <summary>
        /// 핑 전송 기록
        /// </summary>
        public void RecordPingSent()
        {
            lock (_lockObject)
            {
                TotalPingCount++;
            }
        }

        /// <summary>
        /// 연결 시도 기록
        /// </summary>
        public void RecordConnectionAttempt()
        {
            lock (_lockObject)
            {
                TotalConnectionAttempts++;
                // Every attempt restarts ConnectionStartTime, so ConnectionDuration measures from
                // the latest attempt.
                ConnectionStartTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// 연결 성공 기록
        /// </summary>
        /// <param name="connectionDuration">연결 시간</param>
        public void RecordConnectionSuccess(TimeSpan connectionDuration)
        {
            lock (_lockObject)
            {
                SuccessfulConnections++;
                // Every success also counts as a handshake success, while a failure counts as a
                // handshake failure only when its reason matches below.
                HandshakeSuccesses++;
                // The cast truncates fractions, so 150.7 ms adds 150.
                _totalConnectionTimeMs += (long)connectionDuration.TotalMilliseconds;
                // SuccessfulConnections was just incremented, so the divisor is at least 1. For
                // example, 300 ms and 500 ms average to 400 ms.
                AverageConnectionTime = TimeSpan.FromMilliseconds((double)_totalConnectionTimeMs / SuccessfulConnections);
            }
        }

        /// <summary>
        /// 연결 실패 기록
        /// </summary>
        /// <param name="reason">실패 원인</param>
        /// <param name="exception">발생한 예외 (optional)</param>
        public void RecordConnectionFailure(string reason, Exception? exception = null)
        {
            lock (_lockObject)
            {
                FailedConnections++;
                
                // This is a case-insensitive substring match. Other reasons count only in
                // FailedConnections. reason must not be null.
                if (reason.Contains("Handshake", StringComparison.OrdinalIgnoreCase) || 
                    reason.Contains("timeout", StringComparison.OrdinalIgnoreCase))
                {
                    HandshakeFailures++;
                }

                // 실패 이력 저장 (최근 50개)
                _failureHistory.Enqueue(new ConnectionFailureRecord
                {
                    Timestamp = DateTime.UtcNow,
                    Reason = reason,
                    ExceptionMessage = exception?.Message,
                    ExceptionType = exception?.GetType().Name
                });

                // 최대 50개 유지
                while (_failureHistory.Count > 50)
                {
                    // Keeps at most 50 records, dropping the oldest first.
                    _failureHistory.TryDequeue(out _);
                }
            }
        }

        /// <summary>
        /// 최근 실패 기록 조회
        /// </summary>
        /// <param name="count">조회할 개수</param>
        public System.Collections.Generic.List<ConnectionFailureRecord> GetRecentFailures(int count = 10)
        {
            // A count larger than the history returns all records. A count of zero or less returns
            // an empty list.
            return _failureHistory.TakeLast(count).ToList();
        }

        /// <summary>
        /// 연결 품질 점수 계산 (0-100)
        /// </summary>
        public int GetConnectionQualityScore()
        {
            lock (_lockObject)
            {
                // Thresholds are strict and each category deducts only its worst band. For
                // example, average 120 ms, loss 0.02 and jitter 15 give 100-10-10-5 = 75, which is
                // Good.
                var score = 100;

                // 지연시간 감점
                if (AverageLatencyMs > 200) score -= 20;
                else if (AverageLatencyMs > 100) score -= 10;
                else if (AverageLatencyMs > 50) score -= 5;

                // 패킷 손실률 감점
                if (PacketLossRate > 0.1) score -= 30;
                else if (PacketLossRate > 0.05) score -= 20;
                else if (PacketLossRate > 0.01) score -= 10;

                // 지터 감점
                if (JitterMs > 50) score -= 15;
                else if (JitterMs > 20) score -= 10;
                else if (JitterMs > 10) score -= 5;

                // The largest combined deduction is 20+30+15 = 65, so the score stays within
                // 35..100.
                return Math.Max(0, score);
            }
        }

        /// <summary>
        /// 연결 품질 수준
        /// </summary>
        public ConnectionQuality GetConnectionQuality()
        {
            // The score is computed under the lock. The bands are inclusive at their lower bound:
            // 75 is Good, 74 is Fair.
            var score = GetConnectionQualityScore();
            return score switch
            {
                >= 90 => ConnectionQuality.Excellent,
                >= 75 => ConnectionQuality.Good,
                >= 50 => ConnectionQuality.Fair,
                >= 25 => ConnectionQuality.Poor,
                _ => ConnectionQuality.Unavailable
            };
        }

        /// <summary>
        /// 최근 지연시간 목록
        /// </summary>
        /// <param name="duration">조회할 기간</param>
        public System.Collections.Generic.List<LatencySample> GetLatencyHistory(TimeSpan duration)
        {
            // Only samples strictly newer than the cutoff are returned. Durations over 5 minutes
            // return no more than the trimmed history.
            var cutoff = DateTime.UtcNow - duration;
            return _latencyHistory.Where(s => s.Timestamp > cutoff).ToList();
        }

        /// <summary>
        /// 메트릭스 초기화
        /// </summary>
        public void Reset()
        {
            lock (_lockObject)
            {
                // ReconnectCount and ConnectionStartTime are not cleared here.
                TotalPingCount = 0;
                TotalPongCount = 0;
                AverageLatencyMs = 0;
                MinLatencyMs = double.MaxValue;
                MaxLatencyMs = 0;
                LastLatencyMs = 0;
                PacketLossRate = 0;
                PacketsSent = 0;
                PacketsReceived = 0;
                JitterMs = 0;
                _lastLatencySample = 0;
                _latencyHistory.Clear();
                _packetLossHistory.Clear();

                // 핸드셰이크 메트릭스 초기화
                TotalConnectionAttempts = 0;
                SuccessfulConnections = 0;
                FailedConnections = 0;
                HandshakeSuccesses = 0;
                HandshakeFailures = 0;
                AverageConnectionTime = TimeSpan.Zero;
                _totalConnectionTimeMs = 0;
                _failureHistory.Clear();
            }
        }

        private void UpdatePacketLossRate()
        {
            // With nothing sent, the rate keeps its previous value instead of dividing by zero.
            if (PacketsSent > 0)
            {
                // Loss is (sent - received) / sent. For example, 100 sent and 97 received gives
                // 0.03. Received counts above sent make the rate negative.
                PacketLossRate = (double)PacketsLost / PacketsSent;
            }
        }

        private void CleanupOldSamples<T>(ConcurrentQueue<T> queue, TimeSpan maxAge) where T : ITimestamped
        {
            var cutoff = DateTime.UtcNow - maxAge;
            // Samples are enqueued with the current time, so the queue is oldest-first. Trimming
            // stops at the first sample inside the window.
            while (queue.TryPeek(out var sample) && sample.Timestamp < cutoff)
            {
                queue.TryDequeue(out _);
            }
        }
    }
}
