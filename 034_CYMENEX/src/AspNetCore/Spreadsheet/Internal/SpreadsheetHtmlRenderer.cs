/*
 * Builds the placeholder div for the spreadsheet and a license trigger element. Render adds the
 * id, class and style attributes only for settings that are not empty.
 */
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static class SpreadsheetHtmlRenderer {
        public static string Render(SpreadsheetSettings settings) {
            string divClass = string.IsNullOrEmpty(settings.CssClassName) ? (string)null : " class=\"" + settings.CssClassName + "\"";
            string divId = string.IsNullOrEmpty(settings.Name) ? (string)null : " id=\"" + settings.Name + "\"";
            string width = string.IsNullOrEmpty(settings.Width) ? (string)null : ("width:" + settings.Width);
            string height = string.IsNullOrEmpty(settings.Height) ? (string)null : ("height:" + settings.Height);
            // For example, Width "100%" and Height "500px" give style="width:100%;height:500px".
            string styles = string.Join(";", width, height);
            string divStyle = string.IsNullOrEmpty(styles) ? (string)null : string.Format(" style=\"{0}\"", styles);
            // Attributes are written in the order id, class, style, for example <div id="sheet"
            // class="x" style="..."></div>.
            return string.Format("<div" + "{0}{1}{2}></div>", divId, divClass, divStyle);
        }

        public static string GenerateLicenseTrigger(string href) {
            // The href fills the buy-now attribute, and the version attribute is a fixed string.
            return string.Format("<dx-license-trigger buy-now=\"{0}\" version=\"{1}\"></dx-license-trigger>", href, "24.1.3.0");
        }
    }
}
