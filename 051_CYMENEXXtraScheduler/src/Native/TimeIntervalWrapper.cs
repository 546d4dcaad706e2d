/*
 * Exposes a TimeInterval's Start, End, Duration and AllDay by passing reads and writes straight to
 * the wrapped instance. It compares by Start and Duration against either a TimeInterval or another
 * wrapper.
 */
namespace CYMENEX.XtraScheduler.Native {
	#region TimeIntervalWrapper
	using System;
	public class TimeIntervalWrapper {
		TimeInterval interval;
		public TimeIntervalWrapper(TimeInterval interval) {
			this.interval = interval;
		}
		#region Interval members
		public DateTime Start { get { return interval.Start; } set { interval.Start = value; } }
		public DateTime End { get { return interval.End; } set { interval.End = value; } }
		public TimeSpan Duration { get { return interval.Duration; } set { interval.Duration = value; } }
		public bool AllDay { get { return interval.AllDay; } set { interval.AllDay = value; } }
		#endregion
		public TimeInterval Interval { get { return interval; } }
		#region Equals/GetHashCode
		public override bool Equals(object obj) {
			TimeInterval ti = obj as TimeInterval;
			if (ti != null)
				return (Start == ti.Start) && (Duration == ti.Duration);
			TimeIntervalWrapper tiw = obj as TimeIntervalWrapper;
			if (tiw != null)
				return (Start == tiw.Start) && (Duration == tiw.Duration);
			return false;
		}
		public override int GetHashCode() {
			int hc0 = Start.GetHashCode();
			// Reverses the byte order of Start's hash before XORing it with End's hash, so that
			// identical Start and End hashes are not simply XORed into zero.
			hc0 = (((hc0 >> 24) & 0xFF) | ((hc0 >> 8) & 0xFF00) | ((hc0 << 8) & 0xFF0000) | ((hc0 << 24) & unchecked((int)0xFF000000))) ^ End.GetHashCode();
			return hc0;
		}
		#endregion
	}
	#endregion
}
