/*
 * Shifts the bounds of the all-day scroll container's appointment view infos, passing zero offsets
 * to the base shifter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public class DayViewAllDayAppointmentViewInfoBoundsShifter : ViewBaseItemsBoundsShifter {
        public DayViewAllDayAppointmentViewInfoBoundsShifter(AllDayAreaScrollContainer viewInfo)
            : base(viewInfo.AppointmentViewInfos, 0, 0) {
        }
        protected override void ShiftStatusItemsBounds(AppointmentViewInfo aptViewInfo) {
            // Each status item's foreground view info is shifted separately from the item so both
            // keep the same offset.
            foreach (AppointmentViewInfoStatusItem item in aptViewInfo.StatusItems) {
                item.Bounds = Shift(item.Bounds);
                item.ForegroundViewInfo.Bounds = Shift(item.ForegroundViewInfo.Bounds);
            }
        }
    }
}
