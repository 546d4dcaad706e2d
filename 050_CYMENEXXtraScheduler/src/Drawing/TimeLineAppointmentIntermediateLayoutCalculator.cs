/*
 * Timeline variant of the horizontal intermediate layout calculator: each appointment is wrapped
 * in a TimeLineAppointmentViewInfo, and the cells info is cast to IVisuallyContinuousCellsInfo, so
 * a cells info without that interface throws InvalidCastException.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	public class TimeLineAppointmentIntermediateLayoutCalculator : HorizontalAppointmentIntermediateLayoutCalculator {
		public TimeLineAppointmentIntermediateLayoutCalculator(TimeScale scale, AppointmentSnapToCellsMode appointmentsSnapToCells, TimeZoneHelper timeZoneEngine)
			: base(scale, appointmentsSnapToCells, timeZoneEngine, false) {
		}
		protected internal override AppointmentIntermediateViewInfoCore CreateAppointmentIntermediateViewInfo(CYMENEX.XtraScheduler.Appointment apt, IVisuallyContinuousCellsInfoCore cellsInfo) {
			return new AppointmentIntermediateViewInfo(new TimeLineAppointmentViewInfo(apt, TimeZoneHelper), (IVisuallyContinuousCellsInfo)cellsInfo);
		}
	}
}
