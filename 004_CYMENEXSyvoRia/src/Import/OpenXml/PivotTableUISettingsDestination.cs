/*
 * Reads a pivotTableUISettings element and its activeTabTopLevelEntity children into the pivot
 * table's UI settings. When the element opens, its sourceDataName and relNeededHidden attributes
 * are copied. Each child is handed to a leaf destination that appends one entity to the same
 * settings object. The static handler table and GetThis work as in the other element destinations
 * here: the handler finds this instance on top of the importer's destination stack and passes its
 * pivot table on.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {

	public class PivotTableUISettingsDestination : CYMENEX.Office.ElementDestination<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> {

		private static CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> CreateElementHandlerTable()
		{
			CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> elementHandlerTable = new CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter>();
			elementHandlerTable.Add("activeTabTopLevelEntity", new CYMENEX.Office.ElementHandler<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter>(OnActiveTabTopLevelEntity));
			return elementHandlerTable;
		}

		public PivotTableUISettingsDestination(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.SyvoRia.Model.PivotTable pivotTable) : base(importer) {
			PivotTable = pivotTable;
		}
		protected override CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public CYMENEX.SyvoRia.Model.PivotTable PivotTable { get; }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// The base handling runs first; the attributes are read after it.
			base.ProcessElementOpen(reader);
			PivotTable.UISettings.SourceDataName = Importer.GetWpSTXString(reader, "sourceDataName");
			// An absent relNeededHidden attribute reads as false.
			PivotTable.UISettings.RelNeededHidden = Importer.GetWpSTOnOffValue(reader, "relNeededHidden", false);
		}

		/// <summary>
		/// The cast assumes this destination is on top of the stack when a child handler runs.
		/// </summary>
		private static PivotTableUISettingsDestination GetThis(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer)
		{
			return (PivotTableUISettingsDestination)((CYMENEX.Office.DestinationBasedImporter)importer).PeekDestination();
		}
		static readonly CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Each activeTabTopLevelEntity child gets its own leaf destination, so every entity is
		/// appended separately.
		/// </summary>
		private static CYMENEX.Office.Destination OnActiveTabTopLevelEntity(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			PivotTableUISettingsDestination destination = GetThis(importer);
			return new PivotTableActiveTabTopLevelEntityDestination(importer, destination.PivotTable);
		}
	}
}
