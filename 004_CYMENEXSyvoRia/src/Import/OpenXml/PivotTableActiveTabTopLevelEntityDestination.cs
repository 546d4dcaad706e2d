/*
 * Reads one activeTabTopLevelEntity element into a field-list entity and appends it to the pivot
 * table's UI settings. Each element read adds one more entry, so repeated elements are all kept in
 * document order.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {

	public class PivotTableActiveTabTopLevelEntityDestination : CYMENEX.Office.LeafElementDestination<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> {

		public PivotTableActiveTabTopLevelEntityDestination(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.SyvoRia.Model.PivotTable pivotTable)
			: base(importer) {
			this.PivotTable = pivotTable;
		}
		public CYMENEX.SyvoRia.Model.PivotTable PivotTable { get; }

		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string name = Importer.GetWpSTXString(reader, "name");
			// The integer is cast straight to the enum, so a missing type attribute gives the
			// member with value 0.
			CYMENEX.SyvoRia.Model.FieldListActiveTabTopLevelEntityType type = (CYMENEX.SyvoRia.Model.FieldListActiveTabTopLevelEntityType)Importer.GetIntegerValue(reader, "type", 0);

			CYMENEX.SyvoRia.Model.FieldListActiveTabTopLevelEntity entity = new CYMENEX.SyvoRia.Model.FieldListActiveTabTopLevelEntity(name, type);

			PivotTable.UISettings.Entities.Add(entity);
		}
	}
}
