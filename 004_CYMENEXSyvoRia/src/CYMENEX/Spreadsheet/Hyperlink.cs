/*
 * A cell hyperlink with its range and display text; SetUri takes the address, the external flag
 * and the display text together in one call.
 */
namespace CYMENEX.Spreadsheet {
	using System;
	using CYMENEX.Office.Ranges;
	using CYMENEX.Office.Services.Serialization;
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface Hyperlink : HyperlinkBase {
		CellRange Range { get; }
		string DisplayText { get; set; }
		void SetUri(string uri, bool isExternal, string displayText);
	}
}
