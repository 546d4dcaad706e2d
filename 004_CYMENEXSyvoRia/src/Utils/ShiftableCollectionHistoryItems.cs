/*
 * Undo-history items for shifting a block of indexed items within an
 * UndoableShiftableCollectionIndexedAccess. The shift-down item just calls ShiftDownCore on redo
 * and ShiftUpCore on undo. The shift-up item also saves the items in the shifted range before redo
 * shifts them away. On undo it shifts back down and puts each saved item back at its RowIndex.
 * Both write their index and count to the history writer, and the shift-up item also writes the
 * saved items.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils {
    #region ShiftableCollectionIndexedAccessShiftDownHistoryItem<T>
    public class ShiftableCollectionIndexedAccessShiftDownHistoryItem<T> : Office.History.HistoryItem where T : CYMENEX.SyvoRia.Model.IIndexedObjectColumns {
        readonly UndoableShiftableCollectionIndexedAccess<T> collection;
        readonly int itemIndex;
        readonly int count;

        public ShiftableCollectionIndexedAccessShiftDownHistoryItem(Office.IDocumentModel documentModel, int itemIndex, int count, UndoableShiftableCollectionIndexedAccess<T> collection)
            : base(documentModel.MainPart) {
            this.collection = collection;
            this.count = count;
            this.itemIndex = itemIndex;
        }
        protected override void RedoCore() {
            // Redo and undo are exact opposites with the same itemIndex and count, so no item
            // state is kept.
            collection.ShiftDownCore(itemIndex, count);
        }
        protected override void UndoCore() {
            collection.ShiftUpCore(itemIndex, count);
        }
        public override object GetTargetObject() {
            return collection;
        }
        public override void Write(Office.History.IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(itemIndex);
            writer.Write(count);
        }
    }
    #endregion

    #region ShiftableCollectionIndexedAccessShiftUpHistoryItem<T>
    public class ShiftableCollectionIndexedAccessShiftUpHistoryItem<T> : Office.History.HistoryItem where T : CYMENEX.SyvoRia.Model.IIndexedObjectColumns {
        readonly UndoableShiftableCollectionIndexedAccess<T> collection;
        readonly int itemIndex;
        readonly int count;
        /// <summary>
        /// Items that stood in the range when the shift was last redone; emptied again after undo.
        /// </summary>
        readonly List<T> removedItems;

        public ShiftableCollectionIndexedAccessShiftUpHistoryItem(Office.IDocumentModel documentModel, int itemIndex, int count, UndoableShiftableCollectionIndexedAccess<T> collection)
            : base(documentModel.MainPart) {
            this.collection = collection;
            this.count = count;
            this.itemIndex = itemIndex;
            this.removedItems = new List<T>();
        }
        protected override void RedoCore() {
            this.removedItems.Clear();
            // The range is inclusive: itemIndex 5 with count 3 captures the items at 5, 6 and 7.
            foreach (T item in collection.GetExistingItems(itemIndex, itemIndex + count - 1))
                this.removedItems.Add(item);
            // Items must be captured before ShiftUpCore, which removes them from the range.
            collection.ShiftUpCore(itemIndex, count);
        }
        protected override void UndoCore() {
            collection.ShiftDownCore(itemIndex, count);
            foreach (T item in removedItems)
                collection.SetItemCore(item.RowIndex, item);
            removedItems.Clear();
        }
        public override object GetTargetObject() {
            return collection;
        }
        public override void Register(Office.History.IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            foreach (T obj in removedItems) {
                writer.RegisterObject(obj);
            }
        }
        public override void WriteObjects(Office.History.IHistoryWriter writer, bool undone) {
            // After undo the saved items are back in the collection and the list has been cleared,
            // so only the done state has objects to write.
            if (!undone) {
                foreach (T obj in removedItems) {
                    writer.WriteObject(obj);
                }
            }
        }
        public override void Write(Office.History.IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(itemIndex);
            writer.Write(count);
            writer.Write(removedItems.Count);
            // Items are stored through the collection's own SerializeItem so Read can rebuild them
            // with DeserializeItem.
            foreach (T item in removedItems)
                collection.SerializeItem(writer, item);
        }
        public override void Read(Office.History.IHistoryReader reader) {
            base.Read(reader);
            this.removedItems.Clear();
            // This local is the number of stored items and hides the count field.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                this.removedItems.Add(collection.DeserializeItem(reader));
        }
    }
    #endregion
}
