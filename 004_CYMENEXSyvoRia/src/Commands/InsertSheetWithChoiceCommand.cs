/*
 * Inserts a new sheet, letting the user choose between a worksheet and a chart sheet through a
 * form when forms and charts are allowed. A chart sheet gets a line chart whose data range is
 * taken from the active sheet. To find that range, the command visits the sheet as an
 * ISheetVisitor and stores the result in the range field. CreateChartCommand then reads that field
 * to choose between a chart with data and an empty one.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Commands {
	#region InsertSheetWithChoiceCommand
	public class InsertSheetWithChoiceCommand : InsertSheetCommand, ISheetVisitor {
		/// <summary>
		/// Null means no usable data range, which leads to an empty chart.
		/// </summary>
		CellRange range;
		public InsertSheetWithChoiceCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InsertSheetWithChoice; } }
		protected internal CellRange Range { get { return range; } }
		protected internal override void InsertSheet() {
			// Without the form, a regular worksheet is inserted directly.
			if (Control.InnerControl.AllowShowingForms && DocumentModel.DocumentCapabilities.ChartsAllowed) {
				InsertSheetViewModel viewModel = new InsertSheetViewModel(Control);
				Control.ShowInsertSheetForm(viewModel);
			}
			else
				InsertSheetCore(SheetType.RegularWorksheet);
		}
		protected override InternalSheetBase CreateNewSheet(SheetType sheetType) {
			return (sheetType == SheetType.ChartSheet) ? CreateChartsheet() : DocumentModel.CreateWorksheet();
		}
		InternalSheetBase CreateChartsheet() {
			// The chart sheet is built against an empty history; the real history is put back in
			// the finally block even if creation throws.
			DocumentHistory documentHistory = DocumentModel.ReplaceHistory(new SpreadsheetEmptyHistory(DocumentModel));
			DocumentModel.BeginUpdate();
			try {
				CalculateRange();
				Chartsheet result = DocumentModel.CreateChartsheet();
				CreateEmptyChartCommand command = CreateChartCommand(result);
				command.Execute();
				result.SetInnerDrawingObject(command.Chart);
				result.Properties.ChartsheetView.ZoomToFit = true;
				result.SelectInnerDrawingObject();
				return result;
			}
			finally {
				DocumentModel.EndUpdate();
				DocumentModel.ReplaceHistory(documentHistory);
			}
		}
		protected internal void CalculateRange() {
			DocumentModel.GetActiveSheetCore().Visit(this);
		}
		CreateEmptyChartCommand CreateChartCommand(Chartsheet chartsheet) {
			if (range == null)
				return new CreateEmptyChartCommand(chartsheet, ErrorHandler, ChartType.Line);
			else
				return new CreateChartCommand(chartsheet, ErrorHandler, ChartType.Line, range);
		}
		CellRange GetCellRangeFromChart(IChartBase chart) {
			if (chart == null)
				return null;
			ChartReferencedRanges referencedRanges = chart.GetReferencedRanges();
			CellRangeBase dataRange = referencedRanges.GetDataRangeCore(false);
			// Data on a sheet that is not a Worksheet gives null; the as-cast also gives null if
			// the absolute range is not a CellRange.
			if (dataRange == null || !(dataRange.Worksheet is Worksheet))
				return null;
			return dataRange.GetWithModifiedPositionType(PositionType.Absolute) as CellRange;
		}
		#region ISheetVisitor Members
		void ISheetVisitor.Visit(Worksheet worksheet) {
			SheetViewSelection selection = worksheet.Selection;
			if (selection.IsDrawingMultiSelection)
				this.range = null;
			else if (selection.IsChartSelected)
				this.range = GetCellRangeFromChart(selection.SelectedChart);
			else if(selection.IsCommentSelected || selection.IsDrawingSelected)
				this.range = null;
			else {
				CellRange activeRange = selection.ActiveRange;
				// Column and row selections are clipped to the used range: for example, columns
				// C:D with a used range of B2:F10 become C2:D10, and rows 5:6 become B5:F6.
				if (activeRange.IsWholeWorksheetRange())
					this.range = null;
				else if (activeRange.IsColumnRangeInterval()) {
					CellRange usedRange = worksheet.GetUsedRange();
					CellPosition topLeft = new CellPosition(activeRange.TopLeft.Column, usedRange.TopLeft.Row);
					CellPosition bottomRight = new CellPosition(activeRange.BottomRight.Column, usedRange.BottomRight.Row);
					this.range = new CellRange(worksheet, topLeft, bottomRight);
				}
				else if (activeRange.IsRowRangeInterval()) {
					CellRange usedRange = worksheet.GetUsedRange();
					CellPosition topLeft = new CellPosition(usedRange.TopLeft.Column, activeRange.TopLeft.Row);
					CellPosition bottomRight = new CellPosition(usedRange.BottomRight.Column, activeRange.BottomRight.Row);
					this.range = new CellRange(worksheet, topLeft, bottomRight);
				}
				else
					this.range = activeRange;
				// A range that contains pivot table items is dropped, giving an empty chart.
				if (this.range != null && worksheet.PivotTables.ContainsItemsInRange(this.range, true))
					this.range = null;
			}
		}
		void ISheetVisitor.Visit(Chartsheet chartsheet) {
			// When the active sheet is a chart sheet, its chart's data range is reused.
			this.range = GetCellRangeFromChart(chartsheet.InnerChart);
		}
		#endregion
	}
	#endregion
}
