/*
 * Describes a drag image: its bitmap, its size, the cursor offset and a transparent color key.
 */
using System;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct SHDRAGIMAGE
    {
        public SIZE sizeDragImage;
        public POINT ptOffset;
        public IntPtr hbmpDragImage;
        public uint crColorKey;
    }
}
