using System.Runtime.InteropServices;
using Mono.Unix;
using Mono.Unix.Native;

namespace P7ZipSharp;

/// <summary>
/// Time conversions based on 100-nanosecond ticks counted from 1601-01-01, which is the FILETIME
/// epoch.
/// </summary>
public static class wine_date_and_time
{
    public const uint TICKSPERSEC = 10000000;
    public const uint TICKSPERMSEC = 10000;
    public const uint SECSPERDAY = 86400;
    public const uint SECSPERHOUR = 3600;
    public const uint SECSPERMIN = 60;
    public const uint MINSPERHOUR = 60;
    public const uint HOURSPERDAY = 24;
    public const uint EPOCHWEEKDAY = 1;
    public const uint DAYSPERWEEK = 7;
    public const uint EPOCHYEAR = 1601;
    public const uint DAYSPERNORMALYEAR = 365;
    public const uint DAYSPERLEAPYEAR = 366;
    public const uint MONSPERYEAR = 12;
    public const uint DAYSPERQUADRICENTENNIUM = 365 * 400 + 97;
    public const uint DAYSPERNORMALCENTURY = 365 * 100 + 24;
    public const uint DAYSPERNORMALQUADRENNIUM = 365 * 4 + 1;
    /// <summary>
    /// 134774 days, counting 89 leap days, times 86400 gives 11644473600 seconds.
    /// </summary>
    public const ulong SECS_1601_TO_1970 = ((369 * 365 + 89) * (ulong)SECSPERDAY);
    public const ulong TICKS_1601_TO_1970 = SECS_1601_TO_1970 * TICKSPERSEC;

    /// <summary>
    /// Example: 0 seconds gives 116444736000000000 ticks, split into high and low 32-bit halves.
    /// </summary>
    public static void RtlSecondsSince1970ToFileTime(ulong seconds, ref FILETIME ft)
    {
        /* 64-bit arithmetic */
        var t = seconds * TICKSPERSEC + TICKS_1601_TO_1970;
        ft.dwLowDateTime = (uint)(t & 0x00000000_FFFFFFFF);
        ft.dwHighDateTime = (uint)(t >> 32);
    }

    public static bool RtlTimeToSecondsSince1970(ref LARGE_INTEGER time, out ulong seconds)
    {
        var secs = (ulong)time.QuadPart;
        secs /= TICKSPERSEC;
        secs -= SECS_1601_TO_1970;
        if (secs > 0xFFFFFFFF) // 32bit time_t wrap
        {
            seconds = default;
            return false;
        }

        seconds = secs;
        return true;
    }

    /// <summary>
    /// Uses the base UTC offset only, so daylight saving time is not applied.
    /// </summary>
    public static int TIME_GetBias() => (int)System.TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds;

    public static void RtlSystemTimeToLocalTime(ref LARGE_INTEGER SystemTime, out LARGE_INTEGER LocalTime)
    {
        var Bias = TIME_GetBias();
        // Adds the bias. A positive offset therefore moves the result later.
        LocalTime.QuadPart = SystemTime.QuadPart + Bias * TICKSPERSEC;
    }

    public static int FileTimeToLocalFileTime(in FILETIME utcft, out FILETIME localft)
    {
        LARGE_INTEGER utc, local;

        /* convert from FILETIME to LARGE_INTEGER */

        utc.QuadPart = utcft.dwHighDateTime;
        // Reassembles the 64-bit tick count. The low word is unsigned, so OR-ing it in cannot set
        // the high bits.
        utc.QuadPart = utc.QuadPart << 32 | utcft.dwLowDateTime;
        RtlSystemTimeToLocalTime(ref utc, out local);
        localft.dwLowDateTime = (uint)local.QuadPart;
        localft.dwHighDateTime = (uint)(local.QuadPart >> 32);
        return 0;
    }

    /// <summary>
    /// The 16-byte layout has eight consecutive 16-bit fields.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16, Pack = 2)]
    public struct TIME_FIELDS
    {
        [FieldOffset(0)] public short Year;
        [FieldOffset(2)] public short Month;
        [FieldOffset(4)] public short Day;
        [FieldOffset(6)] public short Hour;
        [FieldOffset(8)] public short Minute;
        [FieldOffset(10)] public short Second;
        [FieldOffset(12)] public short Milliseconds;
        [FieldOffset(14)] public short Weekday;
    }

