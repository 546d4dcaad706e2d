/*
 * Copies a pivot table's style attributes into that table's PivotTableStyleInfo when the element
 * opens. The constructor captures the style info up front, so the pivot table must exist before
 * this destination is created. The handler table registers no handlers for child elements.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
#region #WordPivotTableStyleInfo
	public class PivotTableStyleInfoDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable= CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			return result;
		}
		readonly PivotTableStyleInfo styleInfo;
		public PivotTableStyleInfoDestination(SpreadsheetMLBaseImporter importer, PivotTable pivotTable)
			: base(importer) {
			// A null pivotTable throws here, because StyleInfo is read right away.
			this.styleInfo = pivotTable.StyleInfo;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Properties
		PivotTableStyleInfo StyleInfo { get { return styleInfo; } }
		#endregion
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			string name = this.Importer.GetWpSTXStringDecodeXmlChars(reader, "name");
			StyleInfo.StyleName = name;
			// One local variable is reused for every flag. False is passed as the default for the
			// two stripe flags, and true for the last-column and both header flags.
			bool showRowStripes = this.Importer.GetWpSTOnOffValue(reader, "showRowStripes", false);
			StyleInfo.ShowRowStripes = showRowStripes;
			showRowStripes = this.Importer.GetWpSTOnOffValue(reader, "showColStripes", false);
			StyleInfo.ShowColumnStripes = showRowStripes;
			showRowStripes = this.Importer.GetWpSTOnOffValue(reader, "showLastColumn", true);
			StyleInfo.ShowLastColumn = showRowStripes;
			showRowStripes = this.Importer.GetWpSTOnOffValue(reader, "showRowHeaders", true);
			StyleInfo.ShowRowHeaders = showRowStripes;
			showRowStripes = this.Importer.GetWpSTOnOffValue(reader, "showColHeaders", true);
			StyleInfo.ShowColumnHeaders = showRowStripes;
		}
	}
	#endregion
}
