/*
 * Extension that sets hot-track state on a calendar cell, and does nothing when the cell is not an
 * IDateNavigatorCellInfo.
 */
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal static class DateNavigatorCellInfoHelper {
		public static void SetHotTrack(this CalendarCellViewInfo cellInfo, bool hotTrack) {
			var cell = (object)cellInfo as IDateNavigatorCellInfo;
			if (cell == null)
				return;
			cell.HotTrack = hotTrack;
		}
	}
}
