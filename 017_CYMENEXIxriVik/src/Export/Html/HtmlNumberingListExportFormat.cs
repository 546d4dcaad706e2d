/*
 * COM-visible choice of writing numbered lists in HTML export as plain text or as HTML.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region HtmlNumberingListExportFormat
    [ComVisible(true)]
    public enum HtmlNumberingListExportFormat {
        PlainTextFormat,
        HtmlFormat
    }
    #endregion
}
