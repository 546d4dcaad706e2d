/*
 * Keeps zoom undo history as a stack of ZoomItem snapshots; Push skips repeated steps of one kind,
 * and Pop undoes the newest entry through its manager.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class ZoomStack
    {
        private readonly Stack<ZoomItem> stack = new Stack<ZoomItem>();
        private ZoomingKind lastZoomingKind = ZoomingKind.None;

        public bool IsEmpty { get { return stack.Count == 0; } }

        public void Push(IAxisData axisX, IAxisData axisY, PaneAxesManager paneAxesManager, ZoomingKind zoomingKind)
        {
            ZoomItem item = new ZoomItem(axisX, axisY, paneAxesManager);
            // ZoomIn and ZoomOut always add an entry; other kinds add one only when they differ
            // from the last push, so Gesture, Gesture, Gesture yields one entry.
            bool doPush = zoomingKind != lastZoomingKind ||
                zoomingKind == ZoomingKind.ZoomIn ||
                zoomingKind == ZoomingKind.ZoomOut;

            if (doPush)
            {
                lastZoomingKind = zoomingKind;
                stack.Push(item);
            }
        }

        public void Pop()
        {
            if (stack.Count > 0)
            {
                var item = stack.Pop();
                item.PaneAxesManager.UndoZoom(item);
                // Lets the next push of any kind other than None add an entry.
                lastZoomingKind = ZoomingKind.None;
            }
        }

        public void Clear() { stack.Clear(); }
    }
}
