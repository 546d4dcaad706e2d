/*
 * Undo/redo record for shifting the indices of worksheet columns, reported to the workbook as an
 * insertion on redo and as a removal on undo. Redo asks the column list to shift indices from a
 * list position, collecting the Column objects it reports into savedColumns and keeping the end
 * index it returns. Undo hands both back with the negated offset to reverse the shift. The saved
 * columns and the end index are written with the other fields so they can be read back.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetColumnsOffsetHistoryItem : SpreadsheetHistoryItem {
        readonly int positionFrom;
        readonly int offsetStartIndex;
        readonly int offset;
        readonly int columnIndex;
        /// <summary>
        /// Filled by RedoOffsetColumnIndices and handed back to UndoOffsetColumnIndices; it is
        /// cleared once undo has used it.
        /// </summary>
        readonly List<Column> savedColumns = new List<Column>();
        int savedEndIndex = 0;

        public SpreadsheetColumnsOffsetHistoryItem(Worksheet worksheet, int positionFrom, int offsetStartIndex, int offset, int columnIndex)
            : base(worksheet) {
            this.positionFrom = positionFrom;
            this.offsetStartIndex = offsetStartIndex;
            this.offset = offset;
            this.columnIndex = columnIndex;
        }
        protected override void RedoCore() {
            // When positionFrom is at or past the end of the column list, nothing is shifted and
            // the saved data is left as it was, but the snapshot is still added.
            if (positionFrom < Worksheet.Columns.InnerList.Count) {
                // Cleared before each redo so the list holds only what the latest shift reported.
                savedColumns.Clear();
                savedEndIndex = Worksheet.Columns.RedoOffsetColumnIndices(positionFrom, offsetStartIndex, offset, savedColumns);
            }
            Workbook.AffectedItemsRepository.Add(new ColumnsInsertedSnapshot(Sheet.Name, columnIndex, offset));
        }
        protected override void UndoCore() {
            if (positionFrom < Worksheet.Columns.InnerList.Count) {
                Worksheet.Columns.UndoOffsetColumnIndices(positionFrom, offsetStartIndex, -offset, savedColumns, savedEndIndex);
                // Once undo has consumed the saved columns, Register and WriteObjects find none
                // until the next redo.
                savedColumns.Clear();
            }
            Workbook.AffectedItemsRepository.Add(new ColumnsRemovedSnapshot(Sheet.Name, columnIndex, offset));
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            foreach (Column column in savedColumns)
                writer.RegisterObject(column);
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if (!undone) {
                foreach (Column column in savedColumns)
                    writer.WriteObject(column);
            }
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(positionFrom);
            writer.Write(offsetStartIndex);
            writer.Write(offset);
            writer.Write(columnIndex);
            writer.Write(savedColumns.Count);
            foreach (Column column in savedColumns)
                writer.Write(writer.GetObjectId(column));
            writer.Write(savedEndIndex);
        }
        /// <summary>
        /// Rebuilds savedColumns from object ids, then restores savedEndIndex.
        /// </summary>
        public override void Read(IHistoryReader reader) {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                savedColumns.Add(reader.GetObject(reader.ReadInt32()) as Column);
            savedEndIndex = reader.ReadInt32();
        }
    }
}
