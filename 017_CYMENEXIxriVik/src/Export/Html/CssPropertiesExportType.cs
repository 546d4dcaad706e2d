/*
 * COM-visible choice of where HTML export puts CSS: a style block, a linked file, or inline.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region CssPropertiesExportType
    [ComVisible(true)]
    public enum CssPropertiesExportType {
        /// <summary>
        /// This member and the next are obsolete with the error flag set, so any use fails to
        /// compile. Being implicit, they take 0 and 1, the same values as Style and Link.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use the Style value instead", true)]
        ExportToCurrentFile,
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use the Link value instead", true)]
        ExportToSeparateFile,
        Style = 0,
        Link = 1,
        Inline = 2
    }
    #endregion
}
