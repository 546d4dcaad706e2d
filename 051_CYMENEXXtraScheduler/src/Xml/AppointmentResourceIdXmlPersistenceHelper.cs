/*
 * Writes one resource id as a ResourceId element and reads it back through
 * AppointmentResourceIdXmlLoader. The element's format depends on
 * SchedulerCompatibility.Base64XmlObjectSerialization.
 */
using System;
using System.Xml;
using CYMENEX.Data.Internal;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Internal;
using System.Collections.Concurrent;

namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentResourceIdXmlPersistenceHelper : XmlPersistenceHelper {
		object resourceId;
		public AppointmentResourceIdXmlPersistenceHelper(object resourceId) {
			this.resourceId = resourceId;
		}
		protected override IXmlContext GetXmlContext() {
			// Writing needs a non-null id, because GetType on null throws NullReferenceException.
			Type idType = resourceId.GetType();
			XmlContext context = new XmlContext("ResourceId");
			// With the flag off, the element gets a Type name plus a Value. With it on, only Value
			// is written, and the loader then reads it through its no-Type branch.
			if(!SchedulerCompatibility.Base64XmlObjectSerialization) {
				context.Attributes.Add(new StringContextAttribute("Type", idType.FullName, String.Empty));
				context.Attributes.Add(new ObjectContextAttribute("Value", resourceId, null));
			}
			else
				context.Attributes.Add(new SchedulerObjectContextAttribute("Value", resourceId, null));
			return context;
		}
		public override ObjectXmlLoader CreateObjectXmlLoader(XmlNode root) {
			return new AppointmentResourceIdXmlLoader(root);
		}
		public static object ObjectFromXml(String xml) {
			return ObjectFromXml(SchedulerXmlUnsafeReader.GetDocumentElement(xml));
		}
		public static object ObjectFromXml(XmlNode root) {
			// A null id is enough for reading, since only GetXmlContext uses the stored id.
			return new AppointmentResourceIdXmlPersistenceHelper(null).FromXmlNode(root);
		}
	}
}
