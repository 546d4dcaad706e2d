/*
 * Represents a set of times within a day as a list of intervals kept sorted by begin, with
 * overlapping intervals merged and empty ones dropped. The public constructor puts supplied
 * intervals into this form. The set can then answer membership, build its complement over the day,
 * and convert each interval to integer measure-unit ranges, either narrowed inward or expanded
 * outward. Whether the set covers the whole day is computed once, at construction, and equality
 * compares the interval lists element by element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native;

public class TimeIntervalSetCore
{
	/// <summary>
	/// Orders intervals by begin time only, which HandleIntersections needs in order to merge them
	/// in a single pass.
	/// </summary>
	private class TimeIntervalByBeginComparer : IComparer<TimeIntervalCore>
	{
		public int Compare(TimeIntervalCore x, TimeIntervalCore y)
		{
			if (x.Begin < y.Begin)
			{
				return -1;
			}
			if (x.Begin > y.Begin)
			{
				return 1;
			}
			return 0;
		}
	}

	/// <summary>
	/// A single interval from 00:00:00 to 24:00:00, so its IsWholeDay is true.
	/// </summary>
	private static readonly TimeIntervalSetCore wholeDay = new TimeIntervalSetCore(new List<TimeIntervalCore>(1)
	{
		new TimeIntervalCore(new TimeCore(0, 0, 0), new TimeCore(24, 0, 0))
	});

	private readonly List<TimeIntervalCore> sortedNotIntersectedIntervals;

	public static TimeIntervalSetCore WholeDay => wholeDay;

	public static bool operator ==(TimeIntervalSetCore tis1, TimeIntervalSetCore tis2)
	{
		if ((object)tis1 == tis2)
		{
			return true;
		}
		if ((object)tis1 == null || (object)tis2 == null)
		{
			return false;
		}
		return tis1.Equals(tis2);
	}

	public static bool operator !=(TimeIntervalSetCore tis1, TimeIntervalSetCore tis2)
	{
		return !(tis1 == tis2);
	}

	private readonly bool isWholeDay = false;

	public TimeIntervalCore this[int i] => sortedNotIntersectedIntervals[i];

	public int Count => sortedNotIntersectedIntervals.Count;

	/// <summary>
	/// Used for lists that are already sorted and merged, such as the whole-day and inverted sets;
	/// it does not sort or merge them again.
	/// </summary>
	private TimeIntervalSetCore(List<TimeIntervalCore> notIntersectedIntervals)
	{
		sortedNotIntersectedIntervals = notIntersectedIntervals;
		isWholeDay = CalcIsWholeDay();
	}

	/// <summary>
	/// Each supplied interval is converted to TimeCore bounds, which throws ArgumentException for
	/// out-of-range fields. The list is re-sorted and re-merged after every addition, so the last
	/// pass sees all intervals. An empty collection leaves the set empty.
	/// </summary>
	public TimeIntervalSetCore(ITimeIntervalCollection intervals)
	{
		List<TimeIntervalCore> list = new List<TimeIntervalCore>(intervals.Count);
		if (intervals.Count == 0)
		{
			sortedNotIntersectedIntervals = list;
		}
		for (int i = 0; i < intervals.Count; i++)
		{
			ITimeInterval timeInterval = intervals[i];
			TimeCore begin = new TimeCore(timeInterval.StartHour, timeInterval.StartMinute, timeInterval.StartSecond);
			TimeCore end = new TimeCore(timeInterval.EndHour, timeInterval.EndMinute, timeInterval.EndSecond);
			TimeIntervalCore item = new TimeIntervalCore(begin, end);
			list.Add(item);
			list.Sort(new TimeIntervalByBeginComparer());
			sortedNotIntersectedIntervals = HandleIntersections(list);
		}
		isWholeDay = CalcIsWholeDay();
	}

	/// <summary>
	/// Walks the intervals in begin order, extending a running end while the next interval overlaps
	/// and emitting the run when it does not. For example, (08-10),(09-12),(12-14),(15-15) gives
	/// (08-12),(12-14): 09 overlaps and extends the run to 12, 12 only touches so a new run starts,
	/// and 15-15 is empty and dropped. A single interval is returned unchanged unless it is empty.
	/// The input must hold at least one interval.
	/// </summary>
	private List<TimeIntervalCore> HandleIntersections(List<TimeIntervalCore> sortedByBeginTimeIntervals)
	{
		List<TimeIntervalCore> list = new List<TimeIntervalCore>();
		if (sortedByBeginTimeIntervals.Count == 1)
		{
			if (sortedByBeginTimeIntervals[0].Begin != sortedByBeginTimeIntervals[0].End)
			{
				return sortedByBeginTimeIntervals;
			}
			return list;
		}
		TimeCore begin = sortedByBeginTimeIntervals[0].Begin;
		TimeCore runEnd = sortedByBeginTimeIntervals[0].End;
		for (int i = 1; i < sortedByBeginTimeIntervals.Count; i++)
		{
			if (!IsIntersected(new TimeIntervalCore(begin, runEnd), sortedByBeginTimeIntervals[i]))
			{
				TimeCore end = runEnd;
				if (begin != end)
				{
					list.Add(new TimeIntervalCore(begin, end));
				}
				begin = sortedByBeginTimeIntervals[i].Begin;
				runEnd = sortedByBeginTimeIntervals[i].End;
			}
			else if (sortedByBeginTimeIntervals[i].End > runEnd)
			{
				runEnd = sortedByBeginTimeIntervals[i].End;
			}
			if (i == sortedByBeginTimeIntervals.Count - 1)
			{
				TimeCore end2 = runEnd;
				if (begin != end2)
				{
					list.Add(new TimeIntervalCore(begin, end2));
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Touching intervals, where one ends exactly where the next begins, do not count as
	/// intersecting and stay separate.
	/// </summary>
	private bool IsIntersected(TimeIntervalCore beginEarlier, TimeIntervalCore beginLater)
	{
		return beginEarlier.End > beginLater.Begin;
	}

	/// <summary>
	/// True only when the set holds exactly one interval spanning 00:00:00 to 24:00:00.
	/// </summary>
	private bool CalcIsWholeDay()
	{
		if (Count == 1)
		{
			TimeIntervalCore timeIntervalCore = sortedNotIntersectedIntervals[0];
			TimeCore begin = timeIntervalCore.Begin;
			if (begin.Hour == 0 && begin.Minute == 0 && begin.Second == 0 && timeIntervalCore.End.Hour == 24)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans the intervals in order and returns true as soon as one holds the time under its
	/// half-open rule.
	/// </summary>
	public bool Contains(TimeCore time)
	{
		for (int i = 0; i < sortedNotIntersectedIntervals.Count; i++)
		{
			if (sortedNotIntersectedIntervals[i].Contains(time))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds the complement over the day by filling the gaps between intervals:
	/// (08:00-12:00),(13:00-17:00) becomes (00:00-08:00),(12:00-13:00),(17:00-24:00). If the first
	/// interval starts at 00:00, it is skipped and the gap cursor starts at its end. No trailing
	/// gap is added when the last interval reaches 24:00. An empty set inverts to the whole day.
	/// </summary>
	public TimeIntervalSetCore Invert()
	{
		List<TimeIntervalCore> list = new List<TimeIntervalCore>();
		if (sortedNotIntersectedIntervals.Count != 0)
		{
			TimeCore dayBegin;
			int num;
			if (sortedNotIntersectedIntervals[0].Begin != TimeCore.DayBegin)
			{
				dayBegin = TimeCore.DayBegin;
				num = 0;
			}
			else
			{
				dayBegin = sortedNotIntersectedIntervals[0].End;
				num = 1;
			}
			for (int i = num; i < sortedNotIntersectedIntervals.Count; i++)
			{
				TimeCore begin = sortedNotIntersectedIntervals[i].Begin;
				list.Add(new TimeIntervalCore(dayBegin, begin));
				dayBegin = (sortedNotIntersectedIntervals[i].End < TimeCore.DayEnd) ? sortedNotIntersectedIntervals[i].End : TimeCore.DayEnd;
			}
			if (dayBegin < TimeCore.DayEnd)
			{
				list.Add(new TimeIntervalCore(dayBegin, TimeCore.DayEnd));
			}
		}
		else
		{
			list.Add(new TimeIntervalCore(TimeCore.DayBegin, TimeCore.DayEnd));
		}
		return new TimeIntervalSetCore(list);
	}

	/// <summary>
	/// Keeps only the whole units lying fully inside each interval, rounding the begin up and the
	/// end down. With hours, 08:30-17:15 becomes 9 to 17, while 08:30-09:15 gives 9 to 9 and is
	/// dropped because the end must exceed the begin.
	/// </summary>
	public List<TimeIntervalInMeasureUnits> NarrowToMeasureUnits(DateTimeMeasureUnitNative measureUnit)
	{
		List<TimeIntervalInMeasureUnits> list = new List<TimeIntervalInMeasureUnits>();
		for (int i = 0; i < sortedNotIntersectedIntervals.Count; i++)
		{
			int num = sortedNotIntersectedIntervals[i].Begin.CeilToMeasureUnits(measureUnit);
			int num2 = sortedNotIntersectedIntervals[i].End.FloorToMeasureUnits(measureUnit);
			if (num2 > num)
			{
				list.Add(new TimeIntervalInMeasureUnits(num, num2));
			}
		}
		return list;
	}

	/// <summary>
	/// Covers every unit that each interval touches, rounding the begin down and the end up, so
	/// with hours 08:30-17:15 becomes 8 to 18. Equal bounds are kept, so units of a day or longer
	/// yield 0 to 0 for every interval.
	/// </summary>
	public List<TimeIntervalInMeasureUnits> ExpandToMeasureUnits(DateTimeMeasureUnitNative measureUnit)
	{
		List<TimeIntervalInMeasureUnits> list = new List<TimeIntervalInMeasureUnits>();
		for (int i = 0; i < sortedNotIntersectedIntervals.Count; i++)
		{
			int num = sortedNotIntersectedIntervals[i].Begin.FloorToMeasureUnits(measureUnit);
			int num2 = sortedNotIntersectedIntervals[i].End.CeilToMeasureUnits(measureUnit);
			if (num2 >= num)
			{
				list.Add(new TimeIntervalInMeasureUnits(num, num2));
			}
		}
		return list;
	}

	/// <summary>
	/// Both sets hold sorted, merged lists, so comparing the intervals pairwise by position decides
	/// equality.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (!(obj is TimeIntervalSetCore timeIntervalSetCore))
		{
			return false;
		}
		if (sortedNotIntersectedIntervals.Count != timeIntervalSetCore.sortedNotIntersectedIntervals.Count)
		{
			return false;
		}
		for (int i = 0; i < sortedNotIntersectedIntervals.Count; i++)
		{
			if (sortedNotIntersectedIntervals[i] != timeIntervalSetCore.sortedNotIntersectedIntervals[i])
			{
				return false;
			}
		}
		return true;
	}

	public override int GetHashCode()
	{
		return HashCodeHelper.CalculateGenericList(sortedNotIntersectedIntervals);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (TimeIntervalCore sortedNotIntersectedInterval in sortedNotIntersectedIntervals)
		{
			stringBuilder.AppendFormat("({0}) ", sortedNotIntersectedInterval.ToString());
		}
		return stringBuilder.ToString();
	}

	public bool IsWholeDay()
	{
		return isWholeDay;
	}
}
