/*
 * Undo/redo record for removing a run of Column objects from a worksheet's column list. Redo
 * copies innerCount entries from the recorded position and removes them; undo inserts the saved
 * list back at the same position and drops the reference. The columns field is null while undone
 * and set after a redo, and that decides whether the columns are registered, written as objects
 * and listed by id.
 */
using CYMENEX.Office.History;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetColumnRangeClearedHistoryItem : SpreadsheetHistoryItem {
        readonly int position;
        readonly int innerCount;
        List<Column> columns;

        public SpreadsheetColumnRangeClearedHistoryItem(Worksheet worksheet, int position, int innerCount)
            : base(worksheet) {
            this.position = position;
            this.innerCount = innerCount;
        }
        /// <summary>
        /// GetRange copies the references into a new list, so the saved columns outlive
        /// RemoveRangeInner. For example, position 2 with innerCount 3 saves list entries 2, 3 and
        /// 4.
        /// </summary>
        protected override void RedoCore() {
            columns = Worksheet.Columns.InnerList.GetRange(position, innerCount);
            Worksheet.Columns.RemoveRangeInner(position, innerCount);
        }
        protected override void UndoCore() {
            Worksheet.Columns.InsertRangeFromHistory(position, columns);
            // After undo the field is null, so Register, WriteObjects and Write skip the columns
            // until the next redo.
            columns = null;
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
            // A flag comes before the count and the ids so the reader can tell whether any columns
            // were saved.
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
    }
}
