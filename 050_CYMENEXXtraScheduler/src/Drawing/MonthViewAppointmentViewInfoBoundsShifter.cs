/*
 * Moves each appointment view info of a week by the offset between the week's previously
 * calculated top and its current top, so 120 and 100 give 20. Status items are shifted together
 * with their foreground view infos.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	public class MonthViewAppointmentViewInfoBoundsShifter : ViewBaseItemsBoundsShifter {
		public MonthViewAppointmentViewInfoBoundsShifter(MonthSingleWeekViewInfo viewInfo)
			: base(viewInfo.AppointmentViewInfos, 0, viewInfo.PrevCalculatedBounds.Top - ((CYMENEX.Utils.Drawing.GraphicsInfoArgs)viewInfo).Bounds.Top) {
		}
		protected override void ShiftStatusItemsBounds(AppointmentViewInfo aptViewInfo) {
			foreach (AppointmentViewInfoStatusItem statusItem in aptViewInfo.StatusItems) {
				statusItem.Bounds = Shift(statusItem.Bounds);
				((CYMENEX.Utils.Drawing.GraphicsInfoArgs)statusItem.ForegroundViewInfo).Bounds = Shift(((CYMENEX.Utils.Drawing.GraphicsInfoArgs)statusItem.ForegroundViewInfo).Bounds);
			}
		}
	}
}
