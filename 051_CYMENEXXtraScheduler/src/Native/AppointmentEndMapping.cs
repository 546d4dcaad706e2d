/*
 * Maps the appointment's End under the fixed name End. In both directions the value is converted
 * with the appointment's time zone engine and the time zone id computed by CalculateTimeZoneId.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentEndMapping : AppointmentDateTimeMapping {
        public AppointmentEndMapping(DateTimeSavingMode dateTimeSavingMode)
            : base(dateTimeSavingMode) {
        }
        public override string Name { get { return "End"; } set { } }
        protected override object GetDateTimeValue(Appointment apt) {
            return GetValueViaConverter(apt.End, apt, (x, a) => GetDateValue(x, ((IInternalAppointment)a).TimeZoneEngine, CalculateTimeZoneId(a)));
        }
        protected override void SetDateTimeValue(Appointment apt, object val) {
            // A null or DBNull value sets End to the current Start, so a missing end produces an
            // appointment of zero length. This makes the result depend on Start having been set
            // first.
            apt.End = SetValueViaConverter(val, apt, DataContext, (x, a) => (x == null || x is System.DBNull) ? apt.Start : ValueToDateTime(x, ((IInternalAppointment)a).TimeZoneEngine, CalculateTimeZoneId(a)));
        }
    }
}
