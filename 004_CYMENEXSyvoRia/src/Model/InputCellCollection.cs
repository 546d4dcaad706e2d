/*
 * Keeps a document's InputCell list so removals can be undone and saved with the history. RemoveAt
 * checks the index, then wraps the removal in a nested history item, adds it to the document
 * history and executes it. The history item removes and reinserts the cell, and writes or reads it
 * by object id when history is serialized. DeserializeItem resolves cells through that same id
 * table.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Serializer;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.SyvoRia.Model {
    [SuppressMessage("Microsoft.Design", "CA1034")]
    public class InputCellCollection : UndoableCollection<InputCell> {
        public InputCellCollection(DocumentModel model) : base(model){
		}
        public override void RemoveAt(int index) {
            // An empty collection is rejected up front, since the range 0 to Count - 1 would
            // become 0 to -1; with Count 3, only indexes 0, 1 and 2 pass.
            if (Count == 0)
                throw new ArgumentOutOfRangeException(null, "index value out of range");
            ValueChecker.CheckValue(index, 0, Count - 1, "index");
            // The item is added to the history before Execute, so the removal is recorded as one
            // undoable step.
            InputCellCollectionRemoveAtHistoryItem item = new InputCellCollectionRemoveAtHistoryItem(DocumentModel, this, index);
            DocumentModel.History.Add(item);
            item.Execute();
        }
        public override InputCell DeserializeItem(IHistoryReader reader) {
            // A cell is stored as an object id; if the id does not resolve to an InputCell, the
            // result is null.
            int itemId = reader.ReadInt32();
            return reader.GetObject(itemId) as InputCell;
        }

        [SuppressMessage("Microsoft.Design", "CA1034")]
        public class InputCellCollectionRemoveAtHistoryItem : HistoryItem {
            readonly InputCellCollection collection;
            readonly int index;
            InputCell item;
            public InputCellCollectionRemoveAtHistoryItem(IDocumentModel documentModel, InputCellCollection collection, int index)
                : base(documentModel.MainPart) {
                this.collection = collection;
                this.index = index;
            }
            protected override void UndoCore() {
                this.collection.InsertCore(index, item);
                // The reinserted cell is flagged as undone.
                item.Undone = true;
            }
            protected override void RedoCore() {
                // The cell is captured before removal so UndoCore can reinsert that same cell at
                // the same index.
                item = collection[index];
                this.collection.RemoveAtCore(index);
            }
            public override object GetTargetObject() {
                return collection;
            }
            public override void Register(IHistoryWriter writer, bool undone) {
                base.Register(writer, undone);
                // The removed cell is registered only in the non-undone state, so Write can look
                // up its id.
                if (!undone)
                    writer.RegisterObject(item);
            }
            public override void WriteObjects(IHistoryWriter writer, bool undone) {
                if (!undone)
                    writer.WriteObject(item);
            }
            public override void Write(IHistoryWriter writer) {
                base.Write(writer);
                writer.Write(index);
                // The cell is written by id, not by value, and Read resolves it through the
                // reader's object table.
                writer.Write(writer.GetObjectId(item));
            }
            public override void Read(IHistoryReader reader) {
                item = reader.GetObject(reader.ReadInt32()) as InputCell;
            }
        }
    }
}
