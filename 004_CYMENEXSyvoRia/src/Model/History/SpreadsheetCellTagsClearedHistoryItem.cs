/*
 * Undo/redo record for clearing all cell tags on a worksheet. The constructor copies the tag
 * dictionary into parallel key and value lists, so later changes to the dictionary do not affect
 * what undo restores. Redo clears the cache and undo sets each saved tag back.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetCellTagsClearedHistoryItem : SpreadsheetHistoryItem {
        readonly List<CellPosition> keys;
        readonly List<object> values;

        public SpreadsheetCellTagsClearedHistoryItem(Worksheet sheet, Dictionary<CellPosition, object> cellTags)
            : base(sheet) {
            keys = new List<CellPosition>();
            values = new List<object>();
            keys.AddRange(cellTags.Keys);
            values.AddRange(cellTags.Values);
        }
        protected override void RedoCore() {
            Worksheet.CellTags.ClearCore();
        }
        protected override void UndoCore() {
            int count = keys.Count;
            for (int i = 0; i < count; i++)
                Worksheet.CellTags.SetValue(keys[i], values[i]);
        }
    }
}
