/*
 * Selects pattern or gradient fill, with Pattern, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum FillType {
		Pattern,
		Gradient,
	}
}
