/*
 * Paints a two-axis color field with a cross-shaped cursor. The field is a left-to-right gradient
 * from white to the owner's ZColor, overlaid by a top-to-bottom gradient from transparent to
 * black. DrawContent draws the background before the cursor, so the cursor sits on top. The cursor
 * path is built once, in the constructor, from CursorLineSize and CursorGapSize.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Extensions;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraEditors.ColorPick.Picker {
	class XYColorControlPainter : ColorPickControlBasePainter {
		protected virtual int CursorLineSize { 
			get 
			{ 
				return 10; 
			}
		}
		protected virtual int CursorGapSize { 
			get 
			{ 
				return 2; 
			}
		}
		GraphicsPath cursorPath;
		public XYColorControlPainter() {
			cursorPath = BuildCursorPath();
		}
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			DrawBackground(info);
			DrawCursor(info);
		}
		protected virtual void DrawBackground(ControlGraphicsInfoArgs info) {
			XYColorControlViewInfo viewInfo = info.ViewInfo as XYColorControlViewInfo;
			Brush hBackgoundBrush = null, vBackgroundBrush = null;
			try {
				// The brushes are created on every paint and disposed in the finally block, even
				// if a fill throws.
				hBackgoundBrush = CreateHBackgroundBrush(viewInfo);
				vBackgroundBrush = CreateVBackgroundBrush(viewInfo);
				info.Cache.FillRectangle(hBackgoundBrush, viewInfo.ContentRect);
				// The vertical brush is filled second, over the horizontal one: its transparent
				// top lets that gradient show, and its black bottom darkens it.
				info.Cache.FillRectangle(vBackgroundBrush, viewInfo.ContentRect);
			}
			finally {
				if(hBackgoundBrush != null)
					hBackgoundBrush.Dispose();
				if(vBackgroundBrush != null)
					vBackgroundBrush.Dispose();
			}
		}
		protected virtual void DrawCursor(ControlGraphicsInfoArgs info) {
			XYColorControlViewInfo viewInfo = info.ViewInfo as XYColorControlViewInfo;
			// The cursor path is built around the origin, so the graphics are shifted to the thumb
			// position and shifted back by the inverted point in finally.
			TranslateTransform(info.Graphics, viewInfo.ThumbPosition);
			SmoothingMode oldMode = info.Graphics.SmoothingMode;
			info.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			try {
				// A 3-pixel white stroke under a thin black one keeps the cursor visible on both
				// light and dark areas.
				info.Graphics.DrawPath(info.Cache.GetPen(Color.White, 3), cursorPath);
				info.Graphics.DrawPath(info.Cache.GetPen(Color.Black), cursorPath);
			}
			finally {
				TranslateTransform(info.Graphics, viewInfo.ThumbPosition.Invert());
				info.Graphics.SmoothingMode = oldMode;
			}
		}
		protected virtual Brush CreateHBackgroundBrush(XYColorControlViewInfo viewInfo) {
			// InterpolationColors overrides the Red and Black endpoints; angle 0 runs the gradient
			// left to right.
			LinearGradientBrush brush = new LinearGradientBrush(viewInfo.ContentRect, Color.Red, Color.Black, 0, false);
			float[] positions = { 0f, 1f };
			Color[] colors = { Color.FromArgb(255, 255, 255), viewInfo.Owner.ZColor };
			brush.InterpolationColors = new ColorBlend() { Positions = positions, Colors = colors };
			return brush;
		}
		protected virtual Brush CreateVBackgroundBrush(XYColorControlViewInfo viewInfo) {
			LinearGradientBrush brush = new LinearGradientBrush(viewInfo.ContentRect, Color.Red, Color.Black, 90, false);
			float[] positions = { 0f, 1f };
			Color[] colors = { Color.Transparent, Color.Black };
			brush.InterpolationColors = new ColorBlend() { Positions = positions, Colors = colors };
			return brush;
		}
		/// <summary>
		/// CloseFigure keeps the four arms as separate segments. With gap 2 and line size 10, each
		/// arm runs 8 pixels and leaves a 4-pixel empty center.
		/// </summary>
		protected virtual GraphicsPath BuildCursorPath() {
			GraphicsPath path = new GraphicsPath();
			int lineSize = CursorLineSize;
			int gapSize = CursorGapSize;
			path.AddLine(-gapSize, 0, -lineSize, 0);
			path.CloseFigure();
			path.AddLine(gapSize, 0, lineSize, 0);
			path.CloseFigure();
			path.AddLine(0, -gapSize, 0, -lineSize);
			path.CloseFigure();
			path.AddLine(0, gapSize, 0, lineSize);
			return path;
		}
	}
}
