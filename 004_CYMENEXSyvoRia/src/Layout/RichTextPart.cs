/*
 * Holds one positioned piece of rich text with its font, color, text origin and optional
 * underline, and can shift all of its coordinates by the same amount.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Layout {
	public class RichTextPart {
		public RichTextPart(string text, RectangleF bounds, FontInfo fontInfo, Color color, PointF textLocation) {
			Text = text;
			Bounds = bounds;
			FontInfo = fontInfo;
			Color = color;
			TextLocation = textLocation;
		}
		public RectangleF Bounds { get; private set; }
		public string Text { get; }
		public FontInfo FontInfo { get; }
		public Color Color { get; set; }
		public PointF TextLocation { get; private set; }
		public RectangleF UnderlineBounds { get; set; }
		/// <summary>
		/// An empty UnderlineBounds means the part has no underline.
		/// </summary>
		public bool HasUnderline { get { return !UnderlineBounds.IsEmpty; } }
		public void Offset(float x, float y) {
			Bounds = RectangleUtils.Offset(Bounds, x, y);
			TextLocation = PointF.Add(TextLocation, new SizeF(x, y));
			// Only an existing underline is shifted, so a part without one keeps its empty
			// UnderlineBounds.
			if (HasUnderline)
				UnderlineBounds = RectangleUtils.Offset(UnderlineBounds, x, y);
		}
	}
}
