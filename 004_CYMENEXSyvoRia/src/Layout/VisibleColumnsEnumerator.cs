/*
 * Enumerates the columns in the collection's inner list between the near and far indexes. It
 * accepts a column only if it is visible and its format draws something: a visible actual fill, or
 * a diagonal border with a line style. The overrides supply the item access, the far-bound test
 * and the comparable that the generic base uses.
 */
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.Layout {
    public class VisibleColumnsEnumerator : VisibleColumnItemsEnumeratorBase<Column> {
        public VisibleColumnsEnumerator(ColumnCollection items, int nearItemIndex, int farItemIndex)
            : base(items.InnerList, nearItemIndex, farItemIndex) {
        }
        /// <summary>
        /// A visible column with no fill and no diagonal border is skipped.
        /// </summary>
        protected override bool IsValidCurrentItem { get { return Current.IsVisible && HasVisibleFormat(Current.FormatInfo); } }
        private bool HasVisibleFormat(CellFormat format) {
            return format.HasVisibleActualFill || HasVisibleDiagonalBorder(format.ActualBorderInfo);
        }
        bool HasVisibleDiagonalBorder(BorderInfo info) {
            // Needs at least one diagonal direction and a line style other than None. A direction
            // with style None does not count.
            return (info.DiagonalDown || info.DiagonalUp) && info.DiagonalLineStyle != BorderLineStyle.None;
        }
        /// <summary>
        /// Returns true while the current column starts at or before the given index, so a column
        /// that begins after the far index fails the test.
        /// </summary>
        protected override bool CheckValidFarItemIndex(int index) {
            return GetCurrentItem(CurrentIndex).StartIndex <= index;
        }
        protected override IComparable<Column> CreateComparable(int index) {
            return new ColumnComparable(index);
        }
        protected override Column GetCurrentItem(int currentIndex) {
            return Items[currentIndex];
        }
    }
}
