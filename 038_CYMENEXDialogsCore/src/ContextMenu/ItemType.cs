/*
 * Kinds of menu entry: a plain button, a checkable entry or a separator.
 */
namespace CYMENEX.Dialogs.Core.ContextMenu
{
    public enum ItemType
    {
        Button,
        Check,
        Separator
    }
}
