/*
 * Which theme font scheme a font follows, with None, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum FontSchemeStyles {
		None,
		Minor,
		Major,
	}
}
