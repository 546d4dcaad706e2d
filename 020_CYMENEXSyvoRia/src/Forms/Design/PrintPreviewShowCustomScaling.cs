/*
 * Print preview bar button that opens page setup at the custom scaling command. The base class
 * first asks the spreadsheet for CommandId, and CreateCommandExplicitly builds the command here
 * only when the spreadsheet returns none.
 */
#region Using Directives


using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;

#endregion
namespace CYMENEX.SyvoRia.Forms.Design {
	#region PrintPreviewShowCustomScaling
	[System.ComponentModel.DXToolboxItem(false)]
	public class PrintPreviewShowCustomScaling : PrintPreviewShowPageSetupBase {
		public PrintPreviewShowCustomScaling(SpreadsheetControl spreadsheet, string sheetName, IPageSetupFormProvider pageSetupFormProvider)
			: base(spreadsheet, sheetName, pageSetupFormProvider) {
		}
		protected internal override SpreadsheetCommandId CommandId { get { return SpreadsheetCommandId.PrintPreviewPageSetupCustomScaling; } }
		protected internal override SpreadsheetCommand CreateCommandExplicitly() {
			return new PrintPreviewShowPageSetupCustomScaling((ISpreadsheetControl)Spreadsheet);
		}
	}
	#endregion
}
