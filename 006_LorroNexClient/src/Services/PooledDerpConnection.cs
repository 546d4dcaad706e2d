using System.Threading;

namespace LorroNex.Client.Services;

/// <summary>
/// Represents a pooled DERP connection with metadata for health tracking.
/// </summary>
public class PooledDerpConnection
{
    /// <summary>The DERP client instance for this connection.</summary>
    public required DerpClient Client { get; set; }

    /// <summary>Unique identifier for this pooled connection.</summary>
    public required string ConnectionId { get; set; }

    /// <summary>When this connection was created.</summary>
    public DateTime CreatedAt { get; set; }

    /// <summary>When this connection was last used for data transfer.</summary>
    public DateTime LastUsed { get; set; }

    /// <summary>Number of times this connection has been used (thread-safe via Interlocked).</summary>
    internal long _useCountField;
    /// <summary>
    /// The field is internal so callers can pass it by ref to Interlocked. The volatile read
    /// returns the latest count without a lock.
    /// </summary>
    public long UseCount => Volatile.Read(ref _useCountField);
}
