/*
 * Maps the appointment's Type to an integer field under the fixed name Type. Reads cast the enum
 * to int, so Pattern is written as 1.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentTypeMapping : IntegerPropertyMapping {
        public override string Name { get { return "Type"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.Type, apt, (x) => (int)x);
        }
        public override void SetValueCore(object obj, object val) {
            // The stored integer is cast back to AppointmentType, so 3 becomes ChangedOccurrence.
            // It is applied through SetTypeCore rather than a public setter.
            AppointmentType aptType = (AppointmentType)SetValueViaConverter(val, DataContext, (x) => ValueToInt32(x));
            ((IInternalAppointment)obj).SetTypeCore(aptType);
        }
    }
}
