/*
 * Event data for changes to an items collection, made of an action and an optional read-only list
 * of the affected items.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CYMENEX.Dialogs.Core.Collections
{
    public class NotifyItemsCollectionChangedEventArgs<T> : EventArgs
    {
        public NotifyItemsCollectionChangedEventArgs(NotifyCollectionChangedAction action)
        {
            Action = action;
        }

        public NotifyItemsCollectionChangedEventArgs(NotifyCollectionChangedAction action, IReadOnlyList<T> items)
            :this(action)
        {
            Items = items;
        }

        /// <summary>
        /// A single item is wrapped in a one-element array, so handlers always read Items as a
        /// list; the action-only constructor leaves Items null, as the Reset events do.
        /// </summary>
        public NotifyItemsCollectionChangedEventArgs(NotifyCollectionChangedAction action, T item)
            :this(action, new T[] { item })
        {

        }

        public NotifyCollectionChangedAction Action { get; }
        public IReadOnlyList<T> Items { get; }
    }
}
