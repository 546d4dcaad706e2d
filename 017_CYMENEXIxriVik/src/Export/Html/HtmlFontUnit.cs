/*
 * COM-visible unit for HTML export font sizes: points or pixels.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region HtmlFontUnit
    [ComVisible(true)]
    public enum HtmlFontUnit {
        Point,
        Pixel
    }
    #endregion
}
