/*
 * Clears the single-item choice of a page field so it shows all items, then marks the pivot layout
 * for recalculation.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class TurnOffShowSingleItemCommand : PivotItemVisibilityCommandBase {
		#region Fields
		private PivotPageField pageField;
		#endregion
		public TurnOffShowSingleItemCommand(PivotField pivotField, IErrorHandler errorHandler)
			: base(pivotField, errorHandler) { }
		/// <summary>
		/// Fails unless the field sits on the page axis with a chosen item index of 0 or more. It
		/// also caches pageField, which ExecuteCore uses, so Validate must run first.
		/// </summary>
		protected internal override bool Validate() {
			if (this.PivotField.Axis != PivotTableAxis.Page)
				return false;
			this.pageField = FindPageField(PivotTable, this.PivotField);
			Guard.ArgumentNotNull(pageField, "pageField");
			return pageField.ItemIndex >= 0;
		}
		protected internal override void ExecuteCore() {
			pageField.ItemIndex = -1;
			PivotTable.CalculationInfo.InvalidateLayout();
		}
	}
}
