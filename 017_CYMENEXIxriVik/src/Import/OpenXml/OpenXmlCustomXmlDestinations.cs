/*
 * Imports custom XML part properties. CustomXmlPropsDestination sends each datastoreItem element
 * to DatastoreItemCustomXmlDestination, which parses its itemID as a GUID and stores it on the
 * last custom XML part in the document model. That part must therefore already exist when its
 * properties are read.
 */
#region Using Directives

using CYMENEX.Office;
using System.Xml;
using CYMENEX.IxriVik.Model;
using System;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class CustomXmlDestination : TransparentDestination {
		public CustomXmlDestination(IDestinationImporter importer)
			: base(importer) {
		}
	}

	public class CustomXmlPropsDestination : ElementDestination {
		/// <summary>
		/// Built once and shared by every instance.
		/// </summary>
		private static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable(); 
		private static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("datastoreItem", new ElementHandler(DatastoreItemCustomXmlDestination));
			// The same handler is registered under both the bare and the "ds:"-prefixed name, so
			// either spelling of the element reaches it.
			result.Add("ds:datastoreItem", new ElementHandler(DatastoreItemCustomXmlDestination));
			return result;
		}
		public CustomXmlPropsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

		static Destination DatastoreItemCustomXmlDestination(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DatastoreItemCustomXmlDestination(importer);
		}
	}

	class DatastoreItemCustomXmlDestination : ElementDestination {

		public DatastoreItemCustomXmlDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The empty table means the children of a datastore item are not handled further.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return CYMENEX.IxriVik.Import.OpenXml.ElementHandlerTable.Empty; } }
		public override void ProcessElementOpen(XmlReader reader) {
			// Builds the attribute name with the element's own prefix: prefix "ds" gives
			// "ds:itemID", and no prefix gives "itemID".
			string prefix = string.IsNullOrEmpty(reader.Prefix) ? "" : reader.Prefix + ":";
			string itemGuidS = reader.GetAttribute(prefix + "itemID");
			Guid itemGuid;
			bool isGuidS = Guid.TryParse(itemGuidS, out itemGuid);
			// A missing or unparsable id, or an empty part list, changes nothing. Otherwise the
			// GUID is written in "B" format, wrapped in braces.
			if (isGuidS )
				if( DocumentModel.CustomXmlParts.Count > 0 )
					DocumentModel.CustomXmlParts[DocumentModel.CustomXmlParts.Count - 1].CustomXmlGuid = itemGuid.ToString("B");
		}
	}
}
