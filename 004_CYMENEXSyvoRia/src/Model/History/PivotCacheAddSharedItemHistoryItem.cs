/*
 * Appends a value to a pivot cache's shared items on redo and removes the collection's last entry
 * on undo, so undo relies on the appended value still being last. Register makes the item known to
 * the writer, WriteObjects writes it only when the step is undone, and Write stores its object id.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotCacheAddSharedItemHistoryItem : SpreadsheetHistoryItem
    {
        readonly PivotCacheSharedItemsCollection sharedItems;
        readonly IPivotCacheRecordValue item;

        public PivotCacheAddSharedItemHistoryItem(IDocumentModel documentModel, PivotCacheSharedItemsCollection sharedItems, IPivotCacheRecordValue item)
            : base(documentModel.MainPart)
        {
            this.sharedItems = sharedItems;
            this.item = item;
        }

        public PivotCacheSharedItemsCollection SharedItems { get { return sharedItems; } }
        public IPivotCacheRecordValue Item { get { return item; } }

        protected override void UndoCore()
        {
            // Removes by position rather than by value: with four items, index 3 is removed
            // whatever it holds.
            sharedItems.RemoveAt(sharedItems.Count - 1);
        }

        protected override void RedoCore()
        {
            sharedItems.Add(item);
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
            // Written only when undone, the opposite of the remove step, which writes its item
            // when not undone.
            if (undone)
                writer.WriteObject(this.item);
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.Write(writer.GetObjectId(item));
        }
    }
}
