/*
 * Check states with Unchecked as 0, so a value that was never set reads as Unchecked.
 */
namespace CYMENEX.Spreadsheet {
	public enum FormControlCheckState {
		Checked = 1,
		Unchecked = 0,
		Indeterminate = 2
	}
}
