/*
 * Holds one laid-out rich text box with its kind, bounds, text and run index, plus helpers that
 * move it or replace its bounds with a transformed bounding box.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Layout {
	public class RichTextBoxInfo { 
		public bool CanMove;
		public RichTextBoxInfo(RichTextBoxType type, RectangleF bounds, string text, int runIndex) {
			Type = type;
			Bounds = bounds;
			Text = text;
			RunIndex = runIndex;
		}
		public RichTextBoxType Type { get; }
		public RectangleF Bounds { get; private set; }
		public PointF RotatedTextLocation { get; private set; }
		public string Text { get; }
		public int RunIndex { get; }
		public RectangleF UnderlineBounds { get; set; }
		public void Offset(float x, float y) {
			// Only Bounds moves; RotatedTextLocation and UnderlineBounds keep their values.
			Bounds = RectangleUtils.Offset(Bounds, x, y);
		}
		public void TransformBounds(DXMatrix transform) {
			// The transformed top-left is taken from the old bounds first, because the next line
			// replaces them with the axis-aligned box around the transformed rectangle.
			RotatedTextLocation = transform.TransformPoint(Bounds.Location);
			Bounds = RectangleUtils.BoundingRectangle(Bounds, transform);
		}
	}
}
