/*
 * Date arithmetic that saturates at the edges of the DateTime range instead of throwing when the
 * result would fall outside it.
 */
using System;

namespace CYMENEX.XtraScheduler.Internal {
	static class DateTimeExt {
		public static DateTime AddYearsSafe(this DateTime dateTime, int value) {
			try {
				return dateTime.AddYears(value);
			}
			catch {
				// On overflow the month and day are kept, and the year becomes the last or first
				// one DateTime can hold, chosen by the sign of value.
				int year = value >= 0 ? DateTime.MaxValue.Year : DateTime.MinValue.Year;
				return new DateTime(year, dateTime.Month, dateTime.Day);
			}
		}
		public static DateTime AddMonthsSafe(this DateTime dateTime, int value) {
			try {
				return dateTime.AddMonths(value);
			}
			catch {
				return value < 0 ? DateTime.MinValue : DateTime.MaxValue;
			}
		}
		public static DateTime AddSafe(this DateTime dateTime, TimeSpan value) {
			if (value < TimeSpan.Zero)
				return SubtractSafeCore(dateTime, -value);
			// Written as MaxValue minus value so the comparison itself cannot overflow; when it
			// fails, the result is clamped to MaxValue.
			if (DateTime.MaxValue.Ticks - value.Ticks >= dateTime.Ticks)
				return dateTime + value;
			return DateTime.MaxValue;
		}
		static DateTime SubtractSafeCore(DateTime dateTime, TimeSpan value) {
			if (dateTime.Ticks >= value.Ticks)
				return dateTime - value;
			return DateTime.MinValue;
		}
	}
}
