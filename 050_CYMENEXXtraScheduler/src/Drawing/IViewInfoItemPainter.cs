/*
 * Draws the four view-info item kinds, text, vertical text, image and horizontal line, each
 * through a GraphicsCache.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.Utils.Drawing;

    public interface IViewInfoItemPainter
    {
        void DrawTextItem(GraphicsCache cache, ViewInfoTextItem item);
        void DrawVerticalTextItem(GraphicsCache cache, ViewInfoVerticalTextItem item);
        void DrawImageItem(GraphicsCache cache, ViewInfoImageItem item);
        void DrawHorizontalLineItem(GraphicsCache cache, ViewInfoHorizontalLineItem item);
    }
}
