/*
 * Enumerates items of a list by index. It starts at the position that
 * Algorithms.BinarySearchReverseOrder finds for the near index. It goes on while the index is
 * inside the list and the subclass check against the far index holds, and the base MoveNext skips
 * items the subclass rejects. VisibleColumnsEnumerator applies this to a column collection's inner
 * list, yielding columns that are visible and show an actual fill or a diagonal border.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System;
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.Utils;

    public abstract class VisibleColumnItemsEnumeratorBase<T> : VisibleWorksheetItemsEnumeratorBase<T> where T : class {
        private readonly IList<T> items;
        private readonly int nearItemIndex;
        private readonly int farItemIndex;

        protected VisibleColumnItemsEnumeratorBase(IList<T> items, int nearItemIndex, int farItemIndex) {
            this.items = items;
            this.nearItemIndex = nearItemIndex;
            this.farItemIndex = farItemIndex;
        }

        protected IList<T> Items { get { return items; } }
        protected override bool IsValidCurrentIndex {
            // The list bound is checked first, so && keeps CheckValidFarItemIndex from reading an
            // item past the end of the list.
            get { return CurrentIndex < items.Count && CheckValidFarItemIndex(farItemIndex); }
        }
        protected override int GetFirstIndex() {
            int index = Algorithms.BinarySearchReverseOrder(items, CreateComparable(nearItemIndex));
            // A negative search result is turned into an index by bitwise complement, e.g. -3
            // becomes 2.
            if (index < 0) index = ~(index);
            return index;
        }
        protected abstract IComparable<T> CreateComparable(int index);
        protected abstract bool CheckValidFarItemIndex(int index);
        protected override T GetCurrentItem(int currentIndex) {
            return items[currentIndex];
        }
    }

    public class VisibleColumnsEnumerator : VisibleColumnItemsEnumeratorBase<Column> {
        public VisibleColumnsEnumerator(ColumnCollection items, int nearItemIndex, int farItemIndex)
            : base(items.InnerList, nearItemIndex, farItemIndex) {
        }

        #region VisibleColumnItemsEnumeratorBase<Column> Members
        protected override bool IsValidCurrentItem {
            get {
                return Current.IsVisible && HasVisibleFormat(Current.FormatInfo);
            }
        }
        bool HasVisibleFormat(CellFormat format) {
            return format.HasVisibleActualFill || HasVisibleDiagonalBorder(format.ActualBorderInfo);
        }

        bool HasVisibleDiagonalBorder(BorderInfo info) {
            return (info.DiagonalDown || info.DiagonalUp) && info.DiagonalLineStyle != BorderLineStyle.None;
        }
        protected override bool CheckValidFarItemIndex(int index) {
            // A column starting after the far index makes the index invalid, which ends the
            // enumeration rather than skipping that column.
            return GetCurrentItem(CurrentIndex).StartIndex <= index;
        }
        protected override IComparable<Column> CreateComparable(int index) {
            return new ColumnComparable(index);
        }
        protected override Column GetCurrentItem(int currentIndex) {
            return Items[currentIndex];
        }
        #endregion
    }
}
