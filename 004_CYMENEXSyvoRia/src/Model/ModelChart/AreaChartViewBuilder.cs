/*
 * Builds the model side of a 2D area chart view by mapping the view's grouping to the matching
 * area series type.
 */
using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class AreaChartViewBuilder : ModelViewBuilderBase {
        public AreaChartViewBuilder(ModelChartBuilder modelBuilder, AreaChartView view)
            : base(modelBuilder, view) {
        }
        protected AreaChartView View { get { return base.View as AreaChartView; } }

        /// <summary>
        /// Any grouping other than the two stacked kinds, standard included, gets a plain
        /// AreaSeries.
        /// </summary>
        protected override SeriesModel CreateModelSeries(ISeries series) {
            if (View.Grouping == ChartGrouping.Stacked)
                return new StackedAreaSeries();
            else if (View.Grouping == ChartGrouping.PercentStacked)
                return new FullStackedAreaSeries();
            else
                return new AreaSeries();
        }
    }
}
