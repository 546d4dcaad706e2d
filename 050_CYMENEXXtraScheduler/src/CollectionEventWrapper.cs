/*
 * Turns an enumerable source into one INotifyCollectionChanged event stream. SetSource drops any
 * earlier subscription and then listens either to the source's own CollectionChanged or, for a
 * binding list that supports change notification, to ListChanged, whose arguments are translated
 * into the matching collection-changed arguments. Forwarded events, and events raised by hand
 * through EmulateCollectionChangedEvent, set CollectionEventRaised. Dispose detaches from
 * whichever source is held.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler {
    class CollectionEventWrapper: INotifyCollectionChanged, IDisposable {
        INotifyCollectionChanged collectionChangedSource;
        IBindingList bindingListSource;
        IEnumerable source;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public void SetSource(IEnumerable source) {
            this.source = source;
            if(collectionChangedSource != null) {
                collectionChangedSource.CollectionChanged -= OnSourceCollectionChanged;
                collectionChangedSource = null;
            }
            if(bindingListSource != null) {
                bindingListSource.ListChanged -= OnSourceListChanged;
                bindingListSource = null;
            }
            // The INotifyCollectionChanged check runs first and returns, so a source that also
            // implements IBindingList is only followed through CollectionChanged.
            if(this.source is INotifyCollectionChanged) {
                collectionChangedSource = source as INotifyCollectionChanged;
                collectionChangedSource.CollectionChanged += OnSourceCollectionChanged;
                return;
            }
            if(this.source is IBindingList) {
                bindingListSource = source as IBindingList;
                // A binding list without change notification is still stored but gets no handler,
                // so only emulated events come from it.
                if(bindingListSource.SupportsChangeNotification) {
                    bindingListSource.ListChanged += OnSourceListChanged;
                }
            }
        }
        /// <summary>
        /// Lets callers raise an event themselves with the stored source as sender. Nothing happens
        /// when no source has been set or nobody is subscribed.
        /// </summary>
        public void EmulateCollectionChangedEvent(NotifyCollectionChangedAction action, object changedItem, int index) {
            if(source != null && CollectionChanged != null) {
                NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(action, changedItem, index);
                RaiseCollectionChanged(source, args);
            }
        }
        public bool CollectionEventRaised { get; set; }
        void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(CollectionChanged != null)
                RaiseCollectionChanged(sender, e);
        }
        void OnSourceListChanged(object sender, ListChangedEventArgs e) {
            if(CollectionChanged == null) return;
            NotifyCollectionChangedEventArgs args = ConvertToCollectionChangedEventArgs(e);
            if(args != null)
                RaiseCollectionChanged(sender, args);
        }
        /// <summary>
        /// Handlers run before the flag is set, so if a handler throws, CollectionEventRaised stays
        /// unchanged. The flag is never reset inside this class.
        /// </summary>
        void RaiseCollectionChanged(object sender, NotifyCollectionChangedEventArgs args) {
            CollectionChanged(sender, args);
            CollectionEventRaised = true;
        }
        NotifyCollectionChangedEventArgs ConvertToCollectionChangedEventArgs(ListChangedEventArgs e) {
            switch(e.ListChangedType) {
                case ListChangedType.ItemAdded:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, bindingListSource[e.NewIndex], e.NewIndex);
                case ListChangedType.ItemDeleted:
                    // A deleted item can no longer be read from the list at its index, so the item
                    // is taken from the event arguments instead.
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, GetNewItem(e), e.NewIndex);
                case ListChangedType.ItemChanged:
                    // Changes to a single property (PropertyDescriptor set) are dropped. Only
                    // whole-item changes are forwarded as Replace.
                    if(e.PropertyDescriptor != null)
                        return null;
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, bindingListSource[e.NewIndex], GetOldItem(e), e.NewIndex);
                case ListChangedType.ItemMoved:
                    // The new index comes before the old one. For example, an item moved from 2 to
                    // 5 gives Move with index 5 and old index 2.
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, bindingListSource[e.NewIndex], e.NewIndex, e.OldIndex);
                case ListChangedType.Reset:
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                // Other list change types, such as property descriptor changes, return null and
                // are not forwarded.
                default:
                    return null;
            }
        }
        private object GetNewItem(ListChangedEventArgs e) {
            ItemListChangedEventArgs eventArgs = e as ItemListChangedEventArgs;
            // Plain ListChangedEventArgs carries no item, so a fresh placeholder object stands in
            // for it.
            if(eventArgs == null) return new object();
            return eventArgs.NewItem;
        }
        private object GetOldItem(ListChangedEventArgs e) {
            ItemListChangedEventArgs eventArgs = e as ItemListChangedEventArgs;
            if(eventArgs == null) return new object();
            return eventArgs.OldItem;
        }
        /// <summary>
        /// The stored source reference is kept, so EmulateCollectionChangedEvent can still raise
        /// events after Dispose.
        /// </summary>
        public void Dispose() {
            if(collectionChangedSource != null) {
                collectionChangedSource.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnSourceCollectionChanged);
                collectionChangedSource = null;
            }
            if(bindingListSource != null) {
                bindingListSource.ListChanged -= new ListChangedEventHandler(OnSourceListChanged);
                bindingListSource = null;
            }
        }
    }
}
