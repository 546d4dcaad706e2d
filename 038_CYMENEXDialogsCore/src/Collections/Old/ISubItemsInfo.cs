using System.Collections.Specialized;

using CYMENEX.Dialogs.Core.Items.Old;

namespace CYMENEX.Dialogs.Core.Collections.Old
{
    internal interface ISubItemsInfo<T> : INotifyCollectionChanged where T : IShellObject
    {
        /// <summary>
        /// The link may not be Ready yet; check before use.
        /// </summary>
        ISupportDisposeItemsCollection<T> GetCollectionLink();

        /// <summary>
        /// Создает коллекцию, если ее пока нет. 
        /// Если коллекция еще не создана, метод заблокирует поток и выполнит перечисление, затем вернет управление
        /// </summary>
        void ForceCreateCollection();
        /// <summary>
        /// Gives access to the pending task so callers can wait or cancel.
        /// </summary>
        IAsyncCalculationInfo<ISupportDisposeItemsCollection<T>> GetCollectionLinkCalculationInfo();

        void RemoveItem(T item);
        void Refresh();

        void AddItem(T item);

        /// <summary>
        /// The new name and related data come from newItemInfo.
        /// </summary>
        void RenameSubItem(T item, UpdateItemInfo newItemInfo);
        void UpdateSubItem(T item);

        /// <summary>
        /// Allways use GetCollectionLink to access the value - the calculation be finished before
        /// </summary>
        bool CollectionEnumerated { get; }

        /// <summary>
        /// Searches the current sub-items.
        /// </summary>
        T FirstOrDefault(System.Func<T, bool> predicate);

        /// <summary>
        /// Вызывает метод Dispose для SubItems, если они не пусты, после этого обнуляются
        /// </summary>
        void DisposeSubItems();

        /// <summary>
        /// SubItems disposed
        /// </summary>
        event System.EventHandler SubItemsDisposed;

        /// <summary>
        /// Raised through RaiseSubItemUpdated.
        /// </summary>
        event EventHandlerEx<T> SubItemUpdated;

        void RaiseSubItemUpdated(T item);

    }
}
