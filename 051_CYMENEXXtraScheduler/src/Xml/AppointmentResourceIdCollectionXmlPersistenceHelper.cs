/*
 * Serializes a ResourceIdCollection to and from a ResourceIds XML element. Writing wraps each id
 * in an AppointmentResourceIdContextElement. Reading hands the root node to an
 * AppointmentResourceIdCollectionXmlLoader that fills the collection given to this helper.
 */
using System;
using System.Xml;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentResourceIdCollectionXmlPersistenceHelper : CollectionXmlPersistenceHelper {
		ResourceIdCollection resourceIds;
		public AppointmentResourceIdCollectionXmlPersistenceHelper(ResourceIdCollection resourceIds)
			: base(resourceIds) {
			this.resourceIds = resourceIds;
		}
		protected override string XmlCollectionName {
			get { return "ResourceIds"; }
		}
		
		/// <summary>
		/// The string is parsed to its document element, and the node overload does the rest.
		/// </summary>
		public static ResourceIdCollection ObjectFromXml(ResourceIdCollection resourceIds, String xml) {
			return ObjectFromXml(resourceIds, SchedulerXmlUnsafeReader.GetDocumentElement(xml));
		}
		public static ResourceIdCollection ObjectFromXml(ResourceIdCollection resourceIds, XmlNode root) {
			// A new helper bound to the target collection runs FromXmlNode, and the object it
			// returns is cast back to ResourceIdCollection.
			return (ResourceIdCollection)new AppointmentResourceIdCollectionXmlPersistenceHelper(resourceIds).FromXmlNode(root);
		}
		protected override ObjectCollectionXmlLoader CreateObjectCollectionXmlLoader(XmlNode root) {
			return new AppointmentResourceIdCollectionXmlLoader(root, resourceIds);
		}
		protected override IXmlContextItem CreateXmlContextItem(object obj) {
			return new AppointmentResourceIdContextElement(obj);
		}
    }
}
