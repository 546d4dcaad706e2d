/*
 * Two directions: Horizontal is 0 and Vertical is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum DependencyDirection
    {
        Horizontal,
        Vertical
    }
}
