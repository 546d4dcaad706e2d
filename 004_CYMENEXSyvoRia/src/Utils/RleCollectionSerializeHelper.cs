/*
 * Writes run-length collections to a history stream and reads them back, and records
 * single-element changes to an undoable run-length collection so they can be redone and undone.
 * Serialize writes a presence flag, then the length and contents only when the collection supports
 * serialization; Deserialize reads in the same order and returns null when the flag is false. The
 * history item captures the previous value during redo, so RedoCore must run before UndoCore.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Utils {
    internal static class RleCollectionSerializeHelper<T> {
        public static void Serialize(IRleCollection<T> collection, IHistoryWriter writer, IRleCollectionValueSerializer<T> serializer) {
            // A collection that does not implement ISerializableRleCollection is written as only a
            // false flag, with no length or contents.
            ISerializableRleCollection<T> collectionToSerializer = collection as ISerializableRleCollection<T>;
            writer.Write(collectionToSerializer != null);
            if (collectionToSerializer != null) {
                writer.Write(collection.Length);
                collectionToSerializer.Serialize(writer, serializer);
            }
        }
        public static IRleCollection<T> Deserialize(IHistoryReader reader, IRleCollectionValueSerializer<T> serializer) {
            bool hasSerializable = reader.ReadBoolean();
            if (!hasSerializable)
                return null;
            int length = reader.ReadInt32();
            // The new collection is first filled with default(T) at the stored length, and then
            // its contents are overwritten by Deserialize.
            IRleCollection<T> collection = new RleCollection<T>(length, default(T));
            ISerializableRleCollection<T> serializer1 = collection as ISerializableRleCollection<T>;
            serializer1.Deserialize(reader, serializer);
            return collection;
        }
    }
    internal class UndoableRleCollectionSetValueHistoryItem<T> : HistoryItem {
        UndoableRleCollection<T> collection;
        int index;
        T newValue;
        T oldValue;

        public UndoableRleCollectionSetValueHistoryItem(CYMENEX.Office.IDocumentModel documentModel, UndoableRleCollection<T> collection, int index, T value)
            : base(documentModel.MainPart) {
            this.collection = collection;
            this.newValue = value;
            this.index = index;
        }
        protected override void UndoCore() {
            collection.Implementation[index] = oldValue;
        }
        protected override void RedoCore() {
            // The old value is read at redo time, so undo restores whatever the element held just
            // before the latest redo.
            oldValue = collection.Implementation[index];
            collection.Implementation[index] = newValue;
        }
        public override object GetTargetObject() {
            return collection;
        }

        public override void Write(IHistoryWriter writer) {
            // The written order is base data, then index, then the new value, then the old value.
            base.Write(writer);
            writer.Write(index);
            collection.SerializeItem(writer, newValue);
            collection.SerializeItem(writer, oldValue);
        }
        public override void Read(IHistoryReader reader) {
            base.Read(reader);
            oldValue = collection.DeserializeItem(reader);
        }

    }
}
