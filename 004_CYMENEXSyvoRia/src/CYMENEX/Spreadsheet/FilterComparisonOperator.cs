/*
 * Comparison operators for filters, numbered 1 to 6, with no zero member.
 */
namespace CYMENEX.Spreadsheet {
	public enum FilterComparisonOperator {
		LessThan = 1,
		Equal = 2,
		LessThanOrEqual = 3,
		GreaterThan = 4,
		NotEqual = 5,
		GreaterThanOrEqual = 6
	}
}