    public static void RtlTimeToTimeFields(ref LARGE_INTEGER liTime, out TIME_FIELDS TimeFields)
    {
        TimeFields.Milliseconds = (short)(liTime.QuadPart % TICKSPERSEC / TICKSPERMSEC);
        /* now split into days and seconds */
        long SecondsInDay;
        long DaysSince1stJanuary1601 = liTime.QuadPart / TICKSPERSEC / SECSPERDAY;
        SecondsInDay = (int)((liTime.QuadPart / TICKSPERSEC) % SECSPERDAY);
        TimeFields.Hour = (short)(SecondsInDay / SECSPERHOUR);
        SecondsInDay = SecondsInDay % SECSPERHOUR;
        TimeFields.Minute = (short)(SecondsInDay / SECSPERMIN);
        TimeFields.Second = (short)(SecondsInDay % SECSPERMIN);

        /* compute day of week */
        TimeFields.Weekday = (short)((EPOCHWEEKDAY + DaysSince1stJanuary1601) % DAYSPERWEEK);

        /* compute year */
        var cleaps = (3 * ((4 * DaysSince1stJanuary1601 + 1227) / DAYSPERQUADRICENTENNIUM) + 3) / 4;
        DaysSince1stJanuary1601 += 28188 + cleaps;
        var years = (20 * DaysSince1stJanuary1601 - 2442) / (5 * DAYSPERNORMALQUADRENNIUM);
        var yearday = DaysSince1stJanuary1601 - years * DAYSPERNORMALQUADRENNIUM / 4;
        var cumDaysInMonth = 64 * yearday / 1959;

        // Values below 14 are months March to December. Higher values are January or February,
        // which belong to the following calendar year.
        if (cumDaysInMonth < 14)
        {
            TimeFields.Month = (short)(cumDaysInMonth - 1);
            TimeFields.Year = (short)(years + 1524);
        }
        else
        {
            TimeFields.Month = (short)(cumDaysInMonth - 13);
            TimeFields.Year = (short)(years + 1525);
        }

        // Only the day-of-month remains after removing the whole months already counted.
        TimeFields.Day = (short)(yearday - (1959 * cumDaysInMonth) / 64);
    }

    public static int FileTimeToSystemTime(ref FILETIME ft, out SYSTEMTIME syst)
    {
        LARGE_INTEGER t = default;
        t.QuadPart = ft.dwHighDateTime;
        t.QuadPart = t.QuadPart << 32 | ft.dwLowDateTime;

        RtlTimeToTimeFields(ref t, out var tf);

        syst.wYear = (ushort)tf.Year;
        syst.wMonth = (ushort)tf.Month;
        syst.wDay = (ushort)tf.Day;
        syst.wHour = (ushort)tf.Hour;
        syst.wMinute = (ushort)tf.Minute;
        syst.wSecond = (ushort)tf.Second;
        syst.wMilliseconds = (ushort)tf.Milliseconds;
        syst.wDayOfWeek = (ushort)tf.Weekday;

        // Always returns nonzero, the Win32 success value.
        return 1;
    }

    public static void GetSystemTimeAsFileTime(out FILETIME time)
    {
        LARGE_INTEGER ticks;

        ticks = default;
        Syscall.gettimeofday(out var tv, out var tz);

        // Converts seconds since 1970 to ticks since 1601. Multiplying microseconds by 10 then
        // gives 100-nanosecond units.
        ticks.QuadPart = tv.tv_sec * TICKSPERSEC + (long)TICKS_1601_TO_1970;

        /* convert microseconds to 100 nanosecond ticks */

        ticks.QuadPart += tv.tv_usec * 10;

        time = new FILETIME
        {
            dwLowDateTime = (uint)ticks.QuadPart,
            dwHighDateTime = (uint)(ticks.QuadPart >> 32)
        };
    }

    /***********************************************************************
     *              GetTickCount            (KERNEL32.@)
     *
     * Get the number of milliseconds the system has been running.
     *
     * PARAMS
     *  None.
     *
     * RETURNS
     *  Desired value.
     */
    public static uint GetTickCount()
    {
        // Returns wall-clock milliseconds since 1970, truncated to 32 bits. The value wraps about
        // every 49.7 days.
        if (Syscall.gettimeofday(out var t, out var tz) == 0)
            return (uint)(t.tv_sec * 1000 + t.tv_usec / 1000);

        // Falls back to whole-second resolution when gettimeofday fails.
        Syscall.time(out var seconds);
        return (uint)seconds * 1000;
    }
}
