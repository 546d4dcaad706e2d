/*
 * COM-visible choice of the outermost tag that HTML export emits: html or body.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region ExportRootTag
    [ComVisible(true)]
    public enum ExportRootTag {
        Html,
        Body
    }
    #endregion
}
