/*
 * Pastes into the document from either client-sent data or the server buffer named by BufferId. It
 * overrides Execute, so the paste runs through SpreadsheetClipboardHelper and not a spreadsheet
 * command.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class PasteWebCommand : ClipBoardWebCommandBase {
		internal const string PasteJSONParamName = "PasteValue";
		internal const string HasClientClipboardDataParamName = "HasClientClipboardData";
		public PasteWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
				
		}
		protected string PasteValue {
			get { return RequestParams[PasteJSONParamName]; }
		}
		protected bool HasClientClipboardData {
			// bool.Parse throws unless the parameter is "True" or "False".
			get { return bool.Parse(RequestParams[HasClientClipboardDataParamName]); }
		}
		protected override bool CommandExecuteAllowed() {
			// Permission depends only on PasteAllowed.
			return InnerControl.Options.InnerBehavior.PasteAllowed;
		}
		/// <summary>
		/// Replaces the base flow completely. Nothing runs when PasteAllowed is false.
		/// </summary>
		public override void Execute() {
			if(CommandExecuteAllowed()) {
				SpreadsheetClipboardHelper clipboardHelper = new SpreadsheetClipboardHelper(InnerControl, PasteValue, BufferId, HasClientClipboardData);
				// Wrapping the paste in BeginUpdateFromUI and EndUpdateFromUI makes it one UI
				// update, and the finally block ends the update even if the paste throws.
				InnerControl.DocumentModel.BeginUpdateFromUI();
				try {
					clipboardHelper.ProcessPaste();
					// Set only after ProcessPaste returns without throwing.
					RenderHelper.SelectionChangedOnCallback = true;
				} finally {
					InnerControl.DocumentModel.EndUpdateFromUI();
				}
			}
		}
		/// <summary>
		/// Both factories return null, because this Execute never uses them.
		/// </summary>
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return null;
		}
	}
}
