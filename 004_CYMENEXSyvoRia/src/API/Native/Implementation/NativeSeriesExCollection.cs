/*
 * API collection of chart-ex series, backed by the model chart's Series list through
 * NativeChartCollectionBase. The Add overloads turn names, arguments and values into ChartData and
 * build an AddSeriesExCommand. They run the command and return the wrapper at the index the
 * command reports. Removal and clearing also go through commands with ApiErrorHandler.Instance
 * instead of editing the list directly.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Charts;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CellRange = CYMENEX.Spreadsheet.CellRange;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeSeriesExCollection
	class NativeSeriesExCollection : NativeChartCollectionBase<Series, NativeSeriesEx, SeriesEx>, SeriesCollection {
		readonly NativeChartExObject nativeChart;
		public NativeSeriesExCollection(NativeChartExObject nativeChart) : base(nativeChart.ModelChart.Series) {
			this.nativeChart = nativeChart;
		}
		ChartEx ModelChart { get { return nativeChart.ModelChart; } }
		public Series Add(ChartData arguments, ChartData values) {
			CheckValid();
			Guard.ArgumentNotNull(values, "values");
			// A null arguments value becomes ChartData.Empty, so CreateCommand leaves the
			// command's Arguments unset, and this overload sets no series name.
			AddSeriesExCommand cmd = CreateCommand(ChartData.Empty, arguments ?? ChartData.Empty, values);
			// A failed command returns null instead of a series. On success, the new wrapper is
			// read from InnerList at the command's SeriesIndex.
			return cmd.Execute() ? InnerList[cmd.SeriesIndex] : null;
		}
		public Series Add(string seriesName, ChartData arguments, ChartData values) {
			CheckValid();
			Guard.ArgumentNotNull(values, "values");
			// A null or empty name counts as no name, and a non-empty string reaches CreateCommand
			// as text and becomes SeriesNameValue.
			AddSeriesExCommand cmd = CreateCommand(!string.IsNullOrEmpty(seriesName) ? seriesName : ChartData.Empty, arguments ?? ChartData.Empty, values);
			return cmd.Execute() ? InnerList[cmd.SeriesIndex] : null;
		}
		public Series Add(CellRange arguments, CellRange values) {
			CheckValid();
			Guard.ArgumentNotNull(values, "values");
			AddSeriesExCommand cmd = CreateCommand(ChartData.Empty, (arguments != null) ? ChartData.FromRange(arguments) : ChartData.Empty, ChartData.FromRange(values));
			return cmd.Execute() ? InnerList[cmd.SeriesIndex] : null;
		}
		public Series Add(CellRange seriesName, CellRange arguments, CellRange values) {
			CheckValid();
			Guard.ArgumentNotNull(values, "values");
			AddSeriesExCommand cmd = CreateCommand(seriesName != null ? ChartData.FromRange(seriesName) : ChartData.Empty, (arguments != null) ? ChartData.FromRange(arguments) : ChartData.Empty, ChartData.FromRange(values));
			return cmd.Execute() ? InnerList[cmd.SeriesIndex] : null;
		}
		public bool Contains(Series series) => IndexOf(series) != -1;
		public int IndexOf(Series series) {
			CheckValid();
			NativeSeriesEx native = series as NativeSeriesEx;
			// Objects of another type, and wrappers that are no longer valid, count as absent and
			// give -1 without a search.
			if (native == null || !native.IsValid)
				return -1;
			return InnerList.IndexOf(native);
		}
		public void Remove(Series series) {
			int index = IndexOf(series);
			if (index != -1)
				RemoveAt(index);
		}
		public override void RemoveAt(int index) {
			CheckValid();
			// The index selects the model series directly from ModelChart.Series, and the command
			// removes that model object.
			SeriesEx modelSeries = ModelChart.Series[index];
			RemoveSeriesExCommand cmd = new RemoveSeriesExCommand(ApiErrorHandler.Instance, modelSeries);
			cmd.Execute();
		}
		public override void Clear() {
			CheckValid();
			RemoveAllSeriesExCommand cmd = new RemoveAllSeriesExCommand(ApiErrorHandler.Instance, ModelChart);
			cmd.Execute();
		}
		protected override NativeSeriesEx CreateNativeObject(SeriesEx modelItem) => new NativeSeriesEx(modelItem, nativeChart.NativeWorkbook);
		/// <summary>
		/// Ranges are made absolute in both row and column before they are stored, so each series
		/// keeps pointing at the same cells. For example, a name given as the text "Sales" sets
		/// SeriesNameValue, while a values argument given as text throws ArgumentException for
		/// "values".
		/// </summary>
		AddSeriesExCommand CreateCommand(ChartData seriesName, ChartData arguments, ChartData values) {
			AddSeriesExCommand cmd = new AddSeriesExCommand(ApiErrorHandler.Instance, ModelChart);
			if (!seriesName.IsEmpty) {
				if (seriesName.IsRange)
					cmd.SeriesNameRange = seriesName.ModelVariantValue.CellRangeValue.GetWithModifiedPositionType(PositionType.Absolute, PositionType.Absolute);
				else if (seriesName.IsText)
					cmd.SeriesNameValue = seriesName.ModelVariantValue.InlineTextValue;
				else
					throw new ArgumentException(null, "seriesName");
			}
			if (!arguments.IsEmpty) {
				if (arguments.IsRange)
					cmd.Arguments = arguments.ModelVariantValue.CellRangeValue.GetWithModifiedPositionType(PositionType.Absolute, PositionType.Absolute);
				else
					throw new ArgumentException(null, "arguments");
			}
			if (values.IsRange)
				cmd.Values = values.ModelVariantValue.CellRangeValue.GetWithModifiedPositionType(PositionType.Absolute, PositionType.Absolute);
			else
				throw new ArgumentException(null, "values");
			return cmd;
		}
	}
	#endregion
}
