using CYMENEX.Dialogs.Core.Services;
using System.Runtime.CompilerServices;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// The asynchronous calculation state: callbacks go through the supplied provider, which may
    /// marshal them to another thread.
    /// </summary>
    internal class AsyncCalcStateInternal<T> : ICalcStateInternal<T>
    {
        public AsyncCalcStateInternal(ShellItemsCollectionControllerBase<T> shellItemsCollectionControllerBase, ISynchronizationContextProvider syncContextProvider)
        {
            Controller = shellItemsCollectionControllerBase;
            SyncContextProvider = syncContextProvider;
        }

        public ISynchronizationContextProvider SyncContextProvider
        {
            get;
            private set;
        }

        public ShellItemsCollectionControllerBase<T> Controller
        {
            get;
            private set;
        }
    }
}
