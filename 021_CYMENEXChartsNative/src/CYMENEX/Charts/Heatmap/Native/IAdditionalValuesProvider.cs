/*
 * Contract giving a per-cell tag, color value and emptiness by integer x and y.
 */
namespace CYMENEX.Charts.Heatmap.Native {
    public interface IAdditionalValuesProvider {
        object GetTag(int x, int y);
        object GetColorValue(int x, int y);
        bool IsCellEmpty(int x, int y);
    }
}
