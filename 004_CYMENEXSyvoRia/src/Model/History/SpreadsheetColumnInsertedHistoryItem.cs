/*
 * Undo/redo record for inserting a Column object into a worksheet's column list at a list
 * position. Redo inserts and undo removes at that same position, and each then resets the column
 * index cache, since the change shifts later entries in the list. The column is registered for
 * writing, its full data is written only in the undone state, and it is referred to by id together
 * with the position.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SpreadsheetColumnInsertedHistoryItem : SpreadsheetHistoryItem {
        readonly Column column;
        readonly int position;

        public SpreadsheetColumnInsertedHistoryItem(Worksheet worksheet, Column column, int position)
            : base(worksheet) {
            this.column = column;
            this.position = position;
        }
        protected override void RedoCore() {
            // position is an index into the inner list of Column objects, not a worksheet column
            // number.
            Worksheet.Columns.InnerList.Insert(position, column);
            Worksheet.Columns.ResetTryGetColumnIndexCache();
        }
        protected override void UndoCore() {
            Worksheet.Columns.InnerList.RemoveAt(position);
            Worksheet.Columns.ResetTryGetColumnIndexCache();
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(column);
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if (undone)
                writer.WriteObject(column);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(writer.GetObjectId(column));
            writer.Write(position);
        }
    }
}
