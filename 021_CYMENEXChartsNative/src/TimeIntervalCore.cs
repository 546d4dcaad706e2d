/*
 * Holds a time-of-day interval between two TimeCore values, ordered so that Begin is never after
 * End. Containment treats the interval as half-open, and equality compares both bounds by value.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native;

public class TimeIntervalCore
{
	private readonly TimeCore begin;

	private readonly TimeCore end;

	public static bool operator ==(TimeIntervalCore ti1, TimeIntervalCore ti2)
	{
		if ((object)ti1 == ti2)
		{
			return true;
		}
		if ((object)ti1 == null || (object)ti2 == null)
		{
			return false;
		}
		return ti1.Equals(ti2);
	}

	public static bool operator !=(TimeIntervalCore ti1, TimeIntervalCore ti2)
	{
		return !(ti1 == ti2);
	}

	public TimeCore Begin => begin;

	public TimeCore End => end;

	public TimeIntervalCore(TimeCore begin, TimeCore end)
	{
		// Bounds given in reverse order, such as 17:00 then 09:00, are swapped to give 09:00 to
		// 17:00.
		if (end >= begin)
		{
			this.begin = begin;
			this.end = end;
		}
		else
		{
			this.begin = end;
			this.end = begin;
		}
	}

	public override string ToString()
	{
		return Begin.ToString() + " - " + end.ToString();
	}

	/// <summary>
	/// Begin is included and End is excluded, so 09:00-17:00 contains 09:00 but not 17:00, and an
	/// empty interval contains nothing.
	/// </summary>
	public bool Contains(TimeCore time)
	{
		if (begin <= time)
		{
			return time < end;
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is TimeIntervalCore timeIntervalCore))
		{
			return false;
		}
		if (!begin.Equals(timeIntervalCore.begin) || !end.Equals(timeIntervalCore.end))
		{
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		return HashCodeHelper.CalculateGeneric(begin, end);
	}
}
