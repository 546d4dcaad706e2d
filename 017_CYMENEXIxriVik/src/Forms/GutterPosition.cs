/*
 * Gutter side flags. Left is 0, so it is the default, and HasFlag(Left) is true for any value.
 */
using System;

namespace CYMENEX.IxriVik.Forms {
    #region GutterPosition
    [Flags]
    public enum GutterPosition {
        Left = 0,
        Right = 1,
        Top = 2
    }
    #endregion
}
