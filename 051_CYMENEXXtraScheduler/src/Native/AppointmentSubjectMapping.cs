/*
 * Maps the appointment's Subject under the fixed name Subject. Reads pass the text through
 * unchanged, and writes convert the incoming value with ValueToString.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentSubjectMapping : StringPropertyMapping {
        public override string Name { get { return "Subject"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.Subject, apt, (x) => x);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).Subject = SetValueViaConverter(val, DataContext, (x) => ValueToString(x));
        }
    }
}
