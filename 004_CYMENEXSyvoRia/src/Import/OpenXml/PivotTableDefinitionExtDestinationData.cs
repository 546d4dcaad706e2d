/*
 * Copies the attributes of a pivotTableDefinition extension element onto the pivot table: the
 * calculated-members-in-filters flag, the values-row flag and the two alternative text strings.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {

	public class PivotTableDefinitionExtDestinationData : CYMENEX.Office.LeafElementDestination<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> {

		public PivotTableDefinitionExtDestinationData(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.SyvoRia.Model.PivotTable pivotTable)
			: base(importer) {
			this.PivotTable = pivotTable;
		}
		public CYMENEX.SyvoRia.Model.PivotTable PivotTable { get; }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			PivotTable.SetCalculatedMembersInFilters(Importer.GetWpSTOnOffValue(reader, "calculatedMembersInFilters", false));
			// The file stores hideValuesRow, so it is negated: an absent attribute reads as false
			// and the values row is shown.
			PivotTable.SetShowValuesRow(!Importer.GetWpSTOnOffValue(reader, "hideValuesRow", false));
			PivotTable.AltText = Importer.ReadAttribute(reader, "altText");
			PivotTable.AltTextSummary = Importer.ReadAttribute(reader, "altTextSummary");
		}
	}
}
