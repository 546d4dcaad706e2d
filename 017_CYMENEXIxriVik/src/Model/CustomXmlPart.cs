/*
 * Wraps a document's custom XML part and builds its datastore-item properties XML. The collection
 * removes parts by Equals, raising the removal notice first, and can refill itself with deep
 * copies of another collection's parts.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Office;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Model {
	#region CustomXmlPart
	public class CustomXmlPart : ModelCustomXmlPart<ICustomXmlPart>, ICustomXmlPart {
		public CustomXmlPart() {
		}
		public CustomXmlPart(XmlDocument document)
			: base(document) {
		}
		#region Properties
		/// <summary>
		/// Rebuilt on every read, with CustomXmlGuid inserted as the item ID attribute.
		/// </summary>
		public string Properties {
			get { return String.Format(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no""?><ds:datastoreItem ds:itemID=""{0}"" xmlns:ds=""http://schemas.openxmlformats.org/officeDocument/2006/customXml"">	<ds:schemaRefs> 		<ds:schemaRef ds:uri = ""http://schemas.microsoft.com/vsto/samples"" />	</ds:schemaRefs> </ds:datastoreItem>", CustomXmlGuid); }
		}
		#endregion
		#region Clone
		public CustomXmlPart Clone() {
			// XmlDocument.Clone copies the whole tree, so editing the copy leaves this part's
			// document untouched; the GUID is copied separately.
			CustomXmlPart result = new CustomXmlPart((XmlDocument)CustomXmlPartDocument.Clone());
			result.CustomXmlGuid = CustomXmlGuid;
			return result;
		}
		#endregion
	}
	#endregion
	#region CustomXmlPartCollection
	public class CustomXmlPartCollection : ModelCustomXmlPartCollection<CustomXmlPart> {
		#region Remove
		public override bool Remove(CustomXmlPart item) {
			for (int i = 0; i < Count; ++i) {
				CustomXmlPart customXmlPart = InnerList[i];
				if (item.Equals(customXmlPart)) {
					// The event fires while the part is still at index i, and only the first part
					// that matches by Equals is removed.
					RaiseCustomXmlPartRemoved(customXmlPart, i);
					RemoveAtCore(i);
					return true;
				}
			}
			return false;
		}
		#endregion
		#region CopyFrom
		public void CopyFrom(CustomXmlPartCollection other) {
			// Clears first, then adds a clone of each part of other, so the two collections share
			// no XML documents.
			Clear();
			for (int i = 0; i < other.Count; i++)
				Add(other[i].Clone());
		}
		#endregion
	}
	#endregion
}
