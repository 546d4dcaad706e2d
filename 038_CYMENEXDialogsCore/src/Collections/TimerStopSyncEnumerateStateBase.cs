using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Caps a synchronous enumeration by time, 50 ms by default. Once dueTime elapses,
    /// IsCancellationRequested turns true, which signals the caller to stop.
    /// </summary>
    internal abstract class TimerStopSyncEnumerateStateBase<TItem, TState> : IEnumerateState<TItem, TState>
    {
        private readonly Int32 dueTime;
        private Stopwatch stopwatch;

        public TimerStopSyncEnumerateStateBase(ISupportCancellationEnumerator<TItem> enumerator, TState calculationState, Int32 dueTime = 50)
        {
            this.Enumerator = enumerator;
            this.CalculationState = calculationState;
            this.dueTime = dueTime;
            this.stopwatch = new Stopwatch();
        }

        public void StartEnumeration()
        {
            this.stopwatch.Start();
        }

        public ISupportCancellationEnumerator<TItem> Enumerator
        {
            get;
        }

        public Boolean IsCancellationRequested
        {
            get
            {
                return this.stopwatch.ElapsedMilliseconds >= dueTime;
            }
        }

        public Boolean IsCalculated
        {
            get;
            private set;
        }

        public TState CalculationState
        {
            get;
        }

        public abstract void DoCallback(TItem[] items, TState state);

        public void NotifyIfCancellationRequested()
        {
            this.stopwatch.Stop();
        }

        /// <summary>
        /// Always returns false, so no partial callbacks happen during a synchronous run.
        /// </summary>
        public Boolean AllowCallback(List<TItem> items)
        {
            return false;
        }

        /// <summary>
        /// The run counts as calculated only if it finished before the time limit.
        /// </summary>
        public virtual void EndCalculation()
        {
            this.IsCalculated = !this.IsCancellationRequested;
        }
    }
}
