/*
 * Maps the appointment's Location under the fixed name Location. Reads pass the text through
 * unchanged, and writes convert the incoming value with ValueToString.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentLocationMapping : StringPropertyMapping {
        public override string Name { get { return "Location"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.Location, apt, (o) => o);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).Location = SetValueViaConverter(val, DataContext, (o) => ValueToString(o));
        }
    }
}
