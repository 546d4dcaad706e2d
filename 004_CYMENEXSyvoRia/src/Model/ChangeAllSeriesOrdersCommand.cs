/*
 * Renumbers every series of a chart so that each series' Order equals its position in the chart's
 * series list; for example, three series get orders 0, 1 and 2. Validate fetches and stores that
 * list, and ExecuteCore reads the stored list, so Validate must run first.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    public class ChangeAllSeriesOrdersCommand : ErrorHandledWorksheetCommand {
        readonly IChart chart;
        IList<ISeries> series;
        internal static void Execute(IErrorHandler errorHandler, IChart chart) {
            ChangeAllSeriesOrdersCommand command = new ChangeAllSeriesOrdersCommand(errorHandler, chart);
            command.Execute();
        }
        public ChangeAllSeriesOrdersCommand(IErrorHandler errorHandler, IChart chart):
            base(chart.DocumentModel, errorHandler) {
            this.chart = chart;
        }
        protected internal override void ExecuteCore() {
            int count = series.Count;
            for (int i = 0; i < count; i++)
                series[i].Order = i;
        }
        /// <summary>
        /// Only a concrete Model.Chart can supply its series list, so any other IChart, or an empty
        /// list, stops the command.
        /// </summary>
        protected internal override bool Validate() {
            Model.Chart deeperChart = chart as Model.Chart;
            if (deeperChart == null)
                return false;
            series = deeperChart.GetSeriesList();
            return series.Count != 0;
        }
    }
}
