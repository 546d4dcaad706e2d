/*
 * Selection rectangle over a cell range. It draws by handing itself to the painter, whose overload
 * is chosen from this concrete type.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class RangeSelectionLayoutItem : RangeSelectionLayoutItemBase {
        public RangeSelectionLayoutItem(SelectionLayout layout, CellPosition topLeft, CellPosition bottomRight) : base(layout, topLeft, bottomRight) {
        }

        public override void Draw(ISelectionPainter selectionPainter) {
            selectionPainter.Draw(this);
        }
    }
}
