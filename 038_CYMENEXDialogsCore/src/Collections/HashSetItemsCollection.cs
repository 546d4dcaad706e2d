/*
 * Keeps items in a set defined by the given equality comparer and raises CollectionChanged after
 * changes, carrying the action and the affected items. Single-item Add raises only when the item
 * was new, and Clear raises a Reset with no items. AddRange and RemoveItems update the set one
 * entry at a time and then raise a single event that carries the input array as given. GetItems
 * copies the set into a new array, so callers can enumerate it while the set changes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal class HashSetItemsCollection<T> : IItemsCollection<T>
    {
        protected readonly HashSet<T> collection;

        public HashSetItemsCollection(IEqualityComparer<T> comparer)
        {
            collection = new HashSet<T>(comparer);
        }

        public event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedAction action, T item)
        {
            CollectionChanged?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(action, item));
        }

        private void RaiseCollectionChanged(NotifyCollectionChangedAction action, T[] items)
        {
            CollectionChanged?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(action, items));
        }

        private void RaiseCollectionReset()
        {
            CollectionChanged?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset));
        }

        public void Add(T item)
        {
            // HashSet.Add returns false when the comparer finds an equal item already held, so a
            // duplicate add changes nothing and raises no event.
            if (collection.Add(item))
            {
                RaiseCollectionChanged(NotifyCollectionChangedAction.Add, item);
            }
        }

        public void Remove(T item)
        {
            collection.Remove(item);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Remove, item);
        }

        public void Clear()
        {
            collection.Clear();
            RaiseCollectionReset();
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
            // One Add event covers the whole batch; its item list is the input array, including
            // any entries the set already held.
            RaiseCollectionChanged(NotifyCollectionChangedAction.Add, items);
        }

        public T[] GetItems()
        {
            return collection.ToArray();
        }

        public bool Contains(T item)
        {
            return collection.Contains(item);
        }

        public void RemoveItems(T[] items)
        {
            foreach (var item in items)
            {
                collection.Remove(item);
            }
            // One Remove event covers the whole batch, listing every entry of the input array.
            RaiseCollectionChanged(NotifyCollectionChangedAction.Remove, items);
        }
    }
}
