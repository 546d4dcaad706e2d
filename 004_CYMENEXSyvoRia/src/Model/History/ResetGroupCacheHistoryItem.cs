/*
 * Drops a worksheet's column or row group cache, or both, by setting it to null. Undo and redo do
 * the same thing, because the item only discards the cache and never restores it. A resetType
 * outside the three handled cases changes nothing.
 */
namespace CYMENEX.SyvoRia.Model.History {
    public class ResetGroupCacheHistoryItem : SpreadsheetHistoryItem {
        readonly ResetGroupCacheType resetType;
        public ResetGroupCacheHistoryItem(Worksheet sheet, ResetGroupCacheType resetType)
            : base(sheet) {
            this.resetType = resetType;
        }
        protected override void RedoCore() {
            ResetGroupCache();
        }
        protected override void UndoCore() {
            ResetGroupCache();
        }
        void ResetGroupCache() {
            switch(resetType) {
                case ResetGroupCacheType.Column:
                    Worksheet.ColumnGroupCache = null;
                    break;
                case ResetGroupCacheType.Row:
                    Worksheet.RowGroupCache = null;
                    break;
                case ResetGroupCacheType.Both:
                    Worksheet.ColumnGroupCache = null;
                    Worksheet.RowGroupCache = null;
                    break;
            }
        }
    }
}
