/*
 * Routes the children of a pivot table definition's extension list during SpreadsheetML import,
 * handing each "ext" element to a PivotTableDefinitionExtDestination for the same pivot table. The
 * handler table is static and shared by all instances, so handlers recover the current instance
 * from the importer's destination stack.
 */
#pragma warning disable 1591

using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class PivotTableDefinitionExtListDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly PivotTable pivotTable;

		private static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> elementHandlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			elementHandlerTable.Add("ext", OnExt);
			return elementHandlerTable;
		}

		public PivotTableDefinitionExtListDestination(SpreadsheetMLBaseImporter importer, PivotTable pivotTable)
			: base(importer) {
			this.pivotTable = pivotTable;
		}

		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public PivotTable PivotTable { get { return pivotTable; } }
		#region Handlers

		static PivotTableDefinitionExtListDestination GetThis(SpreadsheetMLBaseImporter importer) {
			// The cast assumes the top destination is of this type; any other type throws
			// InvalidCastException.
			return (PivotTableDefinitionExtListDestination)importer.PeekDestination();
		}

		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			PivotTableDefinitionExtListDestination destination = GetThis(importer);
			// Each "ext" element gets its own new destination, all sharing one pivot table
			// reference.
			return new PivotTableDefinitionExtDestination(importer, destination.PivotTable);
		}

		#endregion
	}
}
