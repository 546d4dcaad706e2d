/*
 * The shape of a resize hot zone, rectangle or ellipse.
 */
namespace CYMENEX.SyvoRia.Layout {
    public enum ResizeHotZoneType {
        Rectangle,
        Ellipse
    }
}
