/*
 * Five corner types: None is 0, then four corners valued 1 to 4.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum DependencyCornerType
    {
        None,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
