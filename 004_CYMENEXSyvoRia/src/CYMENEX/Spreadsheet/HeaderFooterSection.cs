/*
 * The left, center or right part of a header or footer.
 */
namespace CYMENEX.Spreadsheet {
	public enum HeaderFooterSection {
		Left,
		Center,
		Right
	}
}
