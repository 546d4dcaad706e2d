/*
 * Filter format kinds, with None at 0, then cell color, cell font and cell icon.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlFilterFormatType {
		None,
		CellColor,
		CellFont,
		CellIcon
	}
}
