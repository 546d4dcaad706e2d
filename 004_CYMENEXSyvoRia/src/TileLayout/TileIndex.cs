/*
 * Packs a tile's row and column into one int so equality and hashing compare a single value. The
 * column occupies the low rowIndexOffset bits and the row occupies the bits above. rowIndexOffset
 * is the base-2 log of how many tiles span the widest sheet, truncated to an int.
 */
using System;

namespace CYMENEX.SyvoRia.TileLayout
{
	public struct TileIndex : IEquatable<TileIndex>
	{
		#region static
		static readonly int maxTilesWidth = CYMENEX.SyvoRia.Utils.IndicesChecker.MaxColumnCount / LayoutTile.TileWidth;
		static readonly int rowIndexOffset = (int)Math.Log(maxTilesWidth, 2);

		static readonly int columnIndexMask = (int)(Math.Pow(2, rowIndexOffset) - 1);
		#endregion

		private readonly int packedValue;

		public TileIndex(int row, int column)
		{
			// Row and Column read back correctly only when column is non-negative and below 2 to
			// the power rowIndexOffset; a larger column would spill into the row bits.
			this.packedValue = (row << rowIndexOffset) + column;
		}

		public int Row { get { return packedValue >> rowIndexOffset; } }

		public int Column { get { return packedValue & columnIndexMask; } }

		#region IEquatable
		public override bool Equals(object obj)
		{
			if (obj is TileIndex)
				return ((TileIndex)obj).packedValue == this.packedValue;
			return false;
		}

		public bool Equals(TileIndex other)
		{
			return this.packedValue == other.packedValue;
		}

		public override int GetHashCode()
		{
			int value = this.packedValue;
			return value.GetHashCode();
		}
		#endregion
	}
}
