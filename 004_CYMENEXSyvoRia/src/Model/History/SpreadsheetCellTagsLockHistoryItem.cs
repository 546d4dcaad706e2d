/*
 * Undo/redo record for locking or unlocking bounding-range updates in a worksheet's cell tag
 * cache. Redo performs the recorded action and undo performs the opposite one, so an item created
 * with isLock true is undone by an unlock.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetCellTagsLockHistoryItem : SpreadsheetHistoryItem {
        readonly bool isLock;

        public SpreadsheetCellTagsLockHistoryItem(Worksheet sheet, bool isLock)
            : base(sheet) {
            this.isLock = isLock;
        }
        protected override void RedoCore() {
            if (isLock)
                Worksheet.CellTags.LockUpdateBoundingRangeCore();
            else
                Worksheet.CellTags.UnlockUpdateBoundingRangeCore();
        }
        protected override void UndoCore() {
            if (isLock)
                Worksheet.CellTags.UnlockUpdateBoundingRangeCore();
            else
                Worksheet.CellTags.LockUpdateBoundingRangeCore();
        }
    }
}
