using System.Collections.Concurrent;

namespace LorroNex.Client.Services;

/// <summary>
/// Per-peer probe circuit breaker. A peer trips after <see cref="TripThreshold"/> consecutive
/// failed connection rounds; a tripped peer is still probed, but at most once per
/// <see cref="ProbeInterval"/>, until a success clears it.
/// </summary>
public sealed class ProbeCircuitBreaker
{
    public const int TripThreshold = 5;
    public static readonly TimeSpan ProbeInterval = TimeSpan.FromSeconds(120);

    private sealed class Entry
    {
        public int FailureStreak;
        public DateTime NextProbeUtc = DateTime.MinValue;
    }

    private readonly ConcurrentDictionary<string, Entry> _entries = new(StringComparer.OrdinalIgnoreCase);

    public bool IsTripped(string nodeId)
        => _entries.TryGetValue(nodeId, out var e) && Volatile.Read(ref e.FailureStreak) >= TripThreshold;

    public int GetFailureStreak(string nodeId)
        => _entries.TryGetValue(nodeId, out var e) ? Volatile.Read(ref e.FailureStreak) : 0;

    /// <summary>
    /// True when a probe may run now. Untripped peers always may; a tripped peer may once per
    /// probe interval, and taking the slot schedules the next one.
    /// </summary>
    public bool TryAcquireProbe(string nodeId, DateTime nowUtc)
    {
        if (!_entries.TryGetValue(nodeId, out var e))
            return true;
        lock (e)
        {
            if (e.FailureStreak < TripThreshold)
                return true;
            if (nowUtc < e.NextProbeUtc)
                return false;
            e.NextProbeUtc = nowUtc + ProbeInterval;
            return true;
        }
    }

    /// <summary>
    /// Counts a failed round. Returns true only on the failure that trips the breaker.
    /// </summary>
    public bool RecordFailure(string nodeId)
    {
        var e = _entries.GetOrAdd(nodeId, _ => new Entry());
        lock (e)
        {
            e.FailureStreak++;
            if (e.FailureStreak == TripThreshold)
            {
                e.NextProbeUtc = DateTime.UtcNow + ProbeInterval;
                return true;
            }
            return false;
        }
    }

    public void RecordSuccess(string nodeId) => _entries.TryRemove(nodeId, out _);

    public void Clear(string nodeId) => _entries.TryRemove(nodeId, out _);

    /// <summary>
    /// Lets every tripped peer probe at once (for example after a network change); failure
    /// streaks are kept.
    /// </summary>
    public void ResetProbeSchedule()
    {
        foreach (var e in _entries.Values)
        {
            lock (e)
            {
                e.NextProbeUtc = DateTime.MinValue;
            }
        }
    }
}
