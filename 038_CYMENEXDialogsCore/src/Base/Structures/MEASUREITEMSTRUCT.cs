/*
 * Owner-draw measure request for one item; the handler fills itemWidth and itemHeight.
 */
using System;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct MEASUREITEMSTRUCT
    {
        public uint CtlType;
        public uint CtlID;
        public uint itemID;
        public uint itemWidth;
        public uint itemHeight;
        public IntPtr itemData;
    }
}
