/*
 * Maps the appointment's Description under the fixed name Description. Reads pass the text through
 * unchanged, and writes convert the incoming value to a string with ValueToString.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentDescriptionMapping : StringPropertyMapping {
        public override string Name { get { return "Description"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.Description, apt, (o) => o);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).Description = SetValueViaConverter(val, DataContext, (o) => ValueToString(o));
        }
    }
}
