/*
 * Orders wrapped Gantt appointment view infos by their GetNextDependencyConnectionPoint point, by
 * X first and then by Y.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	#region GanttAppointmentViewInfoParentPositionComparer
	public class GanttAppointmentViewInfoParentPositionComparer : IComparer<GanttAppointmentViewInfoWrapper> {
		public int Compare(GanttAppointmentViewInfoWrapper x, GanttAppointmentViewInfoWrapper y) {
			Point xPoint = GetPoint(x);
			Point yPoint = GetPoint(y);
			int result = Comparer.Default.Compare(xPoint.X, yPoint.X);
			// Y only breaks ties: (3,9) comes before (4,0), while (3,1) comes before (3,9).
			if (result == 0) {
				result = Comparer.Default.Compare(xPoint.Y, yPoint.Y);
			}
			return result;
		}
		Point GetPoint(GanttAppointmentViewInfoWrapper apt) {
			return apt.GetNextDependencyConnectionPoint();
		}
	}
	#endregion
}
