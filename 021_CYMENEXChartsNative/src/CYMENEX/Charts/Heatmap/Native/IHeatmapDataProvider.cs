/*
 * Contract exposing the HeatmapData instance a heatmap reads from.
 */
namespace CYMENEX.Charts.Heatmap.Native {
    public interface IHeatmapDataProvider {
        HeatmapData HeatmapData { get; }
    }
}
