/*
 * A read-only description of one menu entry used for drawing it.
 */
using System.Drawing;

namespace CYMENEX.Dialogs.Core.ContextMenu
{
    public interface IMenuItemInfo
    {
        string Text { get; }
        bool HasSubMenu { get; }
        bool HasImage { get; }
        ItemType ItemType { get; }
        int Index { get; }
        bool UseHotkeyPrefix { get; }
        /// <summary>
        /// The imageType argument picks the normal, checked or unchecked image.
        /// </summary>
        Image GetImage(ImageType imageType);
    }
}
