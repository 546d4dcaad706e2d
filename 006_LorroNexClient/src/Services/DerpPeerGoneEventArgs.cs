using System;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// Event args for when a destination peer is gone
    /// </summary>
    public class DerpPeerGoneEventArgs : EventArgs
    {
        /// <summary>
        /// Base64-encoded public key of the peer that disconnected.
        /// </summary>
        public string GonePublicKey { get; set; } = string.Empty;

        /// <summary>
        /// UTC timestamp when the peer-gone event was received.
        /// </summary>
        public DateTime GoneAt { get; set; } = DateTime.UtcNow;
    }

    /// <summary>
    /// Timestamp is not set here and stays DateTime.MinValue unless the creator assigns it.
    /// </summary>
    public class LatencySample : ITimestamped
    {
        /// <inheritdoc />
        public DateTime Timestamp { get; set; }
        /// <summary>Round-trip latency in milliseconds for this specific sample.</summary>
        public double LatencyMs { get; set; }
    }

    /// <summary>
    /// LossRate is not clamped here. Keeping it within 0.0–1.0 is up to whoever creates the sample.
    /// </summary>
    public class PacketLossSample : ITimestamped
    {
        /// <inheritdoc />
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Packet loss rate at the time of this sample (0.0–1.0).
        /// </summary>
        public double LossRate { get; set; }
    }
}
