/*
 * Appends one new series, built from given argument and value references and an optional name, to
 * a chart view. The series is added inside the chart's update batch, and data references are
 * refreshed afterwards.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class InsertSeriesCommand : InsertSeriesCommandBase {
		readonly IChartView view;
		readonly IDataReference arguments;
		readonly IDataReference values;
		readonly IChartText seriesName;
		public InsertSeriesCommand(IErrorHandler errorHandler, IChartView view, IDataReference arguments, IDataReference values, IChartText seriesName)
			:base(errorHandler, view.Parent) {
			Guard.ArgumentNotNull(arguments, "arguments");
			Guard.ArgumentNotNull(arguments, "values");
			this.view = view;
			this.arguments = arguments;
			this.values = values;
			this.seriesName = seriesName;
		}
		protected internal override void ExecuteCore() {
			Chart chart = this.Chart as Chart;
			// Update batching and the data-reference refresh only happen when the parent is a
			// concrete Chart. For other IChart implementations, the series is added without them.
			if (chart != null)
				chart.BeginUpdate();
			try {
				// Series orders are normalised before the new series is added, and CreateSeries
				// then gives it the next order.
				ChangeAllSeriesOrdersCommand.Execute(ErrorHandler, view.Parent);
				view.Series.Add(CreateSeries());
			}
			finally {
				if (chart != null) {
					chart.EndUpdate();
					chart.UpdateDataReferences();
				}
			}
		}
		protected internal override bool Validate() {
			if (!view.IsContained)
				return false;
			ChartDataReference dataReference = this.values as ChartDataReference;
			// Values that are not a ChartDataReference are accepted without checking. Only a
			// cached value that is a cell range is checked against the range rules.
			if (dataReference == null)
				return true;
			VariantValue values = dataReference.CachedValue;
			if (values.IsCellRange)
				return HandleError(ValidateRange(values.CellRangeValue));
			return true;
		}
		ISeries CreateSeries() {
			int seriesCount = Views.GetSeriesCount();
			if (seriesCount == 0)
				ChartAxisHelper.CheckArgumentAxis(view, arguments);
			ISeries series = view.CreateSeriesInstance();
			// The index is one past the largest index in use, and the order is the current series
			// count. Example: existing indexes 0 and 2 give index 3 and order 2.
			series.Index = Views.GetMaxSeriesIndex() + 1;
			series.Order = seriesCount;
			series.Arguments = this.arguments;
			series.Values = this.values;
			if (seriesName != null)
				series.Text = seriesName;
			return series;
		}
	}
}
