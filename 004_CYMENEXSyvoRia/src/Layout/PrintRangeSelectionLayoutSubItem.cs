/*
 * Dashed border selection item spanning a print range from its top-left to bottom-right corner,
 * drawn by passing itself to the painter.
 */
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class PrintRangeSelectionLayoutSubItem : RangeBorderDashSelectionLayoutItem {
        public PrintRangeSelectionLayoutSubItem(SelectionLayout layout, CellRange printRange)
            : base(layout, printRange.TopLeft, printRange.BottomRight) {
        }

        public override void Draw(ISelectionPainter selectionPainter) {
            selectionPainter.Draw(this);
        }
    }
}
