using System;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.Converters;

/// <summary>
/// Cross-UI-stack (Avalonia + MAUI) value formatters used by ViewModels
/// and XAML bindings.
/// </summary>
public static class Formatter
{
    /// <summary>
    /// The units stop at EB. long.MaxValue is about 8 EB, so the index guard is never the limit for
    /// valid input.
    /// </summary>
    private static readonly string[] BytesUnits = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
    /// <summary>
    /// The units stop at Gbps, so 5,000,000,000,000 bps prints as "5000 Gbps".
    /// </summary>
    private static readonly string[] RateUnits = { "bps", "Kbps", "Mbps", "Gbps" };

    /// <summary>
    /// Formats a byte count using the largest 1024-based unit that keeps the value
    /// above 1 (e.g. 0 -> "0 B", 1536 -> "1.5 KB", 1048576 -> "1 MB").
    /// Negative values are clamped to zero.
    /// </summary>
    public static string FormatBytes(long bytes)
    {
        if (bytes < 0) bytes = 0;
        double value = bytes;
        int unitIndex = 0;
        while (value >= 1024.0 && unitIndex < BytesUnits.Length - 1)
        {
            value /= 1024.0;
            unitIndex++;
        }
        // "0.##" keeps at most two decimals and drops trailing zeros: 1587 bytes gives "1.55 KB".
        // The separator follows the current culture.
        return $"{value:0.##} {BytesUnits[unitIndex]}";
    }

    /// <summary>
    /// Formats a bit-per-second throughput using the largest 1000-based unit
    /// (e.g. 0 -> "0 bps", 1500 -> "1.5 Kbps", 2500000 -> "2.5 Mbps").
    /// Negative values are clamped to zero.
    /// </summary>
    public static string FormatRate(long bitsPerSecond)
    {
        if (bitsPerSecond < 0) bitsPerSecond = 0;
        double value = bitsPerSecond;
        int unitIndex = 0;
        while (value >= 1000.0 && unitIndex < RateUnits.Length - 1)
        {
            value /= 1000.0;
            unitIndex++;
        }
        return $"{value:0.##} {RateUnits[unitIndex]}";
    }

    /// <summary>
    /// Renders a UTC timestamp as a human-readable relative label using keyed localization.
    /// A default or MinValue timestamp returns the empty-time label; future timestamps (clock skew)
    /// and timestamps older than a day return an absolute date.
    /// </summary>
    public static string FormatRelativeTime(DateTime utc, DateTime? now = null)
    {
        var loc = LocalizationService.Instance;
        if (utc == default(DateTime) || utc == DateTime.MinValue) return loc.T("Time_Empty");

        // Only Local kinds are converted. Unspecified is treated as already UTC.
        if (utc.Kind == DateTimeKind.Local)
            utc = utc.ToUniversalTime();

        var nowUtc = now ?? DateTime.UtcNow;
        if (nowUtc.Kind == DateTimeKind.Local)
            nowUtc = nowUtc.ToUniversalTime();

        var delta = nowUtc - utc;
        // A negative delta means the timestamp is ahead of the clock, so it is shown as an
        // absolute local time instead of "ago".
        if (delta.TotalSeconds < 0)
            return utc.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
        if (delta.TotalSeconds < 10) return loc.T("Time_JustNow");
        // Values are truncated, not rounded: 59.9 s gives 59 seconds, and 119 minutes gives 1
        // hour.
        if (delta.TotalSeconds < 60) return string.Format(loc.T("Time_SecondsAgo"), (int)delta.TotalSeconds);
        if (delta.TotalMinutes < 60) return string.Format(loc.T("Time_MinutesAgo"), (int)delta.TotalMinutes);
        if (delta.TotalHours < 24) return string.Format(loc.T("Time_HoursAgo"), (int)delta.TotalHours);

        return utc.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
    }
}
