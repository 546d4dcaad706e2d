/*
 * Inserts a hyperlink into the active range from values the client sends. The target address is
 * captured in the constructor. For internal links, CommandExecuteAllowed checks it as a cell
 * reference and rewrites it into normalized form. CreateCommandState then builds an
 * InsertHyperlinkCommand from that address and the other request values and passes it to the
 * spreadsheet command as its UI state value.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class InsertHyperLinkWebCommand : StandardCommandExecuteImplementationBase {
		protected const string HyperLinkDisplayTextParamName = "HyperLinkDisplayText";
		protected const string HyperLinkScreenTipParamName = "HyperLinkScreenTip";
		protected const string HyperLinkUrlAddressParamName = "HyperLinkUrlAddress";
		protected const string HyperLinkIsExternalParamName = "HyperLinkIsExternal";
		protected const string IsDrawingParamName = "IsDrawing";
		/// <summary>
		/// Holds the address that CreateCommandState uses. CommandExecuteAllowed may replace it
		/// with the normalized reference string.
		/// </summary>
		string targetUri;
		public InsertHyperLinkWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
				targetUri = HyperLinkUrlAddress;
		}
		protected string HyperLinkUrlAddress {
			get { return RequestParams[HyperLinkUrlAddressParamName]; }
		}
		protected string HyperLinkDisplayText {
			get { return RequestParams[HyperLinkDisplayTextParamName]; }
		}
		protected string HyperLinkScreenTip {
			get { return RequestParams[HyperLinkScreenTipParamName]; }
		}
		protected bool HyperLinkIsExternal {
			// bool.Parse throws unless the parameter is "True" or "False", ignoring case.
			get { return bool.Parse(RequestParams[HyperLinkIsExternalParamName]); }
		}
		protected bool IsDrawing {
			get { return bool.Parse(RequestParams[IsDrawingParamName]); }
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {			
			return InnerControl.CreateCommand(SpreadsheetCommandId.InsertHyperlink);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			var model= new InsertHyperlinkCommand(InnerControl.ErrorHandler, ActiveSheet, ActiveSheet.Selection.ActiveRange,
				targetUri, HyperLinkIsExternal, HyperLinkDisplayText, IsDrawing);
			model.TooltipText = HyperLinkScreenTip;
			return new DefaultValueBasedCommandUIState<IHyperlinkViewInfo> { Value = model };
		}
		protected override bool CommandExecuteAllowed() {
			if(!HyperLinkIsExternal) {
				// An internal link must resolve to a referable range in the context of the active
				// sheet's name.
				var parsedExpression = HyperlinkExpressionParser.ValidateCellRefExpression(InnerControl.DocumentModel.DataContext, InnerControl.DocumentModel.ActiveSheet.Name, targetUri, true);
				if(parsedExpression == null) {
					// An unresolvable reference reports HyperlinkRefersUnreferableRange through
					// the error handler, and execution is refused.
					InnerControl.ErrorHandler.HandleError(new ModelErrorInfo(ModelErrorType.HyperlinkRefersUnreferableRange));
					return false;
				}
				// Replaces the client's text with the expression rebuilt by the parser. External
				// addresses are left unchanged.
				targetUri = parsedExpression.BuildExpressionString(InnerControl.DocumentModel.DataContext);
			}
			return base.CommandExecuteAllowed();
		}
	}
}
