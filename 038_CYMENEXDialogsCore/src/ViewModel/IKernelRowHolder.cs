/*
 * Receives a notification about a row, such as its disposal.
 */
namespace CYMENEX.Dialogs.Core.ViewModel
{
    public interface IKernelRowHolder
    {
        void Notify(IKernelItemRow row, KernelRowHolderNotification notification);
    }
}
