/*
 * Kinds of notification a row sends its holder; RowDisposed is the only one.
 */
namespace CYMENEX.Dialogs.Core.ViewModel
{
    public enum KernelRowHolderNotification
    {
        RowDisposed
    }
}
