/*
 * Holds the elements of one filter row. Rows use the filter view's single-line height, and the
 * label is repainted when the pressed state changes. After the base layout, each operand button is
 * positioned relative to the element beside it. In left-to-right mode, hit testing scans from the
 * last item to the first, so a later item that overlaps an earlier one is found first.
 */
using System.Drawing;

using CYMENEX.Utils.Frames;

using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterElementsViewInfo : FilterLabelInfoViewInfo {
        public FilterElementsViewInfo(ILabelInfo label) : base(label) {
        }
        protected override void OnIsPressedChanged() {
            base.OnIsPressedChanged();
            Label.Invalidate();
        }
        protected override LabelInfoTextViewInfoBase CreateViewInfo(LabelInfoText infoText, int width) {
            return LabelInfoHelper.CreateViewInfo(this, infoText, width, base.Label.ClientLocation);
        }
        protected override void CalcRowHeight(GraphicsCache cache) {
            lineHeight = OwnerControl.FilterViewInfo.SingleLineHeight;
        }
        protected override LabelInfoTextViewInfoBase GetItemByLocation(Point pt) {
            if(OwnerControl.FilterViewInfo.RightToLeft) {
                return base.GetItemByLocation(pt);
            }
            for(int i = Count - 1; i >= 0; i--) {
                LabelInfoTextViewInfoBase item = this[i];
                if(item.IsContains(pt)) return item;
            }
            return null;
        }
        protected override void Calculate(GraphicsCache cache, int clientWidth) {
            base.Calculate(cache, clientWidth);
            // This must run after the base layout, because the buttons need the final ItemBounds
            // of their neighbours.
            UpdateButtonInfo(cache);
        }
        private void UpdateButtonInfo(GraphicsCache cache) {
            for(int i = 0; i < Count; i++) {
                FilterOperandButtonElementViewInfo operandViewInfo = this[i] as FilterOperandButtonElementViewInfo;
                if(operandViewInfo != null) {
                    if(!OwnerControl.FilterViewInfo.RightToLeft) {
                        // The parent is the item just before the button left to right, or just
                        // after it right to left. The button then computes its own position, so
                        // the zero x and y passed in do not set where it goes.
                        operandViewInfo.ParentElementBounds = ((FilterLabelInfoTextViewInfo) this[i - 1]).ItemBounds;
                    }else {
                        operandViewInfo.ParentElementBounds = ((FilterLabelInfoTextViewInfo) this[i + 1]).ItemBounds;
                    }
                    int x = 0, y = 0;
                    operandViewInfo.Calculate(cache, Font, RowHeight, ref x, ref y);
                }
            }
        }
    }
}
