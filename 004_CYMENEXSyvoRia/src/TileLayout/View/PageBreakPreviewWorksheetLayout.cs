/*
 * Worksheet layout for page break preview: it carries the computed LayoutPageBreaks and overrides
 * the factory so a PageBreakPreviewWorksheetLayoutCalculator is built around this layout.
 */
using CYMENEX.SyvoRia.Layout.PageBreakPreview;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.View {
    public class PageBreakPreviewWorksheetLayout : WorksheetLayout {
        public PageBreakPreviewWorksheetLayout(Worksheet worksheet)
            : base(worksheet) {
        }
        public LayoutPageBreaks PageBreaks { get; set; }
        public override WorksheetLayoutCalculator CreateWorksheetLayoutCalculator() {
            return new PageBreakPreviewWorksheetLayoutCalculator(this);
        }
    }
}
