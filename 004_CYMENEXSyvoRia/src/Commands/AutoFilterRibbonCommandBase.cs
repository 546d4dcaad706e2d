/*
 * Ribbon commands that change the active sheet's auto filter share one flow. ExecuteCore fetches
 * the filter through a DataSortOrFilterAccessor built on the control's document model, lets the
 * subclass change it in ModifyFilter, then requests redraw, layout resets and change notifications
 * inside one BeginUpdate/EndUpdate batch. The base UI state turns on only when editing is allowed,
 * sheet protection leaves auto filters unlocked, and the filter is on with a non-default sort or
 * at least one filtered column. FilterClearCommand supplies the ribbon identity and clears the
 * filter.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
    public abstract class AutoFilterRibbonCommandBase : SpreadsheetMenuItemSimpleCommand {
        readonly DataSortOrFilterAccessor accessor;
        protected AutoFilterRibbonCommandBase(ISpreadsheetControl control)
            : base(control) {
            this.accessor = new DataSortOrFilterAccessor(control.InnerControl.DocumentModel);
        }
        protected DataSortOrFilterAccessor Accessor { get { return accessor; } }
        protected internal override void ExecuteCore() {
            DocumentModel.BeginUpdate();
            try {
                AutoFilterBase filter = accessor.GetFilter();
                ModifyFilter(filter);
                // Applied inside the batch so the redraw, layout resets, content and modified
                // events and cached version resets all reflect the filter as ModifyFilter left it.
                DocumentModel.ApplyChanges(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.RaiseContentChanged | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetAllLayout | DocumentModelChangeActions.RaiseModifiedChanged | DocumentModelChangeActions.ResetCachedContentVersions | DocumentModelChangeActions.ResetCachedTransactionVersions);
            } finally {
                // Runs even if GetFilter or ModifyFilter throws, so every BeginUpdate is matched
                // and the model is not left in update mode.
                DocumentModel.EndUpdate();
            }
        }
        /// <summary>
        /// Called inside the update batch with the filter just returned by the accessor;
        /// implementations change that object in place.
        /// </summary>
        protected abstract void ModifyFilter(AutoFilterBase filter);
        protected override void UpdateUIStateCore(ICommandUIState state) {
            // Editing is refused while an in-place cell editor is open, when there is no active
            // sheet, or when the sheet is read-only.
            ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsAnyInplaceEditorActive && ActiveSheet != null && !ActiveSheet.ReadOnly);
            // A sheet with no protection object also counts as refused here, since the condition
            // needs Protection to be non-null.
            ApplyActiveSheetProtection(state, Protection != null && !Protection.AutoFiltersLocked);
            UpdateState(state);
        }
        protected virtual void UpdateState(ICommandUIState state) {
            // Only narrows the state: a command already disabled by the checks above stays
            // disabled, and an enabled one stays enabled only when there is a sort or filter to
            // act on.
            if (state.Enabled)
                state.Enabled = IsSortedOrFiltered();
        }
        /// <summary>
        /// True when the filter is enabled and either its sort state is not the default or any
        /// column has a filter; an enabled filter with default sort and no filtered column gives
        /// false.
        /// </summary>
        bool IsSortedOrFiltered() {
            if (ActiveSheet == null)
                return false;
            AutoFilterBase filter = accessor.GetFilter();
            if (!filter.Enabled)
                return false;
            if (!filter.SortState.IsDefault)
                return true;
            foreach (AutoFilterColumn column in filter.FilterColumns)
                if (column.HasFilter)
                    return true;
            return false;
        }
    }
    /// <summary>
    /// Its enabled state comes entirely from the base class checks.
    /// </summary>
    public class FilterClearCommand : AutoFilterRibbonCommandBase {
        public FilterClearCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.DataFilterClear; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterClear; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_DataFilterClearDescription; } }
        public override string ImageName { get { return "ClearFilter"; } }
        protected override void ModifyFilter(AutoFilterBase filter) {
            filter.ClearFilter();
        }
    }
}
