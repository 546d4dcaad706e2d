/*
 * Fills a caller-supplied ResourceIdCollection from the child elements of a ResourceIds XML
 * element. Each child is parsed through AppointmentResourceIdXmlPersistenceHelper and added only
 * when it yields a value.
 */
using System;
using CYMENEX.Data.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System.Xml;
using System.Collections;

namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentResourceIdCollectionXmlLoader : ObjectCollectionXmlLoader {
		ResourceIdCollection resourceIds;
		public AppointmentResourceIdCollectionXmlLoader(XmlNode root, ResourceIdCollection resourceIds) : base(root) {
			// The loader writes into this collection rather than creating one, so it must not be
			// null.
			Guard.ArgumentNotNull(resourceIds, "resourceIds");
			this.resourceIds = resourceIds;
		}
		protected override ICollection Collection {
			get { return resourceIds; }
		}
		protected override string XmlCollectionName {
			get { return "ResourceIds"; }
		}
		protected override object LoadObject(XmlNode root) {
			return AppointmentResourceIdXmlPersistenceHelper.ObjectFromXml(root);
		}
		#region AddObjectToCollection
		protected override void AddObjectToCollection(Object obj) {
			// Ids are added as loaded, skipping null from an unresolved type.
			if (obj != null)
				resourceIds.Add(obj);
		}
		#endregion
		#region ClearCollectionObjects
		/// <summary>
		/// This empties the caller's own collection, so any ids it held before are lost.
		/// </summary>
		protected override void ClearCollectionObjects() {
			resourceIds.Clear();
		}
		#endregion
	}
}
