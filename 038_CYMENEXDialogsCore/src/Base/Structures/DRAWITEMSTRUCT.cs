/*
 * Owner-draw request data for one item, telling the code what to paint and where.
 */
using System;
using CYMENEX.Dialogs.Core.ContextMenu;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct DRAWITEMSTRUCT
    {
        public uint CtlType;
        public uint CtlID;
        public uint itemID;
        public uint itemAction;
        /// <summary>
        /// The item state is typed with the context menu's DrawItemState, so you can test its flags
        /// directly.
        /// </summary>
        public DrawItemState itemState;
        public IntPtr hwndItem;
        /// <summary>
        /// Paint with this device context inside rcItem.
        /// </summary>
        public IntPtr hDC;
        public RECT rcItem;
        public IntPtr itemData;
    }
}
