/*
 * Maps each XlBorderLineStyle to a BorderLine; as a dictionary it keeps at most one line per
 * style.
 */
#region #1
namespace CYMENEX.SyvoRia.Layout {
    #region #2
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using CYMENEX.Export.Xl;
    #endregion #2
    public class BorderLineCollection : Dictionary<XlBorderLineStyle, BorderLine> {
    }
}
#endregion #1
