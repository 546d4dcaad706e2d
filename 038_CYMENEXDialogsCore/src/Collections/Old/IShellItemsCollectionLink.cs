/*
 * A disposable, covariant view of shell items whose changes you observe through a standard
 * collection-changed handler.
 */
using CYMENEX.Dialogs.Core.Items.Old;

namespace CYMENEX.Dialogs.Core.Collections.Old
{
    /// <summary>
    /// The out modifier lets a link of a derived shell object type be used as a link of its base
    /// type.
    /// </summary>
    internal interface IShellItemsCollectionLink<out T> : ISupportDisposeItemsCollection<T> where T : class, IShellObject
    {
        void SubscribeCollectionEvents(System.Collections.Specialized.NotifyCollectionChangedEventHandler handler);
        /// <summary>
        /// Unsubscribe with the same handler instance that you subscribed.
        /// </summary>
        void UnsubscribeCollectionEvents(System.Collections.Specialized.NotifyCollectionChangedEventHandler handler);

    }
}
