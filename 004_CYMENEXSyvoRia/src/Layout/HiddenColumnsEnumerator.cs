/*
 * Walks the same column range as VisibleColumnsEnumerator, but its filter replaces the base one
 * and accepts only columns whose IsVisible is false, whatever their format.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class HiddenColumnsEnumerator : VisibleColumnsEnumerator {
        public HiddenColumnsEnumerator(ColumnCollection items, int nearItemIndex, int farItemIndex)
            : base(items, nearItemIndex, farItemIndex) {
        }

        protected override bool IsValidCurrentItem { get { return !Current.IsVisible; } }
    }
}
