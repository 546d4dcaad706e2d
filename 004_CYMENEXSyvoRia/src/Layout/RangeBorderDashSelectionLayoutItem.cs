/*
 * Draws a range border in a dashed style by handing itself to the painter. The painter's overload
 * is chosen from this derived type, not from its base.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class RangeBorderDashSelectionLayoutItem : RangeBorderSelectionLayoutItem {
        public RangeBorderDashSelectionLayoutItem(SelectionLayout layout, CellPosition topLeft, CellPosition bottomRight) : base(layout, topLeft, bottomRight) {
        }

        public override void Draw(ISelectionPainter selectionPainter) {
            selectionPainter.Draw(this);
        }
    }
}
