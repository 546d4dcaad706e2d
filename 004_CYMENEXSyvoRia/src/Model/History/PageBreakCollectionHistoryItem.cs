/*
 * Base for page break history steps, holding the collection and a list of saved break positions
 * that subclasses fill on redo and read back on undo. Write stores the base data, then any
 * subclass options from WriteOptions, then the count and each saved position. Read appends that
 * many positions to the list.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public abstract class PageBreakCollectionHistoryItem : SpreadsheetHistoryItem
    {
        readonly PageBreakCollection collection;
        readonly List<int> savedItems;

        protected PageBreakCollectionHistoryItem(PageBreakCollection collection)
            : base(collection.Worksheet)
        {
            this.collection = collection;
            // The current count is used only as capacity, and the list starts empty.
            savedItems = new List<int>(collection.Count);
        }
        protected PageBreakCollection Collection { get { return collection; } }
        protected List<int> SavedItems { get { return savedItems; } }

        public override object GetTargetObject()
        {
            return collection;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            this.WriteOptions(writer);

            int count = savedItems.Count;
            writer.Write(count);
            for (int i = 0; i < count; i++)
                writer.Write(savedItems[i]);
        }

        /// <summary>
        /// Empty here. Subclasses override it to put their own fields between the base data and the
        /// saved positions.
        /// </summary>
        protected virtual void WriteOptions(IHistoryWriter writer)
        {
        }

        public override void Read(IHistoryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                savedItems.Add(reader.ReadInt32());
        }
    }
}
