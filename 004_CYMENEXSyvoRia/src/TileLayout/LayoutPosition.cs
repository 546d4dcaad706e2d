/*
 * Combines a row coordinate and a column coordinate into the position of one cell in the tiled
 * layout, and pairs two such positions into a rectangular range. PositionX holds the column and
 * PositionY holds the row, and equality and hashing use both. LayoutTile compares positions
 * against range-format corners with the >= and <= operators defined here.
 */
using System;
using System.Diagnostics;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.TileLayout
{
	[DebuggerDisplay("Tile: {PositionX.Tile}, {PositionY.Tile}, Position: {PositionX.InTile}, {PositionY.InTile}")]
	public struct LayoutPosition : IEquatable<LayoutPosition>
	{
		public static LayoutPosition Empty = new LayoutPosition(-1, -1, -1, -1);

		private LayoutCoordinate positionX;
		private LayoutCoordinate positionY;

		/// <summary>
		/// Takes the row coordinate first and the column coordinate second, the reverse of the X, Y
		/// naming.
		/// </summary>
		public LayoutPosition(LayoutCoordinate rowPosition, LayoutCoordinate columnPosition)
		{
			this.positionX = columnPosition;
			this.positionY = rowPosition;
		}

		/// <summary>
		/// Argument order is row tile, column tile, row offset, column offset.
		/// </summary>
		public LayoutPosition(int tileY, int tileX, int tileCellY, int tileCellX)
			: this()
		{
			this.positionX = new LayoutCoordinate(tileX, tileCellX);
			this.positionY = new LayoutCoordinate(tileY, tileCellY);
		}

		public int TileY { get { return this.PositionY.Tile; } }
		public int TileX { get { return this.PositionX.Tile; } }
		public int TileCellY { get { return this.PositionY.InTile; } }
		public int TileCellX { get { return this.PositionX.InTile; } }

		public LayoutCoordinate PositionX { get { return this.positionX; } }
		public LayoutCoordinate PositionY { get { return this.positionY; } }

		public bool IsEmpty { get { return PositionX.IsEmpty || PositionY.IsEmpty; } }

		public static bool operator ==(LayoutPosition position1, LayoutPosition position2)
		{
			return position1.PositionX == position2.PositionX && position1.PositionY == position2.PositionY;
		}

		public static bool operator !=(LayoutPosition position1, LayoutPosition position2)
		{
			return position1.PositionX != position2.PositionX || position1.PositionY != position2.PositionY;
		}

		/// <summary>
		/// Checks each axis separately and requires both to hold, so this is not a total order. A
		/// position with column (0, 5) and row (0, 1) is neither &gt;= nor &lt;= one with column
		/// (0, 2) and row (0, 3). No &lt; or &gt; operators exist.
		/// </summary>
		public static bool operator >=(LayoutPosition position1, LayoutPosition position2)
		{
			return position1.PositionX >= position2.PositionX && position1.PositionY >= position2.PositionY;
		}

		public static bool operator <=(LayoutPosition position1, LayoutPosition position2)
		{
			return position1.PositionX <= position2.PositionX && position1.PositionY <= position2.PositionY;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is LayoutPosition))
				return false;
			var position = (LayoutPosition)obj;
			return this.Equals(position);
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Calculate(PositionX.GetHashCode(), PositionY.GetHashCode());
		}

		public bool Equals(LayoutPosition other)
		{
			return this.PositionX.Equals(other.PositionX) && this.PositionY.Equals(other.PositionY);
		}
	}

	public struct LayoutPositionRange
	{
		public LayoutPositionRange(LayoutPosition topLeft, LayoutPosition bottomRight)
			: this()
		{
			this.TopLeft = topLeft;
			this.BottomRight = bottomRight;
		}

		public LayoutPosition TopLeft { get; set; }
		public LayoutPosition BottomRight { get; set; }

		public bool IsEmpty { get { return TopLeft.IsEmpty || BottomRight.IsEmpty; } }
		/// <summary>
		/// True when the top-left corner is not after the bottom-right corner on either axis. Equal
		/// corners, meaning a single cell, are valid.
		/// </summary>
		public bool IsValid { get { return TopLeft.PositionX <= BottomRight.PositionX && TopLeft.PositionY <= BottomRight.PositionY; } }
	}
}
