/*
 * Maps each extended series layout to the chart type it produces, with one case per layout.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet.Charts;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
    internal static class NativeChartExTypeConverter {
        public static ChartType ToChartType(SeriesExLayout layout) {
            switch (layout)
            {
                case SeriesExLayout.BoxWhisker:
                    return ChartType.BoxAndWhisker;
                // Two names change here: ClusteredColumn maps to Histogram and ParetoLine maps to
                // Pareto.
                case SeriesExLayout.ClusteredColumn:
                    return ChartType.Histogram;
                case SeriesExLayout.Funnel:
                    return ChartType.Funnel;
                case SeriesExLayout.ParetoLine:
                    return ChartType.Pareto;
                case SeriesExLayout.Sunburst:
                    return ChartType.Sunburst;
                case SeriesExLayout.TreeMap:
                    return ChartType.Treemap;
                case SeriesExLayout.Waterfall:
                    return ChartType.Waterfall;
            }
            // A layout with no case gets -1 cast to ChartType, a value that none of the cases
            // above return, so callers can treat it as no match.
            return (ChartType)(-1);
        }
    }
}
