/*
 * Base for commands that delete a chosen set of filters from a pivot table. Subclasses fill
 * FilterIndexesToClear and decide which fields get their items unhidden, and the calculated cache
 * is invalidated at the end.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public abstract class PivotClearFieldFiltersCore : PivotTableTransactedCommand {
		readonly List<int> filterIndexesToClear;
		protected PivotClearFieldFiltersCore(PivotTable pivotTable, IErrorHandler errorHandler)
			: base(pivotTable, errorHandler) {
				this.filterIndexesToClear = new List<int>();
		}
		protected PivotFilterCollection Filters { get { return PivotTable.Filters; } }
		protected List<int> FilterIndexesToClear { get { return filterIndexesToClear; } }
		protected internal override bool Validate() {
			// An empty index list fails validation.
			return filterIndexesToClear.Count > 0;
		}
		protected internal override void ExecuteCore() {
			// Going from the end of the list backward means that, when the indexes are in
			// ascending order, each removal leaves the indexes still to remove unchanged. A
			// measure filter also clears its field's MeasureFilter flag.
			for (int i = filterIndexesToClear.Count - 1; i >= 0 ; i--) {
				int index = filterIndexesToClear[i];
				PivotFilter filter = Filters[index];
				if (filter.IsMeasureFilter)
					this.PivotTable.Fields[filter.FieldIndex].MeasureFilter = false;
				Filters.RemoveAt(index);
			}
			UnHideItems();
			this.PivotTable.CalculationInfo.InvalidateCalculatedCache();
		}
		protected void UnHideItemsCore(int fieldIndex) {
			this.PivotTable.Fields[fieldIndex].UnHideItems(ErrorHandler);
		}
		protected abstract void UnHideItems();
	}
}
