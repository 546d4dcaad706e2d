/*
 * Formatting owners as bits 1, 2, 4 and 8; All combines them into 15.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public enum FormattingOwnerType {
		None = 0,
		ConditionalFormatting = 1 << 0,
		Table = 1 << 1,
		PivotTable = 1 << 2,
		Column = 1 << 3,
		All = ConditionalFormatting | Table | PivotTable | Column
	}
}
