/*
 * Fills an items collection from an enumerator that a derived class supplies. It first enumerates
 * synchronously within a short time budget and, if enumeration has not finished, continues on a
 * background task. Each batch goes through PreprocessCalculatedItems and is then posted to the
 * synchronization context, where its items are cloned, released and added with one AddRange; a
 * batch stamped with an older fill generation is released instead of added. Callers reach the
 * collection through GetItemsCollectionContext, whose context takes a shared lock while a
 * background fill runs. Collection events are forwarded to the controller's own CollectionChanged
 * event.
 */
using CYMENEX.Dialogs.Core.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal abstract class ShellItemsCollectionControllerBase<T> : IShellItemsCollectionController<T>, IDisposable
    {
        protected enum ItemsCollectionContextCreatorType
        {
            Sync,
            Async
        }

        /// <summary>
        /// Flags tested with bitwise AND in RunCalculation; when both are set, NoNeedEnumerate wins
        /// because it is checked first.
        /// </summary>
        protected enum EnumeratorAnalizeState
        {
            None = 0,
            NoNeedEnumerate = 1,
            OnlyAsyncEnumeration = 2
        }

        private readonly ISynchronizationContextProvider synchronizationContextProvider;

        /// <summary>
        /// Created by CreateItemsCollection and captured by both context creators when they are
        /// built, so it must exist before InitializeContextCreators runs.
        /// </summary>
        private IItemsCollection<T> itemsCollection;

        private IItemsCollectionContextCreator syncCollectionContextCreator;
        private IItemsCollectionContextCreator asyncCollectionContextCreator;
        /// <summary>
        /// Swapped between the sync and async creators by ChangeContextCreator while
        /// currentCollectionContextLocker is raised.
        /// </summary>
        private IItemsCollectionContextCreator currentItemsCollectionContextCreator;
        /// <summary>
        /// Set while a fill has been started; CalculateAsync returns early when it is set, and
        /// Refresh clears it so a new fill can begin.
        /// </summary>
        private ITaskCalculationInfo calculationInfo;

        /// <summary>
        /// Non-zero while the current creator is being swapped; GetItemsCollectionContext spins
        /// until it reads zero.
        /// </summary>
        private int currentCollectionContextLocker;
        /// <summary>
        /// Raised by each InitCalculation; batches capture it before posting and are dropped if it
        /// has changed by the time they run.
        /// </summary>
        private int calculationGeneration;


        /// <summary>
        /// Order matters: the collection is created first because the creators capture it, and the
        /// sync creator is selected so that contexts can be handed out before any fill starts.
        /// </summary>
        protected ShellItemsCollectionControllerBase(ISynchronizationContextProvider synchronizationContextProvider)
        {
            this.synchronizationContextProvider = synchronizationContextProvider;
            InitializeCollections();
            InitializeContextCreators();
            ChangeContextCreator(ItemsCollectionContextCreatorType.Sync);
        }

        /// <summary>
        /// Applied to each item of a posted batch: the clone goes into the collection, and the
        /// original is passed to ReleaseItem.
        /// </summary>
        protected abstract T CloneItem(T item);
        protected abstract void ReleaseItem(T item);

        protected abstract IItemsCollection<T> CreateItemsCollection();

        /// <summary>
        /// Runs on the enumerating thread for each batch, before the batch is posted to the
        /// synchronization context.
        /// </summary>
        protected abstract T[] PreprocessCalculatedItems(T[] changes);

        protected abstract ISupportCancellationEnumerator<T> CreateEnumerator();

        /// <summary>
        /// Receives the background enumeration action, its state and the fill's cancellation
        /// source, and returns the task that runs the enumeration.
        /// </summary>
        protected abstract Task CreateCalcTask(Action<object> action, object state, CancellationTokenSource cts);

        protected virtual void InitializeCollections()
        {
            itemsCollection = CreateItemsCollection();
            SubscribeCollectionEvents();
        }

        protected virtual void ReleaseCollection()
        {
            UnsubscribeCollectionEvents();
            itemsCollection = null;
        }

        protected virtual void SubscribeCollectionEvents()
        {
            itemsCollection.CollectionChanged += ItemsCollection_CollectionChanged;
        }

        protected virtual void UnsubscribeCollectionEvents()
        {
            itemsCollection.CollectionChanged -= ItemsCollection_CollectionChanged;
        }

        private void ItemsCollection_CollectionChanged(object sender, NotifyItemsCollectionChangedEventArgs<T> args)
        {
            RaiseCollectionChanged(args);
        }

        /// <summary>
        /// Both creators keep the collection instance that exists at this point.
        /// </summary>
        protected virtual void InitializeContextCreators()
        {
            syncCollectionContextCreator = new SyncItemsCollectionContextCreator(itemsCollection);
            asyncCollectionContextCreator = new AsyncItemsCollectionContextCreator(itemsCollection);
        }

        /// <summary>
        /// Only one fill is started at a time; once calculationInfo is set, even for a finished
        /// fill, this returns immediately and Refresh is the way to run again.
        /// </summary>
        public void CalculateAsync()
        {
            if (calculationInfo != null)
                return;

            InitCalculation();
            calculationInfo = RunCalculation();
        }

        public ITaskCalculationInfo GetCalculationInfo()
        {
            return calculationInfo;
        }

        public void InitCalculation()
        {
            // The generation is raised before the collection is cleared, so any batch still queued
            // from the earlier fill is dropped rather than added to the emptied collection.
            Interlocked.Increment(ref calculationGeneration);
            this.DoItemsCollectionAction(InitCalculationInSyncContext);
        }

        /// <summary>
        /// Runs through DoItemsCollectionAction; the base version only clears the collection.
        /// </summary>
        protected virtual void InitCalculationInSyncContext(IItemsCollection<T> collection)
        {
            collection.Clear();
        }

        /// <summary>
        /// Does nothing when no fill was started or the fill's task has already completed, and in
        /// those cases calculationInfo is left as it is.
        /// </summary>
        public void CancelCalculation()
        {
            if (calculationInfo == null)
                return;
            if (calculationInfo.Task.IsCompleted)
                return;
            calculationInfo.Cancel();
            // Blocks until the background task and its continuation have ended. Batches already
            // posted may still arrive; those of an earlier fill are dropped.
            calculationInfo.Wait();
            calculationInfo = null;
        }

        /// <summary>
        /// calculationInfo is cleared here because CancelCalculation keeps it when the task has
        /// already completed; CalculateAsync then raises the generation, clears the collection and
        /// starts a new fill.
        /// </summary>
        public void Refresh()
        {
            CancelCalculation();
            calculationInfo = null;
            CalculateAsync();
        }

        public event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged;

        private void RaiseCollectionChanged(NotifyItemsCollectionChangedEventArgs<T> args)
        {
            CollectionChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Spins until no creator swap is in progress, then builds a context from the current
        /// creator; during a background fill that context holds a lock until it is disposed, so
        /// callers must dispose it.
        /// </summary>
        public IItemsCollectionContext<T> GetItemsCollectionContext()
        {
            SpinWait spinWait = new SpinWait();
            while (true)
            {
                if (AllowUseContextCreator)
                {
                    return currentItemsCollectionContextCreator.CreateContext();
                }
                spinWait.SpinOnce();
            }
        }

        protected bool AllowUseContextCreator
        {
            // CompareExchange with 0 and 0 never changes the field and serves as an atomic read of
            // it.
            get { return Interlocked.CompareExchange(ref currentCollectionContextLocker, 0, 0) == 0; }
        }

        private void ChangeContextCreator(ItemsCollectionContextCreatorType type)
        {
            Interlocked.Increment(ref currentCollectionContextLocker);
            ChangeContextCreatorInternal(type);
            Interlocked.Decrement(ref currentCollectionContextLocker);
        }

        /// <summary>
        /// Virtual so that derived types can extend the swap; values outside the enum throw
        /// ArgumentException.
        /// </summary>
        protected virtual void ChangeContextCreatorInternal(ItemsCollectionContextCreatorType type)
        {
            switch (type)
            {
                case ItemsCollectionContextCreatorType.Async:
                    currentItemsCollectionContextCreator = asyncCollectionContextCreator;
                    break;
                case ItemsCollectionContextCreatorType.Sync:
                    currentItemsCollectionContextCreator = syncCollectionContextCreator;
                    break;
                default:
                    throw new ArgumentException(null, nameof(type));

            }
        }

        /// <summary>
        /// Hands out contexts that wrap the collection without locking; their Dispose does nothing.
        /// </summary>
        protected class SyncItemsCollectionContextCreator : IItemsCollectionContextCreator
        {
            private readonly IItemsCollection<T> itemsCollection;


            public SyncItemsCollectionContextCreator(IItemsCollection<T> itemsCollection)
            {
                this.itemsCollection = itemsCollection;
            }
            public IItemsCollectionContext<T> CreateContext()
            {
                return new SyncItemsCollectionContext(itemsCollection);
            }
        }

        private class SyncItemsCollectionContext : IItemsCollectionContext<T>
        {
            public IItemsCollection<T> Collection { get; private set; }
            public SyncItemsCollectionContext(IItemsCollection<T> collection)
            {
                Collection = collection;
            }

            public void Dispose()
            {

            }
        }
        protected class AsyncItemsCollectionContextCreator : IItemsCollectionContextCreator
        {
            private readonly IItemsCollection<T> itemsCollection;


            public AsyncItemsCollectionContextCreator(IItemsCollection<T> itemsCollection)
            {
                this.itemsCollection = itemsCollection;
            }
            public IItemsCollectionContext<T> CreateContext()
            {
                return new AsyncItemsCollectionContext(itemsCollection, lockObject);
            }

            /// <summary>
            /// The field is static in a nested type of a generic class, so one lock object is
            /// shared by every controller that has the same T.
            /// </summary>
            private static object lockObject = new object();
        }

        /// <summary>
        /// Holds the shared lock from construction until Dispose, serializing collection access
        /// during a background fill; Monitor is reentrant, and it must be exited on the thread that
        /// entered it.
        /// </summary>
        private class AsyncItemsCollectionContext : IItemsCollectionContext<T>
        {
            private bool lockTaken;
            private readonly object lockObject;

            public IItemsCollection<T> Collection { get; private set; }
            public AsyncItemsCollectionContext(IItemsCollection<T> collection, object lockObject)
            {
                Collection = collection;
                this.lockObject = lockObject;
                // Monitor.Enter sets lockTaken only once the lock is acquired, and Dispose exits
                // the lock only when that flag is set.
                Monitor.Enter(lockObject, ref lockTaken);
            }

            public void Dispose()
            {
                if (lockTaken)
                    Monitor.Exit(lockObject);
            }
        }

        protected interface IItemsCollectionContextCreator
        {
            IItemsCollectionContext<T> CreateContext();
        }

        /// <summary>
        /// Used when no background work is needed: the enumerator is disposed, and the collection's
        /// items are read through DoItemsCollectionFunc and wrapped as an already completed result.
        /// </summary>
        private ITaskCalculationInfo EndRunCalculationForSyncOrCalculatedCase(IEnumerator<T> enumerator)
        {
            enumerator.Dispose();
            return new TaskCalculationInfoFromResult<T[]>(this.DoItemsCollectionFunc(collection =>
            {
                ResortInternal(collection);
                return collection.GetItems();
            }));
        }
        /// <summary>
        /// Chooses between three paths. If the enumerator is flagged NoNeedEnumerate, the result is
        /// returned at once. If it is flagged OnlyAsyncEnumeration, the analysed enumerator is
        /// disposed and a fresh one is created on the background task. Otherwise it is enumerated
        /// synchronously within SyncEnumeratorTimeout.Get(); if that finishes the work the result
        /// is returned at once, and if not, the same enumerator is continued in the background.
        /// </summary>
        private ITaskCalculationInfo RunCalculation()
        {

            var enumerator = CreateEnumerator();
            var state = AnalizeEnumerator(enumerator);
            if ((state & EnumeratorAnalizeState.NoNeedEnumerate) == EnumeratorAnalizeState.NoNeedEnumerate)
            {
                return EndRunCalculationForSyncOrCalculatedCase(enumerator);
            }

            IEnumeratorInitializer<T> initializer = null;

            if ((state & EnumeratorAnalizeState.OnlyAsyncEnumeration) == EnumeratorAnalizeState.OnlyAsyncEnumeration)
            {
                enumerator.Dispose();
                initializer = new OnlyAsyncEnumerationInitializer(this);
            }
            else
            {
                var state1 = new ShellItemsControllerSyncEnumerateState<T>(enumerator,
                new SyncCalcStateInternal<T>(this), this, SyncEnumeratorTimeout.Get());
                CalculationHelper.Enumerate(state1);
                if (state1.IsCalculated)
                {
                    return EndRunCalculationForSyncOrCalculatedCase(enumerator);
                }
                initializer = new AfterSyncEnumerationInitializer(enumerator);
            }

            var cancelSource = new CustomCancellationTokenSource();
            var syncProvider = GetSyncronizationContextProvider();

            // The first background batch may be delivered once 300 ms have passed, and later
            // batches each 100 ms after the previous one.
            AsyncEnumerateStateTimer<T> state2 = new AsyncEnumerateStateTimer<T>(
                initializer,
                new AsyncCalcStateInternal<T>(this, syncProvider),
                cancelSource, this, 300, 100);
            // The async creator is selected before the task starts, so every context handed out
            // during the background fill takes the shared lock.
            ChangeContextCreator(ItemsCollectionContextCreatorType.Async);
            // The continuation is given CancellationToken.None and no outcome filter, so it runs
            // whether the fill completes, fails or is cancelled; it restores sync contexts and
            // disposes the cancellation source and enumerator.
            var t = CreateCalcTask(AsyncCalcAction, state2, cancelSource).ContinueWith(
                (t1, s) =>
                {
                    ChangeContextCreator(ItemsCollectionContextCreatorType.Sync);
                    var c = (ShellItemsControllerAsyncEnumerateStateBase<T>)s;
                    c.CancellationTokenSource.Dispose();
                    c.Enumerator.Dispose();
                    this.DoItemsCollectionAction((x) => ResortInternal(x));
                }, state2, CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously,
                TaskScheduler.Default);
            return new TaskCalculationInfo(t, cancelSource);
        }

        private void ResortInternal(IItemsCollection<T> collection)
        {
        }

        protected virtual void Resort(IItemsCollection<T> collection)
        {

        }

        /// <summary>
        /// Derived types classify the enumerator here; the base version returns None, which leads
        /// to synchronous enumeration followed, if needed, by background enumeration.
        /// </summary>
        protected virtual EnumeratorAnalizeState AnalizeEnumerator(IEnumerator<T> enumerator)
        {
            return EnumeratorAnalizeState.None;
        }

        private void AsyncCalcAction(object state)
        {
            CalculationHelper.Enumerate((ShellItemsControllerAsyncEnumerateStateBase<T>)state);
        }

        protected ISynchronizationContextProvider GetSyncronizationContextProvider()
        {
            return synchronizationContextProvider;
        }

        /// <summary>
        /// Called from the DoCallback of both the synchronous and the background enumeration
        /// states, with each batch those states deliver.
        /// </summary>
        private void CollectionItemsCalculationCallback(T[] changes, ICalcStateInternal<T> state)
        {
            T[] calculatedItems = PreprocessCalculatedItems(changes);
            AddItemsFromCalculationCallback(calculatedItems, state);
        }

        /// <summary>
        /// Example: a batch is posted while the generation is 3; Refresh raises it to 4 before the
        /// posted callback runs, so the check finds 3 different from 4 and releases the items
        /// instead of adding them.
        /// </summary>
        private void AddItemsFromCalculationCallback(T[] items, ICalcStateInternal<T> state)
        {
            var generation = Volatile.Read(ref calculationGeneration);
            state.SyncContextProvider.GetSynchronizationContext().Post((s) =>
            {
                var tuple = (Tuple<ICalcStateInternal<T>, T[]>)s;
                var itms = tuple.Item2;
                if (generation != Volatile.Read(ref calculationGeneration))
                {
                    // The batch belongs to an earlier fill; its items are released and not added.
                    for (int i = 0, len = itms.Length; i < len; i++)
                        ReleaseItem(itms[i]);
                    return;
                }
                // Each item is cloned and its original released; all clones go in with one
                // AddRange, so subscribers see a single Add event for the batch.
                var preparedItems = new T[itms.Length];
                for (int i = 0, len = itms.Length; i < len; i++)
                {
                    preparedItems[i] = CloneItem(itms[i]);
                    ReleaseItem(itms[i]);
                }
                tuple.Item1.Controller.DoItemsCollectionAction((collection, p) =>
                {
                    collection.AddRange(p);
                }, preparedItems);
            }, Tuple.Create(state, items));
        }

        /// <summary>
        /// Used on the OnlyAsyncEnumeration path: CtorInvoke supplies no enumerator and returns
        /// false, while StartEnumerationInvoke creates a fresh enumerator and initializes it with
        /// the fill's token.
        /// </summary>
        private class OnlyAsyncEnumerationInitializer : IEnumeratorInitializer<T>
        {
            private readonly ShellItemsCollectionControllerBase<T> controller;

            public OnlyAsyncEnumerationInitializer(ShellItemsCollectionControllerBase<T> controller)
            {
                this.controller = controller;
            }

            public bool CtorInvoke(out ISupportCancellationEnumerator<T> enumerator, CancellationToken cancellationToken)
            {
                enumerator = null;
                return false;
            }

            public bool StartEnumerationInvoke(out ISupportCancellationEnumerator<T> enumerator, CancellationToken cancellationToken)
            {
                enumerator = controller.CreateEnumerator();
                enumerator.Initialize(cancellationToken);
                return true;
            }
        }
        /// <summary>
        /// Used after synchronous enumeration: CtorInvoke hands over the partly consumed
        /// enumerator, initialized with the fill's token, and StartEnumerationInvoke throws
        /// NotSupportedException.
        /// </summary>
        private struct AfterSyncEnumerationInitializer : IEnumeratorInitializer<T>
        {
            private readonly ISupportCancellationEnumerator<T> enumerator;

            public AfterSyncEnumerationInitializer(ISupportCancellationEnumerator<T> enumerator)
            {
                this.enumerator = enumerator;
            }
            public bool CtorInvoke(out ISupportCancellationEnumerator<T> enumerator, CancellationToken cancellationToken)
            {
                enumerator = this.enumerator;
                enumerator.Initialize(cancellationToken);
                return true;
            }

            public bool StartEnumerationInvoke(out ISupportCancellationEnumerator<T> enumerator, CancellationToken cancellationToken)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Synchronous enumeration state whose due time comes from SyncEnumeratorTimeout; each
        /// batch it delivers is passed to CollectionItemsCalculationCallback.
        /// </summary>
        private sealed class ShellItemsControllerSyncEnumerateState<TItem> : TimerStopSyncEnumerateStateBase<TItem, ICalcStateInternal<TItem>>
        {
            private readonly ShellItemsCollectionControllerBase<TItem> controller;

            public ShellItemsControllerSyncEnumerateState(ISupportCancellationEnumerator<TItem> enumerator, ICalcStateInternal<TItem> calculationState, ShellItemsCollectionControllerBase<TItem> controller, int dueTime) : base(enumerator, calculationState, dueTime)
            {
                this.controller = controller;
            }

            public override void DoCallback(TItem[] items, ICalcStateInternal<TItem> state)
            {
                controller.CollectionItemsCalculationCallback(items, state);
            }
        }

        private abstract class ShellItemsControllerAsyncEnumerateStateBase<TItem> : AsyncEnumerateStateBase<TItem, ICalcStateInternal<TItem>>
        {
            protected readonly ShellItemsCollectionControllerBase<TItem> controller;
            public ShellItemsControllerAsyncEnumerateStateBase(IEnumeratorInitializer<TItem> initializer, ICalcStateInternal<TItem> calculationState, CancellationTokenSource cancellationTokenSource, ShellItemsCollectionControllerBase<TItem> controller) : base(initializer, calculationState, cancellationTokenSource)
            {
                this.controller = controller;
            }
        }
        /// <summary>
        /// Paces background batches: the first one is allowed once delayTime has passed since
        /// enumeration began, and each later one once uiUpdateInterval has passed since the
        /// previous batch.
        /// </summary>
        private sealed class AsyncEnumerateStateTimer<TItem> : ShellItemsControllerAsyncEnumerateStateBase<TItem>
        {
            private readonly int delayTime;
            private readonly int uiUpdateInterval;
            private bool delay;
            private Stopwatch stopwatch;
            public AsyncEnumerateStateTimer(IEnumeratorInitializer<TItem> initializer, ICalcStateInternal<TItem> calculationState, CancellationTokenSource cancellationTokenSource, ShellItemsCollectionControllerBase<TItem> controller, int dueTime = 50, int intervalTime = 100) : base(initializer, calculationState, cancellationTokenSource, controller)
            {
                this.delayTime = dueTime;
                this.uiUpdateInterval = intervalTime;
            }

            /// <summary>
            /// The base start runs first, and only after it is the stopwatch created and started;
            /// AllowCallback reads that stopwatch, so it must not run before StartEnumeration.
            /// </summary>
            public override void StartEnumeration()
            {
                base.StartEnumeration();
                this.delay = true;
                this.stopwatch = new Stopwatch();
                stopwatch.Start();

            }

            /// <summary>
            /// After a batch is forwarded, the initial delay is switched off and the stopwatch
            /// restarted, so the next batch is timed from this one.
            /// </summary>
            public override void DoCallback(TItem[] items, ICalcStateInternal<TItem> state)
            {
                controller.CollectionItemsCalculationCallback(items, state);

                this.delay = false;
                stopwatch.Restart();
            }
            /// <summary>
            /// Example with 300 and 100: a pending batch at 250 ms is held back, the first is
            /// delivered at 300 ms or later, and the next is delivered 100 ms or more after that.
            /// </summary>
            public override bool AllowCallback(List<TItem> items)
            {
                if (delay)
                {
                    return this.stopwatch.ElapsedMilliseconds >= this.delayTime;
                }

                return this.stopwatch.ElapsedMilliseconds >= this.uiUpdateInterval;
            }

            public override void EndCalculation()
            {
                this.stopwatch.Stop();
            }
        }

        #region dispose region
        public event EventHandler Disposing;
        public event EventHandler Disposed;

        private void RaiseEvent(EventHandler handler)
        {
            handler?.Invoke(this, EventArgs.Empty);
        }
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// A repeat call does nothing; Disposing is raised before any cleanup and Disposed after
        /// disposedValue is set.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                RaiseEvent(Disposing);
                if (disposing)
                {
                    DisposeManagedResources();
                }

                disposedValue = true;
                RaiseEvent(Disposed);
            }
        }

        /// <summary>
        /// The base version only unsubscribes from the collection and drops the reference to it.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            ReleaseCollection();
        }

        public void Dispose()
        {
            Dispose(true);
             GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
