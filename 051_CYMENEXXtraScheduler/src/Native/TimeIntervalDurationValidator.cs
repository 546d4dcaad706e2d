/*
 * Checks each proposed change to a TimeOfDayInterval against a maximum duration before the change
 * is applied, by handling the interval's Changing event.
 */
namespace CYMENEX.XtraScheduler.Native {
	using System;
	#region TimeIntervalDurationValidator
	public class TimeIntervalDurationValidator {
		public TimeIntervalDurationValidator(TimeOfDayInterval interval, TimeSpan maxDuration) {
			Interval = interval;
			MaxDuration = maxDuration;
			Interval.Changing += new CancellablePropertyChangingEventHandler(OnIntervalChanging);
		}
		TimeOfDayInterval Interval { get; set; }
		TimeSpan MaxDuration{ get; set; }
		/// <summary>
		/// The new value replaces the matching bound, and a Duration change moves End to Start plus
		/// that value. For example, Start 22:00 with a new End of 23:30 gives 1:30, which passes a
		/// one-day maximum.
		/// </summary>
		void OnIntervalChanging(object sender, CancellablePropertyChangingEventArgs e) {
			TimeSpan start = Interval.Start;
			TimeSpan end = Interval.End;
			TimeSpan newValue = (TimeSpan)e.NewValue;
			switch (e.PropertyName) {
				case "Start":
					start = newValue;
					break;
				case "End":
					end = newValue;
					break;
				case "Duration":
					end = start + newValue;
					break;
			}
			if (!TimeOfDayIntervalValidators.IsLessThanDuration(start, end, MaxDuration))
				Exceptions.ThrowArgumentOutOfRangeException(e.PropertyName, TimeOfDayIntervalValidators.IntervalDurationMustBeLessThanDay);
		}
	}
	#endregion
}
