using CYMENEX.Dialogs.Core.Services;
using System;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// A no-op controller for when there is nothing to list. Handlers added to CollectionChanged
    /// are discarded, so it never raises events.
    /// </summary>
    internal class EmptyCalculationController<T> : IShellItemsCollectionController<T>
    {
        public event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged
        {
            add
            {
                ;
            }
            remove
            {
                ;
            }
        }

        public void CalculateAsync()
        {
        }

        public void CancelCalculation()
        {
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// The info's task has already completed, so waiting on it never blocks.
        /// </summary>
        public ITaskCalculationInfo GetCalculationInfo()
        {
            return EmptyCalculationInfo.Instance;
        }

        public IItemsCollectionContext<T> GetItemsCollectionContext()
        {
            return EmptyLockContext<T>.Instance;
        }

        private sealed class EmptyCalculationInfo : ITaskCalculationInfo
        {
            private static readonly Object instanceLocker = new Object();

            private static EmptyCalculationInfo instanceCore;

            private EmptyCalculationInfo()
            {
            }

            /// <summary>
            /// Double-checked lazy singleton: the lock is taken only while the instance is still
            /// null.
            /// </summary>
            public static EmptyCalculationInfo Instance
            {
                get
                {
                    if (instanceCore == null)
                    {
                        lock (instanceLocker)
                        {
                            if (instanceCore == null)
                            {
                                instanceCore = new EmptyCalculationInfo();
                            }
                        }
                    }
                    return instanceCore;
                }
            }

            public Task Task => Task.FromResult<Object>(null);

            public void Cancel()
            {
            }

            public void Wait()
            {
            }
        }
    }

    /// <summary>
    /// A collection that is always empty: adds and removes are ignored, and reads return a shared
    /// empty array.
    /// </summary>
    internal sealed class EmptyItemsCollection<TItem> : IItemsCollection<TItem>
    {
        private static readonly object instanceLocker = new object();
        
        private static EmptyItemsCollection<TItem> instanceCore;
        
        private EmptyItemsCollection()
        {
        }
        
        public static EmptyItemsCollection<TItem> Instance
        {
            get
            {
                if (instanceCore == null)
                {
                    lock (instanceLocker)
                    {
                        if (instanceCore == null)
                        {
                            instanceCore = new EmptyItemsCollection<TItem>();
                        }
                    }
                }
                return instanceCore;
            }
        }

        public event NotifyItemsCollectionChangedEventHandler<TItem> CollectionChanged;

        private void RaiseCollectionChanged()
        {
            this.CollectionChanged?.Invoke(this, new NotifyItemsCollectionChangedEventArgs<TItem>(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public void Add(TItem item)
        {
        }

        public void Remove(TItem item)
        {
        }

        public void Clear()
        {
        }

        public void AddRange(TItem[] items)
        {
        }

        public TItem[] GetCollection()
        {
            return EmptyArray<TItem>.Instance;
        }

        public Boolean Contains(TItem item)
        {
            return false;
        }

        public void Dispose()
        {
        }

        public TItem[] GetItems()
        {
            return EmptyArray<TItem>.Instance;
        }

        public void RemoveItems(TItem[] items)
        {
        }
    }

    /// <summary>
    /// A context that locks nothing. Its Collection is always the empty collection, and disposing
    /// it does nothing.
    /// </summary>
    internal sealed class EmptyLockContext<TItem> : IItemsCollectionContext<TItem>
    {

        private static readonly object instanceLocker = new object();
        
        private static EmptyLockContext<TItem> instanceCore;
        
        private EmptyLockContext()
        {
        }

        public static EmptyLockContext<TItem> Instance
        {
            get
            {
                if (instanceCore == null)
                {
                    lock (instanceLocker)
                    {
                        if (instanceCore == null)
                        {
                            instanceCore = new EmptyLockContext<TItem>();
                        }
                    }
                }
                return instanceCore;
            }
        }

        public IItemsCollection<TItem> Collection
        {
            get
            {
                return EmptyItemsCollection<TItem>.Instance;
            }
        }

        public void Dispose()
        {
        }
    }

    internal sealed class EmptyCalculationControllerWithExtraItems<T> : EmptyCalculationController<T>, IShellItemsCollectionControllerWithExtraItems<T>
    {
        public void Dispose()
        {
        }

        public IItemsCollectionContext<T> GetExtraItemsCollectionContext()
        {
            return EmptyLockContext<T>.Instance;
        }

        public Boolean HasErrors
        {
            get
            {
                return false;
            }
        }
    }
}
