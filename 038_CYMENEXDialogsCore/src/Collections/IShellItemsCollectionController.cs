namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Provides access to items of the Shell
    /// </summary>
    public interface IShellItemsCollectionController<T>
    {
        /// <summary>
        /// Start background process of enumeration
        /// </summary>
        void CalculateAsync();
        /// <summary>
        /// Provides access to state of enumeration
        /// </summary>
        ITaskCalculationInfo GetCalculationInfo();
        /// <summary>
        /// Stop enumeration
        /// </summary>
        void CancelCalculation();
        /// <summary>
        /// Occurs when an item added, removed or changed in the collection.
        /// </summary>
        event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged;
        /// <summary>
        /// Provides access to items of the Shell
        /// </summary>
        IItemsCollectionContext<T> GetItemsCollectionContext();
    }
}
