/*
 * Contract exposing heatmap data, its color provider, and per-cell color value and emptiness.
 */
namespace CYMENEX.Charts.Heatmap.Native {
	public interface IHeatmapAdapter {
		HeatmapData HeatmapData { get; }
		IHeatmapColorProvider ColorProvider { get; }
		object GetColorValue(int x, int y);
		bool IsCellEmpty(int x, int y);
}
}
