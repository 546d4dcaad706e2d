/*
 * Pivot filter comparison, join and top-ten kinds; the XlsCondFmtTop10Type alias names
 * XlsPivotFilterTop10Type only within this file.
 */
using XlsCondFmtTop10Type = CYMENEX.SyvoRia.Import.Xls.XlsPivotFilterTop10Type;

namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsPivotDataComparisonOperation {
		None = 0x0,
		Less = 0x1,
		Equal = 0x2,
		LessOrEqual = 0x3,
		Greater = 0x4,
		NotEqual = 0x5,
		GreaterOrEqual = 0x6
	}
	public enum XlsPivotOperatorJoinType {
		None = 0x0,
		And = 0x1,
		Or = 0x2
	}
	public enum XlsPivotFilterTop10Type {
		None = 0x0,
		Count = 0x1,
		Percent = 0x2,
		Sum = 0x3
	}
}
