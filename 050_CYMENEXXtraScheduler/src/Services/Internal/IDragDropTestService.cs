/*
 * Drives an appointment drag in three steps: StartDrag with the appointment, DoDrag to a point,
 * then CommitDrag.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using System.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Services.Internal {
	public interface IDragDropTestService {
		void StartDrag(Appointment appointment);
		void DoDrag(Point location);
		void CommitDrag();
	}
}
