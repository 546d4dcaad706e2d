/*
 * Removes cells for the current selection by sending it to table column or row removal, sheet
 * column or row removal, or the delete-cells dialog. ExecuteCore picks the path from the shape of
 * the selection compared with the intersecting table, if there is one. ApplyChanges carries out
 * the choice made in the dialog. GetEnabled supplies availability, which the base class combines
 * with editor and protection checks.
 */
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CellRange = CYMENEX.SyvoRia.Model.CellRange;

namespace CYMENEX.SyvoRia.Commands {
	public class RemoveCellsCommand : InsertRemoveCellsCommand {
		public RemoveCellsCommand(ISpreadsheetControl control) : base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.RemoveCells; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveCells; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_RemoveCellsDescription; } }
		public override string ImageName { get { return "RemoveCellsCommandGroup"; } }
		protected internal override void ExecuteCore() {
			CellRangeBase selectionRange = ActiveSheet.Selection.AsRange();
			if (Table != null) {
				// For a table on A1:D10 and a single selection: B1:B10 starts at the top row, is
				// full height and narrower, so columns are removed. B3:C4 lies below the header
				// and also removes columns. A3:D5 spans the full table width and removes rows.
				// B1:B5 falls through to the dialog.
				bool removeTableColumns = IsSingleSelection && !IsSelectionRangeEqualsTableRangesWidth(ActiveSheet.Selection.ActiveRange, Table.Range)
					&& (IsSelectionRangeGreaterOrEqualsTableRangesHeight(ActiveSheet.Selection.ActiveRange, Table.Range)
						|| IsSelectionRangeNotIntersectTableHeader(ActiveSheet.Selection.ActiveRange, Table.Range));
				bool removeTableRows = IsSingleSelection && IsSelectionRangeEqualsTableRangesWidth(ActiveSheet.Selection.ActiveRange, Table.Range);
				if (removeTableColumns)
					ExecuteRemoveTableColumnsCommand();
				else if (removeTableRows)
					ExecuteRemoveTableRowsCommand();
				else ShowInsertRemoveCellsForm();
			}
			else {
				// Outside a table, whole columns take precedence over whole rows, and any other
				// shape opens the dialog.
				bool removeColumns = selectionRange.IsColumnRangeInterval();
				bool removeRows = selectionRange.IsRowRangeInterval();
				if (removeColumns)
					ExecuteRemoveSheetColumnsCommand();
				else if (removeRows)
					ExecuteRemoveSheetRowsCommand();
				else ShowInsertRemoveCellsForm();
			}
		}
		protected override void ShowInsertRemoveCellsForm() {
			if (InnerControl.AllowShowingForms) {
				var viewModel = new DeleteCellsViewModel(Control);
				viewModel.ShiftType = ShiftType.Left;
				viewModel.ShiftCellsLeft = true;
				Control.ShowInsertDeleteCellsForm(viewModel);
			}
		}
		/// <summary>
		/// Options are checked in order: shift left, shift up, entire rows, and entire columns as
		/// the fallback, all inside one document update.
		/// </summary>
		public void ApplyChanges(DeleteCellsViewModel viewModel) {
			DocumentModel.BeginUpdate();
			try {
				if (viewModel.ShiftCellsLeft)
					ActiveSheet.RemoveRange(ActiveSheet.Selection.AsRange(), RemoveCellMode.ShiftCellsLeft, Control.InnerControl.ErrorHandler);
				else
					if (viewModel.ShiftCellsUp)
						ActiveSheet.RemoveRange(ActiveSheet.Selection.AsRange(), RemoveCellMode.ShiftCellsUp, Control.InnerControl.ErrorHandler);
					else
						if (viewModel.EntireRow)
							ExecuteRemoveSheetRowsCommand();
						else
							ExecuteRemoveSheetColumnsCommand();
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		protected override bool GetEnabled() {
			// Several tables or any pivot table disable the command, and no table enables it. A
			// single selection inside the table follows the height rule, one that only partly
			// overlaps the table is refused, and one containing the whole table is allowed.
			// Several selections need the table to include all of them.
			if (UniqueTables.Count > 1 || UniquePivotTables.Count > 0)
				return false;
			else if (UniqueTables.Count == 0)
				return true;
			else if (IsSingleSelection) {
				CellRange activeRange = ActiveSheet.Selection.ActiveRange;
				if (IsTableIncludesSelection())
					return IsEnabledBySelectionInTable();
				else if (Table != null && activeRange.Intersects(Table.Range) && !activeRange.ContainsRange(Table.Range))
					return false;
				return true;
			}
			return IsTableIncludesSelection() ? IsEnabledBySelectionInTable() : false;
		}
		/// <summary>
		/// Each helper runs the core of the matching command directly on the same control.
		/// </summary>
		void ExecuteRemoveSheetColumnsCommand() {
			RemoveSheetColumnsCommand command = new RemoveSheetColumnsCommand(Control);
			command.ExecuteCore();
		}
		void ExecuteRemoveSheetRowsCommand() {
			RemoveSheetRowsCommand command = new RemoveSheetRowsCommand(Control);
			command.ExecuteCore();
		}
		void ExecuteRemoveTableColumnsCommand() {
			RemoveTableColumnsCommand removeTableColumnsCommand = new RemoveTableColumnsCommand(Control);
			removeTableColumnsCommand.ExecuteCore();
		}
		void ExecuteRemoveTableRowsCommand() {
			RemoveTableRowsCommand removeTableRowsCommand = new RemoveTableRowsCommand(Control);
			removeTableRowsCommand.ExecuteCore();
		}
		bool IsSelectionRangeEqualsTableRangesWidth(CellRange selectionRange, CellRange tableRange) {
			return selectionRange.LeftColumnIndex == tableRange.LeftColumnIndex && selectionRange.Width == tableRange.Width;
		}
	}
}
