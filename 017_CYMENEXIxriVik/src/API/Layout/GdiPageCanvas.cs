/*
 * Draws page layout primitives (lines, rectangles, ellipses, images, text) onto a wrapped Painter.
 * Each call converts coordinates from the caller's layout unit to drawing layout units. Each call
 * is bracketed by BeginCustomPaint/EndCustomPaint when the painter implements
 * ISupportCustomPainting. The pen and brush methods create a platform-independent DXPen or DXBrush
 * per call and dispose it in EndDraw.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Layout {
	public class GdiPageCanvas : PageCanvas {
		readonly Painter innerPainter;
		internal GdiPageCanvas(Painter painter, DocumentModel documentModel, BoxMeasurer measurer)
			: base(documentModel, measurer) {
				innerPainter = painter;
		}
		Painter InnerPainter { get { return innerPainter; } }
		/// <summary>
		/// Does nothing when the painter lacks ISupportCustomPainting, so any Painter can be
		/// wrapped; EndCustomPaint mirrors it.
		/// </summary>
		void BeginCustomPaint() {
			ISupportCustomPainting supportCustomPainting = InnerPainter as ISupportCustomPainting;
			if (supportCustomPainting != null)
				supportCustomPainting.BeginCustomPaint();
		}
		void EndCustomPaint() {
			ISupportCustomPainting supportCustomPainting = InnerPainter as ISupportCustomPainting;
			if (supportCustomPainting != null)
				supportCustomPainting.EndCustomPaint();
		}
		/// <summary>
		/// Opens a custom-paint scope before creating the pen; the matching EndDraw overload must
		/// be called to dispose the pen and close the scope.
		/// </summary>
		DXPen BeginDraw(RichEditPenBase pen, DocumentLayoutUnit unit) {
			BeginCustomPaint();
			DXPen platformIndependentPen = pen.CreatePlatformIndependentPen();
			// Clamps the width to at least one drawing unit, so a hairline whose thickness
			// converts to 0 is still drawn 1 unit wide.
			platformIndependentPen.Width = Math.Max(1, ConvertToDrawingLayoutUnits(pen.Thickness, unit));
			return platformIndependentPen;
		}
		DXBrush BeginDraw(RichEditBrushBase brush) {
			BeginCustomPaint();
			return new DXSolidBrush(brush.GetColor());
		}
		void EndDraw(DXBrush brush) {
			brush.Dispose();
			EndCustomPaint();
		}
		/// <summary>
		/// Callers invoke this from finally blocks, so the pen is disposed and the scope closed
		/// even when drawing throws.
		/// </summary>
		void EndDraw(DXPen pen) {
			pen.Dispose();
			EndCustomPaint();
		}
		protected override void DrawRectangleCore(RichEditPenBase pen, Rectangle bounds, DocumentLayoutUnit unit) {
			DXPen dxPen = BeginDraw(pen, unit);
			try {
				InnerPainter.DrawRectangle(dxPen, ConvertToDrawingLayoutUnits(bounds, unit));
			} finally {
				EndDraw(dxPen);
			}
		}
		protected override void DrawLineCore(RichEditPenBase pen, Point point1, Point point2, DocumentLayoutUnit unit) {
			DXPen dxPen = BeginDraw(pen, unit);
			try {
				int x1 = ConvertToDrawingLayoutUnits(point1.X, unit);
				int y1 = ConvertToDrawingLayoutUnits(point1.Y, unit);
				int x2 = ConvertToDrawingLayoutUnits(point2.X, unit);
				int y2 = ConvertToDrawingLayoutUnits(point2.Y, unit);
				InnerPainter.DrawLine(dxPen, (float)x1, (float)y1, (float)x2, (float)y2);
			} finally {
				EndDraw(dxPen);
			}
		}
		protected override void DrawLinesCore(RichEditPenBase pen, Point[] points, DocumentLayoutUnit unit) {
			DXPen dxPen = BeginDraw(pen, unit);
			try {
				// Converts each point separately into a parallel PointF array for the painter.
				PointF[] pointF = new PointF[points.Length];
				for (int i = 0; i < pointF.Length; i++)
					pointF[i] = ConvertToDrawingLayoutUnits(points[i], unit);
				InnerPainter.DrawLines(dxPen, pointF);
			} finally {
				EndDraw(dxPen);
			}
		}
		protected override void DrawImageCore(OfficeImage image, Rectangle bounds, ImageSizeMode sizeMode, DocumentLayoutUnit unit) {
			BeginCustomPaint();
			Size actualSize = ImageHelper.GetImageActualSize(image, DocumentModel.LayoutUnitConverter);
			Rectangle imageBounds = ConvertToDrawingLayoutUnits(bounds, unit);
			// An empty bounds size means "use the image's natural size", taken from the model's
			// layout unit converter.
			if (bounds.Size == Size.Empty)
				imageBounds.Size = actualSize;
			InnerPainter.DrawImage(image, imageBounds, actualSize, sizeMode);
			EndCustomPaint();
		}
		internal override void DrawString(string str, FontInfo fontInfo, RichEditBrushBase brush, Rectangle bounds, DocumentLayoutUnit unit, bool canClip) {
			BeginCustomPaint();
			// Text is measured only when clipping is allowed, since the measured size serves only
			// to detect overflow.
			Size charSize = canClip ? Measurer.MeasureText(str, fontInfo, AdvancedCharacterMeasuringOptions.Empty) : Size.Empty;
			Rectangle textBounds = ConvertToDrawingLayoutUnits(bounds, unit);
			// Shifts the text box up by fontInfo.Free before drawing.
			textBounds.Y -= fontInfo.Free;
			if (bounds.Size == Size.Empty)
				textBounds.Size = charSize;
			// Example: measured 50x12 but box 40x12, so clipping applies because the width
			// overflows.
			bool shouldClip = canClip && (textBounds.Size.Width < charSize.Width || textBounds.Size.Height < charSize.Height);
			RectangleF prevClipBounds = RectangleF.Empty;
			if (shouldClip) {
				// Intersecting with the current clip keeps the new clip from widening the existing
				// one; the previous clip is restored after drawing.
				textBounds.Intersect(Rectangle.Round(InnerPainter.ClipBounds));
				prevClipBounds = InnerPainter.ApplyClipBounds(textBounds);
			}
			InnerPainter.DrawString(str, fontInfo, brush.GetColor(), textBounds);
			if (shouldClip)
				InnerPainter.RestoreClipBounds(prevClipBounds);
			EndCustomPaint();
		}
		protected override void DrawEllipseCore(RichEditPenBase pen, Rectangle bounds, DocumentLayoutUnit unit) {
			DXPen dxPen = BeginDraw(pen, unit);
			try {
				InnerPainter.DrawEllipse(dxPen, ConvertToDrawingLayoutUnits(bounds, unit));
			} finally {
				EndDraw(dxPen);
			}
		}
		/// <summary>
		/// Takes no unit, so bounds are passed to the painter as given without conversion.
		/// </summary>
		protected override void FillRectangleCore(RichEditBrushBase brush, Rectangle bounds) {
			DXBrush dxBrush = BeginDraw(brush);
			try {
				InnerPainter.FillRectangle(dxBrush, bounds);
			} finally {
				EndDraw(dxBrush);
			}
		}
		protected override void FillEllipseCore(RichEditBrushBase brush, Rectangle bounds) {
			DXBrush dxBrush = BeginDraw(brush);
			try {
				InnerPainter.FillEllipse(dxBrush, bounds);
			} finally {
				EndDraw(dxBrush);
			}
		}
	}
}
