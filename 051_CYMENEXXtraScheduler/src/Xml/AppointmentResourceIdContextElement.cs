/*
 * Represents one resource id as a ResourceId XML item whose text comes from
 * AppointmentResourceIdXmlPersistenceHelper.
 */
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraScheduler.Xml {
    public class AppointmentResourceIdContextElement : XmlContextItem {
        public AppointmentResourceIdContextElement(object resourceId)
            : base("ResourceId", resourceId, null) {
        }
        public override string ValueToString() {
            return new AppointmentResourceIdXmlPersistenceHelper(Value).ToXml();
        }
    }
}
