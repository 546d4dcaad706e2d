using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal abstract class ShellItemsControllerBase : ShellItemsCollectionControllerWithExtraItemsBase<ShellItem>, IDisposable
    {
        /// <summary>
        /// Adapts a native sub-item enumerator of the owner item. When the enumerator is empty or
        /// has an error, it yields nothing without touching the native enumerator.
        /// </summary>
        protected abstract class ShellItemsEnumeratorBase : ISupportCancellationEnumerator<ShellItem>
        {
            private readonly NativeCollectionEnumeratorInfo nativeEnumeratorInfo;

            protected abstract EnumeratedObjects EnumeratedObjects
            {
                get;
            }

            protected ShellItemsEnumeratorBase(ShellItem ownerItem, IServiceProvider serviceProvider)
            {
                // Calls the abstract EnumeratedObjects from the base constructor, so an override
                // must not depend on fields of the derived class.
                this.nativeEnumeratorInfo = ownerItem.SystemProvider.CreateSubItemsEnumeratorInfo(this.EnumeratedObjects, serviceProvider);
            }

            public void Initialize(CancellationToken cancellationToken)
            {
                this.nativeEnumeratorInfo.Initialize(cancellationToken);
            }

            public Boolean IsEmpty
            {
                get
                {
                    return this.nativeEnumeratorInfo.IsEmpty;
                }
            }

            public Boolean HasError
            {
                get
                {
                    return this.nativeEnumeratorInfo.HasError;
                }
            }

            public Boolean OnlyAsyncCalculation
            {
                get
                {
                    return this.nativeEnumeratorInfo.OnlyAsyncEnumeration;
                }
            }

            System.Object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public ShellItem Current
            {
                get
                {
                    return this.nativeEnumeratorInfo.Enumerator.Current;
                }
            }

            public Boolean MoveNext()
            {
                if (this.IsEmpty || this.HasError)
                {
                    return false;
                }

                return this.nativeEnumeratorInfo.Enumerator.MoveNext();
            }

            public void Reset()
            {
                this.nativeEnumeratorInfo.Enumerator.Reset();
            }

            public void Dispose()
            {
                this.nativeEnumeratorInfo.Enumerator.Dispose();
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Owns its items: clearing or disposing it disposes every item it held.
        /// </summary>
        private class ShellItemsCollection : ListItemsCollection<ShellItem>, IDisposable
        {
            private Boolean disposedValue = false;

            public override void Clear()
            {
                // The snapshot is taken before clearing, so the removed items can still be
                // disposed afterwards.
                var items = this.collection.ToList();
                base.Clear();
                foreach (ShellItem item in items)
                {
                    item.Dispose();
                }
            }

            private void DisposeCore(ShellItem[] items)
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
                    ShellItem[] temp = this.GetItems();
                    // Reset is raised only if there was something to remove.
                    Boolean raiseEvent = temp.Length != 0;
                    this.collection.Clear();
                    if (raiseEvent)
                        this.RaiseCollectionReset();

                    this.DisposeCore(temp);

                    this.disposedValue = true;
                }
            }
        }

        private Boolean hasErrorsCore;
        
        protected ShellItemsControllerBase(ShellItem owner, IServiceProvider serviceProvider) 
            : base(serviceProvider.GetService(typeof(ISynchronizationContextProvider)) as ISynchronizationContextProvider)
        {
            this.Owner = owner;
            this.ServiceProvider = serviceProvider;
        }

        protected abstract ShellItemsEnumeratorBase CreateEnumeratorCore();
        protected ShellItem Owner { get; private set; }

        protected IServiceProvider ServiceProvider
        {
            get;
            private set;
        }

        public override Boolean HasErrors
        {
            get
            {
                return this.hasErrorsCore;
            }
        }

        protected sealed override ISupportCancellationEnumerator<ShellItem> CreateEnumerator()
        {
            return this.CreateEnumeratorCore();
        }

        /// <summary>
        /// An error sets HasErrors and skips enumeration. An empty source is also skipped, and a
        /// source that allows only async enumeration is never read synchronously.
        /// </summary>
        protected override EnumeratorAnalizeState AnalizeEnumerator(IEnumerator<ShellItem> enumerator)
        {
            var en = (ShellItemsEnumeratorBase)enumerator;
            if (en.HasError)
            {
                this.hasErrorsCore = true;
                return EnumeratorAnalizeState.NoNeedEnumerate;
            }

            if (en.IsEmpty)
            {
                return EnumeratorAnalizeState.NoNeedEnumerate;
            }

            if (en.OnlyAsyncCalculation)
            {
                return EnumeratorAnalizeState.OnlyAsyncEnumeration;
            }

            return base.AnalizeEnumerator(enumerator);
        }

        protected override Task CreateCalcTask(Action<Object> action, Object state, CancellationTokenSource cts)
        {
            return ((ISystemTaskFactoryService)this.ServiceProvider.GetService(typeof(ISystemTaskFactoryService))).StartNew(action,
                                                       state,
                                                       cts.Token,
                                                       TaskCreationOptions.None);
        }

        protected override ShellItem CloneItem(ShellItem item)
        {
            return item.Clone();
        }

        protected override void ReleaseItem(ShellItem item)
        {
            item.Dispose();
        }

        private void DisposeControllers()
        {
            this.DoItemsCollectionAction(c =>
            {
                ((IDisposable)c).Dispose();
            });

            this.DoExtraItemsCollectionAction(c =>
            {
                ((IDisposable)c).Dispose();
            });
        }

        /// <summary>
        /// Cancels any running calculation before the collections and their items are disposed.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();

            this.CancelCalculation();

            this.DisposeControllers();
        }

        protected override IEqualityComparer<ShellItem> CreateComparer()
        {
            return new ShellItemsComparer<ShellItem>();
        }

        /// <summary>
        /// Removed items are disposed synchronously on the calling thread.
        /// </summary>
        protected override void ProcessRemovedItems(IReadOnlyList<ShellItem> list)
        {
            list.DisposeItemCollectionInThread();
        }

        protected override HashSetItemsCollection<ShellItem> CreateExtraItemsCollection()
        {
            return new ShellExtraItemsCollection<ShellItem>(this.CreateComparer());
        }

        protected override IItemsCollection<ShellItem> CreateItemsCollection()
        {
            return new ShellItemsCollection();
        }
    }
}
