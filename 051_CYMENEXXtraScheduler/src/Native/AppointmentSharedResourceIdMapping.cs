/*
 * Stores the appointment's whole resource id collection as an XML string under the name
 * ResourceId. A collection holding only the empty id is written as null instead of XML.
 */
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Xml;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentSharedResourceIdMapping : StringPropertyMapping {
        public AppointmentSharedResourceIdMapping() {
        }
        public override string Name { get { return "ResourceId"; } set { } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.ResourceIds, apt, (x) => {
                if(x.Count == 1 && Internal.Implementations.ResourceBase.IsEmptyResourceId(x[0]))
                    return null;
                return new AppointmentResourceIdCollectionXmlPersistenceHelper(x).ToXml();
            });
        }
        public override void SetValueCore(object obj, object val) {
            Appointment apt = (Appointment)obj;
            // A read-only resource id collection cannot be changed, so the write is skipped
            // entirely.
            if(apt.ResourceIds is AppointmentResourceIdReadOnlyCollection)
                return;
            ResourceIdCollection res = SetValueViaConverter(val, DataContext, (x) => {
                string str = ValueToString(x);
                ResourceIdCollection rc = new ResourceIdCollection();
                AppointmentResourceIdCollectionXmlPersistenceHelper.ObjectFromXml(rc, str);
                return rc;
            });
            // An empty parsed list leaves an appointment whose only id is ResourceEmpty.Id
            // unchanged. An identical list is not reapplied either, so Clear and AddRange run only
            // when the ids really change.
            if(res.Count == 0 && apt.ResourceIds.Count == 1 && ResourceEmpty.Id.Equals(apt.ResourceId))
                return; 
            if(ResourceIdCollection.IsCollectionEqual(apt.ResourceIds, res))
                return; 
            apt.ResourceIds.Clear();
            apt.ResourceIds.AddRange(res);
        }
    }
}
