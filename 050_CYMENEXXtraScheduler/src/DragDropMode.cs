/*
 * Two drag-drop modes: Standard is 0 and Manual is 1.
 */
namespace CYMENEX.XtraScheduler {
    public enum DragDropMode {
        Standard,
        Manual
    }
}
