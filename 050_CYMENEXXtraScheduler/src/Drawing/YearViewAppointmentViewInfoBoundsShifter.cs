/*
 * Moves year view appointment items vertically, by the gap between the previously calculated and
 * current top of the month view info.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewAppointmentViewInfoBoundsShifter
	public class YearViewAppointmentViewInfoBoundsShifter : ViewBaseItemsBoundsShifter {
		/// <summary>
		/// The horizontal offset is 0. The vertical offset is PrevCalculatedBounds.Top minus
		/// Bounds.Top; for example, 120 and 100 give 20.
		/// </summary>
		public YearViewAppointmentViewInfoBoundsShifter(YearHorizontalMonthViewInfo viewInfo)
			: base(viewInfo.AppointmentViewInfos, 0, viewInfo.PrevCalculatedBounds.Top - viewInfo.Bounds.Top) {
		}
		protected override void ShiftStatusItemsBounds(AppointmentViewInfo aptViewInfo) {
			// Both the status item and its foreground bounds get the same offset, so they stay
			// aligned.
			foreach (AppointmentViewInfoStatusItem pointStatus in aptViewInfo.StatusItems) {
				pointStatus.Bounds = Shift(pointStatus.Bounds);
				pointStatus.ForegroundViewInfo.Bounds = Shift(pointStatus.ForegroundViewInfo.Bounds);
			} 
		}
		protected override void ShiftAppointmentBounds(AppointmentViewInfo aptViewInfo) {
			base.ShiftAppointmentBounds(aptViewInfo);
			// After the base shift, year view infos also move their left, right and center areas.
			// Other view infos stop here.
			YearViewAppointmentViewInfo yearViewInfo = aptViewInfo as YearViewAppointmentViewInfo;
			if (yearViewInfo == null)
				return;
			yearViewInfo.LeftAreaBounds = Shift(yearViewInfo.LeftAreaBounds);
			yearViewInfo.RightAreaBounds = Shift(yearViewInfo.RightAreaBounds);
			yearViewInfo.CenterAreaBounds = Shift(yearViewInfo.CenterAreaBounds);
		}
	}
	#endregion
}
