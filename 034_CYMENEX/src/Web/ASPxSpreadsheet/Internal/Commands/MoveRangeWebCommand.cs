/*
 * Moves the selected range to a target range sent by the client, as a cut-and-paste. Read-only
 * sheets, and protected sheets with locked cells in either range, are left unchanged. The move
 * runs inside one model update, then selects the target and flags the selection change for the
 * client.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.CopyOperation;
using CYMENEX.SyvoRia.Web.Internal;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.Web.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class MoveRangeWebCommand : CustomCommandExecuteImplementationBase {		
		protected const string TargetRangeParamName = "Target";
		public MoveRangeWebCommand(WebSpreadsheetCommandContext context) : base(context) {
		}
		CellRange SourceRange { get { return ActiveSheet.Selection.ActiveRange; } }
		/// <summary>
		/// The target is parsed from the JSON parameter again on every access, so each use builds a
		/// new CellRange.
		/// </summary>
		CellRange TargetRange { get { return SpreadsheetRenderHelper.ConvertLTRBToCellRange(HtmlConvertor.FromJSON<System.Collections.ArrayList>(RequestParams[TargetRangeParamName]), ActiveSheet); } }
		
		protected override void CustomExecuteImplementation() {
			if(ActiveSheet.ReadOnly)
				return;
			// On a locked sheet, a move is refused if either the source or the target contains a
			// locked cell.
			if(ActiveSheet.Properties.Protection.SheetLocked) {
				if(SourceRange.ContainsLockedCells() || TargetRange.ContainsLockedCells())
					return;
			}
			RangeCopyOperation cutRangeOperation = new CutRangeOperation(new SourceTargetRangesForCopy(SourceRange, TargetRange));
			// Moving a range onto itself is a no-op.
			if(cutRangeOperation.RangesInfo.First.SourceAndTargetEquals)
				return;
			// An operation that fails validation is dropped before any model update begins.
			if(cutRangeOperation.Validate() == false)
				return;
			// BeginUpdate and EndUpdate in the finally block group the move, the reselection and
			// the clearing into one update, even if a step throws.
			Model.BeginUpdate();
			try {
				cutRangeOperation.Execute();
				// The selection moves to the target so the client shows the moved cells selected.
				ActiveSheet.Selection.SetSelection(TargetRange);
				RenderHelper.SelectionChangedOnCallback = true;
				if(cutRangeOperation.CutMode) {
					// In cut mode, the source area that still needs clearing is cleared after the
					// move. A null result means nothing is left to clear.
					CellRangeBase rangeToClearAfterCut = cutRangeOperation.TryGetRangeToClearAfterCut();
					if(rangeToClearAfterCut != null)
						ActiveSheet.ClearRangeAfterCut(rangeToClearAfterCut, InnerControl.ErrorHandler);
				}
			} finally {
				Model.EndUpdate();
			}
		}
	}
}
