/*
 * Represents a time of day to the second, from 00:00:00 up to and including 24:00:00, as an
 * immutable value with ordering, equality, differences and rounding to measure units. The
 * constructor rejects out-of-range fields, so every instance holds a valid time, and hour 24 is
 * allowed only as the exact end of the day. Comparisons work on hour, then minute, then second.
 * The interval types below rely on these comparisons to sort, merge and invert periods.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native;

public readonly struct TimeCore : IEquatable<TimeCore>
{
	public static readonly TimeCore DayBegin = new TimeCore(0, 0, 0);

	/// <summary>
	/// 24:00:00 marks the end of a day; the constructor accepts hour 24 only when minutes and
	/// seconds are zero.
	/// </summary>
	public static readonly TimeCore DayEnd = new TimeCore(24, 0, 0);

	private const int FakeYear = 1;

	private const int FakeMonth = 1;

	private const int FakeDay = 1;

	private readonly int hour;

	private readonly int minute;

	private readonly int second;

	/// <summary>
	/// Compares the hour first, then the minute, then the second: 10:05:00 &gt; 09:59:59 because
	/// hour 10 is greater than 9.
	/// </summary>
	public static bool operator >(TimeCore t1, TimeCore t2)
	{
		if (t1.hour <= t2.hour && (t1.hour != t2.hour || t1.minute <= t2.minute) && (t1.hour != t2.hour || t1.minute != t2.minute || t1.second <= t2.second))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Less-than means neither greater nor equal, which keeps the ordering consistent with Equals.
	/// </summary>
	public static bool operator <(TimeCore t1, TimeCore t2)
	{
		if (!(t1 > t2))
		{
			return !t1.Equals(t2);
		}
		return false;
	}

	public static bool operator <=(TimeCore t1, TimeCore t2)
	{
		return t1 < t2 || t1.Equals(t2);
	}

	public static bool operator >=(TimeCore t1, TimeCore t2)
	{
		return t1 > t2 || t1.Equals(t2);
	}

	public static bool operator ==(TimeCore t1, TimeCore t2)
	{
		return t1.Equals(t2);
	}

	public static bool operator !=(TimeCore t1, TimeCore t2)
	{
		return !t1.Equals(t2);
	}

	/// <summary>
	/// DateTime cannot hold hour 24, so 24:00:00 maps to midnight of the next day. For example,
	/// 24:00:00 minus 22:30:00 gives 01:30:00, and 00:00:00 minus 24:00:00 gives minus one day.
	/// </summary>
	public static TimeSpan operator -(TimeCore t1, TimeCore t2)
	{
		DateTime t3 = ((t1.hour < 24) ? new DateTime(1, 1, 1, t1.hour, t1.minute, t1.second) : new DateTime(1, 1, 2, 0, 0, 0));
		DateTime t4 = ((t2.hour < 24) ? new DateTime(1, 1, 1, t2.hour, t2.minute, t2.second) : new DateTime(1, 1, 2, 0, 0, 0));
		return t3 - t4;
	}

	/// <summary>
	/// 24:00:00 becomes a TimeSpan of exactly one day.
	/// </summary>
	public static explicit operator TimeSpan(TimeCore t)
	{
		return new TimeSpan(t.hour, t.minute, t.second);
	}

	public int Hour => hour;

	public int Minute => minute;

	public int Second => second;

	public TimeCore(int hour, int minute, int second = 0)
	{
		// Every field must be non-negative, minutes and seconds at most 59, and the hour at most
		// 24, with 24 allowed only alongside zero minutes and seconds; any other input throws
		// ArgumentException.
		if (hour < 0 || minute < 0 || second < 0 || hour > 24 || minute > 59 || second > 59 || (hour == 24 && (minute > 0 || second > 0)))
		{
			throw new ArgumentException($"The specified time {hour}:{minute}:{second} is incorrect.");
		}
		this.hour = hour;
		this.minute = minute;
		this.second = second;
	}

	/// <summary>
	/// Takes only the time-of-day fields; the date part and fractions of a second are dropped.
	/// </summary>
	public TimeCore(DateTime date)
		: this(date.Hour, date.Minute, date.Second)
	{
	}

	public override string ToString()
	{
		return $"{hour:00}:{minute:00}:{second:00}";
	}

	public bool Equals(TimeCore other)
	{
		if (hour == other.hour && minute == other.minute)
		{
			return second == other.second;
		}
		return false;
	}

	/// <summary>
	/// Only a boxed TimeCore can match; null or any other type gives false.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null || obj.GetType() != typeof(TimeCore))
		{
			return false;
		}
		return Equals((TimeCore)obj);
	}

	public override int GetHashCode()
	{
		return HashCodeHelper.CalculateGeneric(hour, minute, second);
	}

	/// <summary>
	/// Counts whole units elapsed since midnight, rounding down: 08:30:15 gives 8 hours, 510
	/// minutes or 30615 seconds. Units of a day or longer give 0, and an unlisted unit throws.
	/// </summary>
	public int FloorToMeasureUnits(DateTimeMeasureUnitNative mu)
	{
		switch (mu)
		{
		case DateTimeMeasureUnitNative.Second:
			return hour * 60 * 60 + minute * 60 + second;
		case DateTimeMeasureUnitNative.Hour:
			return hour;
		case DateTimeMeasureUnitNative.Minute:
			return hour * 60 + minute;
		case DateTimeMeasureUnitNative.Millisecond:
			return hour * 60 * 60 * 1000 + minute * 60 * 1000 + second * 1000;
		case DateTimeMeasureUnitNative.Year:
		case DateTimeMeasureUnitNative.Quarter:
		case DateTimeMeasureUnitNative.Month:
		case DateTimeMeasureUnitNative.Week:
		case DateTimeMeasureUnitNative.Day:
			return 0;
		default:
			throw new Exception("Unknown measure unit: " + mu);
		}
	}

	/// <summary>
	/// Rounds up to the next whole unit when any smaller field is non-zero: 08:30:15 gives 9 hours
	/// and 511 minutes, while 08:00:00 stays at 8 hours. Seconds and milliseconds are already
	/// exact, so they match the floor.
	/// </summary>
	public int CeilToMeasureUnits(DateTimeMeasureUnitNative mu)
	{
		switch (mu)
		{
		case DateTimeMeasureUnitNative.Hour:
			if (minute != 0 || second != 0)
			{
				return hour + 1;
			}
			return hour;
		case DateTimeMeasureUnitNative.Minute:
			if (second != 0)
			{
				return hour * 60 + minute + 1;
			}
			return hour * 60 + minute;
		case DateTimeMeasureUnitNative.Second:
			return hour * 60 * 60 + minute * 60 + second;
		case DateTimeMeasureUnitNative.Millisecond:
			return hour * 60 * 60 * 1000 + minute * 60 * 1000 + second * 1000;
		case DateTimeMeasureUnitNative.Year:
		case DateTimeMeasureUnitNative.Quarter:
		case DateTimeMeasureUnitNative.Month:
		case DateTimeMeasureUnitNative.Week:
		case DateTimeMeasureUnitNative.Day:
			return 0;
		default:
			throw new Exception("Unknown measure unit: " + mu);
		}
	}
}
