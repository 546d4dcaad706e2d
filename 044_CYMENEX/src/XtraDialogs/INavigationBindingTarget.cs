/*
 * Target side of navigation binding that receives the current shell item and a selection.
 */
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.XtraDialogs
{
    public interface INavigationBindingTarget
    {
        void SetCurrentItem(ShellItem item);
        void SetSelection(FileExplorerExtensions.Selection selection);
    }
}
