/*
 * Opens the simple filter form only when the active cell is in the sheet's autofilter range on a
 * column with a visible button, or in a table that shows its autofilter button. Before the base
 * command runs, it stores a new AutoFilterStaticInfo for that cell on the sheet.
 */
#region Using Directives

using CYMENEX.Utils.Commands;

using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Commands
{
	#region ShowSimpleFilterFormCommand

	public class ShowSimpleFilterFormCommand : ShowSimpleFilterFormCommandBase
	{
		public ShowSimpleFilterFormCommand(ISpreadsheetControl control) : base(control)
		{
		}

		public override SpreadsheetCommandId Id => SpreadsheetCommandId.ShowSimpleFilterForm;

		protected internal override void ExecuteCore()
		{
			CellPosition activeCell = ActiveSheet.Selection.ActiveCell;
			if (IsActiveCellInsideFilter(activeCell))
			{
				CreateAutoFilterInfo(activeCell);
				base.ExecuteCore();
			}
		}

		bool IsActiveCellInsideFilter(CellPosition activeCell)
		{
			SheetAutoFilter filter = ActiveSheet.AutoFilter;
			CellRange range = filter.Range;
			if (range != null && range.ContainsCell(activeCell.Column, activeCell.Row))
			{
				// FilterColumns is indexed from the range's left column, so cell column 5 in a
				// range starting at column 3 maps to entry 2.
				AutoFilterColumn column = filter.FilterColumns[activeCell.Column - range.LeftColumnIndex];
				return !column.HiddenAutoFilterButton;
			}

			Table table = ActiveSheet.TryGetTable(activeCell);
			if(table != null && table.ShowAutoFilterButton)
				return true;
			return false;
		}

		void CreateAutoFilterInfo(CellPosition activeCell)
		{
			ActiveSheet.AutoFilterStaticInfo = new AutoFilterStaticInfo(base.Control.InnerControl.DocumentModel, activeCell);
		}
	}

	#endregion
}
