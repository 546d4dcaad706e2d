/*
 * Selects the appointment before the current one by walking the visible appointment views
 * backwards. The current position is index 0 of the selected views, and the default pick is the
 * last visible view. The nearest search scans from the end for a view starting at or before the
 * given interval.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class SelectPrevAppointmentCommand : SelectPrevNextAppointmentCommand {
		public SelectPrevAppointmentCommand(ISchedulerCommandTarget control) : base(control) { }
		public override SchedulerCommandId Id { get { return SchedulerCommandId.SelectPrevAppointment; } }
		protected internal override int CalcCurrentSelectedAppointmentViewInfoIndex(IList<IAppointmentView> selectedAppointmentViews) {
			return 0;
		}
		protected internal override IAppointmentView CalculateNewDefaultSelectedAppointmentViewInfo(IList<IAppointmentView> visibleAppointmentViews) {
			return visibleAppointmentViews[visibleAppointmentViews.Count - 1];
		}
		protected internal override int CalcNewSelectedAppointmentViewInfoIndex(IList<IAppointmentView> visibleAppointmentViews, int currentSelectedAppointmentViewInfoIndex) {
			int result = currentSelectedAppointmentViewInfoIndex;
			Appointment itemApt = visibleAppointmentViews[currentSelectedAppointmentViewInfoIndex].Appointment;
			// The loop skips neighbouring views of the same appointment, so several views of one
			// appointment count as one step. For example, from index 3 where views 1 to 3 share
			// one appointment, it returns 0, or -1 if no earlier view remains.
			do {
				--result;
				if (result < 0)
					return -1;
			} while (visibleAppointmentViews[result].Appointment == itemApt);
			return result;
		}
		protected internal override IAppointmentView FindNearestAppointmentViewInfo(IList<IAppointmentView> appointmentViews, TimeInterval interval) {
			int nAppointmentViews = appointmentViews.Count;
			if (nAppointmentViews <= 0)
				return null;
			if (!CanSelectCells()) {
				// Without cell selection, the first view belonging to the last appointment is
				// returned.
				Appointment apt = appointmentViews.Last().Appointment;
				return appointmentViews.FirstOrDefault(x => x.Appointment == apt);
			}
			for (int i = nAppointmentViews - 1; i >= 0; i--)
				if (appointmentViews[i].Interval.Start <= interval.Start)
					return appointmentViews[i];
			return appointmentViews[nAppointmentViews - 1];
		}
	}
}
