using System;
using System.Threading;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Thread-safe tracker of the most recent GUI heartbeat, stored as UTC ticks.
/// The GUI calls Touch() periodically; IsAlive() reports whether the last
/// heartbeat is still within a given time-to-live.
/// </summary>
public sealed class GuiHeartbeatTracker : IGuiHeartbeatTracker
{
    private static readonly DateTime _epoch = new(0, DateTimeKind.Utc);
    /// <summary>
    /// Zero means no heartbeat has ever been recorded. The ticks are held as a long so Interlocked
    /// reads and writes are atomic even on 32-bit processes.
    /// </summary>
    private long _lastTouchTicks;

    /// <summary>The most recent heartbeat time, or null if none was ever recorded.</summary>
    public DateTime? LastTouchUtc
    {
        get
        {
            var ticks = Interlocked.Read(ref _lastTouchTicks);
            if (ticks == 0) return null;
            return new DateTime(ticks, DateTimeKind.Utc);
        }
    }

    /// <summary>Record "GUI is alive right now."</summary>
    public void Touch()
    {
        var nowTicks = DateTime.UtcNow.Ticks;
        Interlocked.Exchange(ref _lastTouchTicks, nowTicks);
        Serilog.Log.Debug("GuiHeartbeatTracker: heartbeat recorded at {Utc:O}", DateTime.UtcNow);
    }

    /// <summary>True if a heartbeat was received within <paramref name="ttl"/>. False
    /// if no heartbeat was ever recorded or it has gone stale.</summary>
    public bool IsAlive(TimeSpan ttl)
    {
        var ticks = Interlocked.Read(ref _lastTouchTicks);
        if (ticks == 0) return false;

        var lastUtc = new DateTime(ticks, DateTimeKind.Utc);
        var age = DateTime.UtcNow - lastUtc;
        // The comparison is inclusive, so an age exactly equal to ttl still counts as alive. If
        // the clock moves backwards, the age goes negative and also counts as alive.
        var alive = age <= ttl;
        Serilog.Log.Debug(
            "GuiHeartbeatTracker: last={Last:O}, age={Age}ms, ttl={Ttl}ms, alive={Alive}",
            lastUtc, age.TotalMilliseconds, ttl.TotalMilliseconds, alive);
        return alive;
    }
}
