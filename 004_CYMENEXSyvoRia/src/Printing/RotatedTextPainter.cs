/*
 * Draws text rotated by an angle through an IRotatedTextExporter. The first public overload clones
 * the format, reads the original alignment, works out the usable width and lets the caller's
 * formatText callback rewrap the text. The second overload negates the angle and sends NoWrap text
 * to the single-line path and other text to the multi-line path. Both paths pick a placement point
 * from the alignment, then swap the exporter transform for a rotation about the text rectangle's
 * centre plus a translation. That is composed with the saved transform, which a finally block
 * restores.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native.TextRotation;
using CYMENEX.SyvoRia.Export;

namespace CYMENEX.SyvoRia.Printing {
	public static class RotatedTextPainter {
		public static void DrawRotatedString(IRotatedTextExporter exporter, string text, FontInfo fontInfo, DXSolidBrush brush, int angle, Rectangle bounds, DXStringFormat stringFormat, Func<string, FontInfo, int, DXStringFormat, string> formatText) {
			// The clone keeps the caller's format unchanged, because the alignment fields of sf
			// are overwritten just below.
			DXStringFormat sf = stringFormat.Clone();
			BrickStringFormat bsf = new BrickStringFormat(sf);
			// The alignment is read from the unchanged format so the later placement code still
			// sees the caller's intended corner or edge.
			TextAlignment alignment = EnumConvertHelper.ToTextAlignment(bsf.Alignment, bsf.LineAlignment);
            sf.Alignment = RotatedTextHelper.GetRotatedAlignment(alignment, angle);
			sf.LineAlignment = DXStringAlignment.Center;
			string processedText = text;

			// For ±90 degrees this is simply bounds.Height; other rotated angles use the longest
			// segment that fits in the bounds at that angle.
			int width = RotatedTextCalculator.CalculateRotatedWidth(bounds.Size, angle);
			// Text is rewrapped only when the original format allows wrapping; the limit width
			// comes from the line spacing, the bounds height and the angle.
			if ((stringFormat.FormatFlags & DXStringFormatFlags.NoWrap) == 0) {
				int textLimitWidth = RotatedTextUtils.GetMaxRotatedWidth(fontInfo.CalculatedLineSpacing, bounds.Height, angle);
				processedText = formatText(text, fontInfo, textLimitWidth, sf);
			}
			DrawRotatedString(exporter, processedText, fontInfo, brush, bounds, sf, angle, false, width, alignment);
		}
        public static void DrawRotatedString(IRotatedTextExporter exporter, string text, FontInfo fontInfo, DXBrush br, Rectangle bounds, 
			DXStringFormat sf, float angle, bool drawRect, int width, TextAlignment textAlignment) {
            // The angle is negated here, so RotateTransform receives the opposite sign, while
            // helpers that take -(int)angle get the caller's value back.
            angle = -angle;
			if((sf.FormatFlags & DXStringFormatFlags.NoWrap) > 0)
				DrawRotatedStringCore(exporter, text, fontInfo, br, bounds, sf, angle, drawRect, width, textAlignment);
			else
				DrawRotatedMultilineText(exporter, text, fontInfo, br, bounds, sf, angle, drawRect, width, textAlignment);
		}
		private static void DrawRotatedStringCore(IRotatedTextExporter exporter, string text, FontInfo fontInfo, DXBrush br, Rectangle bounds,
			DXStringFormat sf, float angle, bool drawRect, int width, TextAlignment textAlignment) {
			DXStringFormat stringFormat = RotatedTextHelper.ValidateStringFormat(sf, text);
			const TextRotation textRotation = TextRotation.Center;
			SizeF measuredSize = exporter.MeasureString(text, fontInfo, exporter.PageUnit);
			// At multiples of 90 degrees the measured width is clamped to the bounds height, for
			// example 300 measured against a height of 200 gives 200.
			if (((angle % 90) == 0) && (measuredSize.Width > bounds.Height))
				measuredSize.Width = bounds.Height;
			Rectangle textBounds = Rectangle.Round(RotatedTextHelper.GetBounds(bounds, measuredSize, angle, textRotation));
			Point point = GetRotatedTextPoint(bounds, textBounds, textAlignment);
			// The indents are the gap between the rotated text frame and the bounds, so the point
			// moves by bounds minus frame on both axes, as in GetRotatedPoint.
			int xIndent = textBounds.X - bounds.X;
			int yIndent = bounds.Y - textBounds.Y;
			point.X -= xIndent;
			point.Y += yIndent;
			Rectangle rect = new Rectangle(point, Size.Ceiling(measuredSize));
			DrawRotatedStringLine(exporter, text, fontInfo, br, rect, stringFormat, angle, textRotation, drawRect, width, textAlignment, bounds);
		}
		[SuppressMessage("Microsoft.Performance", "CA1800")]
		private static void DrawRotatedMultilineText(IRotatedTextExporter exporter, string text, FontInfo fontInfo, DXBrush br, Rectangle bounds, 
			DXStringFormat sf, float angle, bool drawRect, int width, TextAlignment textAlignment) {
            // This sets NoWrap on the passed format itself, so each split line is drawn unwrapped
            // and the single-line call below takes the NoWrap path.
            sf.FormatFlags |= DXStringFormatFlags.NoWrap;
			string[] lines = text.Split('\n');
			if (lines.Length == 0)
				return;
			if (lines.Length == 1) {
				DrawRotatedStringCore(exporter, text, fontInfo, br, bounds, sf, angle, drawRect, width, textAlignment);
				return;
			}
			DXStringFormat normalStringFormat = GetNormalStringFormat(textAlignment, sf);
			int degrees = RotatedTextUtils.GetDegreesRelativeHorizon(-(int)angle);
			// The widest line fixes the point and the rectangle size that every line shares.
			int maxLineIndex = GetMaxLineIndex(exporter, lines, fontInfo);
			string maxLine = lines[maxLineIndex];
			Point point = GetRotatedPoint(exporter, fontInfo, bounds, sf, angle, width, textAlignment, maxLine);
			SizeF size = width > 0 ? exporter.MeasureString(maxLine, fontInfo, width, sf, exporter.PageUnit)
				: exporter.MeasureString(maxLine, fontInfo, exporter.PageUnit);
			Size sizeTemp = Size.Ceiling(size);
			Rectangle rect = new Rectangle(point, sizeTemp);
			// Shifting the rectangle by its centre puts that centre at the origin, so the rotation
			// turns each line about its own middle.
			Point offset = GetOffset(rect, TextRotation.Center);
			rect.Offset(-offset.X, -offset.Y);

			double radian = RotatedTextUtils.ConvertDegreesToRadian(degrees);
			// delta is the horizontal step between lines, which keeps them one line height apart
			// across the rotated direction; for example, a height of 20 at 30 degrees gives 20 /
			// 0.5 = 40.
			double delta = sizeTemp.Height / Math.Sin(radian);

			int sign = Math.Sign(degrees);
			if (normalStringFormat.Alignment == DXStringAlignment.Far)
				sign *= -1;
			// Centred text moves back by half the total spread, and a negative sign moves it back
			// by the whole spread; three lines with a delta of 40 spread 80, so centring subtracts
			// 40.
			if (normalStringFormat.Alignment == DXStringAlignment.Center)
				offset.X -= (int)(delta * (lines.Length - 1)) / 2;
			else if (sign < 0)
				offset.X -= (int)(delta * (lines.Length - 1));

			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i];
				Point p = offset;
				p.X += (int)(delta * i);
				// The current transform is saved so the finally block can put it back, even if
				// drawing throws.
				DXMatrix matrix = exporter.Transform;
				try {
					exporter.ResetTransform();
					// Order matters: the rotation is prepended, the translation to p is appended
					// and the saved matrix is appended last. The text is rotated at the origin,
					// moved to its line position, then mapped by the page transform.
					exporter.RotateTransform(angle, DXMatrixOrder.Prepend);
					exporter.TranslateTransform(p.X, p.Y, DXMatrixOrder.Append);
					exporter.MultiplyTransform(matrix, DXMatrixOrder.Append);
					// Every TextAlignment ordered at or after TopJustify is drawn justified with
					// sf; other lines use the format with the normalised alignment.
					if (textAlignment >= TextAlignment.TopJustify)
						exporter.DrawJustifiedString(line, fontInfo, br, rect, sf);
					else
						exporter.DrawString(line, fontInfo, br, rect, normalStringFormat);
				}
				finally {
					exporter.ResetTransform();
					exporter.MultiplyTransform(matrix, DXMatrixOrder.Append);
				}
			}
		}
		/// <summary>
		/// Measures with the wrap width only when it is positive, matching the measurement in
		/// DrawRotatedMultilineText, then corrects the aligned point by the offset between the
		/// bounds and the rotated frame.
		/// </summary>
		private static Point GetRotatedPoint(IRotatedTextExporter exporter, FontInfo fontInfo, Rectangle bounds, DXStringFormat sf, float angle, int width, TextAlignment textAlignment, string lineText) {
			const TextRotation textRotation = TextRotation.Center;
			Point result = Point.Empty;
			SizeF size = width <= 0 ? exporter.MeasureString(lineText, fontInfo, exporter.PageUnit) : exporter.MeasureString(lineText, fontInfo, width, sf, exporter.PageUnit);
			Rectangle textBounds = Rectangle.Round(RotatedTextHelper.GetBounds(bounds, size, angle, textRotation));
			result = GetRotatedTextPoint(bounds, textBounds, textAlignment);
			result.X += (bounds.X - textBounds.X);
			result.Y += (bounds.Y - textBounds.Y);
			return result;
		}
		/// <summary>
		/// Widths are truncated to int, and the strict comparison keeps the first line on ties; an
		/// empty array returns 0.
		/// </summary>
		private static int GetMaxLineIndex(IRotatedTextExporter exporter, string[] lines, FontInfo fontInfo) {
			int result = 0;
			int maxWidth = int.MinValue;
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i];
				SizeF size = exporter.MeasureString(line, fontInfo, exporter.PageUnit);
				int lineWidth = (int)size.Width;
				if (lineWidth > maxWidth) {
					maxWidth = lineWidth;
					result = i;
				}
			}
			return result;
		}
		[SuppressMessage("Microsoft.Performance", "CA1800")]
		private static void DrawRotatedStringLine(IRotatedTextExporter exporter, string text, FontInfo fontInfo, DXBrush br, Rectangle textBounds,
			DXStringFormat sf, float angle, TextRotation textRotation, bool drawRect, int width, TextAlignment textAlignment, Rectangle bounds) {
			DXMatrix matrix = exporter.Transform;
			try {
				// The unclamped measured size is used to fit the text into the bounds, while the
				// rectangle below keeps textBounds' possibly clamped size.
				Size size = Size.Ceiling(exporter.MeasureString(text, fontInfo, exporter.PageUnit));
				DXStringFormat normalStringFormat = GetNormalStringFormat(textAlignment, sf);
				int degrees = RotatedTextUtils.GetDegreesRelativeHorizon(-(int)angle);
				Point p = RotatedTextUtils.ArrangeRotatedTextToBounds(bounds, size, textBounds.Location, degrees, normalStringFormat);
				Rectangle rect = new Rectangle(p, textBounds.Size);
				Point offset = GetOffset(rect, textRotation);
				rect.Offset(-offset.X, -offset.Y);
				exporter.ResetTransform();
				exporter.RotateTransform(angle, DXMatrixOrder.Prepend);
				exporter.TranslateTransform(offset.X, offset.Y, DXMatrixOrder.Append);
				exporter.MultiplyTransform(matrix, DXMatrixOrder.Append);
				// The outline uses the text brush; the public entry point passes false here.
				if (drawRect)
					exporter.DrawRectangle(new DXPen(br), rect);
				if (textAlignment >= TextAlignment.TopJustify)
					exporter.DrawJustifiedString(text, fontInfo, br, rect, sf);
				else
					exporter.DrawString(text, fontInfo, br, rect, sf);
			}
			finally {
				exporter.ResetTransform();
				exporter.MultiplyTransform(matrix, DXMatrixOrder.Append);
			}
		}
		/// <summary>
		/// Splits the combined TextAlignment into a vertical and a horizontal alignment. Justified
		/// values map horizontally to Center, and a value not listed keeps the cloned format's
		/// setting.
		/// </summary>
		private static DXStringFormat GetNormalStringFormat(TextAlignment textAlignment, DXStringFormat printingStringFormat) {
			DXStringFormat result = printingStringFormat.Clone();
			switch (textAlignment) {
				case TextAlignment.TopLeft:
				case TextAlignment.TopCenter:
				case TextAlignment.TopRight:
				case TextAlignment.TopJustify:
					result.LineAlignment = DXStringAlignment.Near;
					break;
				case TextAlignment.MiddleLeft:
				case TextAlignment.MiddleCenter:
				case TextAlignment.MiddleRight:
				case TextAlignment.MiddleJustify:
					result.LineAlignment = DXStringAlignment.Center;
					break;
				case TextAlignment.BottomLeft:
				case TextAlignment.BottomCenter:
				case TextAlignment.BottomRight:
				case TextAlignment.BottomJustify:
					result.LineAlignment = DXStringAlignment.Far;
					break;
			}
			switch (textAlignment) {
				case TextAlignment.TopLeft:
				case TextAlignment.MiddleLeft:
				case TextAlignment.BottomLeft:
					result.Alignment = DXStringAlignment.Near;
					break;
				case TextAlignment.TopCenter:
				case TextAlignment.MiddleCenter:
				case TextAlignment.BottomCenter:
				case TextAlignment.TopJustify:
				case TextAlignment.MiddleJustify:
				case TextAlignment.BottomJustify:
					result.Alignment = DXStringAlignment.Center;
					break;
				case TextAlignment.TopRight:
				case TextAlignment.MiddleRight:
				case TextAlignment.BottomRight:
					result.Alignment = DXStringAlignment.Far;
					break;
			}
			return result;
		}
		/// <summary>
		/// Returns the rectangle's anchor point for the rotation mode, using integer halves; for
		/// example, X 10 and Width 5 give a centre X of 12. An unlisted mode yields (0, 0).
		/// </summary>
		private static Point GetOffset(Rectangle rect, TextRotation textRotation) {
			Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			int x = 0, y = 0;
			switch (textRotation) {
				case TextRotation.TopLeft:
					x = rect.Left;
					y = rect.Top;
					break;
				case TextRotation.TopCenter:
					x = center.X;
					y = rect.Top;
					break;
				case TextRotation.TopRight:
					x = rect.Right;
					y = rect.Top;
					break;
				case TextRotation.MiddleLeft:
					x = rect.Left;
					y = center.Y;
					break;
				case TextRotation.Center:
					x = center.X;
					y = center.Y;
					break;
				case TextRotation.MiddleRight:
					x = rect.Right;
					y = center.Y;
					break;
				case TextRotation.BottomLeft:
					x = rect.Left;
					y = rect.Bottom;
					break;
				case TextRotation.BottomCenter:
					x = center.X;
					y = rect.Bottom;
					break;
				case TextRotation.BottomRight:
					x = rect.Right;
					y = rect.Bottom;
					break;
			}
			return new Point(x, y);
		}
		/// <summary>
		/// Places a frame inside the client rectangle by alignment; for example, a client Top of 0
		/// and Height of 100 with a frame Height of 30 gives a middle Y of 35. Justified values
		/// centre horizontally, and an unlisted value leaves the coordinate at 0.
		/// </summary>
		private static Point GetRotatedTextPoint(Rectangle clientRectangle, Rectangle frameBounds, TextAlignment alignment) {
			Point result = Point.Empty;
			switch (alignment) {
				case TextAlignment.TopLeft:
				case TextAlignment.TopCenter:
				case TextAlignment.TopRight:
				case TextAlignment.TopJustify:
					result.Y = clientRectangle.Top;
					break;
				case TextAlignment.MiddleLeft:
				case TextAlignment.MiddleCenter:
				case TextAlignment.MiddleRight:
				case TextAlignment.MiddleJustify:
					result.Y = clientRectangle.Top + clientRectangle.Height / 2 - frameBounds.Height / 2;
					break;
				case TextAlignment.BottomLeft:
				case TextAlignment.BottomCenter:
				case TextAlignment.BottomRight:
				case TextAlignment.BottomJustify:
					result.Y = clientRectangle.Bottom - frameBounds.Height;
					break;
			}
			switch (alignment) {
				case TextAlignment.TopLeft:
				case TextAlignment.MiddleLeft:
				case TextAlignment.BottomLeft:
					result.X = clientRectangle.Left;
					break;
				case TextAlignment.TopCenter:
				case TextAlignment.MiddleCenter:
				case TextAlignment.BottomCenter:
				case TextAlignment.TopJustify:
				case TextAlignment.MiddleJustify:
				case TextAlignment.BottomJustify:
					result.X = clientRectangle.Left + clientRectangle.Width / 2 - frameBounds.Width / 2;
					break;
				case TextAlignment.TopRight:
				case TextAlignment.MiddleRight:
				case TextAlignment.BottomRight:
					result.X = clientRectangle.Right - frameBounds.Width;
					break;
			}
			return result;
		}
	}
}
