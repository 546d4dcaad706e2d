/*
 * Defines two commands that clear the current selection: one removes everything from each selected
 * range, or deletes the selected drawings instead, and one removes only comments and notes. Both
 * build on ClearSelectedCellsCommand, overriding the per-range ModifyRange step and the UI-state
 * check that applies sheet protection. The clear-all command runs its own execution inside a UI
 * update and an affected-cells batch.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils.Commands;
namespace CYMENEX.SyvoRia.Commands {
	#region FormatClearAllCommand
	public class FormatClearAllCommand : ClearSelectedCellsCommand {
		public FormatClearAllCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearAll; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearAll; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearAllDescription; } }
		public override string ImageName { get { return "ClearAll"; } }
		protected internal override void ExecuteCore() {
			// The update and affected-cell recording opened here are closed in the finally block,
			// including on the early returns for drawings and errors.
			DocumentModel.BeginUpdateFromUI();
			DocumentModel.BeginStoreAffectedCells(AffectedItemsAction.Paste);
			try {
				SheetViewSelection selection = ActiveSheet.Selection;
				// When drawings are selected, only those drawings are removed and no cell range is
				// cleared.
				if (selection.IsDrawingSelected) {
					RemoveDrawings(selection);
					return;
				}
				bool hasError = CheckError();
				if (hasError)
					return;
				IList<CellRange> ranges = selection.SelectedRanges;
				foreach (CellRange range in ranges)
					ModifyRange(range);
			}
			finally {
				DocumentModel.EndUpdateFromUI();
				DocumentModel.EndStoreAffectedItems();
			}
		}
		void RemoveDrawings(SheetViewSelection selection) {
			if (selection.IsDefaultContainer) {
				ActiveSheet.RemoveDrawings(selection.SelectedDrawingIndexes, true);
			} else {
				GroupShape groupShape = selection.CurrentContainer as GroupShape;
				if (groupShape != null) {
					groupShape.RemoveDrawings(selection.SelectedDrawingIndexes, true);
					// If the group is still the current container after removal, the selection is
					// moved back out of it through RestoreDrawingContainer.
					if (selection.CurrentContainer == groupShape)
						selection.RestoreDrawingContainer();
				}
			}
		}
		protected internal override void ModifyRange(CellRange range) {
			try {
				ActiveSheet.ClearAll(range, ErrorHandler);
			}
			catch(Exception e) {
				// An exception from clearing one range is shown as a warning and swallowed, so the
				// loop in ExecuteCore goes on to the next range.
				Control.ShowWarningMessage(e.Message);
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = !InnerControl.IsInplaceEditorActive && IsContentEditable && ActiveSheet != null;
			if (ActiveSheet == null)
				return;
			SheetViewSelection selection = ActiveSheet.Selection;
			// Drawing selections pass an extra condition that objects are not locked; it is false
			// when Protection is null.
			if (selection.IsDrawingSelected)
				ApplyActiveSheetProtection(state, Protection != null && !Protection.ObjectsLocked);
			else
				ApplyActiveSheetProtection(state);
		}
	}
	#endregion
	#region FormatClearCommentsCommand
	public class FormatClearCommentsCommand : ClearSelectedCellsCommand {
		public FormatClearCommentsCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearComments; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearComments; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearCommentsDescription; } }
		protected internal override void ModifyRange(CellRange range) {
			ActiveSheet.ClearCommentsAndNotes(range);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			ApplyActiveSheetProtection(state);
		}
	}
	#endregion
}
