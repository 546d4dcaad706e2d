/*
 * Arrowhead styles for BIFF5 lines, stored as values 0 through 4 with None at 0.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum BIFF5ArowheadStyle {
		None = 0,
		Open = 1,
		Filled = 2,
		DoubleEndedOpen = 3,
		DoubleEndedFilled = 4
	}
}
