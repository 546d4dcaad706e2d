/*
 * Carries a GraphicsCache and bounds to drawing code, plus a fallback Graphics field used only
 * while no cache is present. Setting Graphics to a non-null value creates or updates the cache, so
 * later reads come from the cache.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;

namespace CYMENEX.Utils.Drawing {
    public class GraphicsInfoArgs {
        /// <summary>
        /// Copies fields directly, sharing the source's cache and graphics but taking new bounds.
        /// Any override of Cache on the source is bypassed.
        /// </summary>
        public GraphicsInfoArgs(GraphicsInfoArgs info, Rectangle bounds) {
            this.graphics = info.graphics;
            this.cache = info.cache;
            this.bounds = bounds;
        }
        GraphicsCache cache;
        Rectangle bounds;
        Graphics graphics;

        public GraphicsInfoArgs(GraphicsCache cache, Rectangle bounds) {
            this.cache = cache;
            this.bounds = bounds;
        }
        /// <summary>
        /// Reads through Cache, so a cache has to be present.
        /// </summary>
        public virtual CYMENEX.Utils.Paint.XPaint Paint { get { return Cache.Paint; } }
        public virtual GraphicsCache Cache {
            get { return cache; }
            set {
                cache = value;
            }
        }
        /// <summary>
        /// Without a cache the bounds are returned unchanged.
        /// </summary>
        public Rectangle CalcRectangle(Rectangle bounds) {
            if(Cache != null) return Cache.CalcRectangle(bounds);
            return bounds;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public DXPaintEventArgs PaintArgs { get { if(Cache == null) return null; return Cache.PaintArgs; } }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Graphics Graphics {
            get { if(Cache == null) return graphics; return Cache.Graphics; }
            set {
                // A null value leaves the cache as it is and clears only the fallback field. The
                // getter keeps returning the cache's graphics.
                if(value != null) {
                    if(Cache == null)
                        Cache = new GraphicsCache(value);
                    else
                        Cache.SetGraphics(value);
                }
                this.graphics = value;
            }
        }
        public virtual Rectangle Bounds { get { return bounds; } set { bounds = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void SetTextRenderingHint(TextRenderingHint renderingHint, Font font) {
            SetTextRenderingHint(Graphics, renderingHint, font);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetTextRenderingHint(Graphics graphics, TextRenderingHint renderingHint, Font font) {
            if(renderingHint != TextRenderingHint.SystemDefault)
                graphics.MeasureString(" ", font);
            graphics.TextRenderingHint = renderingHint;
        }

        /// <summary>
        /// Unlike the GraphicsInfo version, this does not touch the DirectX paint state.
        /// </summary>
        public void EnsureGraphicsCacheDPI(CYMENEX.Utils.DPI.ScaleHelper scaleDPI) {
            if(cache == null) cache = new GraphicsCache((Graphics)null, scaleDPI);
            cache.ScaleDPI = scaleDPI;
        }

        /// <summary>
        /// The client is not stored; its paint object is applied to the current cache once. Without
        /// a cache nothing happens.
        /// </summary>
        public void SetDirectXClient(CYMENEX.Utils.DirectXPaint.IDirectXClient dxClient) {
            if(Cache == null) return;
            var dxPaint = dxClient?.DirectXProvider?.DirectXPaint;
            if(dxPaint == null) {
                Cache.DisableDirectXPaint();
                return;
            }
            Cache.EnableDirectXPaint(dxPaint);
        }
    }
}
