using System;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Provides access to items collection
    /// </summary>
    public interface IItemsCollectionContext<T> : IDisposable
	{
        /// <summary>
        /// Dispose the context when done so its access to the collection is released.
        /// </summary>
        IItemsCollection<T> Collection { get; }
    }
}
