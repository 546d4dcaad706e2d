using CYMENEX.Dialogs.Core.Items;
using System;
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Owns its items: disposing it empties the set, then disposes what it held. Unlike
    /// ShellItemsCollection, it raises no event.
    /// </summary>
    internal sealed class ShellExtraItemsCollection<T> : HashSetItemsCollection<T>, IDisposable where T : ShellItem
    {
        private Boolean disposedValue = false; 

        public ShellExtraItemsCollection(IEqualityComparer<T> comparer) :base(comparer)
        {
        }

        private void DisposeCore(T[] items)
        {
            foreach (ShellItem item in items)
            {
                item.Dispose();
            }
        }

        public void Dispose()
        {
            if (!this.disposedValue)
            {
                T[] temp = this.GetItems();
                this.collection.Clear();

                this.DisposeCore(temp);

                this.disposedValue = true;
            }
        }
    }
}
