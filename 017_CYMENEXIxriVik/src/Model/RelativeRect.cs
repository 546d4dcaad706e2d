/*
 * Crop rectangle whose four edges are fractions of a size, each in units of 1/100000. It maps
 * those fractions onto a pixel or float size, or onto a located rectangle. Equality and hashing
 * compare the four edges.
 */
using System;
using System.Drawing;
namespace CYMENEX.IxriVik.Model {
	#region RelativeRect
	public struct RelativeRect : IEquatable<RelativeRect> {
		/// <summary>
		/// Each edge counts in hundred-thousandths of the size, so 10000 means 10%.
		/// </summary>
		const int denominator = 100000;
		public static readonly RelativeRect Empty = new RelativeRect();
		int left;
		int right;
		int top;
		int bottom;
		public RelativeRect(int left, int top, int right, int bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}
		/// <summary>
		/// True when all four edges are zero, which means no cropping.
		/// </summary>
		public bool IsEmpty { get { return Equals(Empty); } }
		public int Left { get { return left; } set { left = value; } }
		public int Right { get { return right; } set { right = value; } }
		public int Top { get { return top; } set { top = value; } }
		public int Bottom { get { return bottom; } set { bottom = value; } }
		public override bool Equals(object obj) {
			if (obj is RelativeRect)
				return Equals((RelativeRect)obj);
			else
				return false;
		}
		public override int GetHashCode() {
			// Top and Bottom are shifted into the high 16 bits so they mix less with Left and
			// Right.
			return Left ^ Right ^ (Top << 16) ^ (Bottom << 16);
		}
		public bool Equals(RelativeRect other) {
			return Left == other.Left && Right == other.Right && 
				Top == other.Top && Bottom == other.Bottom;
		}
		public static bool operator ==(RelativeRect rect1, RelativeRect rect2) {
			return rect1.Equals(rect2);
		}
		public static bool operator !=(RelativeRect rect1, RelativeRect rect2) {
			return !rect1.Equals(rect2);
		}
		/// <summary>
		/// When empty, the whole size is returned at the origin with no arithmetic.
		/// </summary>
		public Rectangle GetActualRect(Size size) {
			if (IsEmpty)
				return new Rectangle(Point.Empty, size);
			// Each offset is the size times the edge, divided by 100000 and rounded.
			int offsetLeft = Utils.MathUtils.MulDivRoundChecked(size.Width, Left, denominator);
			int offsetRight = Utils.MathUtils.MulDivRoundChecked(size.Width, Right, denominator);
			int offsetTop = Utils.MathUtils.MulDivRoundChecked(size.Height, Top, denominator);
			int offsetBottom = Utils.MathUtils.MulDivRoundChecked(size.Height, Bottom, denominator);
			// Example: width 200 with Left=25000 and Right=25000 gives offsets of 50 and 50, so
			// X=50 and Width=100. Negative edges give negative offsets and a larger result.
			return new Rectangle(offsetLeft, offsetTop, size.Width - offsetLeft - offsetRight, size.Height - offsetTop - offsetBottom);
		}
		public RectangleF GetActualRectF(SizeF size) {
			if (IsEmpty)
				return new RectangleF(Point.Empty, size);
			// The float version divides without rounding, so offsets can be fractional.
			float offsetLeft = size.Width * Left / denominator;
			float offsetRight = size.Width * Right / denominator;
			float offsetTop = size.Height * Top / denominator;
			float offsetBottom = size.Height * Bottom / denominator;
			return new RectangleF(offsetLeft, offsetTop, size.Width - offsetLeft - offsetRight, size.Height - offsetTop - offsetBottom);
		}
		public RectangleF GetActualRectF(Size size) {
			if (IsEmpty)
				return new RectangleF(Point.Empty, size);
			// The integers are cast to float before multiplying.
			float offsetLeft = (float)size.Width * (float)Left / denominator;
			float offsetRight = (float)size.Width * (float)Right / denominator;
			float offsetTop = (float)size.Height * (float)Top / denominator;
			float offsetBottom = (float)size.Height * (float)Bottom / denominator;
			return new RectangleF(offsetLeft, offsetTop, size.Width - offsetLeft - offsetRight, size.Height - offsetTop - offsetBottom);
		}
		public Rectangle GetActualRect(Rectangle rect) {
			if (IsEmpty)
				return rect;
			// The crop is computed from the size alone and then moved by the rectangle's location.
			Rectangle result = GetActualRect(rect.Size);
			result.Offset(rect.Location);
			return result;
		}
		public override string ToString() {
			return string.Format("Left={0}, Top={1}, Right={2}, Bottom={3}", Left, Top, Right, Bottom);
		}
	}
	#endregion
}
