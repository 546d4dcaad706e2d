/*
 * Maps the appointment's PercentComplete under the fixed name PercentComplete. Reads pass the
 * number through unchanged, and writes convert the incoming value to an Int32 with ValueToInt32.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentPercentCompleteMapping : IntegerPropertyMapping {
        public override string Name { get { return "PercentComplete"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.PercentComplete, apt, (o) => o);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).PercentComplete = SetValueViaConverter(val, DataContext, (o) => ValueToInt32(o));
        }
    }
}
