/*
 * Undo and redo records that add or remove header/footer pictures in an HFPictureCollection. The
 * collection is addressed by picture Type. Adding a picture whose Type is already present first
 * removes the existing one and remembers it, so undo can restore it. For saving, each item
 * registers its picture objects and writes the body of the picture that is out of the collection
 * in its current state.
 */
#region Using Directives

using CYMENEX.Office;
using CYMENEX.Office.History;

#endregion

namespace CYMENEX.SyvoRia.Model.History {

    #region HFPictureCollectionAddHistoryItem

    public class HFPictureCollectionAddHistoryItem : HistoryItem {
        readonly HFPictureCollection collection;
        readonly HFPicture newItem;
        /// <summary>
        /// The picture that redo displaced. It stays null when the collection held no picture of
        /// that Type.
        /// </summary>
        HFPicture oldItem;
        public HFPictureCollectionAddHistoryItem(IDocumentModel documentModel, HFPictureCollection collection, HFPicture newItem)
            : base(documentModel.MainPart) {
            this.collection = collection;
            this.newItem = newItem;
        }
        /// <summary>
        /// Removing by newItem.Type and then re-adding oldItem restores the collection exactly as
        /// it was before redo.
        /// </summary>
        protected override void UndoCore() {
            collection.RemoveCore(newItem.Type);
            if(oldItem != null)
                collection.AddCore(oldItem);
        }
        protected override void RedoCore() {
            // Replacing is done as remove plus add, so one picture per Type remains after redo.
            HFPicture pictureInfo = collection[newItem.Type];
            if(pictureInfo != null) {
                oldItem = pictureInfo;
                collection.RemoveCore(pictureInfo.Type);
            }
            collection.AddCore(newItem);
        }
        public override object GetTargetObject() {
            return collection;
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(newItem);
            writer.RegisterObject(oldItem);
        }
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            // Undone means newItem is out of the collection; otherwise the displaced oldItem is
            // out of the collection.
            writer.WriteObject(undone ? newItem : oldItem);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(writer.GetObjectId(newItem));
            writer.Write(writer.GetObjectId(oldItem));
        }
        public override void Read(IHistoryReader reader) {
            oldItem = reader.GetObject(reader.ReadInt32()) as HFPicture;
        }
    }
    #endregion

    #region HFPictureCollectionRemoveHistoryItem
    public class HFPictureCollectionRemoveHistoryItem : HistoryItem {
        readonly HFPictureCollection collection;
        readonly HFPicture item;
        public HFPictureCollectionRemoveHistoryItem(IDocumentModel documentModel, HFPictureCollection collection, HFPicture item)
            : base(documentModel.MainPart) {
            this.collection = collection;
            this.item = item;
        }
        protected override void UndoCore() {
            collection.AddCore(item);
        }
        protected override void RedoCore() {
            collection.RemoveCore(item.Type);
        }
        public override object GetTargetObject() {
            return collection;
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(item);
        }
        /// <summary>
        /// Only after redo is the item out of the collection, so its body is written only then.
        /// </summary>
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if(!undone)
                writer.WriteObject(item);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(writer.GetObjectId(item));
        }
    }
    #endregion
}
