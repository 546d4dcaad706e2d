/*
 * Shifts the day view column's appointment view infos through the base shifter, with each
 * appointment's status item bounds moved by the same Shift.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewAppointmentViewInfoBoundsShifter
	public class DayViewAppointmentViewInfoBoundsShifter : ViewBaseItemsBoundsShifter {
		public DayViewAppointmentViewInfoBoundsShifter(DayViewColumn viewInfo)
			: base(viewInfo.AppointmentViewInfos, 0, 0) {
		}
		protected override void ShiftStatusItemsBounds(AppointmentViewInfo aptViewInfo) {
			foreach (ViewInfoItem item in aptViewInfo.StatusItems) {
				item.Bounds = Shift(item.Bounds);
			}
		}
	}
	#endregion
}
