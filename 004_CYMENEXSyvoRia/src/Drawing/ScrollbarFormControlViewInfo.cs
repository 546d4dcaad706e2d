/*
 * Immutable result of the scrollbar layout: rectangles for the two end buttons and for the thumb,
 * whose bounds are RectangleF.Empty when the value range is empty or no thumb fits.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Drawing {
    public struct ScrollbarFormControlViewInfo {
        public ScrollbarFormControlViewInfo(RectangleF nearButtonBounds, RectangleF farButtonBounds, RectangleF thumbBounds) {
            NearButtonBounds = nearButtonBounds;
            FarButtonBounds = farButtonBounds;
            ThumbBounds = thumbBounds;
        }

        public RectangleF NearButtonBounds { get; }
        public RectangleF FarButtonBounds { get; }
        public RectangleF ThumbBounds { get; }
    }
}
