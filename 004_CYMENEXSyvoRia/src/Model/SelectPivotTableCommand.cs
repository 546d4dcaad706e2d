/*
 * Sets the worksheet selection to a chosen part of a pivot table, the entire table by default. The
 * worksheet's pivot selection works out the range, and a null result leaves the current selection
 * as it is.
 */
namespace CYMENEX.SyvoRia.Model {
	public class SelectPivotTableCommand : PivotTableErrorHandledCommand {
		#region Fields
		SelectPivotType commandType;
		#endregion
		public SelectPivotTableCommand(PivotTable pivotTable, IErrorHandler errorHandler)
			: base(pivotTable, errorHandler) {
			commandType = SyvoRia.Model.SelectPivotType.EntirePivotTable;
		}
		#region Properties
		public SelectPivotType SelectPivotType {
			get { return commandType; }
			set {
				if (SelectPivotType == value)
					return;
				commandType = value;
			}
		}
		#endregion
		protected internal override void ExecuteCore() {
			PivotSelection selection = this.PivotTable.Worksheet.PivotSelection;
			CellRangeBase newSelectionRange = selection.SetSelection(PivotTable, commandType);
			if(newSelectionRange != null)
				this.Worksheet.Selection.SetSelection(newSelectionRange);
		}
	}
}
