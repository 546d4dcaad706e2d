/*
 * Moves the selected chart, regular or ChartEx, between worksheets and a chartsheet of its own.
 * ForceExecute either opens the move dialog, filled from the current chart, or moves the chart
 * directly using the info in the value-based state from CreateDefaultCommandUIState. MoveChart
 * builds a model command suited to the chart kind, source sheet and target, runs it, and selects
 * the moved chart.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Commands {
	public class MoveChartCommand : SpreadsheetCommand {
		public MoveChartCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.MoveChart; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_MoveChart; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_MoveChartDescription; } }
		public override string ImageName { get { return "MoveChart"; } }
		public override void ForceExecute(ICommandUIState state) {
			// A state that carries no move info is ignored without any begin or end notification.
			IValueBasedCommandUIState<IMoveChartInfo> specificState = state as IValueBasedCommandUIState<IMoveChartInfo>;
			if (specificState == null)
				return;
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				if (Control.InnerControl.AllowShowingForms) {
					MoveChartViewModel viewModel = new MoveChartViewModel(Control);
					IChartBase chart = DocumentModel.GetActiveSheetCore()?.Selection.SelectedChart;
					// Returning here still runs the finally block, so the end notification is
					// sent.
					if (chart == null)
						return;
					viewModel.Chart = chart;
					viewModel.NewChartsheetName = GetNewChartsheetName(chart);
					viewModel.Place = GetChartPlace(chart);
					// A chart on a chartsheet defaults to the first worksheet as its target; a
					// chart embedded in a worksheet defaults to its own worksheet.
					viewModel.SelectedSheetName = viewModel.Place == ChartPlaceType.NewSheet ? viewModel.GetFirstWorksheetName() : chart.DrawingObject.Sheet.Name;
					Control.ShowMoveChartForm(viewModel);
				}
				else {
					MoveChart(specificState.Value.Chart, specificState.Value.SheetName, specificState.Value.Place);
				}
			}
			finally {
				NotifyEndCommandExecution(state);
			}
		}
		/// <summary>
		/// Reports success without doing anything when the resolved target sheet is the one the
		/// chart is already on.
		/// </summary>
		protected internal bool ApplyViewModel(MoveChartViewModel viewModel) {
			string sheetName = viewModel.GetResultSheetName();
			IChartBase chart = viewModel.Chart;
			if (chart.DrawingObject.Sheet.Name == sheetName)
				return true;
			return MoveChart(chart, sheetName, viewModel.Place);
		}
		/// <summary>
		/// Returns false when no model command can be built, for example when the target worksheet
		/// name is not found.
		/// </summary>
		bool MoveChart(IChartBase chart, string sheetName, ChartPlaceType place) {
			ErrorHandledWorksheetCommand command = CreateModelCommand(chart, sheetName, place);
			if (command == null)
				return false;
			DocumentModel.BeginUpdateFromUI();
			try {
				bool success = command.Execute();
				// Only a successful move activates the target sheet, selects the chart there,
				// clears the undo history and flags the document as modified.
				if (success) {
					SelectChart(sheetName);
					DocumentModel.History.Clear();
					DocumentModel.ChangeInnerModified(true);
				}
				return success;
			}
			finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		/// <summary>
		/// Does nothing when the name matches no sheet; the sheet is made active before its
		/// selection changes.
		/// </summary>
		void SelectChart(string sheetName) {
			int sheetIndex = DocumentModel.SheetOrderCollection.GetSheetIndexByName(sheetName);
			if (sheetIndex < 0)
				return;
			if (sheetIndex != DocumentModel.ActiveSheetIndex)
				DocumentModel.SetActiveSheetIndex(sheetIndex, true);
			InternalSheetBase sheet = DocumentModel.SheetOrderCollection[sheetIndex];
			SelectChartCore(sheet);
		}
		protected internal override void ApplyActiveSheetProtection(ICommandUIState state) {
			Chartsheet sheet = DocumentModel.ActiveChartsheet;
			if (sheet == null)
				return;
			ChartsheetProtectionOptions options = sheet.Properties.Protection;
			// Only a chartsheet with both sheet and content locked disables the command; worksheet
			// protection is not checked here.
			if (options.SheetLocked && options.ContentLocked)
				state.Enabled = false;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, InnerControl.DocumentModel.DocumentCapabilities.Charts, !InnerControl.IsInplaceEditorActive);
			ApplyActiveSheetProtection(state);
			InternalSheetBase activeSheet = DocumentModel.GetActiveSheetCore();
			IChartBase selectedChart = activeSheet?.Selection.SelectedChart;
			// With no selected chart the command is disabled; otherwise Enabled keeps what the
			// restriction and protection checks set, and the item is shown unchecked.
			if (selectedChart == null) {
				state.Enabled = false;
			}
			else {
				state.Visible = true;
				state.Checked = false;
			}
		}
		/// <summary>
		/// Returns a plain state when nothing is selected. Otherwise it returns a value-based state
		/// holding the chart, the active sheet's name and its current place, which ForceExecute
		/// uses when forms are not allowed.
		/// </summary>
		public override ICommandUIState CreateDefaultCommandUIState() {
			IMoveChartInfo defaultInfo = CreateDefaultMoveChartInfo();
			if (defaultInfo == null)
				return new DefaultCommandUIState();
			DefaultValueBasedCommandUIState<IMoveChartInfo> state = new DefaultValueBasedCommandUIState<IMoveChartInfo>();
			state.Value = defaultInfo;
			return state;
		}
		IMoveChartInfo CreateDefaultMoveChartInfo() {
			InternalSheetBase activeSheet = DocumentModel.GetActiveSheetCore();
			IChartBase chart = activeSheet?.Selection.SelectedChart;
			if (chart == null)
				return null;
			string sheetName = activeSheet.Name;
			ChartPlaceType place = GetChartPlace(chart);
			IMoveChartInfo info = new MoveChartInfo(chart, sheetName, place);
			return info;
		}
		ErrorHandledWorksheetCommand CreateModelCommand(IChartBase chart, string sheetName, ChartPlaceType place) {
			// A move to a new chartsheet depends only on the chart kind. A move into a worksheet
			// also depends on whether the chart now sits on a chartsheet, which gives two commands
			// per kind. An unknown worksheet name yields null.
			if (place == ChartPlaceType.NewSheet) {
				if (chart.IsRegularChart)
					return new MoveChartToNewChartsheetCommand(chart as Chart, sheetName, ErrorHandler);
				else
					return new MoveChartExToNewChartsheetCommand(chart as ChartEx, sheetName, ErrorHandler);
			}
			else {
				Worksheet worksheet = DocumentModel.Sheets[sheetName];
				if (worksheet == null)
					return null;
				bool isOriginalSheetChartsheet = chart.DrawingObject.Sheet.SheetType == SheetType.ChartSheet;
				if (chart.IsRegularChart) {
					ErrorHandledWorksheetCommand moveCommand;
					if (!isOriginalSheetChartsheet)
						moveCommand = new MoveChartExtCommand(chart as Chart, worksheet, ErrorHandler);
					else {
						moveCommand = new MoveChartFromChartsheetCommand(chart as Chart, worksheet, ErrorHandler);
						((MoveChartFromChartsheetCommand)moveCommand).SetupChartDrawingObjectPropertiesAction = SetupChartBounds;
					}
					return moveCommand;
				}
				else {
					ErrorHandledWorksheetCommand moveCommand;
					if (!isOriginalSheetChartsheet)
						moveCommand = new MoveChartExCommand(ErrorHandler, chart as ChartEx, worksheet);
					else
						moveCommand = new MoveChartExFromChartsheetCommand(ErrorHandler, chart as ChartEx, worksheet);
					return moveCommand;
				}
			}
		}
		/// <summary>
		/// Centres a 7200 by 4320 twip chart, five by three inches, in the visible layout area,
		/// which is converted to model units and divided by the scale. A view 9000 units wide with
		/// a chart 5000 wide gives X = 2000; a view narrower than the chart clamps X to 0.
		/// </summary>
		void SetupChartBounds(Chart chart, float scale) {
			Rectangle viewBounds = ((ISpreadsheetControl)Control.InnerControl.Owner).LayoutViewBounds;
			float width = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(viewBounds.Width) / scale;
			float height = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(viewBounds.Height) / scale;
			float chartWidth = DocumentModel.UnitConverter.TwipsToModelUnits(7200);
			float chartHeight = DocumentModel.UnitConverter.TwipsToModelUnits(4320);
			float coordinateX = Math.Max(0, (width - chartWidth) / 2);
			float coordinateY = Math.Max(0, (height - chartHeight) / 2);
			chart.AnchorType = AnchorType.TwoCell;
			chart.CoordinateX = coordinateX;
			chart.CoordinateY = coordinateY;
			chart.Width = chartWidth;
			chart.Height = chartHeight;
		}
		static ChartPlaceType GetChartPlace(IChartBase chart) {
			return chart.DrawingObject.Sheet.SheetType == SheetType.ChartSheet ? ChartPlaceType.NewSheet : ChartPlaceType.Object;
		}
		string GetNewChartsheetName(IChartBase chart) {
			InternalSheetBase sheet = chart.DrawingObject.Sheet;
			if (sheet.SheetType == SheetType.ChartSheet)
				return sheet.Name;
			else {
				IChartsheetNameCreationService service = DocumentModel.GetService<IChartsheetNameCreationService>();
				if (service == null)
					return string.Empty;
				// The generated name is normalized against chartsheet names first and then against
				// all sheet names, so that it clashes with neither. With no naming service the
				// name is empty.
				string newChartsheetName = service.GetNormalizedName(string.Empty, DocumentModel.Chartsheets.GetSheetNames(), false);
				newChartsheetName = service.GetNormalizedName(newChartsheetName, DocumentModel.SheetOrderCollection.GetSheetNames(), false);
				return newChartsheetName;
			}
		}
		void SelectChartCore(InternalSheetBase sheet) {
			// A chartsheet selection uses index -1. On a worksheet the last drawing object is
			// selected, which is where the code expects the moved chart to be.
			int index = sheet.SheetType == SheetType.ChartSheet ? -1 : sheet.DrawingObjects.Count - 1;
			SheetViewSelectionBase selection = sheet.Selection;
			selection.ClearDrawingSelection();
			selection.SelectedDrawingIndexes.Add(index);
		}
	}
}
