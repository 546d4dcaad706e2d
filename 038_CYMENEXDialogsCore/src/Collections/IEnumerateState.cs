/*
 * Gathers what one background enumeration run needs: a cancellable enumerator, a calculation state
 * handed to DoCallback with each array of items, cancellation queries, and start and end hooks.
 */
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal interface IEnumerateState<TItem, TState>
    {
        ISupportCancellationEnumerator<TItem> Enumerator { get; }

        TState CalculationState { get; }

        void StartEnumeration();

        bool IsCancellationRequested { get; }

        void NotifyIfCancellationRequested();

        void DoCallback(TItem[] items, TState state);

        /// <summary>
        /// Receives the items collected so far, so an implementation can decide whether a batch
        /// should be delivered now.
        /// </summary>
        bool AllowCallback(List<TItem> items);

        void EndCalculation();

    }
}
