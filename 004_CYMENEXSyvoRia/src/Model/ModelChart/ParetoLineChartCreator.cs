/*
 * Builds a Pareto chart from the first two spreadsheet series. The clustered-column series becomes
 * a bar series over a binned, descending ParetoDataSource. The Pareto line series becomes a line
 * hidden from the legend that plots the same source's cumulative percentages on a secondary axis.
 * The line series produces no arguments or values of its own and reuses the data source that the
 * column series stored in a field, so it binds only when the column series was set up before it in
 * the order GetSourceSeries yields.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public class ParetoLineChartCreator : ChartExCreator {
		ParetoDataSource dataSource;
		public ParetoLineChartCreator(ChartEx spreadsheetChart)
			: base(spreadsheetChart) {
		}
		protected override SeriesModel CreateModelSerie(SeriesEx series) {
			if (series.Layout == SeriesExLayout.ClusteredColumn)
				return new SideBySideBarSeries();
			else
				return new LineSeries() { ShowInLegend = false };
		}
		protected override void SetupSeries(SeriesModel modelSeries, SeriesEx series) {
			base.SetupSeries(modelSeries, series);
			if (series.Layout == SeriesExLayout.ClusteredColumn)
				SetupSeriesBarWidth((SideBySideBarSeries)modelSeries);
		}
		protected override IEnumerable<SeriesEx> GetSourceSeries() {
			// With fewer than two series nothing is yielded, so no model series are built.
			if (SpreadsheetChart.Series.Count > 1) {
				yield return SpreadsheetChart.Series[0];
				yield return SpreadsheetChart.Series[1];
			}
		}
		protected override void SetupArgumentsDataReference(ChartDataReference arguments, SeriesEx serie) {
			// FakeNotAllowed is set only for a column series binned by category.
			arguments.FakeNotAllowed = serie.Layout == SeriesExLayout.ClusteredColumn && serie.LayoutProperties.Binning.BinningType == HistogramBinningType.ByCategory;
		}
		protected internal override ChartDataReference CreateSeriesArguments(SeriesEx series) {
			return series.Layout != SeriesExLayout.ParetoLine ? base.CreateSeriesArguments(series) : null;
		}
		protected internal override ChartDataReference CreateSeriesValues(SeriesEx series) {
			return series.Layout != SeriesExLayout.ParetoLine ? base.CreateSeriesValues(series) : null;
		}
		protected override void SetupSeriesDataMembers(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
			// Both series use qualitative arguments and numeric values, whatever their layout.
			modelSeries.ArgumentScaleType = ArgumentScaleType.Qualitative;
			modelSeries.ValueScaleType = ValueScaleType.Numeric;
			if (series.Layout == SeriesExLayout.ParetoLine) {
				if (dataSource != null) {
					modelSeries.DataMembers[DataMemberType.Argument] = "Name";
					modelSeries.DataMembers[DataMemberType.Value] = "CumulativePercentage";
					modelSeries.DataSource = dataSource;
					(modelSeries as LineSeries).SecondaryValueAxisIndex = 0;
				}
			}
			else if (arguments != null && values != null) {
				IDataReference colorRef = GetColorReference(series);
				dataSource = new ParetoDataSource(arguments, values, colorRef, series.LayoutProperties.Binning);
				SpreadsheetChart.RegisterChartDataSource(dataSource);
				modelSeries.DataMembers[DataMemberType.Argument] = "Name";
				modelSeries.DataMembers[DataMemberType.Value] = "Value";
				modelSeries.DataMembers[DataMemberType.Color] = "Color";
				modelSeries.DataSource = dataSource;
			}
		}
		protected override IDataLabelFormatter CreateDataLabelFormatter(SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
			// Only the column series gets labels; the line series gets a null formatter.
			return series.Layout == SeriesExLayout.ClusteredColumn ? new HistogramDataLabelFormatter(series, values) : null;
		}
		protected override void SetupAppearance(SeriesModel modelSeries, SeriesEx series) {
			if (series.Layout == SeriesExLayout.ClusteredColumn) {
				base.SetupAppearance(modelSeries, series);
			}
			else {
				// The line series takes its color, line style and shadow from the merged line
				// style entry's outline and effects rather than from a fill.
				if (modelSeries.Appearance == null)
					modelSeries.Appearance = new SeriesAppearance();
				ChartExStyleEntry styleEntry = SpreadsheetChart.Style.DataPoint.Line;
				ShapeProperties actualProperties = GetActualShapeProperties(styleEntry, series.ShapeProperties);
				modelSeries.Appearance.Color = PrepareColor(actualProperties.Outline.Fill, styleEntry.LineColor, styleEntry.LineColorStyleRef, false);
				modelSeries.Appearance.LineStyle = PrepareLineStyle(actualProperties.Outline);
				modelSeries.Appearance.Shadow = PrepareShadow(actualProperties.EffectStyle.ContainerEffect);
				// Black-and-white mode converts the whole line appearance at once.
				if (SpreadsheetChart.BlackAndWhiteMode)
					ChartAppearanceConverter.ConvertSeriesAppearance(modelSeries.Appearance);
			}
		}
	}
}
