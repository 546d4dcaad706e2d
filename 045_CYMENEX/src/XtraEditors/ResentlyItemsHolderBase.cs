/*
 * Maintains a most-recently-used list of at most MaxRecentlyUsedItemCount items (7 by default) and
 * mirrors it into the first slots of a collection that subclasses own. RememberRecentItem moves an
 * item to the head and trims the tail. UpdateItems then compares the result with the previous
 * state; if anything changed, it clears the old recent slots and reinserts the list between
 * BeginUpdate and EndUpdate. The abstract members are the only way this class touches the
 * subclass's storage.
 */
namespace CYMENEX.XtraEditors
{
    using System;
    using System.Collections;

    public abstract class ResentlyItemsHolderBase
    {
        private int maxRecentlyUsedItemCount = 7;
        private ArrayList recentItems = new ArrayList();

        protected ResentlyItemsHolderBase()
        {
        }

        private void AddRecentItems(int addCount)
        {
            for (int i = 0; i < addCount; i++)
            {
                this.InsertItem(i, this.recentItems[i]);
            }
        }

        protected abstract void BeginUpdate();
        protected abstract void ClearItems(int itemsCount);
        protected abstract bool EqualsAtIndex(int index, object item);
        protected abstract void EndUpdate();
        protected abstract void InsertItem(int index, object item);

        private bool NeedsUpdate(int oldRecentItemsCount)
        {
            // A changed count, or a list that was already full, always forces a rebuild, since a
            // full list can swap items without its count changing. Otherwise the entries are
            // compared position by position.
            if (oldRecentItemsCount != this.recentItems.Count || oldRecentItemsCount == this.MaxRecentlyUsedItemCount)
            {
                return true;
            }
            for (int i = 0; i < oldRecentItemsCount; i++)
            {
                if (!this.EqualsAtIndex(i, this.recentItems[i]))
                {
                    return true;
                }
            }
            return false;
        }

        public void RememberRecentItem(object item)
        {
            int count = this.recentItems.Count;
            // Remove drops the first equal entry, so a repeated item moves rather than duplicates;
            // for example, [A,B,C] with B remembered becomes [B,A,C].
            this.recentItems.Remove(item);
            this.recentItems.Insert(0, item);
            if (this.recentItems.Count > this.MaxRecentlyUsedItemCount)
            {
                // With 8 entries and a maximum of 7, this removes 1 entry starting at index 7.
                this.recentItems.RemoveRange(this.MaxRecentlyUsedItemCount, this.recentItems.Count - this.MaxRecentlyUsedItemCount);
            }
            this.UpdateItems(count);
        }

        internal void UpdateItems(int oldRecentItemsCount)
        {
            if (this.NeedsUpdate(oldRecentItemsCount))
            {
                this.BeginUpdate();
                // The old count is cleared so that exactly the previously inserted recent entries
                // are removed before the new list is inserted at indices 0 onward.
                this.ClearItems(oldRecentItemsCount);
                this.AddRecentItems(this.recentItems.Count);
                this.EndUpdate();
            }
        }

        public int Count =>
            this.recentItems.Count;

        internal ArrayList RecentItems =>
            this.recentItems;

        internal int MaxRecentlyUsedItemCount
        {
            get => 
                this.maxRecentlyUsedItemCount;
            set => 
                this.maxRecentlyUsedItemCount = value;
        }
    }
}
