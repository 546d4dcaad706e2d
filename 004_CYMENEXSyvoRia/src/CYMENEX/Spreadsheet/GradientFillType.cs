/*
 * Linear or path gradient, with Linear, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum GradientFillType {
		Linear,
		Path,
	}
}
