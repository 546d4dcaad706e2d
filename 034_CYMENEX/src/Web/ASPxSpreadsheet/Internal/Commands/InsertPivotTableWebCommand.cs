/*
 * Web commands for creating, re-sourcing and moving pivot tables. A shared base looks up the pivot
 * table under a sheet's active cell. The insert command reads a source range, a new-sheet flag and
 * a target location from the request and packs them into a view model. It passes that model to the
 * spreadsheet command as the value of the command's default UI state. The change-source and move
 * commands reuse this flow by overriding the command id, the state's value type and the view
 * model. When the target is a new sheet, or a move switches the active sheet, the render helper is
 * told to resend sheet information.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System;
using System.Linq;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class PivotTableWebCommandBase : StandardCommandExecuteImplementationBase {
		/// <summary>
		/// Not cached: each read looks the table up again at the current active cell, and the
		/// result can be null when that cell lies outside any pivot table.
		/// </summary>
		protected PivotTable ActivePivotTable { get { return TryGetPivotTable(); } }
		public PivotTableWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
		protected virtual PivotTable TryGetPivotTable() {
			return TryGetPivotTable(ActiveSheet, ActiveSheet.Selection.ActiveCell);
		}
		protected virtual PivotTable TryGetPivotTable(Worksheet currentSheet) {
			return TryGetPivotTable(currentSheet, currentSheet.Selection.ActiveCell);
		}
		/// <summary>
		/// A null sheet returns null without a lookup.
		/// </summary>
		protected virtual PivotTable TryGetPivotTable(Worksheet currentSheet, CellPosition cellPosion) {
			if(currentSheet == null) return null;
			return currentSheet.TryGetPivotTable(cellPosion);
		}
	}
	public class InsertPivotTableWebCommand : PivotTableWebCommandBase {
		protected const string TableRangeParamName = "Range";
		protected const string TableLocationOnNewSheetParamName = "NewSheet";
		protected const string TableLocationParamName = "Location";
		protected string TableRange { get { return RequestParams[TableRangeParamName]; } }
		/// <summary>
		/// bool.Parse accepts only "true" or "false", ignoring case; a missing or different value
		/// throws.
		/// </summary>
		protected bool TableLocatedOnNewSheet { get { return bool.Parse(RequestParams[TableLocationOnNewSheetParamName]); } }
		protected string Location { get { return RequestParams[TableLocationParamName]; } }
		public InsertPivotTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.InsertPivotTable);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			IValueBasedCommandUIState<InsertPivotTableViewModel> state = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<InsertPivotTableViewModel>;
			state.Value = GetViewModel();
			return state;
		}
		protected virtual InsertPivotTableViewModel GetViewModel() {
			InsertPivotTableViewModel viewModel = new InsertPivotTableViewModel(RenderHelper.WorkSession.WebSpreadsheetControl);
			viewModel.Source = TableRange;
			// A new sheet has no location yet, so Location is blanked and the client's sheet list
			// must be refreshed.
			if(TableLocatedOnNewSheet) {
				viewModel.NewWorksheet = true;
				viewModel.Location = string.Empty;
				RenderHelper.SheetInfoUpdateRequired = true;
			} else {
				viewModel.NewWorksheet = false;
				viewModel.Location = Location;
			}
			return viewModel;
		}
	}
	public class ChangeDateSourcePivotTableWebCommand : InsertPivotTableWebCommand {
		public ChangeDateSourcePivotTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.ChangeDataSourcePivotTable);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			IValueBasedCommandUIState<ChangeDataSourcePivotTableViewModel> state = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<ChangeDataSourcePivotTableViewModel>;
			// GetViewModel is overridden below to build the derived type, so this cast recovers
			// that type for the typed state.
			ChangeDataSourcePivotTableViewModel viewModel = GetViewModel() as ChangeDataSourcePivotTableViewModel;
			state.Value = viewModel;
			return state;
		}
		/// <summary>
		/// Only the source range comes from the request. The model targets the pivot table under
		/// the active cell and ignores the new-sheet flag and the location.
		/// </summary>
		protected override InsertPivotTableViewModel GetViewModel() {
			var viewModel = new ChangeDataSourcePivotTableViewModel(RenderHelper.WorkSession.WebSpreadsheetControl);
			viewModel.PivotTable = ActivePivotTable;
			viewModel.Source = TableRange;
			viewModel.NewWorksheet = false;
			viewModel.Location = null;
			return viewModel;
		}
	}
	public class MovePivotTableWebCommand : InsertPivotTableWebCommand {
		public MovePivotTableWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return InnerControl.CreateCommand(SpreadsheetCommandId.MovePivotTable);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			IValueBasedCommandUIState<MovePivotTableViewModel> state = spreadsheetCommand.CreateDefaultCommandUIState() as IValueBasedCommandUIState<MovePivotTableViewModel>;
			state.Value = GetViewModel() as MovePivotTableViewModel;
			return state;
		}
		protected override InsertPivotTableViewModel GetViewModel() {
			MovePivotTableViewModel viewModel = new MovePivotTableViewModel(RenderHelper.WorkSession.WebSpreadsheetControl);
			viewModel.PivotTable = ActivePivotTable;
			if(TableLocatedOnNewSheet) {
				viewModel.NewWorksheet = true;
				// Unlike insertion, the location is passed through even when a new sheet is
				// requested.
				viewModel.Location = Location;
				RenderHelper.SheetInfoUpdateRequired = true;
			} else {
				viewModel.NewWorksheet = false;
				viewModel.Location = Location;
			}
			return viewModel;
		}
		/// <summary>
		/// After a move within existing sheets, the active sheet is switched to the one holding the
		/// pivot table; a move to a new sheet skips this step.
		/// </summary>
		protected override void OnAfterCommandExecuted() {
			base.OnAfterCommandExecuted();
			if(!TableLocatedOnNewSheet)
				RestoreEditorOwnerSheet();
		}
		/// <summary>
		/// Location is parsed against the workbook's data context. The active sheet stays unchanged
		/// if the result is not a single CellRange, if its SheetId is negative, or if no visible
		/// worksheet has that id. Example: moving a table to a range on another visible sheet makes
		/// that sheet active and flags sheet info for resending, while a move on the active sheet
		/// changes nothing.
		/// </summary>
		protected void RestoreEditorOwnerSheet() {
			WorkbookDataContext context = RenderHelper.WorkSession.WebSpreadsheetControl.Document.Model.DocumentModel.DataContext;
			CellRange pivotLocation = CellRangeBase.TryParse(Location, context) as CellRange;
			if(pivotLocation != null) {
				int pivotTableLocationSheetId = pivotLocation.SheetId;
				if(pivotTableLocationSheetId >= 0) {
					Worksheet pivotLocationSheet = Model.GetVisibleWorksheets().Where(i => i.SheetId == pivotTableLocationSheetId).FirstOrDefault();
					if(pivotLocationSheet != null && Model.ActiveSheet.SheetId != pivotLocationSheet.SheetId) {
						Model.ActiveSheet = pivotLocationSheet;
						RenderHelper.SheetInfoUpdateRequired = true;
					}
				}
			}
		}
	}
}
