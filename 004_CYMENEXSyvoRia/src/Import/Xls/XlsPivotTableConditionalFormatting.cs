/*
 * Pivot conditional formatting types and scopes, both starting at zero.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsPivotCondFmtType {
		None = 0,
		EntireRange = 1,
		EachRow = 2,
		EachColumn = 3
	}
	public enum XlsPivotCondFmtScope {
		Selection = 0,
		Data = 1,
		Field = 2
	}
}
