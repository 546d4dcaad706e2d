/*
 * The two kinds of collection change: an item added or an item removed.
 */
namespace CYMENEX.Dialogs.Core.ViewModel
{
    public enum CollectionChangedAction
    {
        Add,
        Remove
    }
}
