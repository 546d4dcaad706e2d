/*
 * Extends the appointment layout result with appointment status view infos that follow the base
 * data. Merge appends the other result's status infos only when it is also a day-view result, and
 * Clear empties them together with the base data.
 */
using CYMENEX.XtraScheduler.Internal;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DayViewAppointmentsLayoutResult : AppointmentsLayoutResult {
		AppointmentStatusViewInfoCollection appointmentStatusViewInfos = new AppointmentStatusViewInfoCollection();
		public AppointmentStatusViewInfoCollection AppointmentStatusViewInfos { get { return appointmentStatusViewInfos; } }

		public override void Merge(IAppointmentsLayoutResult baseLayoutResult) {
			base.Merge(baseLayoutResult);
			DayViewAppointmentsLayoutResult layoutResult = baseLayoutResult as DayViewAppointmentsLayoutResult;
			if(layoutResult != null) {
				AppointmentStatusViewInfos.AddRange(layoutResult.AppointmentStatusViewInfos);
			}
		}
		public override void Clear() {
			base.Clear();
			AppointmentStatusViewInfos.Clear();
		}
	}
}
