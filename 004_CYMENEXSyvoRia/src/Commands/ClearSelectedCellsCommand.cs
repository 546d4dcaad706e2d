/*
 * Provides a shared execute path for commands that act on each selected cell range: ExecuteCore
 * wraps a per-range ModifyRange call in one UI update batch, and CheckError lets subclasses
 * validate the selection first. CheckError rejects the selection when pivot tables block removal,
 * removes the pivot tables the selection touches, and then asks the bounded ranges whether each
 * range may change. The command is enabled when a sheet exists, no drawing is selected and the
 * in-place editor is closed.
 */
using System.Collections.Generic;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
	public abstract class ClearSelectedCellsCommand : SpreadsheetMenuItemSimpleCommand {
		protected ClearSelectedCellsCommand(ISpreadsheetControl control)
			: base(control) {
		}
		protected internal override void ExecuteCore() {
			// EndUpdateFromUI runs in finally, so the batch opened here is closed even if
			// ModifyRange throws.
			DocumentModel.BeginUpdateFromUI();
            try {
                IList<CellRange> selection = ActiveSheet.Selection.SelectedRanges;
                foreach (CellRange range in selection)
                    ModifyRange(range);
            }
            finally {
                DocumentModel.EndUpdateFromUI();
            }
        }
        protected internal abstract void ModifyRange(CYMENEX.SyvoRia.Model.CellRange range);
        protected internal virtual bool CheckError() {
            PivotTableCollection pivots = ActiveSheet.PivotTables;
            IList<CellRange> selectedRanges = ActiveSheet.Selection.SelectedRanges;
            IModelErrorInfo error = pivots.CanRangesRemove(selectedRanges, true, RemoveCellMode.ShiftCellsLeft);
            if (error != null) {
                ErrorHandler.HandleError(error);
                return true;
            } else {
                // This is reached only when CanRangesRemove reports no error. Each pivot table in
                // the selection is removed by its own command before the bounded-range check runs.
                foreach (PivotTable item in pivots.GetRangesItems(selectedRanges, true)) {
                    PivotTableRemoveCommand command = new PivotTableRemoveCommand(item);
                    command.Execute();
                }
                return CheckErrorsChangeBoundedRanges(selectedRanges);
            }
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null &&
                !ActiveSheet.Selection.IsDrawingSelected &&
                !InnerControl.IsInplaceEditorActive);
        }
        /// <summary>
        /// Stops at the first range whose change is refused, reports that error and returns true.
        /// An empty selection returns false.
        /// </summary>
        bool CheckErrorsChangeBoundedRanges(IList<CellRange> selectedRanges) {
            foreach (CellRange range in selectedRanges) {
                IModelErrorInfo error = ActiveSheet.BoundedRanges.CanRangeChange(range);
                if (error != null) {
                    ErrorHandler.HandleError(error);
                    return true;
                }
            }
            return false;
        }
    }
}
