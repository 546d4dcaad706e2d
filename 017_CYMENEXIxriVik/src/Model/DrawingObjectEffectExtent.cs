/*
 * Holds four integer extents, one per side of a drawing object, as a mutable value type compared
 * field by field. Empty is the all-zero default, and the two size properties add opposite sides. A
 * property changed on a copy, such as one read from another property, leaves the source unchanged.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectEffectExtent

	public struct DrawingObjectEffectExtent : IEquatable<DrawingObjectEffectExtent> {
		public static readonly DrawingObjectEffectExtent Empty = new DrawingObjectEffectExtent();

		int left;
		int top;
		int right;
		int bottom;

		public int Left { get { return this.left; } set { this.left = value; } }
		public int Top { get { return this.top; } set { this.top = value; } }
		public int Right { get { return this.right; } set { this.right = value; } }
		public int Bottom { get { return this.bottom; } set { this.bottom = value; } }

		/// <summary>
		/// True only when all four sides are zero, because Empty is the default struct.
		/// </summary>
		public bool IsEmpty { get { return Equals(DrawingObjectEffectExtent.Empty); } }

		/// <summary>
		/// Sums the left and right extents: Left 10 and Right 5 give 15. VerticalSize adds Top and
		/// Bottom the same way.
		/// </summary>
		public int HorizontalSize { get { return Right + Left; } }
		public int VerticalSize { get { return Bottom + Top; } }

		public override bool Equals(object obj) {
			if (!(obj is DrawingObjectEffectExtent))
				return false;  
			return Equals((DrawingObjectEffectExtent)obj);
		}
		public bool Equals(DrawingObjectEffectExtent other) {
			return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(Left, Top, Right, Bottom);
		}
		public static bool operator ==(DrawingObjectEffectExtent info1, DrawingObjectEffectExtent info2) {
			return info1.Equals(info2);
		}
		public static bool operator !=(DrawingObjectEffectExtent info1, DrawingObjectEffectExtent info2) {
			return !(info1 == info2);
		}
	}

	#endregion
}
