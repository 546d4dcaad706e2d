/*
 * Wraps a resource id collection as a ResourceIds XML item whose text is the XML built by
 * AppointmentResourceIdCollectionXmlPersistenceHelper.
 */
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentResourceIdCollectionContextElement : XmlContextItem {
		public AppointmentResourceIdCollectionContextElement(ResourceIdCollection resourceIds)
            : base("ResourceIds", resourceIds, null) {
		}
		protected ResourceIdCollection ResourceIds { get { return (ResourceIdCollection)Value; } }
		public override string ValueToString() {
			return ((XmlPersistenceHelper)new AppointmentResourceIdCollectionXmlPersistenceHelper(ResourceIds)).ToXml();
		}
    }
}
