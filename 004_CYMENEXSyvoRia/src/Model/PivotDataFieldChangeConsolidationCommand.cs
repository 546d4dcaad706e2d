/*
 * Changes a data field's consolidation function and can regenerate its name. If the cache has
 * calculated items, validation restricts which functions are accepted.
 */
namespace CYMENEX.SyvoRia.Model {
	#region PivotDataFieldChangeConsolidationCommand
	public class PivotDataFieldChangeConsolidationCommand : PivotTableTransactedCommand {
		readonly PivotDataField dataField;
		readonly PivotDataConsolidateFunction function;
		readonly bool generataName;
		public PivotDataFieldChangeConsolidationCommand(PivotDataField dataField, PivotDataConsolidateFunction function, bool generataName, IErrorHandler errorHandler)
			: base(dataField.PivotTable, errorHandler) {
			this.dataField = dataField;
			this.function = function;
			this.generataName = generataName;
		}
		protected internal override bool Validate() {
			// Any function other than Sum, Count, CountNums, Max, Min or Product raises
			// PivotTableConsolidationRestricted, and validation stops unless HandleError returns
			// true.
			if (PivotTable.Cache.CalculatedItems.Count > 0 && (function & (PivotDataConsolidateFunction.Sum | PivotDataConsolidateFunction.Count | PivotDataConsolidateFunction.CountNums | PivotDataConsolidateFunction.Max | PivotDataConsolidateFunction.Min | PivotDataConsolidateFunction.Product)) == 0)
				if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotTableConsolidationRestricted)))
					return false;
			return base.Validate();
		}
		protected internal override void ExecuteCore() {
			dataField.Subtotal = function;
			// GenerateUniqueDefaultName runs after Subtotal has been assigned.
			if (generataName)
				dataField.SetName(dataField.GenerateUniqueDefaultName());
		}
	}
	#endregion
}
