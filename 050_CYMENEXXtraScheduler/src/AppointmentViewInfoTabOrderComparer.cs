/*
 * Orders appointment view infos for tab navigation through a chain of tie-breakers. The order is
 * start date, then multi-day appointments before shorter ones, then start time, then later end
 * first, then row handle, and last the row handle of each recurrence pattern. Items whose pattern
 * is set sort ahead of items without one.
 */
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler {
	#region AppointmentViewInfoTabOrderComparer
	public class AppointmentViewInfoTabOrderComparer : IComparer<Drawing.AppointmentViewInfo> {
		#region IComparer Members
		public int Compare(XtraScheduler.Drawing.AppointmentViewInfo x, XtraScheduler.Drawing.AppointmentViewInfo y) {
			Appointment first = x.Appointment;
			Appointment second = y.Appointment;
			int result;
			result = Comparer.Default.Compare(first.Start.Date, second.Start.Date);
			if (result != 0)
				return result;
			// Subtracting first from second puts long items first: a multi-day first (1) against a
			// single-day second (0) gives 0 - 1 = -1.
			result = SeveralDaysAppointmentCore(second) - SeveralDaysAppointmentCore(first);
			if (result != 0)
				return result;
			result = Comparer.Default.Compare(first.Start.TimeOfDay, second.Start.TimeOfDay);
			if (result != 0)
				return result;
			// Negated, so of two items starting together the one ending later comes first.
			result = -Comparer.Default.Compare(first.End, second.End);
			if (result != 0)
				return result;
			result = Comparer.Default.Compare(((IPersistentObject)first).RowHandle, ((IPersistentObject)second).RowHandle);
			if (result != 0)
				return result;
			first = first.RecurrencePattern;
			second = second.RecurrencePattern;
			// A null pattern on first alone returns 1, placing it after an item that has a
			// pattern; both null means equal.
			if (first == null)
				return second != null ? 1 : 0;
			if (second == null)
				return -1;
			return Comparer.Default.Compare(((IPersistentObject)first).RowHandle, ((IPersistentObject)second).RowHandle);
		}
		#endregion
		/// <summary>
		/// Returns 1 or 0 so the subtraction above stays within -1..1; overridable to change what
		/// counts as long.
		/// </summary>
		protected internal virtual int SeveralDaysAppointmentCore(Appointment apt) {
			return apt.LongerThanADay ? 1 : 0;
		}
	}
	#endregion
}
