/*
 * Maps a series layout to a new default style builder, creating one instance per call.
 * ClusteredColumn and ParetoLine both get the histogram builder, matching the folder choice in
 * ChartExStyleLoader. Any other layout throws ArgumentException.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class DefaultStyleBuilderFactory {
		public static IChartExStyleBuilder Create(SeriesExLayout layout) {
			switch (layout) {
				case SeriesExLayout.BoxWhisker:
					return new BoxAndWhiskerDefaultStyleBuilder();
				case SeriesExLayout.ClusteredColumn:
				case SeriesExLayout.ParetoLine:
					return new HistogramDefaultStyleBuilder();
				case SeriesExLayout.Funnel:
					return new FunnelDefaultStyleBuilder();
				case SeriesExLayout.Sunburst:
					return new SunburstDefaultStyleBuilder();
				case SeriesExLayout.TreeMap:
					return new TreeMapDefaultStyleBuilder();
				case SeriesExLayout.Waterfall:
					return new WaterfallDefaultStyleBuilder();
				default:
					throw new ArgumentException(null, "layout");
			}
		}
	}
}
