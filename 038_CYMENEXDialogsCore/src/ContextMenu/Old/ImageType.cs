/*
 * Internal copy of the menu image variants.
 */
namespace CYMENEX.Dialogs.Core.ContextMenu.Old
{
    internal enum ImageType
    {
        Normal,
        Checked,
        Unchecked
    }
}
