/*
 * Undo/redo record for removing columns from a worksheet. Redo takes a run of Column objects out
 * of the list, shifts the indices of the columns from the recorded position by minus offsetCount,
 * and has the list create a last column carrying a format index taken from the right-edge column.
 * That format index is used only when the shift reaches past the maximum column index. Undo
 * removes that last column when the right edge was affected, shifts indices back and reinserts the
 * saved columns. Each direction adds a removed or inserted snapshot to the workbook's
 * affected-items repository.
 */
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.History;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetColumnRangeRemovedHistoryItem : SpreadsheetHistoryItem {
        readonly int position;
        readonly int innerCount;
        readonly int startIndex;
        readonly int offsetCount;
        readonly bool removeRange;
        List<Column> columns;

        public SpreadsheetColumnRangeRemovedHistoryItem(Worksheet worksheet, int position, int innerCount, int startIndex, int offsetCount, bool removeRange)
            : base(worksheet) {
            this.position = position;
            this.innerCount = innerCount;
            this.startIndex = startIndex;
            this.offsetCount = offsetCount;
            this.removeRange = removeRange;
        }

        protected override void RedoCore() {
            // True when startIndex + offsetCount is above IndicesChecker.MaxColumnIndex, meaning
            // the removed block reaches past the last column index the sheet allows.
            bool changeRightColumn = startIndex + offsetCount > IndicesChecker.MaxColumnIndex;

            // The format index is read before the list changes, since the removal and the shift
            // alter which column is last; -1 means there is no format to carry over.
            int index = changeRightColumn ? TryGetFormatIndexFromRightColumn() : -1;

            // With removeRange false, nothing is kept, and undo later passes a null list to
            // InsertRangeFromHistory.
            if (removeRange)
                columns = Worksheet.Columns.InnerList.GetRange(position, innerCount);
            else
                columns = null;
            Worksheet.Columns.RemoveRangeInner(position, innerCount);
            // offsetCount is passed negated here and positive in undo; the flag passed is the
            // inverse of changeRightColumn.
            Worksheet.Columns.OffsetColumnIndicesCore(position, startIndex, -offsetCount, !changeRightColumn);
            Worksheet.Columns.CreateLastColumnFromHistoryWithFormatting(offsetCount, index);
            // Redo reports a columns-removed snapshot and undo a columns-inserted one, both
            // carrying the sheet name, startIndex and offsetCount.
            Workbook.AffectedItemsRepository.Add(new ColumnsRemovedSnapshot(Worksheet.Name, startIndex, offsetCount));
        }

        protected override void UndoCore() {
            bool changeRightColumn = startIndex + offsetCount > IndicesChecker.MaxColumnIndex;

            // The right-edge column is removed before the indices are shifted back, so the redo
            // steps are reversed in reverse order.
            if (changeRightColumn)
                Worksheet.Columns.RemoveLastColumnFromHistory(offsetCount);
            // The start index for shifting back is startIndex - 1, except that it stays 0 when
            // startIndex is 0 and removeRange is false. For example, startIndex 5 gives 4, and
            // startIndex 0 with removeRange true gives -1.
            Worksheet.Columns.OffsetColumnIndicesCore(position, (startIndex == 0) && !removeRange ? startIndex : startIndex - 1, offsetCount, !changeRightColumn);
            Worksheet.Columns.InsertRangeFromHistory(position, columns);
            Workbook.AffectedItemsRepository.Add(new ColumnsInsertedSnapshot(Worksheet.Name, startIndex, offsetCount));
        }

        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            if (columns != null) {
                foreach (Column column in columns)
                    writer.RegisterObject(column);
            }
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if (!undone && (columns != null)) {
                foreach (Column column in columns)
                    writer.WriteObject(column);
            }
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(position);
            writer.Write(innerCount);
            writer.Write(startIndex);
            writer.Write(offsetCount);
            writer.Write(removeRange);
            writer.Write(columns != null);
            if (columns != null) {
                writer.Write(columns.Count);
                foreach (Column column in columns)
                    writer.Write(writer.GetObjectId(column));
            }
        }
        /// <summary>
        /// Rebuilds the saved list from object ids; a false flag leaves columns null.
        /// </summary>
        public override void Read(IHistoryReader reader) {
            bool isNotNull = reader.ReadBoolean();
            if (isNotNull) {
                columns = new List<Column>();
                int columnsCount = reader.ReadInt32();
                for (int i = 0; i < columnsCount; i++)
                    columns.Add(reader.GetObject(reader.ReadInt32()) as Column);
            }

        }
        /// <summary>
        /// Returns the last column's format index only when that column ends at the maximum column
        /// index and applies a style. Otherwise it returns -1, including when the list has no last
        /// column.
        /// </summary>
        int TryGetFormatIndexFromRightColumn() {
            Column lastColumn = Worksheet.Columns.Last;
            if (lastColumn != null && lastColumn.EndIndex == IndicesChecker.MaxColumnIndex && lastColumn.ApplyStyle)
                return lastColumn.FormatIndex;
            else
                return -1;
        }
    }
}
