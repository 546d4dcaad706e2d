/*
 * COM-visible choice of writing numbered lists in RTF as plain text or RTF formatting.
 */
using CYMENEX.IxriVik.Import.Rtf;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Rtf {
    #region RtfNumberingListExportFormat
    [ComVisible(true)]
    public enum RtfNumberingListExportFormat {
        PlainTextFormat,
        RtfFormat
    }
    #endregion
}
