/*
 * Declares the HTML export option enums: how CSS properties are emitted, which root tag wraps the
 * output, the font size unit, and whether links are relative or absolute.
 */
using CYMENEX.SyvoRia.Model;
using System.Drawing;
using CYMENEX.SyvoRia.TileLayout;
using System.Drawing.Text;
using CYMENEX.SyvoRia.Localization;
using System.Drawing.Imaging;
using CYMENEX.SyvoRia.Export.Pdf;
using CYMENEX.SyvoRia.TileLayout.Print;
using CYMENEX.SyvoRia.Export;
using CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.Export.Html {
    #region CssPropertiesExportType
    /// <summary>
    /// ComVisible(true) exposes these enums to COM clients. The first member of each, such as
    /// Style, is that enum's default value 0.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum CssPropertiesExportType {
        Style,
        Link,
        Inline
    }
    #endregion

    #region ExportRootTag
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum ExportRootTag {
        Html,
        Body
    }
    #endregion

    #region HtmlFontUnit
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum HtmlFontUnit {
        Point,
        Pixel
    }
    #endregion

    #region UriExportType
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum UriExportType {
        Relative,
        Absolute
    }
    #endregion
}
