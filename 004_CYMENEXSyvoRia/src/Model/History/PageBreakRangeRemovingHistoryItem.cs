using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.History
{
    /// <summary>
    /// Deletes the breaks inside the range and moves the breaks after it back by the size of the
    /// range.
    /// </summary>
    public class PageBreakRangeRemovingHistoryItem : PageBreakRangeHistoryItem
    {
        public PageBreakRangeRemovingHistoryItem(PageBreakCollection collection, int start, int end)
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
            // For example, start 3 and end 5 give a count of 3, so a break at 8 moves to 5.
            int count = End - Start + 1;
            // The loop runs backwards so that a removal never changes the index of an entry still
            // to be checked.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i] >= Start && items[i] <= End)
                    items.RemoveAt(i);
                // After a removal the index is not checked again, as it may be past the end of the
                // list, or may point at an entry that was already moved.
                else if (items.Count > i && items[i] > End)
                    items[i] -= count;
            }
        }
    }
}
