/*
 * Selects which diagonal lines a cell border draws, with None, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum DiagonalBorderType {
		None,
		Up,
		Down,
		UpAndDown
	}
}
