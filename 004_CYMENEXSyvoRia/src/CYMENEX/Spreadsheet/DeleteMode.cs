/*
 * Lists four delete modes: shift cells left or up, or remove the entire row or column.
 */
namespace CYMENEX.Spreadsheet {
	public enum DeleteMode {
		ShiftCellsLeft,
		ShiftCellsUp,
		EntireRow,
		EntireColumn,
	}
}
