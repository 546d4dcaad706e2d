/*
 * Scrolls the active sheet to a row and column taken from the request, and optionally selects that
 * cell and flags the selection as changed. The response merges the render helper's data with the
 * client-side processing function name. A static helper reads and writes that function name under
 * a single shared key, and can set a fixed empty-processing function name instead.
 */
using System.Collections;
using System.Collections.Specialized;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class ScrollToWebCommand : CustomCommandExecuteImplementationBase {
		protected const string CellPositionColumnParamName = "CellPositionColumn";
		protected const string CellPositionRowParamName = "CellPositionRow";
		protected const string SelectAfterScrollParamName = "SelectAfterScroll";
		public ScrollToWebCommand(WebSpreadsheetCommandContext context)
			: base(context) {
		}
		protected int CellPositionColumn { get { return int.Parse(RequestParams[CellPositionColumnParamName]); } }
		protected int CellPositionRow { get { return int.Parse(RequestParams[CellPositionRowParamName]); } }
		/// <summary>
		/// All three parameters are required; int.Parse and bool.Parse throw if any is missing or
		/// malformed.
		/// </summary>
		protected bool SelectAfterScroll { get { return bool.Parse(RequestParams[SelectAfterScrollParamName]); } }
		protected string CustomResultProcessingFunction {
			get {
				return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams);
			}
		}
		protected override bool CommandExecuteAllowed() {
			return this.IsDocumentEnabled();
		}
		protected override void CustomExecuteImplementation() {
			// ScrollTo takes row then column, while CellPosition below takes column then row.
			this.ActiveSheet.ScrollTo(CellPositionRow, CellPositionColumn);
			if (SelectAfterScroll) {
				this.ActiveSheet.Selection.SetSelection(new CellPosition(CellPositionColumn, CellPositionRow));
				this.RenderHelper.SelectionChangedOnCallback = true;
			}
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			Hashtable result = GetResponseJSONHashTable();
			// Render data is added to the same table before the function name is set, so the
			// function name entry is the one that remains.
			renderHelper.GetRenderHashtableResult(result);
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(result, this.CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(result);
		}
	}
	/// <summary>
	/// Reads and writes share one key, so a value from the request can be echoed into the response
	/// table unchanged.
	/// </summary>
	public static class SpreadSheetCustomResultProcessingFunctionHelper {
		const string keySpreadsheetCustomResultProcessingFunction = "CustomResultProcessingFunction";
		const string emptyResultFunction = "emptyProcessResponse";
		public static string GetCustomResultProcessingFunctionNameFromParams(NameValueCollection requestParams) {
			return requestParams[keySpreadsheetCustomResultProcessingFunction];
		}
		public static void SetCustomResultProcessingFunction(Hashtable result, string customResultProcessingFunction) {
			result[keySpreadsheetCustomResultProcessingFunction] = customResultProcessingFunction;
		}
		/// <summary>
		/// Overwrites any function name already stored in the table with the fixed empty-processing
		/// name.
		/// </summary>
		public static void SetEmptyResultProcessingFunction(Hashtable result) {
			result[keySpreadsheetCustomResultProcessingFunction] = emptyResultFunction;
		}
	}
}
