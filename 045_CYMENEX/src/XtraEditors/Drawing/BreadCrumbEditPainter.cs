/*
 * Paints a breadcrumb editor on top of the button-edit painter. DrawContent lets the base draw
 * first, then draws the selector nodes if the view info allows them, then the buttons and the root
 * glyph. Every node is drawn through one args object held by the view info: DrawItem loads it from
 * the node, passes it to that node's painter, and then clears its cache and appearance. When a
 * root glyph is allowed, the empty area also fills the glyph's reserved space with the back brush.
 */
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing {
    public class BreadCrumbEditPainter : ButtonEditPainter {
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            BreadCrumbEditViewInfo vi = (BreadCrumbEditViewInfo)info.ViewInfo;
            base.DrawContent(info);
            // The selector is skipped when it is not allowed, but buttons and the glyph are still
            // drawn.
            if (vi.AllowSelector) DrawSelector(info);
            DrawButtons(info);
            DrawGlyph(info);
        }
        protected override void DrawEmptyArea(ControlGraphicsInfoArgs info, Rectangle maskBoxRect) {
            BreadCrumbEditViewInfo vi = (BreadCrumbEditViewInfo)info.ViewInfo;
            base.DrawEmptyArea(info, maskBoxRect);
            // The space reserved for the root glyph gets the edit's back brush, so it matches the
            // rest of the empty area.
            if (vi.AllowRootGlyph)
                info.Paint.FillRectangle(info.Graphics, vi.PaintAppearance.GetBackBrush(info.Cache, vi.Bounds), vi.GlyphEmptySpaceRect);
        }
        protected virtual void DrawSelector(ControlGraphicsInfoArgs info) {
            DrawItems(info);
        }
        
        protected virtual void DrawItems(ControlGraphicsInfoArgs info) {
            BreadCrumbEditViewInfo vi = (BreadCrumbEditViewInfo)info.ViewInfo;
            // Clipping to the content rect cuts off nodes that lie partly outside it, and the
            // finally block restores the previous clip even if a node painter throws.
            GraphicsClipState state = info.Cache.ClipInfo.SaveAndSetClip(vi.ContentClipRect);
            try {
                foreach (BreadCrumbNodeInfo nodeInfo in vi.VisibleItems)
                    DrawItem(info, nodeInfo);
            }
            finally {
                info.Cache.ClipInfo.RestoreClipRelease(state);
            }
        }
        protected virtual void DrawItem(ControlGraphicsInfoArgs info, BreadCrumbNodeInfo nodeInfo) {
            BreadCrumbEditViewInfo vi = (BreadCrumbEditViewInfo)info.ViewInfo;
            // The same args object is reused for every node, so the cache must be set before Init
            // and painting.
            vi.BreadCrumbNodeObjectInfoArgs.Cache = info.Cache;
            vi.BreadCrumbNodeObjectInfoArgs.Init(nodeInfo);
            try {
                vi.GetNodePainter(nodeInfo).DrawObject(vi.BreadCrumbNodeObjectInfoArgs);
            }
            finally { 
                // Clearing the cache and appearance keeps the shared args object from holding this
                // paint pass's references until the next node.
                vi.BreadCrumbNodeObjectInfoArgs.Cache = null;
                vi.BreadCrumbNodeObjectInfoArgs.ResetAppearance();
            }
        }
        protected override void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo vi) {
            BreadCrumbEditViewInfo gvi = (BreadCrumbEditViewInfo)info.ViewInfo;
            // The root glyph is fetched on each paint and destroyed in the finally block, even
            // when drawing throws.
            Image glyph = gvi.GetRootGlyph();
            try {
               // The source rect covers the image from the origin at ImageSize, and the last
               // argument draws it enabled unless the editor state is Disabled.
               Rectangle glyphRect = new Rectangle(Point.Empty, gvi.ImageSize);
                info.Cache.Paint.DrawImage(info.Graphics, glyph, gvi.GlyphBounds, glyphRect, gvi.State != ObjectState.Disabled);
            }
            finally {
                ImageCollection.DestroyImageListImage(glyph);
            }
        }
    }
}
