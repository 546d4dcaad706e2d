/*
 * Pivot data comparison kinds; only 0, 4, 6, 12 and 14 have names.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsPivotDataComparisonType
	public enum XlsPivotDataComparisonType {
		None = 0x0,
		Numeric = 0x4,
		String = 0x6,
		SpaceCharacters = 0xc,
		NonSpaceCharacters = 0xe
	}
	#endregion
}
