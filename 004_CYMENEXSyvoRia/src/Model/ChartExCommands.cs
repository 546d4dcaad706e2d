/*
 * Commands that edit the series of an extended chart and keep its data entries in step. Removing
 * one series first checks that it still belongs to the chart. It then either clears everything, or
 * removes the series and any paired Pareto line, renumbers owners, drops a data entry no other
 * series uses and recomputes which series are hidden. Removing all series clears series and data
 * outright.
 */
using System.Linq;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	#region ChartExCommand
	public abstract class ChartExCommand : ErrorHandledWorksheetCommand {
		protected ChartExCommand(IDocumentModelPart documentModelPart, IErrorHandler errorHandler)
			: base(documentModelPart, errorHandler) {
		}
		protected abstract IChartEx Chart { get; }
		protected void ChangeVisibility() {
			if (Chart.Layout == SeriesExLayout.BoxWhisker)
				return;

			// In Pareto charts index 1 is the first series' Pareto line, so indexes 0 and 1 stay
			// visible and Pareto lines are never hidden. For example, [S0, P0, S1, P1] leaves only
			// S1 hidden.
			int startSeriesIndex = Chart.Layout == SeriesExLayout.ParetoLine ? 1 : 0;
			for (int i = 0; i < Chart.Series.Count; i++) {
				SeriesEx series = Chart.Series[i];
				series.Hidden = i > startSeriesIndex && series.Layout != SeriesExLayout.ParetoLine;
			}
		}
		protected void AssignSeriesFormatIdx() {
			// Runs only when the first series lacks a format index. Numbering by position before
			// the removal lets each remaining series keep its original index.
			if (this.Chart.Series.Count == 0 || this.Chart.Series[0].HasFormatIdx)
				return;
			for (int i = 0; i < this.Chart.Series.Count; i++)
				this.Chart.Series[i].FormatIdx = i;
		}
	}
	#endregion

	#region SeriesExCommand
	public abstract class SeriesExCommand : ChartExCommand {
		protected SeriesExCommand(IErrorHandler errorHandler, SeriesEx series)
			: base(series.Parent.DocumentModel, errorHandler) {
			Series = series;
		}
		protected SeriesEx Series { get; }
		protected override IChartEx Chart { get => Series.Parent; }
		protected internal override bool Validate() {
			if (!Chart.Series.Contains(Series))
				return HandleError(new ModelErrorInfo(ModelErrorType.ChartExStandaloneSeries));
			return true;
		}
	}
	#endregion

	#region RemoveSeriesExCommand
	public class RemoveSeriesExCommand : SeriesExCommand {
		public RemoveSeriesExCommand(IErrorHandler errorHandler, SeriesEx series)
			: base(errorHandler, series) {
		}
		protected internal override bool Validate() {
			if (!base.Validate())
				return false;
			if (Chart.Layout == SeriesExLayout.ParetoLine && Series.Layout == SeriesExLayout.ParetoLine)
				return HandleError(new ModelErrorInfo(ModelErrorType.ChartExUnableToDeleteSeries));
			return true;
		}
		protected internal override void ExecuteCore() {
			// When removal would leave nothing, as with a single series or a Pareto chart's last
			// series and its line, series and data are cleared together.
			if (Chart.Series.Count == 1 || (Chart.Layout == SeriesExLayout.ParetoLine && Chart.Series.Count == 2)) {
				Chart.Series.Clear();
				Chart.Data.Clear();
			} else {
				AssignSeriesFormatIdx();
				int seriesIndex = Chart.Series.IndexOf(Series);
				Chart.Series.RemoveAt(seriesIndex);
				if (Chart.Layout == SeriesExLayout.ParetoLine) {
					// The Pareto line sits right after its owner, so the same index now points at
					// it. Later lines' OwnerIdx values then shift down by the two removed series.
					Chart.Series.RemoveAt(seriesIndex); 
					for (int i = seriesIndex; i < Chart.Series.Count; i++) {
						SeriesEx series = Chart.Series[i];
						if (series.Layout == SeriesExLayout.ParetoLine)
							series.OwnerIdx -= 2;
					}
				}
				if (Series.HasDataId) {
					int dataIdCount = Chart.Series.Count(x => x.HasDataId && x.DataId == Series.DataId);
					if (dataIdCount == 0) {
						ChartDataEx data = Chart.Data.Where(x => x.Id == Series.DataId).FirstOrDefault();
						if (data != null)
							Chart.Data.Remove(data);
					}
				}
				ChangeVisibility();
			}
		}
	}
	#endregion

	#region RemoveAllSeriesExCommand
	public class RemoveAllSeriesExCommand : ErrorHandledWorksheetCommand {
		readonly IChartEx chart;

		public RemoveAllSeriesExCommand(IErrorHandler errorHandler, IChartEx chart)
			: base(chart.DocumentModel, errorHandler) {
			this.chart = chart;
		}
		protected internal override void ExecuteCore() {
			chart.Series.Clear();
			chart.Data.Clear();
		}
	}
	#endregion
}
