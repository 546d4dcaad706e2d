using System;
using System.Collections.Generic;
using System.Threading;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Tries to create the enumerator in the constructor and retries in StartEnumeration;
    /// StartEnumeration throws if both attempts fail.
    /// </summary>
    internal abstract class AsyncEnumerateStateBase<TItem, TState> : IEnumerateState<TItem, TState>
    {
        private readonly IEnumeratorInitializer<TItem> initializer;
        /// <summary>
        /// volatile because the constructor and StartEnumeration may run on different threads.
        /// </summary>
        private volatile Boolean isEnumeratorInitialized;
        private ISupportCancellationEnumerator<TItem> enumeratorCore;

        public AsyncEnumerateStateBase(IEnumeratorInitializer<TItem> initializer, TState calculationState, CancellationTokenSource cancellationTokenSource)
        {
            this.initializer = initializer;
            this.isEnumeratorInitialized = this.initializer.CtorInvoke(out this.enumeratorCore, cancellationTokenSource.Token);
            this.CalculationState = calculationState;
            this.CancellationTokenSource = cancellationTokenSource;
        }

        public ISupportCancellationEnumerator<TItem> Enumerator { get { return this.enumeratorCore; } }

        public TState CalculationState { get; }

        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public Boolean IsCancellationRequested
        {
            get
            {
                return this.CancellationTokenSource.IsCancellationRequested;
            }
        }

        public abstract void DoCallback(TItem[] items, TState state);

        public abstract Boolean AllowCallback(List<TItem> items);

        /// <summary>
        /// EndCalculation runs before the throw, so the state is finalised even when the run is
        /// cancelled.
        /// </summary>
        public virtual void NotifyIfCancellationRequested()
        {
            if (this.IsCancellationRequested)
            {
                this.EndCalculation();
                this.CancellationTokenSource.Token.ThrowIfCancellationRequested();
            }
        }

        public virtual void StartEnumeration()
        {
            if (!this.isEnumeratorInitialized)
                this.isEnumeratorInitialized = this.initializer.StartEnumerationInvoke(out this.enumeratorCore, this.CancellationTokenSource.Token);

            if (!this.isEnumeratorInitialized)
            {
                throw new InvalidOperationException();
            }
        }

        public abstract void EndCalculation();
    }
}
