/*
 * Computes the rectangles and offsets that lay rich text out line by line, with one concrete
 * controller per text rotation so a caller can run the same layout loop for any angle. Each
 * controller keeps a running cursor in X and Y. AppendWidth advances the cursor by each measured
 * element, GetBoxBounds and GetLineBounds read it to place elements and whole lines, and
 * StartNextLine moves it to the start of the next line. Horizontal text advances along X and
 * stacks lines along Y, the 90 and -90 degree controllers swap those roles, and the general
 * rotated controller shifts each later line sideways by the tangent of its angle. Reset clears the
 * cursor so the controller can be reused.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Layout {
	public abstract class RichTextLineBoundsController {
		public abstract RectangleF GetBoxBounds(Size textElementSize);
		public abstract RectangleF GetLineBounds(int lineHeight);
		public abstract void AppendWidth(Size textElementSize);
		public abstract void StartNextLine(RectangleF lineBounds);
		public abstract int CalculateColumnWidth(Size textAreaSize, int fontHeight);
		public abstract float CalculateItemWidth(SizeF itemSize, int fontHeight);
		public abstract PointF CalculateBaselineOffset(RectangleF lineBounds, float delta);
		public abstract PointF CalculateAlignmentOffset(RectangleF textBounds, RectangleF lineBounds,
			XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment);
		public abstract RectangleF RemoveSpaces(RectangleF lineBounds, RectangleF boxBounds);
		public abstract PointF GetTextLocation(RectangleF textBounds);
		public abstract RectangleF GetUnderlineBounds(RectangleF lineBounds, RectangleF textBounds, float position, float thickness);
		public abstract bool AppliedJustifyAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment);
		public abstract bool AppliedDistributedAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment);
		public abstract PointF CreateOffsetAlongTextLine(float offset);
		public abstract RectangleF CreateItemBoundsFrom(RectangleF bounds);
		public abstract float GetCorrectedTextCenterX(PointF centerPoint, PointF correctTextOffset);
		/// <summary>
		/// X and Y form the shared layout cursor. Its meaning depends on the subclass: horizontal
		/// and general rotated text use X as the offset within the current line and Y as the top of
		/// that line, while the 90 and -90 controllers move Y along the line and X across lines.
		/// </summary>
		protected float X { get; set; }
		protected float Y { get; set; }
		protected RichTextLineBoundsController() {
		}
		public virtual void Reset() {
			X = 0;
			Y = 0;
		}
		/// <summary>
		/// Only the general rotated controller overrides this; in every other controller each line
		/// starts with no extra shift.
		/// </summary>
		public virtual PointF GetLineOffset(RectangleF lineBounds) {
			return PointF.Empty;
		}
		/// <summary>
		/// Picks a controller from the rotation in degrees. Exactly 90 and -90 get dedicated
		/// controllers, and they are checked first, so they never reach the general one. Any other
		/// value that RotatedTextUtils.IsRotated accepts gets the general controller with its
		/// angle, and everything else, such as 0, is laid out horizontally.
		/// </summary>
		public static RichTextLineBoundsController Create(int textRotation) {
			if (textRotation == 90)
				return new Rotated90RichTextLineBoundsController();
			else if (textRotation == -90)
				return new Rotated270RichTextLineBoundsController();
			else if (RotatedTextUtils.IsRotated(textRotation))
				return new RotatedRichTextLineBoundsController(textRotation);
			else
				return new HorizontalRichTextLineBoundsController();
		}
	}
	public class HorizontalRichTextLineBoundsController : RichTextLineBoundsController {
		public override RectangleF GetBoxBounds(Size textElementSize) {
			// The element sits at the current run offset X with a top of 0; the line's vertical
			// position comes separately from GetLineBounds.
			return new RectangleF(X, 0, textElementSize.Width, textElementSize.Height);
		}
		public override RectangleF GetLineBounds(int lineHeight) {
			// The line spans from 0 to the width accumulated in X and sits at the Y reached by
			// earlier lines, so it must be read before StartNextLine sets X back to 0.
			return new RectangleF(0, Y, X, lineHeight);
		}
		public override void AppendWidth(Size textElementSize) {
			X += textElementSize.Width;
		}
		public override void StartNextLine(RectangleF lineBounds) {
			X = 0;
			Y += lineBounds.Height;
		}
		public override int CalculateColumnWidth(Size textAreaSize, int fontHeight) {
			return textAreaSize.Width;
		}
		public override float CalculateItemWidth(SizeF itemSize, int fontHeight) {
			return itemSize.Width;
		}
		public override PointF CalculateBaselineOffset(RectangleF lineBounds, float delta) {
			return new PointF(0, lineBounds.Y + delta);
		}
		public override PointF CalculateAlignmentOffset(RectangleF textBounds, RectangleF lineBounds,
			XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			float textWidth = textBounds.Width;
			float lineWidth = lineBounds.Width;
			float deltaX = 0.0f;
			switch (horizontalAlignment) {
				case XlHorizontalAlignment.xlHAlignCenter:
				case XlHorizontalAlignment.xlHAlignCenterContinuous:
				case XlHorizontalAlignment.xlHAlignDistributed:
					deltaX = (textWidth - lineWidth) / 2.0f;
					break;
				case XlHorizontalAlignment.xlHAlignRight:
					deltaX = textWidth - lineWidth;
					break;
			}
			return new PointF(deltaX, 0);
		}
		public override RectangleF RemoveSpaces(RectangleF lineBounds, RectangleF boxBounds) {
			// Trims a trailing box such as a space from the line's right end by reducing only the
			// width, so the left edge stays where it was.
			lineBounds.Width -= boxBounds.Width;
			return lineBounds;
		}
		public override PointF GetTextLocation(RectangleF textBounds) {
			return textBounds.Location;
		}
		public override RectangleF GetUnderlineBounds(RectangleF lineBounds, RectangleF textBounds, float position, float thickness) {
			// The underline runs along the text's own extent, position units below the top of the
			// line.
			return new RectangleF(textBounds.X, lineBounds.Y + position, textBounds.Width, thickness);
		}
		public override bool AppliedJustifyAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			// Justify and distributed alignment are decided by the horizontal alignment alone for
			// unrotated text.
			return horizontalAlignment == XlHorizontalAlignment.xlHAlignJustify;
		}
		public override bool AppliedDistributedAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return horizontalAlignment == XlHorizontalAlignment.xlHAlignDistributed;
		}
		public override PointF CreateOffsetAlongTextLine(float offset) {
			return new PointF(offset, 0);
		}
		public override RectangleF CreateItemBoundsFrom(RectangleF bounds) {
			return bounds;
		}
		public override float GetCorrectedTextCenterX(PointF centerPoint, PointF correctTextOffset) {
			return centerPoint.X - correctTextOffset.X;
		}
	}
	public class Rotated90RichTextLineBoundsController : RichTextLineBoundsController {
		public override RectangleF GetBoxBounds(Size textElementSize) {
			// Text runs bottom to top, so Y falls by each element's width. An element w wide
			// starts at Y - w, and its width and height swap places in the box.
			return new RectangleF(0, Y - textElementSize.Width, textElementSize.Height, textElementSize.Width);
		}
		public override RectangleF GetLineBounds(int lineHeight) {
			// The column sits at X and starts at the current Y, which is 0 or negative, so its
			// height is |Y|. After elements 30 and 20 wide, Y is -50 and the line covers Y -50 to
			// 0.
			return new RectangleF(X, Y, lineHeight, System.Math.Abs(Y));
		}
		public override void AppendWidth(Size textElementSize) {
			Y -= textElementSize.Width;
		}
		public override void StartNextLine(RectangleF lineBounds) {
			Y = 0;
			// The next column lies to the right: Y returns to 0 and X grows by the column width.
			X += lineBounds.Width;
		}
		public override int CalculateColumnWidth(Size textAreaSize, int fontHeight) {
			// The length available along rotated text is the height of the text area.
			return textAreaSize.Height;
		}
		public override float CalculateItemWidth(SizeF itemSize, int fontHeight) {
			return itemSize.Height;
		}
		public override PointF CalculateBaselineOffset(RectangleF lineBounds, float delta) {
			return new PointF(lineBounds.X + delta, 0);
		}
		public override PointF CalculateAlignmentOffset(RectangleF textBounds, RectangleF lineBounds,
			XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			float textHeight = textBounds.Height;
			float lineHeight = lineBounds.Height;
			float deltaY = 0.0f;
			switch (verticalAlignment) {
				case XlVerticalAlignment.xlVAlignTop:
					deltaY = textHeight - lineHeight;
					break;
				case XlVerticalAlignment.xlVAlignCenter:
					deltaY = (textHeight - lineHeight) / 2.0f;
					break;
			}
			return new PointF(0, -deltaY);
		}
		public override RectangleF RemoveSpaces(RectangleF lineBounds, RectangleF boxBounds) {
			// The trailing box is removed from the upper end: Y moves down by its height and the
			// height shrinks, so the lower edge stays fixed.
			lineBounds.Y += boxBounds.Height;
			lineBounds.Height -= boxBounds.Height;
			return lineBounds;
		}
		public override PointF GetTextLocation(RectangleF textBounds) {
			// Rotated text is drawn from the bottom-left corner of its bounds, where this
			// direction of text begins.
			return new PointF(textBounds.Left, textBounds.Bottom);
		}
		public override RectangleF GetUnderlineBounds(RectangleF lineBounds, RectangleF textBounds, float position, float thickness) {
			// The underline is a vertical strip position units to the right of the column's left
			// edge, spanning the text's height.
			return new RectangleF(lineBounds.X + position, textBounds.Y, thickness, textBounds.Height);
		}
		public override bool AppliedJustifyAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			// For rotated text, justify and distributed follow the vertical alignment instead of
			// the horizontal one.
			return verticalAlignment == XlVerticalAlignment.xlVAlignJustify;
		}
		public override bool AppliedDistributedAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return verticalAlignment == XlVerticalAlignment.xlVAlignDistributed;
		}
		public override PointF CreateOffsetAlongTextLine(float offset) {
			// Negated because text advances toward negative Y in this controller.
			return new PointF(0, -offset);
		}
		public override RectangleF CreateItemBoundsFrom(RectangleF bounds) {
			// Swaps X with Y and width with height to move item bounds into the rotated frame.
			return new RectangleF(bounds.Y, bounds.X, bounds.Height, bounds.Width);
		}
		public override float GetCorrectedTextCenterX(PointF centerPoint, PointF correctTextOffset) {
			// Measures the centre along the text as -Y. A centre at Y -40 with an offset Y of -5
			// gives 40 - 5 = 35.
			return -centerPoint.Y + correctTextOffset.Y ;
		}
	}
	public class Rotated270RichTextLineBoundsController : RichTextLineBoundsController {
		public override RectangleF GetBoxBounds(Size textElementSize) {
			// Text runs top to bottom: the element lies left of the origin at -height and starts
			// at the current Y, which grows positive.
			return new RectangleF(-textElementSize.Height, Y, textElementSize.Height, textElementSize.Width);
		}
		public override RectangleF GetLineBounds(int lineHeight) {
			// The column ends at X, is lineHeight wide and spans from 0 to the accumulated Y.
			return new RectangleF(X - lineHeight, 0, lineHeight, Y);
		}
		public override void AppendWidth(Size textElementSize) {
			Y += textElementSize.Width;
		}
		public override void StartNextLine(RectangleF lineBounds) {
			Y = 0;
			// The next column lies to the left, so X becomes more negative with each line.
			X -= lineBounds.Width;
		}
		public override int CalculateColumnWidth(Size textAreaSize, int fontHeight) {
			return textAreaSize.Height;
		}
		public override float CalculateItemWidth(SizeF itemSize, int fontHeight) {
			return itemSize.Height;
		}
		public override PointF CalculateBaselineOffset(RectangleF lineBounds, float delta) {
			// The baseline is measured inward from the column's right edge.
			return new PointF(lineBounds.Right - delta, 0);
		}
		public override PointF CalculateAlignmentOffset(RectangleF textBounds, RectangleF lineBounds,
			XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			// Center shifts by half the spare height and bottom by all of it; top and other values
			// give 0. The offset stays positive because text grows toward positive Y.
			float textHeight = textBounds.Height;
			float lineHeight = lineBounds.Height;
			float deltaY = 0.0f;
			switch (verticalAlignment) {
				case XlVerticalAlignment.xlVAlignCenter:
					deltaY = (textHeight - lineHeight) / 2.0f;
					break;
				case XlVerticalAlignment.xlVAlignBottom:
					deltaY = textHeight - lineHeight;
					break;
			}
			return new PointF(0, deltaY);
		}
		public override RectangleF RemoveSpaces(RectangleF lineBounds, RectangleF boxBounds) {
			// The trailing box is trimmed from the lower end by shrinking the height while Y stays
			// put.
			lineBounds.Height -= boxBounds.Height;
			return lineBounds;
		}
		public override PointF GetTextLocation(RectangleF textBounds) {
			// Drawn from the top-right corner of its bounds, where text in this direction begins.
			return new PointF(textBounds.Right, textBounds.Top);
		}
		public override RectangleF GetUnderlineBounds(RectangleF lineBounds, RectangleF textBounds, float position, float thickness) {
			// The underline strip lies position units left of the column's right edge.
			return new RectangleF(lineBounds.Right - position, textBounds.Y, thickness, textBounds.Height);
		}
		public override bool AppliedJustifyAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return verticalAlignment == XlVerticalAlignment.xlVAlignJustify;
		}
		public override bool AppliedDistributedAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return verticalAlignment == XlVerticalAlignment.xlVAlignDistributed;
		}
		public override PointF CreateOffsetAlongTextLine(float offset) {
			return new PointF(0, offset);
		}
		public override RectangleF CreateItemBoundsFrom(RectangleF bounds) {
			return new RectangleF(bounds.Y, bounds.X, bounds.Height, bounds.Width);
		}
		public override float GetCorrectedTextCenterX(PointF centerPoint, PointF correctTextOffset) {
			return centerPoint.Y - correctTextOffset.Y;
		}
	}
	public class RotatedRichTextLineBoundsController : RichTextLineBoundsController {
		public RotatedRichTextLineBoundsController(int textRotation) {
			TextRotation = textRotation;
		}
		int TextRotation { get; }
		/// <summary>
		/// LastX is the accumulated sideways shift of the current line's start.
		/// </summary>
		float LastX { get; set; }
		public override void Reset() {
			base.Reset();
			// LastX is cleared too, so the shift from a previous layout does not carry over.
			LastX = 0.0f;
		}
		public override PointF GetLineOffset(RectangleF lineBounds) {
			return new PointF(LastX, 0);
		}
		public override void StartNextLine(RectangleF lineBounds) {
			X = 0;
			Y += lineBounds.Height;
			LastX += (float)(lineBounds.Height / System.Math.Tan(DrawingValueConverter.DegreeToRadian(TextRotation)));
		}
		public override PointF GetTextLocation(RectangleF textBounds) {
			return textBounds.Location;
		}
		public override RectangleF GetUnderlineBounds(RectangleF lineBounds, RectangleF textBounds, float position, float thickness) {
			return new RectangleF(textBounds.X, lineBounds.Y + position, textBounds.Width, thickness);
		}
		public override int CalculateColumnWidth(Size textAreaSize, int fontHeight) {
			// The column width comes from RotatedTextUtils using the font height, the area height
			// and the angle, not the area width.
			return RotatedTextUtils.GetMaxRotatedWidth(fontHeight, textAreaSize.Height, TextRotation);
		}
		public override float CalculateItemWidth(SizeF itemSize, int fontHeight) {
			// The item height is rounded to a whole number, with halves going away from zero (12.5
			// becomes 13), because the helper takes integers.
			return RotatedTextUtils.GetMaxRotatedWidth(fontHeight, (int)System.Math.Round(itemSize.Height, 0, System.MidpointRounding.AwayFromZero), TextRotation);
		}
		public override RectangleF GetBoxBounds(Size textElementSize) {
			return new RectangleF(X, 0, textElementSize.Width, textElementSize.Height);
		}
		public override RectangleF GetLineBounds(int lineHeight) {
			return new RectangleF(0, Y, X, lineHeight);
		}
		public override void AppendWidth(Size textElementSize) {
			X += textElementSize.Width;
		}
		public override PointF CalculateBaselineOffset(RectangleF lineBounds, float delta) {
			return new PointF(0, lineBounds.Y + delta);
		}
		public override PointF CalculateAlignmentOffset(RectangleF textBounds, RectangleF lineBounds,
			XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			// Angled text gets no alignment shift. The justify and distributed checks, the offset
			// along the line, the item bounds and the corrected centre below likewise return
			// false, empty or 0.
			return PointF.Empty;
		}
		public override RectangleF RemoveSpaces(RectangleF lineBounds, RectangleF boxBounds) {
			lineBounds.Width -= boxBounds.Width;
			return lineBounds;
		}
		public override bool AppliedJustifyAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return false;
		}
		public override bool AppliedDistributedAlignment(XlHorizontalAlignment horizontalAlignment, XlVerticalAlignment verticalAlignment) {
			return false;
		}
		public override PointF CreateOffsetAlongTextLine(float offset) {
			return PointF.Empty;
		}
		public override RectangleF CreateItemBoundsFrom(RectangleF bounds) {
			return RectangleF.Empty;
		}
		public override float GetCorrectedTextCenterX(PointF centerPoint, PointF correctTextOffset) {
			return 0;
		}
	}
}
