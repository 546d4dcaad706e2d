/*
 * Selects which image variant of a menu item to fetch.
 */
namespace CYMENEX.Dialogs.Core.ContextMenu
{
    public enum ImageType
    {
        Normal,
        Checked,
        Unchecked
    }
}
