/*
 * Pivot line orientation, either none, rows or columns, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsPivotLinesType {
		None = 0,
		Rows = 1,
		Columns = 2
	}
}
