/*
 * Cell border flags: the four sides use the low bits and the two diagonals the bits above. All is
 * 0x000F, so it covers the four sides without the diagonals.
 */
using System;

namespace CYMENEX.IxriVik.Import.Doc {

    #region DocTableCellBorders
    [Flags]
    public enum DocTableCellBorders {
        Top		= 0x0001,
        Left	= 0x0002,
        Bottom	= 0x0004,
        Right	= 0x0008,
        TopLeftToBottomRight = 0x0010,
        TopRightToBottomLeft = 0x0020,
        All		= 0x000F,
    }
    #endregion
}
