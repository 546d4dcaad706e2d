namespace CYMENEX.Dialogs.Core.Collections
{
    public interface IItemsCollection<T>
    {
        /// <summary>
        /// Occurs when an item added, removed or changed in the collection.
        /// </summary>
        event NotifyItemsCollectionChangedEventHandler<T> CollectionChanged;
        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        /// <param name="item">
        /// The object to be added to the end of the collection. The value can be null for reference types.
        /// </param>
        void Add(T item);
        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">
        /// The object to remove from the collection. The value can be null for reference types.
        /// </param>
        void Remove(T item);
        /// <summary>
        /// Removes several items from the collection.
        /// </summary>
        /// <param name="items">
        /// Items to remove from the collection.
        /// </param>
        void RemoveItems(T[] items);
        /// <summary>
        /// Removes all objects from the collection.
        /// </summary>
        void Clear();
        /// <summary>
        /// Adds multiple objects to the end of the collection.
        /// </summary>
        /// <param name="items">
        /// The objects to be added to the end of the collection. The value can be null for reference types.
        /// </param>
        void AddRange(T[] items);
        /// <summary>
        /// Returns true if the item is currently in the collection.
        /// </summary>
        bool Contains(T item);
        /// <summary>
        /// Returns a copy of the entire collection as an array.
        /// Use CollectionChanged event to track changes.
        /// </summary>
        /// <returns>An array of the collection</returns>
        T[] GetItems();

    }
}
