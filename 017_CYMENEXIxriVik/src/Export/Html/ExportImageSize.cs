/*
 * COM-visible choice of when HTML export writes image sizes: Auto or Always.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region ExportImageSize
    [ComVisible(true)]
    public enum ExportImageSize {
        Auto,
        Always
    }
    #endregion
}
