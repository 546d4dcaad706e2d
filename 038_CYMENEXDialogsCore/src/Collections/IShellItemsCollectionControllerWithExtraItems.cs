/*
 * Extends the collection controller with a second, extra-items context, an error flag and a
 * refresh.
 */
namespace CYMENEX.Dialogs.Core.Collections
{
    public interface IShellItemsCollectionControllerWithExtraItems<T> : IShellItemsCollectionController<T>
    {
        IItemsCollectionContext<T> GetExtraItemsCollectionContext();

        bool HasErrors { get; }

        void Refresh();

    }
}
