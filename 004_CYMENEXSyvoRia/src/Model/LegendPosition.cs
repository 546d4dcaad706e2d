/*
 * Legend placement choices; Bottom is the zero and default value.
 */
namespace CYMENEX.SyvoRia.Model {
    public enum LegendPosition {
        Bottom,
        Left,
        Right,
        Top,
        TopRight
    }
}
