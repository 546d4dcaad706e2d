/*
 * Pivot cache field data kinds, numbered 0 to 3 without gaps.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsPivotCacheFieldDataType {
		GroupingRecord = 0,
		GroupingData = 1,
		SharedRecord = 2,
		CacheRecord = 3,
	}
}
