/*
 * Walks a list of grid intervals and lets callers consume them in pieces narrower than one
 * interval. CurrentInterval is a fresh object built by CreateInterval, so Advance can replace it
 * with the leftover part without touching the list. The iterator starts on the first interval and
 * reports EndOfIntervals once every interval is used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Tables.Native
{
	#region TableGridIntervalIterator
	public class TableGridIntervalIterator
	{
		readonly List<TableGridInterval> intervals;
		int currentIntervalIndex;
		TableGridInterval currentInterval;
		#region C-tor
		public TableGridIntervalIterator(List<TableGridInterval> intervals)
		{
			Guard.ArgumentNotNull(intervals, "intervals");
			this.intervals = intervals;
			Reset();
		}
		#endregion
		public List<TableGridInterval> Intervals { get { return intervals; } }
		internal int CurrentIntervalIndex { get { return currentIntervalIndex; } }
		public bool EndOfIntervals { get { return CurrentInterval == null; } }
		public TableGridInterval CurrentInterval { get { return currentInterval; } }
		public void Reset()
		{
			currentIntervalIndex = -1;
			currentInterval = null;
			MoveNextInterval();
		}
		internal bool MoveNextInterval()
		{
			currentIntervalIndex++;
			if (currentIntervalIndex >= intervals.Count)
			{
				currentInterval = null;
				return false;
			}
			TableGridInterval interval = Intervals[CurrentIntervalIndex];
			currentInterval = CreateInterval(interval.Width, interval.ColumnSpan, interval.IntervalType);
			return true;
		}
		/// <summary>
		/// Consumes interval from the current one; the current span must be at least the consumed
		/// span. Equal spans move on to the next interval, and otherwise the leftover span stays
		/// current.
		/// </summary>
		public bool Advance(TableGridInterval interval)
		{
			Debug.Assert(!EndOfIntervals);
			Debug.Assert(CurrentInterval.ColumnSpan >= interval.ColumnSpan);
			if (CurrentInterval.ColumnSpan == interval.ColumnSpan)
			{
				return MoveNextInterval();
			}
			else
			{
				currentInterval = SubsctractIntervals(CurrentInterval, interval);
				return true;
			}
		}
		/// <summary>
		/// Same-type intervals subtract widths, floored at 0: ModelUnit 300 over 3 columns minus
		/// ModelUnit 100 over 1 leaves 200 over 2. With mixed types, a percent-based current takes
		/// the other interval's width and type, and a ModelUnit current keeps its own width. Any
		/// other mix gives a NotSet interval.
		/// </summary>
		internal static TableGridInterval SubsctractIntervals(TableGridInterval interval1, TableGridInterval interval2)
		{
			int newColumnSpan = interval1.ColumnSpan - interval2.ColumnSpan;
			if (interval1.IntervalType == interval2.IntervalType)
			{
				return CreateInterval(Math.Max(interval1.Width - interval2.Width, 0), newColumnSpan, interval1.IntervalType);
			}
			else
			{
				if (interval1.IntervalType == TableGridIntervalType.PercentBased)
					return CreateInterval(interval2.Width, newColumnSpan, interval2.IntervalType);
				else if (interval1.IntervalType == TableGridIntervalType.ModelUnit)
					return CreateInterval(interval1.Width, newColumnSpan, interval1.IntervalType);
				else
					return CreateNoSetInterval(newColumnSpan);
			}
		}
		internal static TableGridInterval CreateInterval(int width, int columnSpan, TableGridIntervalType type)
		{
			// A percent-based width of 0 is stored as NotSet.
			if (width == 0 && type == TableGridIntervalType.PercentBased)
				return CreateNoSetInterval(columnSpan);
			return new TableGridInterval(width, columnSpan, type);
		}
		internal static TableGridInterval CreateNoSetInterval(int columnSpan)
		{
			return new TableGridInterval(0, columnSpan, TableGridIntervalType.NotSet);
		}
	}
	#endregion
}
