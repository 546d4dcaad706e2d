/*
 * Builds the model side of a 3D area chart view by mapping the view's grouping to a stacked,
 * percent-stacked or plain area series. With standard grouping it also reverses the series order
 * it gets from the base builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class Area3DChartViewBuilder : ModelViewBuilderBase {
        public Area3DChartViewBuilder(ModelChartBuilder modelBuilder, Area3DChartView view)
            : base(modelBuilder, view) {
        }
        /// <summary>
        /// The constructor hands an Area3DChartView to the base, so this cast yields that view; any
        /// other type would give null.
        /// </summary>
        protected Area3DChartView View { get { return base.View as Area3DChartView; } }

        protected override List<ISeries> GetSeriesList() {
            List<ISeries> list = base.GetSeriesList();
            if (View.Grouping == ChartGrouping.Standard)
                list.Reverse();
            return list;
        }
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
