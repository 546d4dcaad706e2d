/*
 * Collects hierarchyUsage values: each element opened appends one integer to a collection the
 * caller owns, keeping document order.
 */
using System;

namespace CYMENEX.SyvoRia.Import.OpenXml {

	public class PivotTableHierarchyUsageDestination : CYMENEX.Office.LeafElementDestination<CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter> {

		private readonly CYMENEX.Office.UndoableCollection<System.Int32> array;
		public PivotTableHierarchyUsageDestination(CYMENEX.SyvoRia.Internal.SpreadsheetMLBaseImporter importer, CYMENEX.Office.UndoableCollection<System.Int32> array) :
			 base(importer) {
			this.array = array;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// AddCore appends the value read from this element to the shared collection passed in
			// the constructor.
			array.AddCore(Importer.GetWpSTIntegerValue(reader, "hierarchyUsage"));
		}
	}
}
