/*
 * Orders wrapped Gantt appointment view infos by how far their GetNextDependencyConnectionPoint
 * point lies from a base point fixed at construction, so an ascending sort puts the nearest first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	#region GanttAppointmentViewInfoDependentPositionComparer
	public class GanttAppointmentViewInfoDependentPositionComparer : IComparer<GanttAppointmentViewInfoWrapper> {
		readonly Point basePoint;
		public GanttAppointmentViewInfoDependentPositionComparer(Point basePoint) {
			this.basePoint = basePoint;
		}
		public int Compare(GanttAppointmentViewInfoWrapper x, GanttAppointmentViewInfoWrapper y) {
			Point xPoint = x.GetNextDependencyConnectionPoint();
			Point yPoint = y.GetNextDependencyConnectionPoint();
			// This is a Manhattan distance: the point (5,2) against the base (1,4) gives 4 + 2 =
			// 6, and equal distances compare as equal.
			int xP = Math.Abs(xPoint.X - basePoint.X) + Math.Abs(xPoint.Y - basePoint.Y);
			int yP = Math.Abs(yPoint.X - basePoint.X) + Math.Abs(yPoint.Y - basePoint.Y);
			return Comparer.Default.Compare(xP, yP);
		}
	}
	#endregion
}
