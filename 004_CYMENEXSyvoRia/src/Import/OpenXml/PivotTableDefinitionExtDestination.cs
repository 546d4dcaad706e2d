/*
 * Routes the children of a pivot table definition extension to their own destinations. A static
 * handler table maps pivotTableDefinition to a leaf destination that reads definition attributes,
 * and pivotTableUISettings to a destination that reads UI settings and their entities. Both
 * handlers find the current instance by peeking the importer's destination stack, then pass its
 * pivot table on. The same pivot table object is shared down the chain.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml {

	public class PivotTableDefinitionExtDestination : CYMENEX.Office.ElementDestination<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> {

		private readonly CYMENEX.SyvoRia.Model.PivotTable pivotTable;

		/// <summary>
		/// Builds the name-to-handler map once; elements with any other name have no entry here.
		/// </summary>
		private static CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> CreateElementHandlerTable()
		{
			CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> elementHandlerTable = new CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter>();
			elementHandlerTable.Add("pivotTableDefinition", new CYMENEX.Office.ElementHandler<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter>(OnPivotTableDefinition));
			elementHandlerTable.Add("pivotTableUISettings", new CYMENEX.Office.ElementHandler<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter>(OnPivotTableUISettings));
			return elementHandlerTable;
		}

		public PivotTableDefinitionExtDestination(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.SyvoRia.Model.PivotTable pivotTable)
			: base(importer)
		{
			this.pivotTable = pivotTable;
		}

		protected override CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public CYMENEX.SyvoRia.Model.PivotTable PivotTable
		{
			get { return pivotTable; }
		}

		/// <summary>
		/// Relies on this destination being on top of the importer's stack while its child handlers
		/// run; the cast fails if the importer is not a DestinationBasedImporter or another
		/// destination is on top.
		/// </summary>
		private static PivotTableDefinitionExtDestination GetThis(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer)
		{
			return (PivotTableDefinitionExtDestination)((CYMENEX.Office.DestinationBasedImporter)importer).PeekDestination();
		}
		private static CYMENEX.Office.Destination OnPivotTableDefinition(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			PivotTableDefinitionExtDestination destination = GetThis(importer);
			return new PivotTableDefinitionExtDestinationData(importer, destination.PivotTable);
		}
		/// <summary>
		/// Static and readonly, so every instance shares one table built when the type is
		/// initialized.
		/// </summary>
		static readonly CYMENEX.Office.ElementHandlerTable<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		private static CYMENEX.Office.Destination OnPivotTableUISettings(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			PivotTableDefinitionExtDestination destination = GetThis(importer);
			return new PivotTableUISettingsDestination(importer, destination.PivotTable);
		}
	}
}
