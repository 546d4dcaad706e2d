/*
 * Operand value button placed inside its parent value element. It is always drawable, but it lays
 * out only after the row has set ParentElementBounds. It sits at the start of the parent's content
 * area, or at the end in right-to-left mode, and it is hit-tested against its own content bounds.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterOperandButtonElementViewInfo : FilterButtonElementViewInfo {
        /// <summary>
        /// The construction location, kept as an offset that is subtracted from the computed
        /// position.
        /// </summary>
        private readonly Point location;
        public FilterOperandButtonElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) {
            this.location = location;
        }

        protected override bool CanDrawButton() {
            return true;
        }

        public Rectangle ParentElementBounds { get; set; }
        public override void Calculate(GraphicsCache cache, Font font, int rowHeight, ref int x, ref int y) {
            // Until the row has set the parent bounds, layout does nothing.
            if(ParentElementBounds.IsEmpty) {
                return;
            }
            Point pos = CalcPosition();
            int posX = pos.X;
            int posY = pos.Y;
            base.Calculate(cache, font, rowHeight, ref posX, ref posY);
        }
        Point CalcPosition() {
            GInfo.EnsureGraphicsCacheDPI(OwnerControl.ScaleDPI);
            Rectangle elementBounds = LabelInfoHelper.GetContentBounds(NodeElementType.Value, ParentElementBounds, OwnerControl.LookAndFeel, OwnerControl.ViewInfo.GInfo.Cache);
            int elementWidth = GetActionElementWidth();
            int x;
            if(OwnerControl.FilterViewInfo.RightToLeft) {
                // Right to left, with a content right edge of 200, location X 10 and button width
                // 16, this gives x = 200 - 10 - 16 = 174.
                x = elementBounds.Right - location.X - elementWidth;
            }else {
                x = elementBounds.X - location.X;
            }
            // The vertical position follows the parent's top, offset by the stored location.
            int y = ParentElementBounds.Y - location.Y;
            return new Point(x, y);
        }
        public override bool IsContains(Point pt) {
            GInfo.EnsureGraphicsCacheDPI(OwnerControl.ScaleDPI);
            return LabelInfoHelper.GetContentBounds(ElementType, ItemBounds, OwnerControl.LookAndFeel, GInfo.Cache).Contains(pt);
        }
    }
}
