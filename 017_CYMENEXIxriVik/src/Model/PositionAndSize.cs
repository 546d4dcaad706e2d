/*
 * Defines two immutable value types, one horizontal and one vertical, built the same way, each
 * pairing a relative size with the anchor it is measured from. Both compare by size and anchor
 * together. Both hash by adding the anchor shifted into the top byte, and both format the size as
 * a percentage by dividing by 1000.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectRelativeHorizontalSize
	public struct DrawingObjectRelativeHorizontalSize : IEquatable<DrawingObjectRelativeHorizontalSize> {
		/// <summary>
		/// Empty has a zero width and the anchor enum's default value.
		/// </summary>
		public static readonly DrawingObjectRelativeHorizontalSize Empty = new DrawingObjectRelativeHorizontalSize();

		readonly int width;
		readonly DrawingObjectRelativeFromHorizontal from;

		public DrawingObjectRelativeHorizontalSize(DrawingObjectRelativeFromHorizontal from, int width) {
			this.width = width;
			this.from = from;
		}
		public int Width { get { return width; } }
		public DrawingObjectRelativeFromHorizontal From { get { return from; } }

		public override bool Equals(object obj) {
			if (!(obj is DrawingObjectRelativeHorizontalSize))
				return false;
			return Equals((DrawingObjectRelativeHorizontalSize)obj);
		}
		public bool Equals(DrawingObjectRelativeHorizontalSize other) {
			return Width == other.Width && From == other.From;
		}
		public override int GetHashCode() {
			// Adds the anchor, shifted left 24 bits, to the width. For an anchor whose numeric
			// value is 1 and a width of 100000 the hash is 16777216 + 100000 = 16877216. Different
			// pairs may share a hash, and Equals then tells them apart.
			return width + ((int)from << 24);
		}
		public static bool operator ==(DrawingObjectRelativeHorizontalSize width1, DrawingObjectRelativeHorizontalSize width2) {
			return width1.Equals(width2);
		}
		public static bool operator !=(DrawingObjectRelativeHorizontalSize width1, DrawingObjectRelativeHorizontalSize width2) {
			return !(width1 == width2);
		}
		public override string ToString() {
			// Shows the anchor and the width in thousandths of a percent, so a width of 50000
			// prints with 50%.
			return String.Format("{0}: {1}%", this.from, this.width / 1000.0);
		}
	}
	#endregion

	#region DrawingObjectRelativeVerticalSize
	public struct DrawingObjectRelativeVerticalSize : IEquatable<DrawingObjectRelativeVerticalSize> {
		public static readonly DrawingObjectRelativeVerticalSize Empty = new DrawingObjectRelativeVerticalSize();

		readonly int height;
		readonly DrawingObjectRelativeFromVertical from;

		public DrawingObjectRelativeVerticalSize(DrawingObjectRelativeFromVertical from, int height) {
			this.height = height;
			this.from = from;
		}
		public int Height { get { return height; } }
		public DrawingObjectRelativeFromVertical From { get { return from; } }

		public override bool Equals(object obj) {
			if (!(obj is DrawingObjectRelativeVerticalSize))
				return false;
			return Equals((DrawingObjectRelativeVerticalSize)obj);
		}
		public bool Equals(DrawingObjectRelativeVerticalSize other) {
			return Height == other.Height && From == other.From;
		}
		public override int GetHashCode() {
			// Uses the same scheme as the horizontal hash: the height plus the anchor value moved
			// into the top byte.
			return height + ((int)from << 24);
		}
		public static bool operator ==(DrawingObjectRelativeVerticalSize height1, DrawingObjectRelativeVerticalSize height2) {
			return height1.Equals(height2);
		}
		public static bool operator !=(DrawingObjectRelativeVerticalSize height1, DrawingObjectRelativeVerticalSize height2) {
			return !(height1 == height2);
		}
		public override string ToString() {
			return String.Format("{0}: {1}%", this.from, this.height / 1000.0);
		}
	}
	#endregion
}
