/*
 * Selects one drawing nested inside a group shape: the base lookup finds the group's box among the
 * supplied boxes, then the stored index picks the inner drawing box from that group.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Layout {
    public class GroupShapeInnerDrawingSelectionLayoutItem : PictureSelectionLayoutItem {
        #region Fields
        readonly int drawingIndex;
        #endregion

        public GroupShapeInnerDrawingSelectionLayoutItem(SelectionLayout layout, int parentIndex, int drawingIndex)
            : base(layout, parentIndex) {
            this.drawingIndex = drawingIndex;
        }

        protected override DrawingBox GetDrawingBox(IEnumerable<IDrawingBox> boxes) {
            GroupShapeBox groupShapeBox = base.GetDrawingBox(boxes) as GroupShapeBox;
            // A missing box, or one that is not a group shape, yields null rather than an inner
            // box.
            if (groupShapeBox == null)
                return null;
            return groupShapeBox.GetInnerDrawingBox(drawingIndex);
        }
    }
}
