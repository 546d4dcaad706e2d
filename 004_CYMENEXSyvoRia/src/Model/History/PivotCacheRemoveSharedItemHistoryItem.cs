/*
 * Removes the shared item at a fixed index of a pivot cache on redo, keeping the removed value so
 * undo can insert it back at that index. The item field stays null until redo runs or Read
 * resolves it from an object id. Register makes the item known to the writer, WriteObjects writes
 * it only when not undone, and Write stores the index and then the item's id.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotCacheRemoveSharedItemHistoryItem : SpreadsheetHistoryItem
    {
        readonly PivotCacheSharedItemsCollection sharedItems;
        readonly int index;
        IPivotCacheRecordValue item;

        public PivotCacheRemoveSharedItemHistoryItem(IDocumentModel documentModel, PivotCacheSharedItemsCollection sharedItems, int index)
            : base(documentModel.MainPart)
        {
            this.sharedItems = sharedItems;
            this.index = index;
        }

        public PivotCacheSharedItemsCollection SharedItems { get { return sharedItems; } }
        public IPivotCacheRecordValue Item { get { return item; } }

        protected override void UndoCore()
        {
            sharedItems.Insert(index, item);
        }

        protected override void RedoCore()
        {
            // Taken before RemoveAt so that undo has the value to put back.
            item = sharedItems[index];
            sharedItems.RemoveAt(index);
        }
        public override object GetTargetObject()
        {
            return sharedItems;
        }

        public override void Register(IHistoryWriter writer, bool undone)
        {
            base.Register(writer, undone);
            writer.RegisterObject(this.item);
        }

        public override void WriteObjects(IHistoryWriter writer, bool undone)
        {
            base.WriteObjects(writer, undone);
            if (!undone)
                writer.WriteObject(this.item);
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.Write(index);
            writer.Write(writer.GetObjectId(item));
        }

        public override void Read(IHistoryReader reader)
        {
            base.Read(reader);
            // The id is looked up in the reader's object table. A result that is not an
            // IPivotCacheRecordValue leaves item null through the as cast.
            item = reader.GetObject(reader.ReadInt32()) as IPivotCacheRecordValue;
        }
    }
}
