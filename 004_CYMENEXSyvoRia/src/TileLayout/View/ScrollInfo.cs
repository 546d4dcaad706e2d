/*
 * Adapts two ScrollDimension values to IScrollInfo: every row property reads y and every column
 * property reads x, and each getter asks its dimension for the value on every call rather than
 * storing it at construction.
 */
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout.View {
    public class ScrollInfo : IScrollInfo {
        readonly ScrollDimension x;
        readonly ScrollDimension y;

        public ScrollInfo(ScrollDimension x, ScrollDimension y) {
            this.x = x;
            this.y = y;
        }
        public int ScrollBottomRowModelIndex { get { return y.ScrollLastModelIndex; } }
        public int ScrollRightColumnModelIndex { get { return x.ScrollLastModelIndex; } }

        public int ScrollTopRowModelIndex { get { return y.ScrollFirstModelIndex; } }
        public int ScrollLeftColumnModelIndex { get { return x.ScrollFirstModelIndex; } }

        public int ScrollRowIndex { get { return y.ScrollIndex; } }
        public int ScrollColumnIndex { get { return x.ScrollIndex; } }

        public int MaximumRow { get { return y.MaxScrollIndex; } }
        public int MaximumColumn { get { return x.MaxScrollIndex; } }

        public int LargeChangeRow { get { return y.LargeChange; } }
        public int LargeChangeColumn { get { return x.LargeChange; } }
    }
}
