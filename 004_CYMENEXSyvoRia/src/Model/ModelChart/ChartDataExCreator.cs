/*
 * Resolves the data block a chart series points to and turns its category and value dimensions
 * into chart data references. Each public entry point either takes a series and looks up its data
 * through GetDataEx, or takes the data directly. Both paths end in CreateChartDataReference, which
 * reads the dimension's cached range and picks a series direction from the range's shape. For some
 * layouts it also trims a range that is several rows and columns deep down to one row or column.
 */
using CYMENEX.Office;
using System.Linq;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public static class ChartDataExCreator {
		public static ChartDataEx GetDataEx(SeriesEx series) {
			IChartEx chart = series.Parent;
			// A Pareto line series reads the data of the series at its OwnerIdx, so it shares the
			// owner's arguments and values.
			if (series.Layout == SeriesExLayout.ParetoLine) {
				series = chart.Series[series.OwnerIdx];
			}
			if (!series.HasDataId)
				return null;
			// Returns the first data entry with a matching Id, or null when none matches.
			return chart.Data.Where(x => x.Id == series.DataId).FirstOrDefault();
		}
		public static ChartDataReference CreateSeriesArguments(SeriesEx series) {
			ChartDataEx data = GetDataEx(series);
			return data != null ? CreateSeriesArguments(data, series.Layout) : null;
		}
		public static ChartDataReference CreateSeriesArguments(ChartDataEx data, SeriesExLayout seriesLayout) {
			ChartExStringDimension dimension = GetArgumentsDimension(data);
			// A missing category dimension passes a null reference, which yields an empty value
			// rather than an error.
			return CreateChartDataReference(data.DocumentModel, dimension?.DataReference, false, seriesLayout);
		}
		static ChartExStringDimension GetArgumentsDimension(ChartDataEx data) {
			return data.Dimensions
				.OfType<ChartExStringDimension>()
				.Where(x => x.DimensionType == ChartExStringDimensionType.Category)
				.FirstOrDefault();
		}
		public static ChartDataReference CreateSeriesValues(SeriesEx series) {
			ChartDataEx data = GetDataEx(series);
			return data != null ? CreateSeriesValues(data) : null;
		}
		public static ChartDataReference CreateSeriesValues(ChartDataEx data) {
			ChartExNumericDimension dimension = GetValuesDimension(data);
			// The layout -1 matches no case in the switch below, so value references always keep
			// their whole range.
			return CreateChartDataReference(data.DocumentModel, dimension?.DataReference, true, (SeriesExLayout)(-1));
		}
		/// <summary>
		/// Takes the first numeric dimension of Value or Size type, whichever comes first in
		/// Dimensions.
		/// </summary>
		static ChartExNumericDimension GetValuesDimension(ChartDataEx data) {
			return data.Dimensions
				.OfType<ChartExNumericDimension>()
				.Where(x => x.DimensionType == ChartExNumericDimensionType.Value || x.DimensionType == ChartExNumericDimensionType.Size)
				.FirstOrDefault();
		}
		static ChartDataReference CreateChartDataReference(DocumentModel documentModel, ChartExDataReference dataRef, bool isNumber, SeriesExLayout seriesLayout) {
			VariantValue value = GetVariantValue(dataRef);
			CellRangeBase list = value.CellRangeValue;
			// A range whose maximum height is 1, a single row, is read horizontally; anything
			// else, including an empty value, is read vertically.
			ChartViewSeriesDirection direction = ChartViewSeriesDirection.Vertical;
			if (list != null && list.GetMaxHeight() == 1)
				direction = ChartViewSeriesDirection.Horizontal;
			ChartDataReference dataReference = new ChartDataReference(documentModel, direction, isNumber);
			CellRange cellRange = list as CellRange;
			// For a range several rows and columns deep, the layouts listed here keep a single
			// line of it: clustered column and Pareto line take the first row or column, while
			// box-whisker, funnel and waterfall take the last. For example, a 3-row by 4-column
			// range read vertically becomes row 0 or row 2. Other layouts keep the full range.
			if (cellRange != null && cellRange.Width > 1 && cellRange.Height > 1) {
				switch (seriesLayout) {
					case SeriesExLayout.ClusteredColumn:
					case SeriesExLayout.ParetoLine:
						value = (direction == ChartViewSeriesDirection.Vertical) ? cellRange.GetSubRowRange(0, 0) : cellRange.GetSubColumnRange(0, 0);
						break;
					case SeriesExLayout.BoxWhisker:
					case SeriesExLayout.Funnel:
					case SeriesExLayout.Waterfall:
						value = (direction == ChartViewSeriesDirection.Vertical) ? cellRange.GetSubRowRange(cellRange.Height - 1, cellRange.Height - 1) : cellRange.GetSubColumnRange(cellRange.Width - 1, cellRange.Width - 1);
						break;
				}
			}
			dataReference.SetVariantValueWithoutHistory(value);
			return dataReference;
		}
		static VariantValue GetVariantValue(ChartExDataReference dataRef) {
			if (dataRef == null)
				return VariantValue.Empty;
			VariantValue value = dataRef.FormulaData.CachedValue;
			WorkbookDataContext context = dataRef.DocumentModel.DataContext;
			if (!value.IsCellRange)
				return VariantValue.Empty;
			// When the cached range lives on a ChartDataCache sheet, the cached value is reset and
			// read again; if that read does not give a range, the reference is treated as empty.
			if (value.CellRangeValue.Worksheet is ChartDataCache) {
				dataRef.FormulaData.CachedValue = VariantValue.Empty;
				value = dataRef.FormulaData.CachedValue;
				if (!value.IsCellRange)
					return VariantValue.Empty;
			}
			return value;
		}
	}
}
