/*
 * Tests whether a date falls inside any interval of a collection, counting both Start and End as
 * inside, and an empty collection gives false.
 */
namespace CYMENEX.XtraScheduler.Native {
	using System;
	#region TimeIntervalHelper
	internal static class TimeIntervalHelper {
		public static bool Contains(this TimeIntervalCollection intervals, DateTime date) {
			for (int i = 0; i < intervals.Count; i++)
				if (intervals[i].Start <= date && date <= intervals[i].End)
					return true;
			return false;
		}
	}
	#endregion
}
