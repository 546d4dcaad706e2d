/*
 * Maps the appointment's StatusKey under the fixed name Status. The key is passed through as an
 * object in both directions, with ValueToObject applied on write.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentStatusMapping : ObjectPropertyMapping {
        public override string Name { get { return "Status"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.StatusKey, apt, (x) => x);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).StatusKey = SetValueViaConverter(val, DataContext, (x) => ValueToObject(x));
        }
    }
}
