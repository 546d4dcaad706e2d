/*
 * Gives a background calculation its synchronization context provider and the controller that owns
 * it.
 */
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal interface ICalcStateInternal<T>
    {
        ISynchronizationContextProvider SyncContextProvider { get; }

        ShellItemsCollectionControllerBase<T> Controller { get; }

    }
}
