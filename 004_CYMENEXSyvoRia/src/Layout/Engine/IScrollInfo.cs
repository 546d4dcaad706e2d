/*
 * Read-only scroll state for a grid: model indices at the visible edges, current scroll positions,
 * and maximum and large-change values for rows and columns separately.
 */
namespace CYMENEX.SyvoRia.Layout.Engine {
    public interface IScrollInfo {
        int ScrollBottomRowModelIndex { get; }
        int ScrollRightColumnModelIndex { get; }
        int ScrollTopRowModelIndex { get; }
        int ScrollLeftColumnModelIndex { get; }
        int ScrollRowIndex { get; }
        int ScrollColumnIndex { get; }
        int MaximumRow { get; }
        int MaximumColumn { get; }
        int LargeChangeRow { get; }
        int LargeChangeColumn { get; }
    }
}
