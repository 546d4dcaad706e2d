/*
 * Horizontal or vertical layout, with Horizontal, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum FormControlOrientation {
		Horizontal,
		Vertical
	}
}
