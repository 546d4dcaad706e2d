/*
 * Comparers that order day-view rows by interval end or start, and time cells by start and then
 * end. DayViewRowCollection uses the row comparers for binary searches by time of day. Each search
 * builds a zero-length probe row and follows List.BinarySearch. It returns a non-negative index on
 * a match and otherwise the bitwise complement of the insertion point. The rows must already be
 * sorted by the key being searched.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DayViewRowEndDateComparer : IComparer<DayViewRow>, IComparer {
		#region IComparer Members
		int IComparer.Compare(object x, object y) {
			DayViewRow row1 = (DayViewRow)x;
			DayViewRow row2 = (DayViewRow)y;
			return CompareCore(row1, row2);
		}
		#endregion
		public int Compare(DayViewRow x, DayViewRow y) {
			return CompareCore(x, y);
		}
		/// <summary>
		/// Compares the end TimeSpans through the non-generic default comparer.
		/// </summary>
		static int CompareCore(DayViewRow rowX, DayViewRow rowY) {
			return Comparer.Default.Compare(rowX.Interval.End, rowY.Interval.End);
		}
	}
	public class DayViewRowStartDateComparer : IComparer<DayViewRow>, IComparer {
		#region IComparer Members
		int IComparer.Compare(object x, object y) {
			DayViewRow row1 = (DayViewRow)x;
			DayViewRow row2 = (DayViewRow)y;
			return CompareCore(row1, row2);
		}
		#endregion
		public int Compare(DayViewRow x, DayViewRow y) {
			return CompareCore(x, y);
		}
		static int CompareCore(DayViewRow rowX, DayViewRow rowY) {
			return Comparer.Default.Compare(rowX.Interval.Start, rowY.Interval.Start);
		}
	}
	public class ExtendedCellsComparer : IComparer<ITimeCell> {
		#region IComparer<ITimeCell> Members
		/// <summary>
		/// Start decides the order, and end breaks ties. Two cells both starting at 9:00 and ending
		/// at 10:00 and 9:30 give the one ending at 9:30 first.
		/// </summary>
		public int Compare(ITimeCell x, ITimeCell y) {
			int compareResult = Comparer.Default.Compare(x.Interval.Start, y.Interval.Start);
			if (compareResult != 0)
				return compareResult;
			return Comparer.Default.Compare(x.Interval.End, y.Interval.End);
		}
		#endregion
	}
	public class DayViewRowCollection : List<DayViewRow> {
		internal static readonly DayViewRowStartDateComparer startComparer = new DayViewRowStartDateComparer();
		internal static readonly DayViewRowEndDateComparer endComparer = new DayViewRowEndDateComparer();
		/// <summary>
		/// The first row's start is taken as the earliest time, assuming the rows are sorted; an
		/// empty collection gives TimeSpan.Zero.
		/// </summary>
		internal TimeSpan StartRowTime { 
			get { 
				if (Count > 0) {
					return this[0].Interval.Start;
				}
				return new TimeSpan();
			} 
		}
		/// <summary>
		/// The last row's end, or zero when the collection is empty.
		/// </summary>
		internal TimeSpan EndRowTime {
			get {
				int count = Count;
				if (count > 0) {
					return this[count - 1].Interval.End;
				}
				return new TimeSpan();
			}
		}
		public int BinarySearchStartDate(TimeSpan time) {
			return BinarySearchStartDate(0, Count, time);
		}
		public int BinarySearchEndDate(TimeSpan time) {
			return BinarySearchEndDate(0, Count, time);
		}
		public int BinarySearchStartDate(int index, int count, TimeSpan time) {
			// The probe has start equal to end, so either comparer matches it against the given
			// time alone.
			DayViewRow row = new DayViewRow(new TimeOfDayInterval(time, time));
			return BinarySearch(index, count, row, startComparer);
		}
		public int BinarySearchEndDate(int index, int count, TimeSpan time) {
			DayViewRow row = new DayViewRow(new TimeOfDayInterval(time, time));
			return BinarySearch(index, count, row, endComparer);
		}
	}
}
