/*
 * Preliminary layout result for the agenda view. It adds a list of agenda appointment view infos,
 * created empty in the constructor. Callers add to the list through the getter, but the list
 * itself cannot be replaced.
 */
#region Using Directives
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region AgendaViewPreliminaryLayoutResult
	public class AgendaViewPreliminaryLayoutResult : ViewInfoBasePreliminaryLayoutResult {
		List<AgendaAppointmentViewInfo> agendaAppointmentViewInfos;
		public AgendaViewPreliminaryLayoutResult() {
			this.agendaAppointmentViewInfos = new List<AgendaAppointmentViewInfo>();
		}
		public List<AgendaAppointmentViewInfo> AgendaAppointmentViewInfos { get { return agendaAppointmentViewInfos; } }
	}
	#endregion
}
