/*
 * Internal copy of the menu item kinds.
 */
namespace CYMENEX.Dialogs.Core.ContextMenu.Old
{
    internal enum ItemType
    {
        Button,
        Check,
        Separator
    }
}
