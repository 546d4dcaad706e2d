/*
 * Maps between pointer positions, rating values and drawing rectangles for a row or column of
 * rating glyphs, following orientation, right-to-left layout and reversed direction. The
 * hit-testing methods take a glyph's rectangle and a whole-glyph value, then subtract either a
 * half or an exact fraction depending on where the point falls. The drawing methods split a glyph
 * into a filled part and the remainder. Every method reads the four settings held in the fields,
 * so those settings must be assigned before any calculation. Horizontally, the fill starts at the
 * left edge when IsRightToLeft equals IsDirectionReversed and at the right edge otherwise;
 * vertically, IsRightToLeft is ignored and the fill starts at the bottom unless the direction is
 * reversed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils {
	public class RatingControlHelper : IDisposable {
		private Orientation orientation;
		private bool isRightToLeft, isDirectionReversed;
		private Size glyphSize;
		public RatingControlHelper(Orientation orientation, bool isRightToLeft, Size glyphSize, bool isDirectionReversed) {
			this.orientation = orientation;
			this.glyphSize = glyphSize;
			this.isRightToLeft = isRightToLeft;
			this.isDirectionReversed = isDirectionReversed;
		}
		/// <summary>
		/// GlyphSize starts as Size.Empty, so it must be set before use. While it is empty, the
		/// fraction rectangles have zero size and the exact-value division throws
		/// DivideByZeroException.
		/// </summary>
		public RatingControlHelper() : this(Orientation.Horizontal, false, Size.Empty, false) { }
		/// <summary>
		/// Holds no resources, so disposing does nothing.
		/// </summary>
		void IDisposable.Dispose() { }
		public Orientation RatingOrientation { get { return orientation; } set { orientation = value; } }
		public Size GlyphSize {
			get { return glyphSize; }
			set { glyphSize = value; }
		}
		public bool IsRightToLeft {
			get { return isRightToLeft; }
			set { isRightToLeft = value; }
		}
		//InVerted Rating
		public bool IsDirectionReversed {
			get { return isDirectionReversed; }
			set { isDirectionReversed = value; }
		}
		public virtual decimal GetRatingRectHalfValue(Rectangle ratingRect, Point point, decimal value) {
			// The width is narrowed to GlyphSize.Width and the height is kept, so spacing after
			// the glyph is not part of the half zone. For example, a 30-wide rect with a 20-wide
			// glyph gives a half zone 10 wide.
			ratingRect = new Rectangle(ratingRect.Location, new Size(GlyphSize.Width, ratingRect.Height));
			Rectangle halfRect;
			if(RatingOrientation == Orientation.Horizontal) {
				// Picks the half nearest the fill start. For example, with X=0 and width 20 in
				// left-to-right, non-reversed mode, the zone spans X 0 to 10.
				int offsetX = (IsRightToLeft == IsDirectionReversed) ? ratingRect.X : ratingRect.Right - ratingRect.Width / 2;
				halfRect = new Rectangle(new Point(offsetX, ratingRect.Y),
					new Size(ratingRect.Width / 2, ratingRect.Height));
			} else {
				int offsetY = IsDirectionReversed ? ratingRect.Y : ratingRect.Bottom - ratingRect.Height / 2;
				halfRect = new Rectangle(new Point(ratingRect.X, offsetY),
					new Size(ratingRect.Width, ratingRect.Height / 2));
			}
			// A point outside the half zone returns the value unchanged. A caller passing 3 gets
			// 2.5 when the point is inside the zone.
			if(halfRect.Contains(point)) {
				value -= (decimal)0.5;
			}
			return value;
		}
		public virtual decimal GetRatingRectExactValue(Rectangle ratingRect, Point point, decimal value) {
			// Containment is checked against the full rect, before it is narrowed to the glyph
			// width.
			if(!ratingRect.Contains(point)) {
				return value;
			}
			ratingRect = new Rectangle(ratingRect.Location, new Size(GlyphSize.Width, ratingRect.Height));
			if(RatingOrientation == Orientation.Horizontal) {
				// Measures the distance from the far end of the fill. For example, with Left=0,
				// width 20 and point.X=5 in left-origin mode, mouseX is 15 and a value of 3
				// becomes 3 - 0.75 = 2.25.
				decimal mouseX = (IsRightToLeft == IsDirectionReversed) ? ratingRect.Right - point.X : point.X - ratingRect.Left;
				value -= mouseX / (decimal)ratingRect.Width;
			} else {
				decimal mouseY = IsDirectionReversed ? ratingRect.Bottom - point.Y : point.Y - ratingRect.Top;
				value -= mouseY / (decimal)ratingRect.Height;
			}
			return value;
		}
		public virtual Rectangle CalcFractionRect(Rectangle rect, decimal fraction) {
			Rectangle fractionRect;
			if(RatingOrientation == Orientation.Horizontal) {
				// Convert.ToInt32 on a decimal rounds to the nearest integer, with ties going to
				// the even one. A fraction of 0.5 of width 15 gives 7.5, which becomes 8.
				int width = Convert.ToInt32(fraction * rect.Width);
				int locationX = (IsRightToLeft == IsDirectionReversed) ? rect.X : rect.Right - width;
				fractionRect = new Rectangle(new Point(locationX, rect.Y), new Size(width, rect.Height));
			} else {
				int height = Convert.ToInt32(fraction * rect.Height);
				int locationY = IsDirectionReversed ? rect.Y : rect.Bottom - Convert.ToInt32(fraction * rect.Height);
				fractionRect = new Rectangle(new Point(rect.X, locationY),
					new Size(rect.Width, height));
			}
			return fractionRect;
		}
		public virtual Rectangle CalcNotFractionRect(Rectangle rect, Rectangle fractionRect) {
			Rectangle result;
			if(RatingOrientation == Orientation.Horizontal) {
				// The remainder sits on the side opposite the fraction, and its size is the rect
				// size minus the fraction's size.
				int offsetX = (IsRightToLeft == IsDirectionReversed) ? rect.X + fractionRect.Width : rect.X;
				result = new Rectangle(new Point(offsetX, rect.Y),
					new Size(rect.Width - fractionRect.Width, rect.Height));
			} else {
				int offsetY = IsDirectionReversed ? rect.Y + fractionRect.Height : rect.Y;
				result = new Rectangle(new Point(rect.X, offsetY),
					new Size(rect.Width, rect.Height - fractionRect.Height));
			}
			return result;
		}
		public virtual Rectangle GetGlyphHotRect(Rectangle itemRect, Rectangle glyphRect, decimal hotFraction) {
			// The fraction is built in glyph-local coordinates at the origin. It is shifted to
			// itemRect only to test whether it runs past itemRect.Right; the returned rect keeps
			// the local location.
			var rect = new Rectangle(Point.Empty, GlyphSize);
			var fracRect = CalcFractionRect(rect, hotFraction);
			var moveFracRect = OffsetRect(fracRect, itemRect.Location);
			// On overflow, the width is cut by the amount glyphRect is narrower than the full
			// glyph.
			int widthSub = moveFracRect.Right > itemRect.Right ? GlyphSize.Width - glyphRect.Width : 0;
			return new Rectangle(fracRect.Location, new Size(fracRect.Width - widthSub, fracRect.Height));
		}
		public virtual Rectangle OffsetRect(Rectangle rect, Point offset) {
			Rectangle result = rect;
			result.Offset(offset);
			return result;
		}
		/// <summary>
		/// Returns two rects in order: the rating part, then the empty section. An orientation
		/// matching neither branch leaves both as Rectangle.Empty.
		/// </summary>
		public virtual System.Collections.Generic.List<Rectangle> CalcGlyphRatingAndEmptySection(Rectangle glyphRect, Rectangle glyphHotRect, Rectangle glyphRatingRect) {
			Size glyphRatingSize, glyphEmptySect;
			Rectangle glyphRatingRectResult = Rectangle.Empty, glyphEmptySection = Rectangle.Empty;
			var result = new System.Collections.Generic.List<Rectangle>();
			if(RatingOrientation == Orientation.Horizontal) {
				if(IsRightToLeft == IsDirectionReversed) {
					// In left-origin mode, the rating part runs from the hot rect's right edge to
					// glyphRatingRect's right edge, and the empty section continues from there to
					// glyphRect's right edge.
					glyphRatingSize = new Size(glyphRatingRect.Right - glyphHotRect.Right, glyphRect.Height);
					glyphRatingRectResult = new Rectangle(new Point(glyphHotRect.Right, glyphRect.Y), glyphRatingSize);
					glyphEmptySect = new Size(glyphRect.Right - glyphRatingRectResult.Right, glyphRect.Height);
					glyphEmptySection = new Rectangle(new Point(glyphRatingRectResult.Right, glyphRect.Y), glyphEmptySect);
				} else {
					glyphRatingSize = new Size(glyphHotRect.Left - glyphRatingRect.Left, glyphRect.Height);
					glyphRatingRectResult = new Rectangle(glyphRatingRect.Location, glyphRatingSize);
					glyphEmptySect = new Size(glyphRatingRectResult.Left - glyphRect.Left, glyphRect.Height);
					glyphEmptySection = new Rectangle(glyphRect.Location, glyphEmptySect);
				}
			}
			if(RatingOrientation == Orientation.Vertical) {
				if(!IsDirectionReversed) {
					// When not reversed, the rating part runs from glyphRatingRect's top down to
					// the hot rect's top.
					glyphRatingSize = new Size(glyphRect.Width, glyphHotRect.Top - glyphRatingRect.Top);
					glyphRatingRectResult = new Rectangle(glyphRatingRect.Location, glyphRatingSize);
					glyphEmptySect = new Size(glyphRect.Width, glyphRatingRectResult.Top - glyphRect.Top);
					glyphEmptySection = new Rectangle(glyphRect.Location, glyphEmptySect);
				} else {
					glyphRatingSize = new Size(glyphRect.Width, glyphRatingRect.Bottom - glyphHotRect.Bottom);
					glyphRatingRectResult = new Rectangle(new Point(glyphRect.X, glyphHotRect.Bottom), glyphRatingSize);
					glyphEmptySect = new Size(glyphRect.Width, glyphRect.Bottom - glyphRatingRectResult.Bottom);
					glyphEmptySection = new Rectangle(new Point(glyphRect.X, glyphRatingRectResult.Bottom), glyphEmptySect);
				}
			}
			result.Add(glyphRatingRectResult);
			result.Add(glyphEmptySection);
			return result;
		}
		public virtual Rectangle CalcGlyphEmptySection(Rectangle glyphRect, Rectangle glyphHotRect) {
			Rectangle result;
			if(RatingOrientation == Orientation.Horizontal) {
				if(IsRightToLeft == IsDirectionReversed) {
					// Returns the part of glyphRect outside the hot rect, on the side away from
					// the fill start.
					var emptySectSize = new Size(glyphRect.Right - glyphHotRect.Right, glyphRect.Height);
					result = new Rectangle(new Point(glyphHotRect.Right, glyphRect.Y), emptySectSize);
				} else {
					var emptySectSize = new Size(glyphHotRect.Left - glyphRect.Left, glyphRect.Height);
					result = new Rectangle(glyphRect.Location, emptySectSize);
				}
			} else {
				if(!IsDirectionReversed) {
					var emptySectSize = new Size(glyphRect.Width, glyphHotRect.Top - glyphRect.Top);
					result = new Rectangle(glyphRect.Location, emptySectSize);
				} else {
					var emptySectSize = new Size(glyphRect.Width, glyphRect.Bottom - glyphHotRect.Bottom);
					result = new Rectangle(new Point(glyphRect.X, glyphHotRect.Bottom), emptySectSize);
				}
			}
			return result;
		}
		/// <summary>
		/// Returns two rects in order: the partially filled rect, then the normal remainder. Both
		/// branches compare widths only.
		/// </summary>
		public virtual System.Collections.Generic.List<Rectangle> CalcPartialRatingAndNormalRects(Rectangle itemRect, Rectangle glyphRect, decimal ratingFraction) {
			var rect = new Rectangle(Point.Empty, GlyphSize);
			var fracRect = CalcFractionRect(rect, ratingFraction);
			Rectangle newPartRect = Rectangle.Empty, newNotPartRect = Rectangle.Empty;
			var result = new System.Collections.Generic.List<Rectangle>();
			if(IsRightToLeft == IsDirectionReversed) {
				// If the fraction is at least as wide as glyphRect, the whole glyph is the partial
				// rect and the second entry stays Rectangle.Empty.
				newPartRect = fracRect.Width < glyphRect.Width ? fracRect : glyphRect;
				if(fracRect.Width < glyphRect.Width) {
					newNotPartRect = CalcNotFractionRect(glyphRect, fracRect);
				}
			} else {
				// widthSub is how much glyphRect is clipped from the full glyph. For example, with
				// GlyphSize width 20, glyphRect width 14 and fraction 0.5, fracRect is 10 wide,
				// widthSub is 6 and widthDif is 4. That gives a 4-wide partial rect and a
				// remainder of glyphRect.Width - 4 = 10.
				int widthSub = GlyphSize.Width - glyphRect.Width;
				int widthDif = fracRect.Width - widthSub;
				var newFracRect = new Rectangle(fracRect.Location, new Size(widthDif, fracRect.Height));
				if(widthDif > 0) {
					newPartRect = newFracRect;
				}
				// When widthDif is 0 or less, the partial rect stays Empty and the whole glyphRect
				// is returned as the normal part.
				newNotPartRect = widthDif > 0 ? CalcNotFractionRect(glyphRect, newPartRect) : glyphRect;
			}
			result.Add(newPartRect);
			result.Add(newNotPartRect);
			return result;
		}
	}
}
