/*
 * Lifecycle states of an asynchronously calculated collection, ending in Disposed.
 */
namespace CYMENEX.Dialogs.Core.Collections.Old
{
    internal enum AsyncEnumerableCollectionState
    {
        /// <summary>
        /// Calculation in progress
        /// </summary>
        Calculation,
        Calculated,
        ReadyToCalculation,
        Disposed
    }
}
