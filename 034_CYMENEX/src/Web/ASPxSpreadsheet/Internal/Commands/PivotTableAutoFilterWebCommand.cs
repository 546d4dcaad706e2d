/*
 * Web commands for filtering pivot table fields from their filter buttons. Before execution, the
 * base looks up a filter button at the active cell in the pivot table's layout cell cache. If one
 * is found, it activates a filter hot zone for the requested field index, marked as a row or page
 * filter from the cell info. The spreadsheet command to run is chosen by a numeric command id sent
 * in the request. The view-model subclasses create that command lazily instead of through the
 * standard factory, and the fetch command returns its view model as JSON.
 */
using CYMENEX.Web.Office.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class PivotTableAutoFilterCommandBase : PivotTableWebCommandBase {
		protected const string FieldIndexParamName = "fi";
		/// <summary>
		/// int.Parse throws when the "fi" value is missing or is not an integer.
		/// </summary>
		protected int FieldIndex { get { return int.Parse(RequestParams[FieldIndexParamName]); } }
		public PivotTableAutoFilterCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
		protected override void OnBeforeCommandExecuted() {
			PivotTable pivotTable = ActivePivotTable;
			PivotLayoutCellInfo cellInfo = null;
			// No hot zone is activated when the active cell holds no button info.
			if(pivotTable.LayoutCellCache.TryGetButtonInfo(ActiveSheet.Selection.ActiveCell, out cellInfo)) {
				Activate(cellInfo);
			}
		}
		protected void Activate(PivotLayoutCellInfo cellInfo) {
			PivotTableFilterHotZone zone = new PivotTableFilterHotZone(InnerControl, ActiveSheet.Selection.ActiveCell);
			zone.FieldIndex = FieldIndex;
			zone.IsRowFilter = cellInfo.RowFieldsFilter;
			zone.IsPageFilter = cellInfo.PageFilterButton;
			zone.Activate();
		}
		/// <summary>
		/// Execution also requires that the sheet's protection allows using pivot tables and pivot
		/// charts.
		/// </summary>
		protected override bool CommandExecuteAllowed() {
			return base.CommandExecuteAllowed() && ProtectionResolver.CanUsePivotTableAndPivotChart(ActiveSheet);
		}
	}
	public class PivotTableDateFieldFilteringWebCommand : PivotTableAutoFilterCommandBase {
		protected const string BaseCommandParamName = "bci";
		protected int BaseCommandId { get { return int.Parse(RequestParams[BaseCommandParamName]); } }
		public PivotTableDateFieldFilteringWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			// The numeric id from the request is wrapped as it stands, without any check here, so
			// it alone decides which command is created.
			SpreadsheetCommandId commandId = new SpreadsheetCommandId(BaseCommandId);
			return InnerControl.CreateCommand(commandId);
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
	}
	public class PivotTableFilterViewModelWebCommandBase : PivotTableDateFieldFilteringWebCommand {
		SpreadsheetCommand filterCommand;
		/// <summary>
		/// Created on first access from the requested command id and reused for the rest of this
		/// command object's life.
		/// </summary>
		protected SpreadsheetCommand FilterCommand {
			get {
				if(filterCommand == null)
					filterCommand = CreateCommand();
				return filterCommand;
			}
		}
		public PivotTableFilterViewModelWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
		/// <summary>
		/// No command comes from the standard factory here; this class builds its command through
		/// FilterCommand instead.
		/// </summary>
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected SpreadsheetCommand CreateCommand() {
			SpreadsheetCommandId commandId = new SpreadsheetCommandId(BaseCommandId);
			return InnerControl.CreateCommand(commandId);
		}
	}
	public partial class FetchPivotTableAutoFilterViewModelWebCommand : PivotTableFilterViewModelWebCommandBase {
		protected string CustomResultProcessingFunction { get { return SpreadSheetCustomResultProcessingFunctionHelper.GetCustomResultProcessingFunctionNameFromParams(RequestParams); } }
		public FetchPivotTableAutoFilterViewModelWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			// The view model goes under the commandViewModel key, next to the name of a
			// client-side processing function taken from the request.
			System.Collections.Hashtable ht = new System.Collections.Hashtable() { { "commandViewModel", GetVommandViewModel() } };
			SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ht, CustomResultProcessingFunction);
			return new JSONDocumentHandlerResponse(ht);
		}
	}
	public class ApplyPivotTableAutoFilterWebCommandBase : PivotTableFilterViewModelWebCommandBase {
		protected const string ViewModelParamName = "vm";
		/// <summary>
		/// Raw, unparsed text of the "vm" parameter.
		/// </summary>
		protected string ViewModel { get { return RequestParams[ViewModelParamName]; } }
		public ApplyPivotTableAutoFilterWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }
	}
}
