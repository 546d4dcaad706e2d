using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// The synchronous calculation state. Its context provider runs each posted callback inline on
    /// the calling thread instead of marshalling it.
    /// </summary>
    internal struct SyncCalcStateInternal<T> : ICalcStateInternal<T>
    {
        private struct SyncSynchronizationContextProvider : ISynchronizationContextProvider
        {
            public ISynchronizationContextWrapper GetSynchronizationContext()
            {
                // A fresh wrapper is returned on each call; it holds no state.
                return new SyncSynchronizationContextWrapper();
            }

            private struct SyncSynchronizationContextWrapper : ISynchronizationContextWrapper
            {
                public void Post(System.Action<object> d, object state)
                {
                    d(state);
                }
            }
        }

        public SyncCalcStateInternal(ShellItemsCollectionControllerBase<T> shellItemsCollectionControllerBase)
        {
            Controller = shellItemsCollectionControllerBase;
            SyncContextProvider = new SyncSynchronizationContextProvider();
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
