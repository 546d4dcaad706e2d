/*
 * Walks a list of pivot tables from index 0 in order, yielding only those whose style info has
 * ApplyTableStyle set; the base MoveNext skips the rest.
 */
namespace CYMENEX.SyvoRia.Layout {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	public class VisiblePivotTablesEnumerator : VisibleWorksheetItemsEnumeratorBase<PivotTable> {
		readonly List<PivotTable> items;
		public VisiblePivotTablesEnumerator(List<PivotTable> items) {
			this.items = items;
		}
		protected override bool IsValidCurrentIndex { get { return CurrentIndex < items.Count; } }
		protected override bool IsValidCurrentItem { get { return Current.StyleInfo.ApplyTableStyle; } }
		protected override PivotTable GetCurrentItem(int currentIndex) {
			return items[currentIndex];
		}
	}
}
