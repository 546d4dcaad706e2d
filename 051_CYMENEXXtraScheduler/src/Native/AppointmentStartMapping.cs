/*
 * Maps the appointment's Start under the fixed name Start. In both directions the value is
 * converted with the appointment's time zone engine and the time zone id computed by
 * CalculateTimeZoneId.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentStartMapping : AppointmentDateTimeMapping {
        public AppointmentStartMapping(DateTimeSavingMode dateTimeSavingMode)
            : base(dateTimeSavingMode) {
        }
        public override string Name { get { return "Start"; } set { } }
        protected override object GetDateTimeValue(Appointment apt) {
            return GetValueViaConverter(apt.Start, apt, (x, a) => GetDateValue(x, ((IInternalAppointment)a).TimeZoneEngine, CalculateTimeZoneId(a)));
        }
        protected override void SetDateTimeValue(Appointment apt, object val) {
            // Unlike the End mapping, there is no null or DBNull fallback here. Every value is
            // passed straight to ValueToDateTime.
            apt.Start = SetValueViaConverter(val, apt, DataContext, (x, a) => ValueToDateTime(x, ((IInternalAppointment)a).TimeZoneEngine, CalculateTimeZoneId(a)));
        }
    }
}
