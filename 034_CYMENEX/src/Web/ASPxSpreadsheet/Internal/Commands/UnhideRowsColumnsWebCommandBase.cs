/*
 * Gives row and column unhide commands a shared way to target a hidden run chosen in the browser.
 * Before execution, it selects the hidden interval that starts at the request's "FirstHiddenIndex"
 * and may move the active range's top-left to (0, 0). After execution it puts the saved top-left
 * back. Subclasses pick rows or columns through WorksWithRows.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.Utils.Commands;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.Web.ASPxSpreadsheet.Internal;
    using CYMENEX.SyvoRia;
    public abstract class UnhideRowsColumnsWebCommandBase : StandardCommandExecuteImplementationBase {
        public UnhideRowsColumnsWebCommandBase(WebSpreadsheetCommandContext context): base(context) {
        }
        /// <summary>
        /// An absent or empty "FirstHiddenIndex" gives -1, which leaves the selection unchanged.
        /// </summary>
        protected int FirstHiddenRowOrColumnIndex { get { return !string.IsNullOrEmpty(RequestParams["FirstHiddenIndex"]) ? int.Parse(RequestParams["FirstHiddenIndex"]) : -1; } }
        protected abstract bool WorksWithRows { get; }
        /// <summary>
        /// The value stays InvalidValue unless the top-left is moved, so RestoreSelection runs only
        /// after a real change.
        /// </summary>
        CellPosition backupTopLeftCellPosition = CellPosition.InvalidValue;
        public CellPosition BackupTopLeftCellPosition { get { return this.backupTopLeftCellPosition; } }
        void ExpandSelectionIfRequired() {
            // The active range counts as touching the start when its top-left is at or before the
            // sheet's first visible row or column.
            bool expandRow = ActiveSheet.Selection.ActiveRange.TopLeft.Row <= ActiveSheet.WebRanges.FirstVisiblePosition.Row;
            bool expandColumn = ActiveSheet.Selection.ActiveRange.TopLeft.Column <= ActiveSheet.WebRanges.FirstVisiblePosition.Column;
            // In that case the top-left is saved and pulled to (0, 0), so the range also covers
            // hidden rows or columns before the first visible one.
            if((expandRow && WorksWithRows) || (expandColumn && !WorksWithRows)) {
                this.backupTopLeftCellPosition = ActiveSheet.Selection.ActiveRange.TopLeft;
                ActiveSheet.Selection.ActiveRange.TopLeft = new CellPosition(0, 0);
            }
        }
        void SelectHiddenRowsOrColumns() {
            if(FirstHiddenRowOrColumnIndex < 0) return;
            // The hidden run ends one before the next visible index. For example, if rows 3 to 5
            // are hidden and row 6 is visible, the interval is rows 3 to 5.
            int lastHidden = RenderHelper.GetNextVisibleIndex(FirstHiddenRowOrColumnIndex, !WorksWithRows) - 1;
            CellRange selectInterval;
            if(WorksWithRows)
                selectInterval = CellIntervalRange.CreateRowInterval(ActiveSheet, FirstHiddenRowOrColumnIndex, PositionType.Relative, lastHidden, PositionType.Relative);
            else
                selectInterval = CellIntervalRange.CreateColumnInterval(ActiveSheet, FirstHiddenRowOrColumnIndex, PositionType.Relative, lastHidden, PositionType.Relative);
            ActiveSheet.Selection.SetSelection(selectInterval, selectInterval.TopLeft, false);
        }
        void RestoreSelection() {
            if(!backupTopLeftCellPosition.IsValid) return;
            ActiveSheet.Selection.ActiveRange.TopLeft = this.backupTopLeftCellPosition;
        }
        /// <summary>
        /// The hidden interval must be selected before the expansion check, because that check
        /// reads the top-left of the newly set active range.
        /// </summary>
        protected override void OnBeforeCommandExecuted() {
            base.OnBeforeCommandExecuted();
            SelectHiddenRowsOrColumns();
            ExpandSelectionIfRequired();
        }
        protected override void OnAfterCommandExecuted() {
            base.OnAfterCommandExecuted();
            // The top-left is restored only after the command has run on the expanded range.
            RestoreSelection();
        }
    }
}
