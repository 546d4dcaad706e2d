/*
 * Walks a list of tables from index 0 and yields only those that have ApplyTableStyle set and
 * whose style name differs from the default table style name; the base MoveNext skips the others.
 */
namespace CYMENEX.SyvoRia.Layout {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	public class VisibleTablesEnumerator : VisibleWorksheetItemsEnumeratorBase<Table> {
		readonly List<Table> items;
		public VisibleTablesEnumerator(List<Table> items) {
			this.items = items;
		}
		protected override bool IsValidCurrentIndex { get { return CurrentIndex < items.Count; } }
		protected override bool IsValidCurrentItem { get { return Current.ApplyTableStyle && !TableStyleName.DefaultStyleName.IsEquals(Current.TableInfo.StyleName); } }
		protected override Table GetCurrentItem(int currentIndex) {
			return items[currentIndex];
		}
	}
}
