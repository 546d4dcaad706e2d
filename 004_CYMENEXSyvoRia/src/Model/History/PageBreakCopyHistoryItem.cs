/*
 * Replaces a page break collection's entries with a fixed list of positions. Redo saves the
 * current entries and then loads the source list, and undo restores the saved entries and clears
 * them. WriteOptions stores the source count and positions ahead of the saved ones.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PageBreakCopyHistoryItem : PageBreakCollectionHistoryItem
    {
        readonly List<int> sourceItems;
        public PageBreakCopyHistoryItem(PageBreakCollection collection, List<int> source)
            : base(collection)
        {
            // Copied so that later changes to the caller's list do not change what redo loads.
            this.sourceItems = new List<int>(source);
        }

        protected override void UndoCore()
        {
            Collection.InnerList.Clear();
            Collection.InnerList.AddRange(SavedItems);
            SavedItems.Clear();
        }

        protected override void RedoCore()
        {
            SavedItems.Clear();
            SavedItems.AddRange(Collection.InnerList);
            Collection.InnerList.Clear();
            Collection.InnerList.AddRange(sourceItems);
        }

        protected override void WriteOptions(CYMENEX.Office.History.IHistoryWriter writer)
        {
            int count = sourceItems.Count;
            writer.Write(count);
            for (int i = 0; i < count; i++)
                writer.Write(sourceItems[i]);
        }
    }
}
