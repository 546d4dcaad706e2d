/*
 * Paints an SvgImageBox view. DrawObject lets the base painter draw first, then DrawContent layers
 * the background, the SVG image, placeholder text, context buttons and a design-time frame in that
 * order. The last three appear only when the view info asks for them. The painter keeps the skin
 * provider it was built with and a context-button painter that is created on first use. Dispose
 * clears both, and DrawObject then returns without drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Svg;
namespace CYMENEX.XtraEditors {
	public class SvgImageBoxPainter : ObjectPainter, IDisposable {
		public SvgImageBoxPainter(CYMENEX.Skins.ISkinProvider provider) {
			this.Provider = provider;
		}
		public void Dispose() {
			this.Provider = null;
			this.contextButtonsPainter = null;
			IsDisposed = true;
		}
		public bool IsDisposed { get; private set; }
		public CYMENEX.Skins.ISkinProvider Provider { get; private set; }
		ContextItemCollectionPainter contextButtonsPainter;
		/// <summary>
		/// Created on first access and reused for every later draw.
		/// </summary>
		protected ContextItemCollectionPainter ContextButtonsPainter {
			get {
				if(contextButtonsPainter == null) {
					contextButtonsPainter = new ContextItemCollectionPainter();
				}
				return contextButtonsPainter;
			}
		}
		public override void DrawObject(ObjectInfoArgs e) {
			if(IsDisposed)
				return;
			base.DrawObject(e);
			DrawContent(e.Cache, e as SvgImageBoxViewInfo);
		}
		protected virtual void DrawDesignTimeFrame(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			var color = Color.Red;
			// The frame width follows the horizontal scale factor, truncated. A factor of 1.5
			// gives a 1-pixel pen.
			int penWidth = (int)viewInfo.ScaleFactor.Width;
			var pen = cache.GetPen(color, penWidth);
			pen.DashPattern = new float[] { 5, 5 };
			var rect = viewInfo.Bounds;
			// Shrinking by the pen width on each side keeps the dashed line inside the control.
			// With 100x50 bounds and width 2, the rectangle becomes 96x46, moved 2 pixels in from
			// the top-left corner.
			rect.Inflate(-penWidth, -penWidth);
			cache.DrawRectangle(pen, rect);
		}
		protected virtual void DrawPlaceholderText(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			if(viewInfo.PlaceholderTextInfo != null)
				StringPainter.Default.DrawString(cache, viewInfo.PlaceholderTextInfo);
		}
		protected virtual void DrawContent(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			DrawBackground(cache, viewInfo);
			DrawImage(cache, viewInfo);
			if(viewInfo.ShowPlaceholderText)
				DrawPlaceholderText(cache, viewInfo);
			if(viewInfo.HasContextButtons)
				DrawContextButtons(cache, viewInfo);
			if(viewInfo.InDesignMode)
				DrawDesignTimeFrame(cache, viewInfo);
		}
		protected virtual void DrawBackground(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			if(viewInfo.Owner == null)
				return;
			// A background is painted here only when the owner's back color is translucent (alpha
			// below 255), a look-and-feel exists and the DirectX provider is enabled. Otherwise
			// this step draws nothing.
			if(viewInfo.Owner.BackColor.A != 255 && viewInfo.LookAndFeel != null) {
				var control = viewInfo.Owner;
				CYMENEX.Utils.DirectXPaint.IDirectXClient client = control;
				if(client != null && client.DirectXProvider.Enabled)
					client.DirectXProvider.DrawControlBackground(control, control.ClientRectangle, viewInfo.LookAndFeel);
			}
		}
		void DrawImage(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			if(viewInfo.SvgBitmap == null)
				return;
			// Elements[0] and Elements[3] are the matrix's diagonal scale entries. If either is
			// zero or negative, for example after scaling into an empty client area, the image is
			// skipped.
			if(viewInfo.SvgImageTransform.Elements[0] <= 0 || viewInfo.SvgImageTransform.Elements[3] <= 0)
				return;
			var graphicsCacheWrapper = new GraphicsCacheSvgWrapper(cache);
			// The saved state is restored in the finally block, so the SVG transform, clip and
			// quality settings do not leak into the placeholder, context-button and frame drawing
			// that follows.
			object gState = graphicsCacheWrapper.Save();
			SvgBitmap.ForceHighSpeedRendering(() => {
				try {
					cache.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					cache.PixelOffsetMode = PixelOffsetMode.Half;
					cache.CompositingQuality = CompositingQuality.HighSpeed;
					cache.ClipInfo?.SetClip(viewInfo.ClientRectangle);
					graphicsCacheWrapper.Transform = viewInfo.SvgImageTransform;
					viewInfo.SvgBitmap.RenderToSvgGraphics(graphicsCacheWrapper, viewInfo.SvgPalette, 1);
				}
				finally {
					graphicsCacheWrapper.Restore(gState);
					graphicsCacheWrapper.Dispose();
				}
			});
		}
		void DrawContextButtons(GraphicsCache cache, SvgImageBoxViewInfo viewInfo) {
			ContextButtonsPainter.Draw(new ContextItemCollectionInfoArgs(viewInfo.ContextButtonsViewInfo, cache, viewInfo.Bounds));
		}
	}
}
