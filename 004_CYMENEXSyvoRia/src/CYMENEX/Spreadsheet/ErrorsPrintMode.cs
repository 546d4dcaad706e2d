/*
 * Print modes for error cells with explicit codes; Displayed, value 0, is the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum ErrorsPrintMode {
		Blank = 1,
		Dash = 2,
		Displayed = 0,
		NA = 3
	}
}
