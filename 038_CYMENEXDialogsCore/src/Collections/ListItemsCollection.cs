/*
 * Keeps items in insertion order in a list that allows duplicates, and raises change events
 * through a privately held delegate. Add and AddRange append and always raise an Add event. Remove
 * raises only when the item was found, and Clear raises a Reset only when the list held something.
 * RemoveItems raises one Remove event for the whole input array. Clear is virtual and
 * RaiseCollectionReset is protected, so derived types can extend clearing and still notify
 * subscribers.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal class ListItemsCollection<T>: IItemsCollection<T>
    {
        protected readonly List<T> collection;
        /// <summary>
        /// Backing delegate for CollectionChanged; the event's add and remove accessors combine
        /// handlers into it and take them out of it.
        /// </summary>
        private NotifyItemsCollectionChangedEventHandler<T> collectionChangeCore;

        public ListItemsCollection()
        {
            collection = new List<T>();
        }


        public event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged
        {
            add
            {
                collectionChangeCore += value;
            }
            remove
            {
                collectionChangeCore -= value;
            }
        }

        private void RaiseCollectionChanged(NotifyCollectionChangedAction action,  T item)
        {
            collectionChangeCore?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(action, item));
        }
        private void RaiseCollectionChanged(NotifyCollectionChangedAction action, T[] items)
        {
            collectionChangeCore?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(action, items));
        }

        protected void RaiseCollectionReset()
        {
            collectionChangeCore?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<T>(NotifyCollectionChangedAction.Reset));
        }

        public void Add(T item)
        {
            collection.Add(item);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Add, item);
        }

        public void AddRange(T[] items)
        {
            collection.AddRange(items);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Add, items);
        }

        public virtual void Clear()
        {
            // The count is read before clearing, so clearing an empty list raises no Reset event.
            bool raiseReset = collection.Count > 0;
            collection.Clear();
            if (raiseReset)
            {
                RaiseCollectionReset();
            }
        }

        public T[] GetItems()
        {
            return collection.ToArray();
        }

        public void Remove(T item)
        {
            // IndexOf uses the default equality comparer; an absent item returns early, so no
            // Remove event is raised for it.
            if (collection.IndexOf(item) == -1)
                return;
            collection.Remove(item);
            RaiseCollectionChanged(NotifyCollectionChangedAction.Remove, item);
        }

        public void RemoveItems(T[] items)
        {
            foreach (var item in items)
            {
                // List.Remove drops only the first matching occurrence for each entry, so a
                // duplicate held twice survives one listing.
                collection.Remove(item);
            }
            RaiseCollectionChanged(NotifyCollectionChangedAction.Remove, items);
        }

        public bool Contains(T item)
        {
            return collection.Contains(item);
        }
    }
}
