/*
 * Margin layout flags. Normal is zero, so Mirrored is the only testable bit.
 */
using System;

using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region MarginType
    [Flags]
    public enum MarginType {
        Normal = 0x0000,
        Mirrored = 0x0001
    }
    #endregion
}
