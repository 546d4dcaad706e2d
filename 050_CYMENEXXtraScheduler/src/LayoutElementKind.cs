/*
 * Four layout element kinds with explicit values 0 to 3.
 */
namespace CYMENEX.XtraScheduler {
    public enum LayoutElementKind
    {
        DateHeader = 0,
        ResourceHeader = 1,
        Cell = 2,
        TimeRulerItem = 3
    }
}
