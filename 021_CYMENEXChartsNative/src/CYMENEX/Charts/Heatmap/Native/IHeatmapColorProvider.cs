/*
 * Contract mapping a heatmap item within a value range to an integer color.
 */
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.Heatmap.Native {
	public interface IHeatmapColorProvider {		
		int GetItemColor(HeatmapItem value, MinMaxValues valueRange);
		bool ShouldConvertColorForMatrix { get; }
	}
}
