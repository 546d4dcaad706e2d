/*
 * Clears a page break collection on redo after copying its entries into SavedItems. On undo it
 * puts those entries back and empties SavedItems.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PageBreakClearHistoryItem : PageBreakCollectionHistoryItem
    {
        public PageBreakClearHistoryItem(PageBreakCollection collection)
            : base(collection)
        {
        }

        protected override void UndoCore()
        {
            Collection.InnerList.Clear();
            Collection.InnerList.AddRange(SavedItems);
            SavedItems.Clear();
        }

        protected override void RedoCore()
        {
            // Saving at redo time rather than in the constructor captures the entries as they are
            // when each redo runs.
            SavedItems.Clear();
            SavedItems.AddRange(Collection.InnerList);
            Collection.InnerList.Clear();
        }
    }
}
