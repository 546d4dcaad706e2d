/*
 * Supplies local time as DateTime.UtcNow plus a UTC offset captured once at type initialization,
 * and compares two times for being within one minute.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public static class FastDateTime {
		static readonly TimeSpan localUtcOffset;
		static readonly TimeSpan oneMinuteSpan;
		static FastDateTime() {
			localUtcOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
			oneMinuteSpan = TimeSpan.FromMinutes(1);
		}
		public static DateTime Now {
			get { return DateTime.UtcNow + localUtcOffset; }
		}
		public static bool EqualsUpToMinute(DateTime value1, DateTime value2) {
			// Duration makes the argument order irrelevant: 10:00:30 against 10:01:20 gives 50 s
			// and counts as equal, while exactly 60 s does not.
			TimeSpan ts = (value1 - value2).Duration();
			return ts < oneMinuteSpan;
		}
	}
}
