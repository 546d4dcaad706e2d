/*
 * Maps a fixed list of chart types to their SeriesExLayout, and being listed there is what makes a
 * type count as an Excel 2016 chart. The table is created by the factory below on the first access
 * to Value, and later calls reuse it.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public static class ChartTypeHelper {
		static readonly LazyDictionary<ChartType, SeriesExLayout> excel2016ChartTypes = new LazyDictionary<ChartType, SeriesExLayout>(CreateExcel2016ChartTypes);
		static Dictionary<ChartType, SeriesExLayout> CreateExcel2016ChartTypes() {
			return new Dictionary<ChartType, SeriesExLayout>() {
				{ ChartType.HistogramBinnedHorizontal, SeriesExLayout.BoxWhisker },
				{ ChartType.HistogramPareto, SeriesExLayout.Funnel },
				{ ChartType.Histogram, SeriesExLayout.ClusteredColumn },
				{ ChartType.ParetoLineCombineCumulative, SeriesExLayout.ParetoLine },
				{ ChartType.HierarchicalSunBurst, SeriesExLayout.Sunburst },
				{ ChartType.HierarchicalTreeMap, SeriesExLayout.TreeMap },
				{ ChartType.Waterfall, SeriesExLayout.Waterfall }
			};
		}
		public static bool IsExcel2016Chart(ChartType chartType) {
			return excel2016ChartTypes.Value.ContainsKey(chartType);
		}
		public static SeriesExLayout GetLayout(ChartType chartType) {
			// Looking up a type that is not in the table fails, so check IsExcel2016Chart first.
			return excel2016ChartTypes.Value[chartType];
		}
	}
}
