/*
 * Places a mail-merge group-header label in the bottom-right corner of its range. The box is the
 * text's height and is 10 pixels wider than the text.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class RangeMailMergeGroupHeaderLayoutItem : RangeMailMergeLayoutItem {
        public RangeMailMergeGroupHeaderLayoutItem(SelectionLayout layout, CellRangeBase range, string text, string mailMergeDefinedName)
            : base(layout, range, text, mailMergeDefinedName) {
        }

        protected override Rectangle GetTextBounds(Size textSize) {
            // With Bounds at right 300 and bottom 80 and text 40x12, the box is (250,68)-(300,80).
            return Rectangle.FromLTRB(Bounds.Right - textSize.Width - 10, Bounds.Bottom - textSize.Height, Bounds.Right, Bounds.Bottom);
        }
    }
}
