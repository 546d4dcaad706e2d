/*
 * Chooses whether a defined name belongs to the workbook, which is the default, or to a worksheet.
 */
namespace CYMENEX.Spreadsheet {
	public enum DefinedNameScope {
		Workbook,
		Worksheet
	}
}
