/*
 * Owner-draw hooks for context menus: measure an item, draw it on a device context and supply a
 * native background brush. It also says whether custom drawing and hotkey prefixes apply.
 */
using System;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.ContextMenu;

namespace CYMENEX.Dialogs.Core.Platform
{
    public interface IContextMenuPaintProvider
    {
        SIZE MeasureItem(IMenuItemInfo menuItemInfo);

        void DrawItem(IntPtr hdc, IMenuItemInfo menuItemInfo, DrawItemInfo drawInfo);

        IntPtr QueryBackgroundNativeBrush();

        bool AllowCustomDraw { get; }

        bool UseHotkeyPrefixInItems { get; set; }
    }
}
