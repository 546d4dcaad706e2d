using System;
using System.Threading;

namespace LorroNex.Client.Core.Services.Network.Multipath
{
    /// <summary>
    /// Represents an active network path
    /// </summary>
    public class ActivePath
    {
        private long _bytesSent;
        private long _bytesReceived;
        private int _packetsSent;
        private int _packetsReceived;
        /// <summary>
        /// An internal field, so code in this assembly can pass it by ref to Interlocked. Every
        /// access must be atomic.
        /// </summary>
        internal int _consecutiveFailuresField;

        /// <summary>
        /// Unique path identifier
        /// </summary>
        public string PathId { get; set; } = string.Empty;

        /// <summary>
        /// Destination node ID
        /// </summary>
        public string DestinationNodeId { get; set; } = string.Empty;

        /// <summary>
        /// Endpoint address (IP:Port)
        /// </summary>
        public string Endpoint { get; set; } = string.Empty;

        /// <summary>
        /// Path type (Direct, Relayed, etc.)
        /// </summary>
        public string PathType { get; set; } = string.Empty;

        /// <summary>
        /// Base quality weight (0.0 - 1.0)
        /// </summary>
        public double BaseWeight { get; set; } = 1.0;

        /// <summary>
        /// Current load balancing weight
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Whether path is active and usable
        /// </summary>
        private volatile int _isActiveField = 1;
        public bool IsActive
        {
            // The flag is stored as an int with volatile reads and writes. Nothing here does
            // compare-and-swap on it.
            get => _isActiveField == 1;
            set => _isActiveField = value ? 1 : 0;
        }

        /// <summary>
        /// Bytes sent on this path (atomic)
        /// </summary>
        public long BytesSent
        {
            // Interlocked.Read keeps 64-bit reads from tearing on 32-bit platforms.
            get => Interlocked.Read(ref _bytesSent);
            set => Interlocked.Exchange(ref _bytesSent, value);
        }

        /// <summary>
        /// Bytes received on this path (atomic)
        /// </summary>
        public long BytesReceived
        {
            get => Interlocked.Read(ref _bytesReceived);
            set => Interlocked.Exchange(ref _bytesReceived, value);
        }

        /// <summary>
        /// Packets sent on this path (atomic)
        /// </summary>
        public int PacketsSent
        {
            // CompareExchange with 0 and 0 acts as an atomic read with a full fence. It writes 0
            // only when the value is already 0, so the value never changes.
            get => Interlocked.CompareExchange(ref _packetsSent, 0, 0);
            set => Interlocked.Exchange(ref _packetsSent, value);
        }

        /// <summary>
        /// Packets received on this path (atomic)
        /// </summary>
        public int PacketsReceived
        {
            get => Interlocked.CompareExchange(ref _packetsReceived, 0, 0);
            set => Interlocked.Exchange(ref _packetsReceived, value);
        }

        /// <summary>
        /// Consecutive failures (atomic)
        /// </summary>
        public int ConsecutiveFailures
        {
            get => Interlocked.CompareExchange(ref _consecutiveFailuresField, 0, 0);
            // A reset through the setter that races an increment may land before or after it.
            set => Interlocked.Exchange(ref _consecutiveFailuresField, value);
        }

        /// <summary>
        /// Average latency
        /// </summary>
        public TimeSpan AverageLatency { get; set; }

        /// <summary>
        /// When path was created
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Last usage timestamp
        /// </summary>
        public DateTime LastUsed { get; set; }

        /// <summary>
        /// When path was closed (null if still active)
        /// </summary>
        public DateTime? ClosedAt { get; set; }

        /// <summary>
        /// Reason for closing the path
        /// </summary>
        public string? CloseReason { get; set; }

        /// <summary>
        /// Atomically increments bytes sent counter
        /// </summary>
        /// <param name="bytes">Number of bytes to add</param>
        public void IncrementBytesSent(long bytes)
        {
            // Interlocked.Add wraps on overflow without throwing. A negative argument decreases
            // the counter.
            Interlocked.Add(ref _bytesSent, bytes);
        }

        /// <summary>
        /// Atomically increments bytes received counter
        /// </summary>
        /// <param name="bytes">Number of bytes to add</param>
        public void IncrementBytesReceived(long bytes)
        {
            Interlocked.Add(ref _bytesReceived, bytes);
        }

        /// <summary>
        /// Atomically increments packets sent counter
        /// </summary>
        public void IncrementPacketsSent()
        {
            // The int counters wrap to negative after int.MaxValue, which is about 2.1 billion
            // packets.
            Interlocked.Increment(ref _packetsSent);
        }

        /// <summary>
        /// Atomically increments packets received counter
        /// </summary>
        public void IncrementPacketsReceived()
        {
            Interlocked.Increment(ref _packetsReceived);
        }
    }
}
