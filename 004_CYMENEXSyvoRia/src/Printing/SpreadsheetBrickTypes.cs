/*
 * Holds string identifiers for the spreadsheet brick kinds: horizontal, vertical and diagonal
 * borders, rich text, number-format text and header/footer text, for use as constant keys.
 */
namespace CYMENEX.SyvoRia.Printing {
	public static class SpreadsheetBrickTypes {
		public const string HorizontalBorder = "SpreadsheetHorizontalBorder";
		public const string VerticalBorder = "SpreadsheetVerticalBorder";
		public const string DiagonalBorder = "SpreadsheetDiagonalBorder";
		public const string RichText = "SpreadsheetRichText";
		public const string NumberFormatText = "SpreadsheetNumberFormatText";
		public const string HeaderFooterText = "SpreadsheetHeaderFooterText";
	}
}
