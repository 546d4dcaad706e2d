/*
 * Rewrites sheet definition indexes inside formulas through a lookup table of old to new index.
 * Indexes with no entry are kept unchanged.
 */
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class SheetDefinitionIndexChangedWalker : SheetDefinitionWalkerBase {
		readonly Dictionary<int, int> indexTable;
		public SheetDefinitionIndexChangedWalker(Dictionary<int, int> indexTable, WorkbookDataContext context)
			: base(context) {
			this.indexTable = indexTable;
		}
		protected override int ProcessSheetDefinition(int sheetDefinitionIndex) {
			int newIndex;
			// For example, with the table {3→5}, index 3 becomes 5 and index 4 stays 4.
			if (indexTable.TryGetValue(sheetDefinitionIndex, out newIndex))
				return newIndex;
			else
				return sheetDefinitionIndex;
		}
	}
}
