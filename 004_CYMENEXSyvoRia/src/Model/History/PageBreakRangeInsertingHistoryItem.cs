/*
 * Moves page breaks up when a band of positions is inserted, keeping the prior entries so undo can
 * put them back.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PageBreakRangeInsertingHistoryItem : PageBreakRangeHistoryItem
    {
        public PageBreakRangeInsertingHistoryItem(PageBreakCollection collection, int start, int end)
            : base(collection, start, end)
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
            List<int> items = Collection.InnerList;
            SavedItems.Clear();
            SavedItems.AddRange(items);
            // This is the band width. With start 4 and end 5 it is 2, so breaks [2, 4, 9] become
            // [2, 6, 11], and breaks below start stay where they are.
            int count = End - Start + 1;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i] >= Start)
                    items[i] += count;
            }
        }
    }
}
