/*
 * Print preview bar button that opens page setup at the custom margins command. The base class
 * first asks the spreadsheet for CommandId, and CreateCommandExplicitly builds the command here
 * only when the spreadsheet returns none.
 */
#region Using Directives


using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;

#endregion
namespace CYMENEX.SyvoRia.Forms.Design {
	#region PrintPreviewShowCustomMargins
	[System.ComponentModel.DXToolboxItem(false)]
	public class PrintPreviewShowCustomMargins : PrintPreviewShowPageSetupBase {
		public PrintPreviewShowCustomMargins(SpreadsheetControl spreadsheet, string sheetName, IPageSetupFormProvider pageSetupFormProvider)
			: base(spreadsheet, sheetName, pageSetupFormProvider) {
		}
		protected internal override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.PrintPreviewPageSetupCustomMargins; } }
		protected internal override SpreadsheetCommand CreateCommandExplicitly() {
			return new PrintPreviewShowPageSetupCustomMarginsCommand((ISpreadsheetControl)Spreadsheet);
		}
	}
	#endregion
}
