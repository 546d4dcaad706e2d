/*
 * Declares internal read-only context for the current cell: workbook, worksheet, indices, position
 * and key.
 */
namespace CYMENEX.SyvoRia.Model {
	internal interface ICurrentContextData {
		IModelWorkbook Workbook { get; }
		IWorksheet Worksheet { get; }
		int ColumnIndex { get; }
		int RowIndex { get; }
		CellPosition CurrentCellPosition { get; }
		CellKey CurrentCellKey { get; }
	}
}
