/*
 * Yields the given pivot tables in list order, starting from index 0, and skips any whose style
 * info does not apply a table style. The base class drives the stepping.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;

    public class VisiblePivotTablesEnumerator : VisibleWorksheetItemsEnumeratorBase<PivotTable> {
        readonly List<PivotTable> items;
        public VisiblePivotTablesEnumerator(List<PivotTable> items) {
            this.items = items;
        }
        #region Overrides of VisibleWorksheetItemsEnumeratorBase<PivotTable>
        protected override bool IsValidCurrentIndex {
            get { return CurrentIndex < items.Count; }
        }
        protected override bool IsValidCurrentItem {
            get {
                return Current.StyleInfo.ApplyTableStyle;
            }
        }
        protected override PivotTable GetCurrentItem(int currentIndex) {
            return items[currentIndex];
        }
        #endregion
    }
}
