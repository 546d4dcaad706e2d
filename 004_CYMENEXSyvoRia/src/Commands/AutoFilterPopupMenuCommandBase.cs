/*
 * Base for popup-menu commands that rewrite one auto-filter column. It takes the filter info from
 * the active sheet or builds it from the active cell. Inside one document-model update it may
 * widen a sheet filter's range, clears the column, lets a subclass write new criteria from a view
 * model and re-applies the filter. The command is enabled only with no in-place editor active and
 * a writable sheet, and its protection check depends on auto-filters being unlocked.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
    public abstract class AutoFilterPopupMenuCommandBase : SpreadsheetMenuItemSimpleCommand {
        protected AutoFilterPopupMenuCommandBase(ISpreadsheetControl control)
            : base(control) {
        }
        protected AutoFilterStaticInfo Info {
            get {
                AutoFilterStaticInfo info = ActiveSheet.AutoFilterStaticInfo;
                // With no cached info, a new object is built and not stored, so each read of Info
                // may create another one.
                if (info == null)
                    info = new AutoFilterStaticInfo(Control.InnerControl.DocumentModel, ActiveSheet.Selection.ActiveCell);
                return info;
            }
        }
        protected AutoFilterColumn FilterColumn { get { return Info.FilterColumn; } }
        protected void ApplyChangesCore(object viewModel) {
            DocumentModel.BeginUpdate();
            try {
                AutoFilterStaticInfo info = Info;
                AutoFilterBase filter = info.Filter;
                AutoFilterColumn filterColumn = info.FilterColumn;
                // Widening comes before the criteria are rewritten, so ReApplyFilter evaluates the
                // enlarged range.
                ModifyFilterRange(filter, info.DataRange);
                filterColumn.Clear();
                ModifyFilter(viewModel, filterColumn);
                filter.ReApplyFilter();
                DocumentModel.ApplyChanges(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.RaiseContentChanged |
                    DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetAllLayout | DocumentModelChangeActions.RaiseModifiedChanged |
                    DocumentModelChangeActions.ResetCachedContentVersions | DocumentModelChangeActions.ResetCachedTransactionVersions);
            }
            finally {
                // Runs in finally so BeginUpdate stays balanced even if a step throws.
                DocumentModel.EndUpdate();
            }
        }
        void ModifyFilterRange(AutoFilterBase filter, CellRange dataRange) {
            SheetAutoFilter sheetFilter = filter as SheetAutoFilter;
            if (sheetFilter == null || !sheetFilter.AllowExpand)
                return;
            CellRange range = sheetFilter.Range;
            // The range is extended to the data's bottom-right corner only when the positions
            // differ and it isn't exactly one row taller, e.g. range height 11 over data height 10
            // stays unchanged.
            if (!range.EqualsPosition(dataRange) && range.Height != dataRange.Height + 1)
                sheetFilter.Range = new CellRange(range.Worksheet, range.TopLeft, dataRange.BottomRight);
        }
        /// <summary>
        /// The default does nothing, leaving the column cleared.
        /// </summary>
        protected virtual void ModifyFilter(object viewModel, AutoFilterColumn filterColumn) {
        }
        #region QueryUIState
        protected override void UpdateUIStateCore(ICommandUIState state) {
            this.ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive && ActiveSheet != null && !ActiveSheet.ReadOnly);
            ApplyActiveSheetProtection(state, Protection != null && !Protection.AutoFiltersLocked);
        }
        #endregion
    }
}
