/*
 * Converts a chart to another chart type, either in place or by swapping it for a new chart. Types
 * that ChartTypeHelper classes as Excel 2016 charts are built as a new ChartEx on the same sheet,
 * which takes over the old chart's placement, identity, title and legend visibility. All other
 * types are rebuilt in place inside one update batch by one of two static builders. Validate runs
 * first. It accepts the 2016 types outright, rejects types that ChartBuilderFactory has no builder
 * for, and checks the series count that surface and stock types need.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region ChangeChartTypeCommand
	public class ChangeChartTypeCommand : ErrorHandledWorksheetCommand {
		readonly Chart chart;
		readonly ChartType chartType;
		/// <summary>
		/// Shared by every command instance, and the position in this list matters. ExecuteCore
		/// picks entry 1 for the two stock-volume types and entry 0 for everything else, so a new
		/// builder must not be inserted ahead of these.
		/// </summary>
		static readonly List<ChangeChartTypeBuilder> builders = GetBuilders();
		private static List<ChangeChartTypeBuilder> GetBuilders() {
			List<ChangeChartTypeBuilder> list = new List<ChangeChartTypeBuilder>();
			list.Add(new ChangeChartTypeBuilder());
			list.Add(new CreateStockVolumeChartTypeBuilder());
			return list;
		}
		public ChangeChartTypeCommand(IErrorHandler errorHandler, Chart chart, ChartType chartType)
			: base(chart.DocumentModel, errorHandler) {
			this.chart = chart;
			this.chartType = chartType;
		}
		#region Properties
		private bool IsStockVolume { get { return chartType == ChartType.StockVolumeOpenClosed || chartType == ChartType.StockVolumeHighLowClosed; } }
		private bool IsSurface { get { return chartType == ChartType.Surface3D || chartType == ChartType.SurfaceTop3D || chartType == ChartType.SurfaceWire3D || chartType == ChartType.SurfaceTopWire3D; } }
		#endregion
		protected internal override void ExecuteCore() {
			if (ChartTypeHelper.IsExcel2016Chart(chartType))
				ReplaceChartWithChartEx();
			else {
				// EndUpdate sits in the finally block, so the update batch is closed even if Build
				// or the axis check throws. Data references are refreshed and the presenter is
				// reset only after the batch has closed.
				chart.BeginUpdate();
				try {
					ChangeChartTypeBuilder builder = builders[IsStockVolume ? 1 : 0];
					builder.Build(chart, chartType);
					ChartAxisHelper.CheckArgumentAxis(chart);
				}
				finally {
					chart.EndUpdate();
				}
				this.chart.UpdateDataReferences();
				ResetPresenter();
			}
		}
		private void ResetPresenter() {
			// The item is added to the document history before it is executed, so the presenter
			// reset is recorded along with the type change.
			History.ChartResetPresenterHistoryItem item = new History.ChartResetPresenterHistoryItem(this.chart);
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		void ReplaceChartWithChartEx() {
			InternalSheetBase sheetBase = (InternalSheetBase)chart.DocumentModelPart;
			// The steps run in this order: build the new chart from the old chart's data range,
			// copy the old chart's settings onto it, swap it into the sheet, then give it the old
			// chart's z-order.
			ChartEx chartEx = CreateNewChartEx(sheetBase);
			PrepareChart(chartEx);
			ReplaceChartCore(sheetBase, chartEx);
			chartEx.ZOrder = chart.ZOrder;
		}
		private void ReplaceChartCore(InternalSheetBase sheetBase, IChartBase chartEx) {
			Worksheet worksheet = sheetBase as Worksheet;
			if (worksheet != null) {
				worksheet.RemoveDrawing(chart);
				worksheet.InsertChart(chartEx);
			}
			else {
				// Any sheet that is not a Worksheet is cast to Chartsheet. A sheet of some other
				// kind makes this cast throw.
				Chartsheet chartsheet = (Chartsheet)sheetBase;
				chartsheet.ReplaceChart(chartEx);
			}
		}
		CellRange GetDataRange() {
			ChartReferencedRanges refRanges = chart.GetReferencedRanges();
			CellRangeBase range = refRanges.GetDataRangeCore(false);
			// Returns null when the chart has no data range or the range is not on a Worksheet.
			// That null is passed unchanged to CreateChartExCommand.
			if (range == null || range.Worksheet == null || !(range.Worksheet is Worksheet))
				return null;
			return range.GetWithModifiedPositionType(Model.PositionType.NonAnchored).GetCoveredRange();
		}
		private ChartEx CreateNewChartEx(InternalSheetBase sheet) {
			CreateChartExCommand command = new CreateChartExCommand(sheet, ErrorHandler, this.chartType, GetDataRange());
			command.Execute();
			return command.Chart;
		}
		void PrepareChart(ChartEx chartEx) {
			SetPosition(chartEx);
			chartEx.DrawingObject.Properties.Id = this.chart.DrawingObject.Properties.Id;
			chartEx.DrawingObject.Properties.Name = this.chart.DrawingObject.Properties.Name;
			chartEx.Title.Text = this.chart.Title.Text.CloneTo(chartEx);
			chartEx.Title.TextProperties.CopyFrom(this.chart.Title.TextProperties);
			chartEx.Legend.Visible = this.chart.Legend.Visible;
			// Legend visibility is taken from the old chart, but the position is always set to
			// Top. On each new series, element visibility and parent label layout are set to None
			// and data labels are switched off.
			chartEx.Legend.Position = SidePosition.Top;
			foreach (var series in chartEx.Series) {
				series.LayoutProperties.ElementVisibility = ChartExElementVisibility.None;
				series.LayoutProperties.ParentLabelLayout = ChartExParentLabelLayout.None;
				series.DataLabels.Apply = false;
			}
		}
		void SetPosition(ChartEx chartEx) {
			AnchorData anchorData = chartEx.DrawingObject.GetAnchorData();
			anchorData.CoordinateX = this.chart.CoordinateX;
			anchorData.CoordinateY = this.chart.CoordinateY;
			anchorData.Width = this.chart.Width;
			anchorData.Height = this.chart.Height;
			// The coordinates and size come from the old chart, and all four cell-anchor bounds
			// are flagged invalid.
			anchorData.InvalidFromColumn = true;
			anchorData.InvalidFromRow = true;
			anchorData.InvalidToColumn = true;
			anchorData.InvalidToRow = true;
		}
		protected internal override bool Validate() {
			if (ChartTypeHelper.IsExcel2016Chart(chartType))
				return true;
			if (!ChartBuilderFactory.HasBuilder(this.chartType)) {
				return false;
			}
			// Zero series passes the surface check, because only a count of exactly one is
			// rejected. Each stock type needs an exact count: high-low-close needs 3,
			// open-high-low-close and volume-high-low-close need 4, and volume-open-high-low-close
			// needs 5. For example, 4 series with StockVolumeOpenClosed fails. In each of these
			// cases, HandleError's result becomes the result of Validate.
			int count = this.chart.GetSeriesList().Count;
			if (count == 1 && IsSurface)
				return HandleError(new ModelErrorInfo(ModelErrorType.SurfaceChartMustContainAtLeastTwoSeries));
			if (count != 3 && this.chartType == ChartType.StockHighLowClosed)
				return HandleError(new ModelErrorInfo(ModelErrorType.IncorrectCreateStockHighLowCloseChart));
			if (count != 4 && this.chartType == ChartType.StockOpenHighLowClosed)
				return HandleError(new ModelErrorInfo(ModelErrorType.IncorrectCreateStockOpenHighLowCloseChart));
			if (count != 4 && this.chartType == ChartType.StockVolumeHighLowClosed)
				return HandleError(new ModelErrorInfo(ModelErrorType.IncorrectCreateStockVolumeHighLowCloseChart));
			if (count != 5 && this.chartType == ChartType.StockVolumeOpenClosed)
				return HandleError(new ModelErrorInfo(ModelErrorType.IncorrectCreateStockVolumeOpenHighLowCloseChart));
			return true;
		}
	}
	#endregion
}
