/*
 * Reads a table row's height and keep-together setting from OpenDocument XML into a TableRowInfo
 * that the caller supplies, when the element opens.
 */
using CYMENEX.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenDocument;


namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region TableRowPropertiesDestination
	public class TableRowPropertiesDestination : LeafElementDestination {
		readonly TableRowInfo properties;
		public TableRowPropertiesDestination(OpenDocumentTextImporter importer, TableRowInfo properties)
			: base(importer) {
			this.properties = properties;
		}
		TableRowInfo TableRowProperties { get { return properties; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			ImportRowHeight(reader);
			ImportCantSplit(reader);
		}
		protected internal virtual void ImportRowHeight(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetStyleAttributeInfo(reader, "row-height");
			ValueInfo mi = ImportHelper.GetStyleAttributeInfo(reader, "min-row-height");
			HeightUnitInfo hiInfo = new HeightUnitInfo();
			// row-height takes precedence. min-row-height is read only when row-height is absent,
			// and with neither attribute the row's height stays unchanged.
			if (!vi.IsEmpty) {
				hiInfo.Value = GetIntegerDocumentValue(vi);
				// A zero value leaves Type as a new HeightUnitInfo has it. A nonzero row-height
				// becomes Exact and a nonzero min-row-height becomes Minimum.
				if(hiInfo.Value !=0)
					hiInfo.Type = CYMENEX.IxriVik.Model.HeightUnitType.Exact;
				TableRowProperties.Properties.Height.CopyFrom(hiInfo);
			}
			else if (!mi.IsEmpty) {
				hiInfo.Value = GetIntegerDocumentValue(mi);
				if (hiInfo.Value != 0)
					hiInfo.Type = CYMENEX.IxriVik.Model.HeightUnitType.Minimum;
				TableRowProperties.Properties.Height.CopyFrom(hiInfo);
			}
		
		}
		protected internal virtual void ImportCantSplit(System.Xml.XmlReader reader) {
			string value = ImportHelper.GetFoStringAttribute(reader, "keep-together");
			// Only "always" sets CantSplit; other values never reset it to false.
			if (!string.IsNullOrEmpty(value) && value == "always")
				TableRowProperties.Properties.CantSplit = true;
		}
	}
	#endregion
}
