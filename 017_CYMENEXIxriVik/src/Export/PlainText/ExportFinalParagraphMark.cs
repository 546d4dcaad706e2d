/*
 * COM-visible choice of whether plain text export always or never writes the final paragraph mark.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.PlainText {
    #region ExportFinalParagraphMark
    [ComVisible(true)]
    public enum ExportFinalParagraphMark {
        Always,

        Never
    }
    #endregion
}
