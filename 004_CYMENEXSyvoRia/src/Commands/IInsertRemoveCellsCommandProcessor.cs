/*
 * Supplies the range for a selection, that range's bounding row and column indices, and a sheet's
 * maximum row count.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
	#region IInsertRemoveCellsCommandProcessor
	public interface IInsertRemoveCellsCommandProcessor {
		CellRange GetRange(CellRangeBase selection);
		int TopRowIndex(CellRange range);
		int BottomRowIndex(CellRange range);
		int LeftColumnIndex(CellRange range);
		int RightColumnIndex(CellRange range);
		int MaxRowCount(Worksheet sheet);
	}
	#endregion
}
