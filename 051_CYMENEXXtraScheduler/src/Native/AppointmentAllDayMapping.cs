/*
 * Maps the appointment's AllDay flag to a mapping fixed to the name AllDay, because its setter
 * ignores assignments. Reads pass the flag through as is, and writes convert the incoming value
 * with ValueToBoolean.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentAllDayMapping : BooleanPropertyMapping {
        public override string Name { get { return "AllDay"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.AllDay, apt, (o) => o);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).AllDay = SetValueViaConverter(val, DataContext, (o) => ValueToBoolean(o));
        }
    }
}
