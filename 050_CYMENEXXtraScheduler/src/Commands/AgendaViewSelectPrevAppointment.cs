/*
 * Selects the previous appointment in the agenda view by handing the choice to the agenda view
 * info instead of searching a list.
 */
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class AgendaViewSelectPrevAppointment : SelectPrevAppointmentCommand {
		public AgendaViewSelectPrevAppointment(ISchedulerCommandTarget control) : base(control) { }
		public override SchedulerCommandId Id { get { return SchedulerCommandId.AgendaViewSelectPrevAppointment; } }
		protected internal override IAppointmentView CalculateNewSelectedAppointmentViewInfo(IList<IAppointmentView> visibleAppointmentViews) {
			// The result comes from the agenda view info rather than the passed list, and the cast
			// requires that view info to be an AgendaViewInfo.
			return ((AgendaViewInfo)SchedulerControl.AgendaView.ViewInfo).SelectPrevAppointmentViewInfo();
		}
	}
}
