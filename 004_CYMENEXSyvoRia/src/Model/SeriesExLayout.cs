/*
 * Extended series layouts, eight values numbered 0 to 7.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SeriesExLayout
	public enum SeriesExLayout {
		BoxWhisker,
		ClusteredColumn,
		Funnel,
		ParetoLine,
		RegionMap,
		Sunburst,
		TreeMap,
		Waterfall
	}
	#endregion
}
