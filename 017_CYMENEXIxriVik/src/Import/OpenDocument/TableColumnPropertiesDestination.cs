/*
 * Copies a table column's width and optimal-width flag from OpenDocument XML into a
 * TableColumnWidthInfo that the caller supplies, when the element opens.
 */
using CYMENEX.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenDocument;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region TableColumnPropertiesDestination
	public class TableColumnPropertiesDestination : LeafElementDestination {
		readonly TableColumnWidthInfo tableColumnWidth;
		public TableColumnPropertiesDestination(OpenDocumentTextImporter importer, TableColumnWidthInfo tableColumnWidth)
			: base(importer) {
			this.tableColumnWidth = tableColumnWidth;
		}
		public TableColumnWidthInfo TableColumnWidhts { get { return tableColumnWidth; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetStyleAttributeInfo(reader, "column-width");
			int width = GetIntegerDocumentValue(vi);
			// A converted width of 0 leaves the existing Width unchanged.
			if(width != 0)
				tableColumnWidth.Width = width;
			// This flag is always overwritten, and it becomes false when the attribute is absent.
			tableColumnWidth.UseOptimalColumnWidth = ImportHelper.GetStyleBoolAttribute(reader, "use-optimal-column-width", false);
		}
	}
	#endregion
}
