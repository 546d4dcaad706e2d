/*
 * Static checks that a TimeOfDayInterval spans no more than a given maximum. ValidateMaxDuration
 * checks once, and an attached TimeIntervalDurationValidator checks on every later change.
 */
namespace CYMENEX.XtraScheduler.Native {
	using System;
	#region TimeOfDayIntervalValidators
	public static class TimeOfDayIntervalValidators {
		internal const string IntervalDurationMustBeLessThanDay = "The time interval must be less than or equal to one day.";
		public static void AttachIntervalMaxDurationValidator(TimeOfDayInterval interval, TimeSpan maxDuration) {
			// No reference is kept here, and the validator stays alive through its handler on the
			// interval's Changing event.
			new TimeIntervalDurationValidator(interval, maxDuration);
		}
		public static void ValidateMaxDuration(string propertyName, TimeOfDayInterval interval, TimeSpan maxDuration) {
			if (!IsLessThanDuration(interval, maxDuration))
				Exceptions.ThrowArgumentOutOfRangeException(propertyName, IntervalDurationMustBeLessThanDay);
		}
		public static bool IsLessThanDuration(TimeOfDayInterval interval, TimeSpan maxDuration) {
			return IsLessThanDuration(interval.Start, interval.End, maxDuration);
		}
		public static bool IsLessThanDuration(TimeSpan start, TimeSpan end, TimeSpan maxDuration) {
			// An equal span passes, and so does any end before start, since end minus start is
			// then negative.
			return ((end - start) <= maxDuration);
		}
	}
	#endregion
}
