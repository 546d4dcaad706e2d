/*
 * Draws a string onto a Skia canvas using a font and paint built from the given font, brush and
 * graphics state. Each static DrawString overload creates a painter, font and paint, passes them
 * to the inherited DrawString, and disposes all three afterwards. The overrides share the
 * painter's state: BeginDraw saves the canvas and clips it, AddGlyphRun adds glyph runs to one
 * builder, and EndDraw draws them and restores the canvas, so EndDraw needs a BeginDraw before it.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.Drawing.Skia.Internal
{
	internal class SkiaCanvasStringPainter : SkiaStringPainter, IDisposable
	{
		private readonly SKCanvas canvas;

		private readonly SKTextBlobBuilder builder = new SKTextBlobBuilder();

		private readonly DXTextRenderingHint renderingHint;

		private int stateIndex;


		public static void DrawString(SKCanvas canvas, DXGraphicsStateHandler graphicsState, string str, DXFont font, DXBrush brush, System.Drawing.RectangleF bounds, DXStringFormat dxFormat, bool justifyText)
		{
			using(var painter = new SkiaCanvasStringPainter(canvas, graphicsState.TextRenderingHint))
			{
				PerformTextRendering(font, brush, graphicsState, (skiaFont, paint) => painter.DrawString(str, skiaFont, paint, bounds, dxFormat, justifyText));
			}
		}

		public static void DrawString(SKCanvas canvas, DXGraphicsStateHandler graphicsState, string str, DXFont font, DXBrush brush, System.Drawing.PointF point, DXStringFormat dxFormat)
		{
			using(var painter = new SkiaCanvasStringPainter(canvas, graphicsState.TextRenderingHint))
			{
				PerformTextRendering(font, brush, graphicsState, (skiaFont, paint) => painter.DrawString(str, skiaFont, paint, point, dxFormat));
			}
		}

		private static void PerformTextRendering(DXFont font, DXBrush brush, DXGraphicsStateHandler graphicsState, Action<SkiaFont, SKPaint> drawAction)
		{
			// The font size is converted from the font's unit into graphics units by the state's
			// transform emulation before the Skia font is created.
			using(var skiaFont = SkiaConverter.CreateFont(font, graphicsState.TransformEmulation.GetFontSizeInGraphicsUnits(font.Unit, font.Size)))
			using(var paint = SkiaConverter.CreateTextPaint(skiaFont, brush, graphicsState))
				drawAction(skiaFont, paint);
		}

		private SkiaCanvasStringPainter(SKCanvas canvas, DXTextRenderingHint renderingHint)
		{
			this.canvas = canvas;
			this.renderingHint = renderingHint;
		}

		protected override void AddGlyphRun(ushort[] glyphIndices, SKPoint[] positions, SKPaint paint, SkiaFont font)
		{
			using(var paintFont = new SKFont(paint.Typeface, paint.TextSize))
			{
				paintFont.Embolden = (font.Simulations & FontSimulations.Bold) != 0;
				// Italic simulation is faked with a horizontal skew of -0.33, and bold simulation
				// uses Skia's emboldening.
				paintFont.SkewX = (font.Simulations & FontSimulations.Italic) != 0 ? -0.33f : 0;
				paintFont.ForceAutoHinting = font.ForceAutoHint;
				SkiaConverter.ApplyFontSettings(paintFont, renderingHint);
				builder.AddPositionedRun(glyphIndices.AsSpan(), paintFont, positions.AsSpan());
			}
		}

		protected override void BeginDraw(System.Drawing.RectangleF? clipRect)
		{
			// Save returns a count that EndDraw passes to RestoreToCount, which also undoes the
			// clip.
			stateIndex = canvas.Save();
			if(clipRect.HasValue)
				canvas.ClipRect(clipRect.Value.ToSkRect(), SKClipOperation.Intersect, true);
		}

		protected override void EndDraw(IEnumerable<DXStringLine> decorations, SKPaint paint)
		{
			using (var blob = builder.Build())
			{
				// Build returns null when no runs were added, so an empty run set draws only the
				// decoration lines.
				if(blob != null)
					canvas.DrawText(blob, 0, 0, paint);
			}
			foreach(var line in decorations)
				canvas.DrawLine(line.Begin.X, line.Begin.Y, line.End.X, line.End.Y, paint);
			canvas.RestoreToCount(stateIndex);
		}

		public void Dispose()
		{
			builder.Dispose();
		}
	}
}
