/*
 * Seven connector locations, three on each side plus None, valued 0 to 6.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum ConnectorLocation
    {
        TopLeft,
        Left,
        BottomLeft,
        TopRight,
        Right,
        BottomRight,
        None
    }
}
