/*
 * Maps the appointment's LabelKey under the fixed name Label. The key is passed through as an
 * object in both directions, with ValueToObject applied on write, so the key keeps whatever type
 * the source holds.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentLabelMapping : ObjectPropertyMapping {
        public override string Name { get { return "Label"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.LabelKey, apt, (x) => x);
        }
        public override void SetValueCore(object obj, object val) {
            ((Appointment)obj).LabelKey = SetValueViaConverter(val, DataContext, (x) => ValueToObject(x));
        }
    }
}
