/*
 * Orders appointment views for tab navigation: by start date, then multi-day appointments first,
 * then start time, then later end first, then RowHandle, and finally those with a
 * RecurrencePattern before those without, compared by the pattern's RowHandle.
 */
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Internal {
	class AppointmentViewTabOrderComparer : IComparer<IAppointmentView> {

		#region IComparer<IAppointmentView> Members

		public int Compare(IAppointmentView x, IAppointmentView y) {
			var a = x.Appointment;
			var b = y.Appointment;
			int r = Comparer.Default.Compare(a.Start.Date, b.Start.Date);
			if (r != 0)
				return r;

			r = SeveralDaysAppointmentCore(b) - SeveralDaysAppointmentCore(a);
			if (r != 0)
				return r;

			r = Comparer.Default.Compare(a.Start.TimeOfDay, b.Start.TimeOfDay);
			if (r != 0)
				return r;

			r = -Comparer.Default.Compare(a.End, b.End);
			if (r != 0)
				return r;

			// Comparer.Default throws when neither value is IComparable, so that case is left as a
			// tie.
			if (a.RowHandle is IComparable || b.RowHandle is IComparable)
				r = Comparer.Default.Compare(a.RowHandle, b.RowHandle);

			if (r != 0)
				return r;

			a = a.RecurrencePattern;
			b = b.RecurrencePattern;

			if (a == null)
				return b != null ? 1 : 0;

			if (b == null)
				return -1;

			return Comparer.Default.Compare(a.RowHandle, b.RowHandle);
		}

		#endregion

		protected internal virtual int SeveralDaysAppointmentCore(Appointment apt) {
			return apt.LongerThanADay ? 1 : 0;
		}
	}
}
