/*
 * Places a mail-merge detail-level label in the top-left corner of its range. The box is the
 * text's height and is 10 pixels wider than the text.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class RangeMailMergeDetailLevelLayoutItem : RangeMailMergeLayoutItem {
        public RangeMailMergeDetailLevelLayoutItem(SelectionLayout layout, CellRangeBase range, string text, string mailMergeDefinedName)
            : base(layout, range, text, mailMergeDefinedName) {
        }

        protected override Rectangle GetTextBounds(Size textSize) {
            // With Bounds at left 100 and top 50 and text 40x12, the box is (100,50)-(150,62).
            return Rectangle.FromLTRB(Bounds.Left, Bounds.Top, Bounds.Left + textSize.Width + 10, Bounds.Top + textSize.Height);
        }
    }
}
