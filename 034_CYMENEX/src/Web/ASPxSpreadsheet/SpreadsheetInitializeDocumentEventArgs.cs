/*
 * Event data holding the workbook given to InitializeDocument handlers, which can read but not
 * replace it.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.Web.ASPxSpreadsheet {
	#region SpreadsheetInitializeDocumentEventArgs class
	public class SpreadsheetInitializeDocumentEventArgs {
		public IWorkbook Document { get; private set; }
		public SpreadsheetInitializeDocumentEventArgs(IWorkbook document) {
			Document = document;
		}
	}
	#endregion
}
