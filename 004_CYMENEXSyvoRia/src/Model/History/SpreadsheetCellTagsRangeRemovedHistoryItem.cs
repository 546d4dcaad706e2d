/*
 * Undo/redo record for removing all cell tags inside a range on a worksheet. Redo walks every
 * position in the range, saves each non-null tag with its position and removes it, then rebuilds
 * the cache's bounding ranges once at the end. Undo sets each saved tag back.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetCellTagsRangeRemovedHistoryItem : SpreadsheetHistoryItem {
        readonly List<CellPosition> keys;
        readonly List<object> values;
        readonly CellRange cellRange;

        public SpreadsheetCellTagsRangeRemovedHistoryItem(Worksheet sheet, CellRange cellRange)
            : base(sheet) {
            this.cellRange = cellRange;
            keys = new List<CellPosition>();
            values = new List<object>();
        }
        /// <summary>
        /// The lists are cleared first, so a redo that follows an undo holds only the tags removed
        /// by the latest pass.
        /// </summary>
        protected override void RedoCore() {
            keys.Clear();
            values.Clear();
            CellTagsCache cache = Worksheet.CellTags;
            foreach (CellPosition pos in cellRange.GetAllPositionsEnumerable()) {
                object tag = cache.GetValue(pos);
                // Positions without a tag are skipped, so a range with no tags leaves both lists
                // empty and undo does nothing.
                if (tag != null) {
                    keys.Add(pos);
                    values.Add(tag);
                    cache.RemoveValueCore(pos);
                }
            }
            cache.RecreateBoundingRanges();
        }
        protected override void UndoCore() {
            int count = keys.Count;
            for (int i = 0; i < count; i++)
                Worksheet.CellTags.SetValue(keys[i], values[i]);
        }
    }
}
