/*
 * Comparison operators numbered 0 to 6; XlsPivotDataComparisonOperation gives the same comparisons
 * the same numbers, so casts between the two keep their meaning.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsFilterComparisonOperator {  // pivot tables equivalent of dvopcmpNotUsed/dvopcmxxx
		NotUsed = 0x0,
		LessThan = 0x1,
		Equal = 0x2,
		LessThanOrEqual = 0x3,
		GreaterThan = 0x4,
		NotEqual = 0x5,
		GreaterThanOrEqual = 0x6
	}
}
