/*
 * Rebuilds an extended chart's series and data from a cell range, or clears them when no range is
 * given. Validate must run before ExecuteCore: it checks the range's sheet, pivot table overlap
 * and series limit, and the series model built for that check is stored for SetDataRanges to use.
 * SelectChartExDataCommand first parses a reference string, widens whole rows, columns or sheets
 * to the used range and trims table totals rows. It acts only when ModifyChartRanges is set.
 */
using System;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	#region ModifyChartExRangeCommand

	public class ModifyChartExRangeCommand : ErrorHandledWorksheetCommand {
		readonly ChartEx chart;
		CellRange dataRange;
		ChartSeriesRangeModelBase seriesModel;
		public ModifyChartExRangeCommand(IDocumentModelPart documentModelPart, ChartEx chart, IErrorHandler errorHandler) : base(documentModelPart, errorHandler) {
			this.chart = chart;
		}
		public CellRange DataRange { get => dataRange; set => dataRange = value; }
		protected ChartEx Chart => chart;
		protected internal override void ExecuteCore() {
			if (dataRange == null)
				ClearSeries();
			else
				SetDataRanges();
		}
		void ClearSeries() {
			RemoveAllSeriesExCommand command = new RemoveAllSeriesExCommand(ErrorHandler, chart);
			command.Execute();
		}
		protected internal override bool Validate() {
			IModelErrorInfo errorInfo = ValidateRange(dataRange);
			return HandleError(errorInfo);
		}
		protected IModelErrorInfo ValidateRange(CellRange range) {
			// A null range is not an error; ExecuteCore then clears all series.
			if (range == null)
				return null;
			if (range.Worksheet == null)
				return new ModelErrorInfo(ModelErrorType.InvalidReference);
			Worksheet dataSheet = range.Worksheet as Worksheet;
			if ((dataSheet != null) && dataSheet.PivotTables.ContainsItemsInRange(range, true))
				return new ModelErrorInfo(ModelErrorType.ChartDataRangeIntersectPivotTable);
			return ValidateMaxSeriesNumber();
		}
		protected IModelErrorInfo ValidateMaxSeriesNumber() {
			CreateSeriesModel();
			// A series count above 255 yields an error.
			if (seriesModel.SeriesCount > 255)
				return new ModelErrorInfo(ModelErrorType.MaxNumberOfSeriesPerChart);
			return null;
		}
		void CreateSeriesModel() {
			CellRange seriesRange = ChartRangesCalculator.GetSeriesRange(dataRange);
			ChartViewSeriesDirection direction = GetDirection(seriesRange);
			seriesModel = CreateSeriesModel(seriesRange, direction);
		}
		protected virtual ChartViewSeriesDirection GetDirection(CellRange seriesRange) {
			// With no existing data, the shape decides the direction. A range 10 wide by 3 tall,
			// or a square one, is Horizontal, while 3 wide by 10 tall is Vertical. Otherwise the
			// chart's current direction is kept.
			if (chart.Data.Count == 0)
				return seriesRange.Width >= seriesRange.Height ?
					ChartViewSeriesDirection.Horizontal : ChartViewSeriesDirection.Vertical;
			return chart.GetDirection();
		}
		ChartSeriesRangeModelBase CreateSeriesModel(CellRange seriesRange, ChartViewSeriesDirection direction) {
			ChartSeriesRangeModelBase model;
			if (direction == ChartViewSeriesDirection.Vertical)
				model = new ChartSeriesRangeVerticalModel();
			else
				model = new ChartSeriesRangeHorizontalModel();
			model.CalculateProperties(dataRange, seriesRange);
			return model;
		}
		void SetDataRanges() {
			chart.Series.Clear();
			chart.Data.Clear();
			// Axes are built only when the chart has none, so existing axes survive a range
			// change.
			CreateAxes();
			SeriesExBuilderBase seriesBuilder = SeriesExBuilderFactory.CreateBuilder(chart);
			ChartExDataBuilder dataBuilder = new ChartExDataBuilder(chart, seriesModel.Direction);
			for (int i = 0; i < seriesModel.SeriesCount; i++) {
				CreateSeries(seriesBuilder, dataBuilder, i);
			}
		}
		void CreateAxes() {
			if (chart.Axes.Count == 0) {
				ChartExAxisBuilder axisBuilder = new ChartExAxisBuilder(chart);
				axisBuilder.Build();
			}
		}
		void CreateSeries(SeriesExBuilderBase seriesBuilder, ChartExDataBuilder dataBuilder, int seriesIndex) {
			SeriesEx series = seriesBuilder.Build();
			series.DataId = GetDataId(dataBuilder, seriesIndex);
			if (series.Layout != SeriesExLayout.BoxWhisker) {
				// Only the first series stays visible. FormatIdx is the count before adding, which
				// is the series' own position.
				series.Hidden = (seriesIndex > 0);
				series.FormatIdx = chart.Series.Count;
			}
			series.Text = CreateSeriesName(dataBuilder, seriesIndex);
			chart.Series.Add(series);
			// Pareto charts pair each series with a line series placed right after it. For
			// seriesIndex 1, S1 gets FormatIdx 2 and axis 1, and its line gets FormatIdx 3,
			// OwnerIdx 2 and axis 2.
			if (chart.Layout == SeriesExLayout.ParetoLine) {
				series.AxisIdx.Add(1);
				series = new SeriesEx(chart) {
					Layout = SeriesExLayout.ParetoLine,
					UniqueIdx = Guid.NewGuid().ToString("B"),
					FormatIdx = chart.Series.Count,
					OwnerIdx = chart.Series.Count - 1,
				};
				series.AxisIdx.Add(2);
				chart.Series.Add(series);
			}
		}
		int GetDataId(ChartExDataBuilder dataBuilder, int seriesIndex) {
			// Every series shares the labels range of the whole data range, takes its values from
			// its own slice, and gets a data entry id equal to seriesIndex.
			CellRange labelsRange = seriesModel.GetAxisLabelsRange(dataRange);
			CellRange valuesRange = seriesModel.GetSeriesRange(seriesIndex);
			ChartDataEx chartDataEx = dataBuilder.Build(labelsRange, valuesRange);
			chartDataEx.Id = seriesIndex;
			chart.Data.Add(chartDataEx);
			return chartDataEx.Id;
		}
		IChartText CreateSeriesName(ChartExDataBuilder dataBuilder, int seriesIndex) {
			CellRange nameRange = seriesModel.GetSeriesNameRange(seriesIndex);
			return dataBuilder.CreateSeriesName(nameRange, null);
		}
	}
	#endregion

	#region SelectChartExDataCommand
	public class SelectChartExDataCommand : ModifyChartExRangeCommand {
		public SelectChartExDataCommand(IDocumentModelPart documentModelPart, ChartEx chart, IErrorHandler errorHandler)
			: base(documentModelPart, chart, errorHandler) {
		}
		public string Reference { get; set; }
		public bool ModifyChartRanges { get; set; }
		protected internal override bool Validate() {
			// When ModifyChartRanges is false, the command neither validates nor executes
			// anything.
			if (!ModifyChartRanges)
				return true;
			CellRangeBase actualRange = GetActualRange();
			// When no range results, DataRange keeps its current value.
			if (actualRange != null) {
				if (actualRange.RangeType == CellRangeType.UnionRange)
					return HandleError(new ModelErrorInfo(ModelErrorType.UnionRangeNotAllowed));
				DataRange = actualRange as CellRange;
			}
			IModelErrorInfo errorInfo = ValidateRange(DataRange);
			return HandleError(errorInfo);
		}
		protected internal override void ExecuteCore() {
			if (ModifyChartRanges)
				base.ExecuteCore();
		}
		CellRangeBase GetActualRange() {
			Worksheet sheet = DocumentModel.ActiveSheet;
			// Without an active sheet, the first sheet serves as the parsing context. A workbook
			// with no sheets yields null.
			if (sheet == null) {
				if (DocumentModel.Sheets.Count == 0)
					return null;
				sheet = DocumentModel.Sheets.First;
			}
			DataContext.PushCurrentWorksheet(sheet);
			try {
				CellRangeBase result = CellRangeBase.TryParse(Reference, DataContext);
				CellRange range = result as CellRange;
				if (range != null) {
					bool columnRange = range.IsColumnRangeInterval();
					bool rowRange = range.IsRowRangeInterval();
					bool wholeWorksheet = range.IsWholeWorksheetRange();
					// Whole columns, rows or sheets are clipped to the used range. Because
					// positions are zero-based, columns B:C with a used range ending at row 20
					// become B1:C20.
					if (columnRange || rowRange || wholeWorksheet) {
						Worksheet sourceSheet = range.Worksheet as Worksheet;
						CellRange sourceRange = sourceSheet.GetUsedRange();
						if (wholeWorksheet)
							range = new CellRange(sourceSheet, new CellPosition(0, 0), sourceRange.BottomRight);
						else if (columnRange)
							range = new CellRange(sourceSheet, new CellPosition(range.TopLeft.Column, 0), new CellPosition(range.BottomRight.Column, sourceRange.BottomRight.Row));
						else
							range = new CellRange(sourceSheet, new CellPosition(0, range.TopLeft.Row), new CellPosition(sourceRange.BottomRight.Column, range.BottomRight.Row));
					}
					range = ValidateTableRange(range);
					result = range;
				}
				return result;
			}
			finally {
				// Popping in finally restores the context even if parsing throws.
				DataContext.PopCurrentWorksheet();
			}
		}
		CellRange ValidateTableRange(CellRange range) {
			Worksheet worksheet = range.Worksheet as Worksheet;
			if (worksheet != null) {
				System.Collections.Generic.List<Table> tables = worksheet.Tables.GetItems(range, false);
				if (tables != null && tables.Count > 0) {
					Table resultTable = tables[0];
					int totalsRowIndex = resultTable.Range.BottomRowIndex;
					// Only the first intersecting table is checked. A range that starts above its
					// totals row and reaches it is cut to end one row above, so rows 1 to 12 with
					// totals at row 10 become rows 1 to 9.
					if (resultTable.HasTotalsRow && range.TopLeft.Row < totalsRowIndex && range.BottomRight.Row >= totalsRowIndex)
						range = new CellRange(worksheet, range.TopLeft, new CellPosition(range.BottomRight.Column, totalsRowIndex - 1));
				}
			}
			return range;
		}
	}
	#endregion
}
