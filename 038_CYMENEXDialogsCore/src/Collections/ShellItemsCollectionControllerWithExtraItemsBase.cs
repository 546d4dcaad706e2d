using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal abstract class ShellItemsCollectionControllerWithExtraItemsBase<T> : ShellItemsCollectionControllerBase<T>, IShellItemsCollectionControllerWithExtraItems<T>
    {
        private HashSetItemsCollection<T> extraItemsCollection;
        private IItemsCollectionContextCreator syncExtraCollectionContextCreator,
                                               asyncExtraCollectionContextCreator,
                                               currentExtraCollectionContextCreator;

        protected ShellItemsCollectionControllerWithExtraItemsBase(ISynchronizationContextProvider synchronizationContextProvider)
            : base(synchronizationContextProvider)
        {
        }

        public abstract Boolean HasErrors { get; }

        /// <summary>
        /// Once the base has initialised the main collection, a clone of every extra item is
        /// appended to it, so the list shows user-added entries too.
        /// </summary>
        protected override void InitCalculationInSyncContext(IItemsCollection<T> collection)
        {
            base.InitCalculationInSyncContext(collection);
            // Clones are added rather than the extra items themselves, so releasing an item from
            // one collection leaves the other's copy intact.
            this.DoExtraItemsCollectionAction(c => collection.AddRange(c.GetItems().Select(this.CloneItem).ToArray()));
        }

        protected abstract HashSetItemsCollection<T> CreateExtraItemsCollection();

        /// <summary>
        /// The extra collection must exist before the base runs, because the base initialisation
        /// goes on to build context creators and subscriptions that use it.
        /// </summary>
        protected override void InitializeCollections()
        {
            this.extraItemsCollection = this.CreateExtraItemsCollection();
            base.InitializeCollections();
        }

        protected override void InitializeContextCreators()
        {
            base.InitializeContextCreators();
            this.syncExtraCollectionContextCreator = new SyncItemsCollectionContextCreator(this.extraItemsCollection);
            this.asyncExtraCollectionContextCreator = new AsyncItemsCollectionContextCreator(this.extraItemsCollection);
        }

        protected override void SubscribeCollectionEvents()
        {
            base.SubscribeCollectionEvents();
            this.extraItemsCollection.CollectionChanged += this.OnExtraItemsCollectionChanged;
        }

        /// <summary>
        /// Unsubscribes in the reverse order of SubscribeCollectionEvents.
        /// </summary>
        protected override void UnsubscribeCollectionEvents()
        {
            this.extraItemsCollection.CollectionChanged -= this.OnExtraItemsCollectionChanged;
            base.UnsubscribeCollectionEvents();
        }

        /// <summary>
        /// Mirrors changes of the extra collection into the main collection. Only Add and Remove
        /// are handled; every other action throws.
        /// </summary>
        private void OnExtraItemsCollectionChanged(Object sender, NotifyItemsCollectionChangedEventArgs<T> args)
        {
            switch (args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        // Extra items already present in the main list are returned as duplicates.
                        // They leave the extra collection and are released, so each entry is
                        // listed once.
                        T[] removedItems = this.DoItemsCollectionFunc(AddMissingItems, args.Items);
                        this.extraItemsCollection.RemoveItems(removedItems);
                        this.ProcessRemovedItems(removedItems);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    this.DoItemsCollectionAction(RemoveMatchingItems, args.Items);
                    // The removed extra items are released after their matching copies leave the
                    // main collection.
                    this.ProcessRemovedItems(args.Items);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    throw new NotImplementedException();
            }
        }

        protected abstract void ProcessRemovedItems(IReadOnlyList<T> list);

        protected abstract IEqualityComparer<T> CreateComparer();

        /// <summary>
        /// Drops enumerated items that equal an extra item, because the extra item's clone already
        /// stands for them. For example, 10 found items with 2 matching extras return 8 and release
        /// the 2.
        /// </summary>
        protected override T[] PreprocessCalculatedItems(T[] changes)
        {
            var commonItemsCollection = new HashSet<T>(changes, this.CreateComparer());
            var rejectedItems = new HashSet<T>(changes, this.CreateComparer());

            T[] extraItems = this.DoExtraItemsCollectionFunc(collection => collection.GetItems());
            
            commonItemsCollection.ExceptWith(extraItems);
            rejectedItems.IntersectWith(extraItems);

            T[] result = commonItemsCollection.ToArray();
            this.ProcessRemovedItems(rejectedItems.ToList());

            return result;
        }

        public IItemsCollectionContext<T> GetExtraItemsCollectionContext()
        {
            // Spins until AllowUseContextCreator turns true and never gives up, so it blocks for
            // as long as the flag stays false.
            for (var spinWait = new System.Threading.SpinWait(); ; spinWait.SpinOnce())
            {
                if (this.AllowUseContextCreator)
                {
                    IItemsCollectionContext<T> result = this.currentExtraCollectionContextCreator.CreateContext();
                    return result;
                }
            }
        }

        protected override void ChangeContextCreatorInternal(ItemsCollectionContextCreatorType type)
        {
            base.ChangeContextCreatorInternal(type);

            // Keeps the extra creator in step with the mode the base has just switched to. Any
            // mode other than Sync or Async throws.
            switch (type)
            {
                case ItemsCollectionContextCreatorType.Sync:
                    {
                        this.currentExtraCollectionContextCreator = this.syncExtraCollectionContextCreator;
                        break;
                    }
                case ItemsCollectionContextCreatorType.Async:
                    {
                        this.currentExtraCollectionContextCreator = this.asyncExtraCollectionContextCreator;
                        break;
                    }
                default:
                    throw new ArgumentException(null, nameof(type));
            }
        }

        /// <summary>
        /// Appends clones of the items in p that c lacks, by the controller's comparer. It returns
        /// the items in p that c already holds so the caller can drop them.
        /// </summary>
        private T[] AddMissingItems(IItemsCollection<T> c, IReadOnlyList<T> p)
        {
            T[] itemss = c.GetItems();
            var commonItemsCollection = new HashSet<T>(p, this.CreateComparer());
            var removeItems = new HashSet<T>(p, this.CreateComparer());
            commonItemsCollection.ExceptWith(itemss);
            removeItems.IntersectWith(itemss);
            c.AddRange(commonItemsCollection.Select(ni => this.CloneItem(ni)).ToArray());
            return removeItems.ToArray();
        }

        /// <summary>
        /// Removes from c every item that equals one in p. The entries found in c are removed, not
        /// the instances in p.
        /// </summary>
        private void RemoveMatchingItems(IItemsCollection<T> c, IReadOnlyList<T> p)
        {
            T[] itemss = c.GetItems();
            var commonItemsCollection = new HashSet<T>(p, this.CreateComparer());
            var removeItems = new HashSet<T>(p, this.CreateComparer());
            removeItems.IntersectWith(itemss);

            foreach (T removeItem in removeItems)
            {
                c.Remove(removeItem);
            }
        }
    }
}
