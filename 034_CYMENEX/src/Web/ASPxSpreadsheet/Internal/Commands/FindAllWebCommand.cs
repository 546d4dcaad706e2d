/*
 * Runs a "find all" search on the active sheet using options read from the request parameters, and
 * reports the matches as JSON. Execution itself does nothing; all the work happens in GetResult.
 * GetResult builds a FindReplaceViewModel from the parameters and collects every match into
 * FindResult records. It then rewinds the same match enumerator to locate the next match relative
 * to the active cell. The response is a table holding the result, plus the client-side processing
 * function name taken from the request.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
using SearchBy = CYMENEX.Spreadsheet.SearchBy;
using SearchIn = CYMENEX.Spreadsheet.SearchIn;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class FindAllWebCommand : CustomCommandExecuteImplementationBase {
		protected const string FindWhatParamName = "FindWhat";
		protected const string MatchCaseParamName = "MatchCase";
		protected const string MatchEntireCellContentParamName = "MatchEntireCellContent";
		protected const string SearchByParamName = "SearchBy";
		protected const string SearchInParamName = "LookIn";
		public FindAllWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected string FindWhat { get { return RequestParams[FindWhatParamName]; } }
		/// <summary>
		/// bool.Parse throws if the parameter is missing or is not "true" or "false"
		/// (case-insensitive), so the client must always send it.
		/// </summary>
		protected bool MatchCase { get { return bool.Parse(RequestParams[MatchCaseParamName]); } }
		protected bool MatchEntireCellContent { get { return bool.Parse(RequestParams[MatchEntireCellContentParamName]); } }
		/// <summary>
		/// Enum.Parse matches the parameter against the enum member names and throws if the value
		/// is missing or unknown.
		/// </summary>
		protected SearchBy FindBy { get { return (SearchBy)System.Enum.Parse(typeof(SearchBy), RequestParams[SearchByParamName]); } }
		protected SearchIn FindIn { get { return (SearchIn)System.Enum.Parse(typeof(SearchIn), RequestParams[SearchInParamName]); } }
		protected string CustomResultProcessingFunction {
			get {
				return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams);
			}
		}
		protected override void CustomExecuteImplementation() {
		}
		protected Hashtable GetFindAllAndNextResult() {
			FindReplaceViewModel viewModel = GetViewModel();
			// The view model is rebuilt from the request on each call, so no search state is kept
			// between callbacks.
			IEnumerator<ICell> match = SpreadsheetSearchHelper.FindAll(ActiveSheet, viewModel);
			List<FindResult> findAllList = new List<FindResult>();
			while (match.MoveNext()) {
				findAllList.Add(new FindResult(match.Current));
			}
			// Reset rewinds the enumerator, which the loop above used up, so the next-match search
			// can walk the matches again from the start.
			match.Reset();
			CellPosition findNext = SpreadsheetSearchHelper.TryFindNextInAllFound(match, ActiveSheet.Selection.ActiveCell, true);
			Hashtable result = new Hashtable();
			result.Add("findAllList", findAllList);
			// When no valid next position is found, the key is left out entirely rather than sent
			// with an invalid position.
			if (findNext.IsValid) {
				result.Add("findNextCellModelPosition", findNext);
			}
			return result;
		}
		protected FindReplaceViewModel GetViewModel() {
			return new FindReplaceViewModel(RenderHelper.WorkSession.WebSpreadsheetControl) {
				FindWhat = this.FindWhat,
				MatchCase = MatchCase,
				MatchEntireCellContents = this.MatchEntireCellContent,
				SearchBy = this.FindBy,
				SearchIn = this.FindIn
			};
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			Hashtable result = new Hashtable() { { "FindAllResult", GetFindAllAndNextResult() } };
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(result, this.CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(result);
		}
		/// <summary>
		/// A snapshot of one matching cell for serialization: its displayed text, its numeric
		/// column and row, and the string form of its position.
		/// </summary>
		public class FindResult {
			public FindResult(ICell cell) {
				DisplayText = cell.Text;
				ModelColumnIndex = cell.Position.Column;
				ModelRowIndex = cell.Position.Row;
				CellPosition = cell.Position.ToString();
			}
			public string DisplayText { get; private set; }
			public int ModelColumnIndex { get; private set; }
			public int ModelRowIndex { get; private set; }
			public string CellPosition { get; private set; }
		}
	}
}
