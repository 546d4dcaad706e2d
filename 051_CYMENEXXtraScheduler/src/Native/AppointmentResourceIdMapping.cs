/*
 * Maps a single resource id under the fixed name ResourceId. An id that ResourceBase reports as
 * empty is written as null. A DBNull value is read back as EmptyResourceId.Id and stored through
 * SetResourceId.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentResourceIdMapping : ObjectPropertyMapping {
        public override string Name { get { return "ResourceId"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.ResourceId, apt, (x) => Internal.Implementations.ResourceBase.IsEmptyResourceId(x) ? null : x);
        }
        public override void SetValueCore(object obj, object val) {
            IInternalAppointment apt = (IInternalAppointment)obj;
            object res = SetValueViaConverter(val, DataContext, (x) => x is System.DBNull ? EmptyResourceId.Id : x);
            apt.SetResourceId(res);
        }
    }
}
