/*
 * Web commands behind a pivot table field list panel, which show the panel, move fields between
 * its boxes and hide it. Moves can be deferred on the client, which then sends the list of earlier
 * moves back as a JSON cache. The commands replay that cache onto a fresh field-list view model
 * before applying a new move, so the server reaches the same state. The move command then records
 * the fields in each box and returns them in the JSON response, keyed by box. Hiding sets a
 * document property and tells the client which command to run next.
 */
#pragma warning disable 1591
using CYMENEX.Utils.Commands;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public class PivotTableFieldBaseWebCommand : PivotTableWebCommandBase {
		protected const string CacheParamName = "cache";
		protected const string FieldIndexParamName = "i";
		protected const string FromParamName = "f";
		protected const string SourceIndexParamName = "si";
		protected const string ToParamName = "t";
		protected const string DestinationIndexParamName = "di";
		protected const string DeferLayoutUpdateParamName = "du";
		/// <summary>
		/// Each index getter parses its request parameter on every access and throws when the
		/// parameter is missing or is not an integer.
		/// </summary>
		protected int FieldIndex { get { return int.Parse(RequestParams[FieldIndexParamName]); } }
		protected int SourceIndex { get { return int.Parse(RequestParams[SourceIndexParamName]); } }
		protected int DestinationIndex { get { return int.Parse(RequestParams[DestinationIndexParamName]); } }
		protected int From { get { return int.Parse(RequestParams[FromParamName]); } }
		protected int To { get { return int.Parse(RequestParams[ToParamName]); } }
		protected bool DeferLayoutUpdate { get { return bool.Parse(RequestParams[DeferLayoutUpdateParamName]); } }
		protected string Cache { get { return RequestParams[CacheParamName]; } }
		public PivotTableFieldBaseWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		/// <summary>
		/// A null or empty cache does nothing. Each cache entry is a table with keys i, f, t, si
		/// and di, which mean the same as the request parameters of a single move; entries that are
		/// not tables are skipped. Order matters, because each move acts on the state the previous
		/// one left. Example: {i:3, f:0, t:2, si:0, di:1} moves field 3 from position 0 of box 0's
		/// axis to position 1 of box 2's axis.
		/// </summary>
		protected void RestoreViewModelState(FieldListPanelPivotTableViewModel viewModel) {
			if(!string.IsNullOrEmpty(Cache)) {
				var items = HtmlConvertor.FromJSON<ArrayList>(Cache);
				if(items.Count > 0) {
					for(int i = 0; i < items.Count; i++) {
						Hashtable item = items[i] as Hashtable;
						if(item != null) {
							int filedIndex = int.Parse(item["i"].ToString());
							PivotFieldListPanelBoxType from = (PivotFieldListPanelBoxType)int.Parse(item["f"].ToString());
							PivotFieldListPanelBoxType to = (PivotFieldListPanelBoxType)int.Parse(item["t"].ToString());
							PivotTableAxis oldAxis = viewModel.ConvertBoxTypeToAxis(from);
							PivotTableAxis newAxis = viewModel.ConvertBoxTypeToAxis(to);
							int oldIndex = int.Parse(item["si"].ToString());
							int newIndex = int.Parse(item["di"].ToString());
							viewModel.MovePivotField(filedIndex, oldAxis, oldIndex, newAxis, newIndex);
						}
					}
				}
			}
		}
	}
	public class PivotTableFieldListWebCommand : PivotTableFieldBaseWebCommand {
		public PivotTableFieldListWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		/// <summary>
		/// Nothing happens when the active cell of the active sheet is outside any pivot table.
		/// Deferral is switched on before the cached moves are replayed, and Update is then called
		/// once. The using block disposes the view model afterward.
		/// </summary>
		protected override void CustomExecuteImplementation() {
			PivotTable pivotTable = TryGetPivotTable(ActiveSheet);
			if(pivotTable == null) return;
			using(FieldListPanelPivotTableViewModel viewModel = new FieldListPanelPivotTableViewModel(pivotTable, InnerControl.ErrorHandler)) {
				viewModel.DeferLayoutUpdate = true;
				RestoreViewModelState(viewModel);
				viewModel.Update();
			}
		}
	}
	public class PivotTableMoveFieldWebCommand : PivotTableFieldBaseWebCommand {
		/// <summary>
		/// These lists stay null until CustomExecuteImplementation fills them, and GetFieldModel
		/// only reads them.
		/// </summary>
		protected List<PivotFieldViewInfo> source { get; private set; }
		protected List<PivotFieldViewInfo> filters { get; private set; }
		protected List<PivotFieldViewInfo> columns { get; private set; }
		protected List<PivotFieldViewInfo> rows { get; private set; }
		protected List<PivotFieldViewInfo> values { get; private set; }
		public PivotTableMoveFieldWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		protected override void CustomExecuteImplementation() {
			PivotTable pivotTable = TryGetPivotTable(ActiveSheet);
			if(pivotTable == null) return;
			using(FieldListPanelPivotTableViewModel viewModel = new FieldListPanelPivotTableViewModel(pivotTable, InnerControl.ErrorHandler)) {
				// Only a deferred request replays the cache, so the new move lands on top of the
				// client's pending moves; otherwise it applies to the table's current layout.
				viewModel.DeferLayoutUpdate = DeferLayoutUpdate;
				if(DeferLayoutUpdate)
					RestoreViewModelState(viewModel);
				PivotFieldListPanelBoxType from = (PivotFieldListPanelBoxType)From;
				PivotFieldListPanelBoxType to = (PivotFieldListPanelBoxType)To;
				PivotTableAxis oldAxis = viewModel.ConvertBoxTypeToAxis(from);
				PivotTableAxis newAxis = viewModel.ConvertBoxTypeToAxis(to);
				viewModel.MovePivotField(FieldIndex, oldAxis, SourceIndex, newAxis, DestinationIndex);
				// The field infos are read here, inside the using block, because the view model is
				// disposed immediately afterward.
				ActualizePivotTableViewModel(viewModel);
			}
		}
		/// <summary>
		/// Filter, column, row and value infos are collected between the Begin and End calls, and
		/// the End call returns the source field list.
		/// </summary>
		protected void ActualizePivotTableViewModel(FieldListPanelPivotTableViewModel viewModel) {
			viewModel.BeginCalculateFieldCaptions();
			filters = viewModel.GetFilterInfos();
			columns = viewModel.GetColumnInfos();
			rows = viewModel.GetRowInfos();
			values = viewModel.GetValueInfos(); 
			source = viewModel.EndCalculateFieldCaptions();
		}
		public override Hashtable GetResponseJSONHashTable() {
			Hashtable ht = base.GetResponseJSONHashTable();
			ht[(byte)WebSpreadsheetResponse.FieldModel] = GetFieldModel();
			return ht;
		}
		/// <summary>
		/// A deferred move answers with the field model and the notifyDialogResponseReceived
		/// processing function; otherwise the base result is returned.
		/// </summary>
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			if(DeferLayoutUpdate) {
				Hashtable ht = GetResponseJSONHashTable();
				SpreadSheetCustomResultProcessingFunctionHelper.SetCustomResultProcessingFunction(ht, "notifyDialogResponseReceived");
				return new JSONDocumentHandlerResponse(ht);
			}
			return base.GetResult(renderHelper);
		}
		/// <summary>
		/// Boxes that are empty or not yet filled are left out, so the client gets keys only for
		/// boxes that hold fields.
		/// </summary>
		protected Hashtable GetFieldModel() {
			var model = new Hashtable();
			if(source != null && source.Count > 0)
				model.Add((byte)PivotFieldListModelProperty.SourceFilds, Serialize(source));
			if(filters != null && filters.Count > 0)
				model.Add((byte)PivotFieldListModelProperty.FilterFields, Serialize(filters));
			if(columns != null && columns.Count > 0)
				model.Add((byte)PivotFieldListModelProperty.ColumnFields, Serialize(columns));
			if(rows != null && rows.Count > 0)
				model.Add((byte)PivotFieldListModelProperty.RowFields, Serialize(rows));
			if(values != null && values.Count > 0)
				model.Add((byte)PivotFieldListModelProperty.ValueFields, Serialize(values));
			return model;
		}
		/// <summary>
		/// Each entry becomes a serialized FieldJSON of its caption and field index, in list order.
		/// </summary>
		protected object[] Serialize(List<PivotFieldViewInfo> list) {
			var result = new List<object>();
			for(int i = 0; i < list.Count(); i++) {
				result.Add(new FieldJSON(list[i].Caption, list[i].FieldIndex).Serialize());
			}
			return result.ToArray();
		}
	}
	public class HidePivotTableFieldListWebCommand : PivotTableWebCommandBase {
		public HidePivotTableFieldListWebCommand(WebSpreadsheetCommandContext context) : base(context) { }
		protected override void CustomExecuteImplementation() {
			InnerControl.DocumentModel.Properties.HidePivotFieldList = true;
		}
		protected override SpreadsheetCommand CreateSpreadsheetCommand() {
			return null;
		}
		protected override ICommandUIState CreateCommandState(SpreadsheetCommand spreadsheetCommand) {
			return spreadsheetCommand.CreateDefaultCommandUIState();
		}
		public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper) {
			var ht = GetResponseJSONHashTable();
			SpreadSheetCustomResultProcessingFunctionHelper.SetEmptyResultProcessingFunction(ht);
			// The next command is named by the default prefix followed by the decimal id of
			// ShowPivotTableFieldList, so the client runs that command after this response instead
			// of any result processing function.
			ht[(byte)WebSpreadsheetResponse.NextCommand] = WebSpreadsheetCommands.CommandIDDefaultPrefix + ((int)WebSpreadsheetCommandId.ShowPivotTableFieldList).ToString();
			return new JSONDocumentHandlerResponse(ht);
		}
	}
}
#pragma warning restore 1591
