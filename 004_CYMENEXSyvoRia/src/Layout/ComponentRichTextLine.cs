/*
 * Collects laid-out rich text lines and keeps their combined bounds, and can rotate every box of
 * every line in place. Add grows the union and Clear resets it. Transform replaces each box's
 * bounds with its rotated bounding box and then rebuilds each line's bounds and the total bounds
 * from those boxes.
 */
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.Drawing;
namespace CYMENEX.SyvoRia.Layout {
	public class RichTextLine {
		public RichTextLine() {
			Boxes = new List<RichTextBoxInfo>();
		}
		public List<RichTextBoxInfo> Boxes { get; }
		public RectangleF Bounds { get; set; }
	}
	public class RichTextLines : List<RichTextLine> {
		public RectangleF Bounds { get; private set; }
		public new void Add(RichTextLine textLine) {
			base.Add(textLine);
			// An Empty union is the starting state, so the first line's bounds are taken as they
			// are. Add and Clear hide the List members, so lines added through a
			// List<RichTextLine> reference leave Bounds unchanged.
			Bounds = Bounds == RectangleF.Empty ? textLine.Bounds : RectangleF.Union(Bounds, textLine.Bounds);
		}
		public new void Clear() {
			base.Clear();
			Bounds = RectangleF.Empty;
		}
		public void Transform(int textRotation) {
			// The matrix is built from the current Bounds, so it must be created before the loop
			// below overwrites them.
			DXMatrix transformMatrix = CreateTextRotationTransform(textRotation);
			RectangleF result = RectangleF.Empty;
			foreach (RichTextLine line in this) {
				RectangleF rectangle = RectangleF.Empty;
				foreach (RichTextBoxInfo info in line.Boxes) {
					info.TransformBounds(transformMatrix);
					rectangle = rectangle.IsEmpty ? info.Bounds : RectangleF.Union(rectangle, info.Bounds);
				}
				line.Bounds = rectangle;
				result = result.IsEmpty ? rectangle : RectangleF.Union(result, rectangle);
			}
			Bounds = result;
		}
		DXMatrix CreateTextRotationTransform(int textRotation) {
			DXMatrix transformMatrix = TransformMatrixExtensions.CreateDXTransformUnsafe(-textRotation, Bounds);
			RectangleF rotated = RectangleUtils.BoundingRectangle(Bounds, transformMatrix);
			float deltaX = Bounds.X - rotated.X;
			float deltaY = Bounds.Y - rotated.Y;
			// Shifts the result so the rotated block's bounding box starts at the same X and Y as
			// the unrotated block.
			transformMatrix.Translate(deltaX, deltaY, DXMatrixOrder.Append);
			return transformMatrix;
		}
	}
}
