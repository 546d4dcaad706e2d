/*
 * View repository for the web control that builds the normal view and the page break preview
 * directly over the repository's Control.
 */
using CYMENEX.SyvoRia;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebFormsSpreadsheetViewRepository : SpreadsheetViewRepository {
        public WebFormsSpreadsheetViewRepository(WebSpreadsheetControl control) : base(control) { }

        protected internal override NormalView CreateNormalView() {
            return new NormalView(Control);
        }
        protected internal override PageBreakPreview CreatePageBreakPreview() {
            return new PageBreakPreview(Control);
        }
    }
}
