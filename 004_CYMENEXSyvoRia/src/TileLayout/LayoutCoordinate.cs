/*
 * Addresses one row or column in the tiled layout as a tile number plus an offset inside that
 * tile, and moves such coordinates across tile boundaries. The corrected-position helpers turn
 * one-before-start and one-past-end offsets into real positions. Decrement and Increment step by
 * one using a fixed tile size, while the two Shift methods step by any offset using the per-tile
 * counts held in GridItems. Comparison operators order coordinates by tile first, then by offset,
 * and a coordinate with any negative part is empty.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
    [System.Diagnostics.DebuggerDisplay("Tile = {Tile}, InTile = {InTile}")]
    public struct LayoutCoordinate : IEquatable<LayoutCoordinate>
    {
        /// <summary>
        /// An inTile of -1 means just before the tile's first item, so it becomes the last item of
        /// the previous tile: (3, -1) with 32 per tile gives (2, 31). In tile 0 it is clamped to
        /// (0, 0). Other values pass through unchanged.
        /// </summary>
        public static LayoutCoordinate GetCorrectedNearPosition(int tile, int inTile, int inTileCount)
        {
            if (inTile == -1)
            {
                if (tile == 0)
                    inTile = 0;
                else
                {
                    tile--;
                    inTile = inTileCount - 1;
                }
            }

            return new LayoutCoordinate(tile, inTile);
        }

        /// <summary>
        /// An inTile equal to inTileCount means one past the tile's last item, so it becomes the
        /// first item of the next tile: (1, 32) gives (2, 0). In the last tile it is clamped to the
        /// last item, so (3, 32) with 4 tiles of 32 gives (3, 31).
        /// </summary>
        public static LayoutCoordinate GetCorrectedFarPosition(int tile, int inTile, int tileCount, int inTileCount)
        {
            if (inTile == inTileCount)
                if (tile == tileCount - 1)
                    inTile = inTileCount - 1;
                else
                {

                    tile++;
                    inTile = 0;
                }

            return new LayoutCoordinate(tile, inTile);
        }

        public static LayoutCoordinate Empty = new LayoutCoordinate(-1, -1);

        public LayoutCoordinate(int tile, int inTile)
            : this()
        {
            this.Tile = tile;
            this.InTile = inTile;
        }

        public int Tile { get; set; }
        public int InTile { get; set; }

        public bool IsEmpty { get { return Tile < 0 || InTile < 0; } }

        public bool IsFirst() { return Tile == 0 && InTile == 0; }
        /// <summary>
        /// At (0, 0) nothing changes, so this method never makes the coordinate negative. With tile
        /// size 32, (2, 0) becomes (1, 31).
        /// </summary>
        public void Decrement(int tileSize)
        {
            if (InTile > 0)
                InTile -= 1;
            else if (Tile > 0)
            {
                Tile -= 1;
                InTile = tileSize - 1;
            }
        }

        /// <summary>
        /// Has no upper limit: from the last item of a tile it always moves to the next tile, so
        /// (1, 31) with size 32 becomes (2, 0).
        /// </summary>
        public void Increment(int tileSize)
        {
            if (InTile < tileSize - 1)
                InTile += 1;
            else
            {
                Tile += 1;
                InTile = 0;
            }
        }

        /// <summary>
        /// Adds the offset, then walks tile by tile using each tile's own item count until the
        /// offset fits. The coordinate becomes Empty if it walks before tile 0, reaches a tile
        /// whose grid items are null, or passes the last tile. With counts 10 and 20, shifting (1,
        /// 3) by -5 gives InTile -2, then (0, 8).
        /// </summary>
        public void ShiftToCalculatedArea(int offset, GridItems gridItems)
        {
            InTile += offset;
            while (true)
            {
                if (InTile < 0)
                {
                    Tile--;
                    if (Tile >= 0)
                    {
                        var tileGridItem = gridItems[Tile];
                        if (tileGridItem != null)
                        {
                            InTile += tileGridItem.Count;
                            continue;
                        }
                    }
                }
                else
                {
                    var tileGridItem = gridItems[Tile];
                    if (tileGridItem != null)
                        if (InTile >= tileGridItem.Count)
                        {
                            InTile -= tileGridItem.Count;
                            Tile++;
                            if (Tile < gridItems.TileOffsets.Count)
                                continue;
                        }
                        else
                            return;
                }
                this = Empty;
                break;
            }
        }

        public void Shift(int offset, GridItems gridItems, CalculateGridItems calculateGridItems)
        {
            // A starting coordinate outside the current grid items is left unchanged instead of
            // being shifted.
            if (Tile < 0 || InTile < 0 || Tile >= gridItems.TileOffsets.Count || InTile >= gridItems[Tile].Count)
                return;
            InTile += offset;
            while (true)
            {
                if (InTile < 0)
                {
                    Tile--;
                    if (Tile < 0)
                    {
                        this = Empty;
                        break;
                    }
                    // Walking backward reads each earlier tile's count without a null check, so
                    // tiles before the current one must already have grid items.
                    InTile += gridItems[Tile].Count;
                    continue;
                }
                else
                {
                    // On the last tile with no grid items yet, the forward step is skipped so that
                    // tile's count can be computed below before the offset is checked.
                    if (!(Tile == gridItems.TileOffsets.Count - 1 && gridItems[Tile] == null) && InTile >= gridItems[Tile].Count)
                    {
                        InTile -= gridItems[Tile].Count;
                        Tile++;
                        if (Tile >= gridItems.TileOffsets.Count)
                        {
                            this = Empty;
                            break;
                        }
                        continue;
                    }
                }
                if (Tile == gridItems.TileOffsets.Count - 1)
                {
                    var tileGridItem = gridItems[Tile];
                    if (tileGridItem == null)
                    {
                        // Computes grid items for this single tile only, and the offset is then
                        // checked against the new count.
                        calculateGridItems(Tile, Tile, gridItems);
                        tileGridItem = gridItems[Tile];
                    }
                    if (InTile >= tileGridItem.Count)
                        this = Empty;
                }
                break;
            }
        }

        /// <summary>
        /// Lexicographic order: Tile decides first and InTile only breaks ties, so (1, 0) &gt; (0,
        /// 31). Empty (-1, -1) sorts before every non-negative coordinate.
        /// </summary>
        public static bool operator >(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile > position2.Tile || position1.Tile == position2.Tile && position1.InTile > position2.InTile;
        }

        public static bool operator <(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile < position2.Tile || position1.Tile == position2.Tile && position1.InTile < position2.InTile;
        }

        public static bool operator >=(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile > position2.Tile || position1.Tile == position2.Tile && position1.InTile >= position2.InTile;
        }

        public static bool operator <=(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile < position2.Tile || position1.Tile == position2.Tile && position1.InTile <= position2.InTile;
        }

        public static bool operator ==(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile == position2.Tile && position1.InTile == position2.InTile;
        }

        public static bool operator !=(LayoutCoordinate position1, LayoutCoordinate position2)
        {
            return position1.Tile != position2.Tile || position1.InTile != position2.InTile;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is LayoutCoordinate))
                return false;
            var position = (LayoutCoordinate)obj;
            return this.Equals(position);
        }

        public override int GetHashCode()
        {
            return CYMENEX.Utils.HashCodeHelper.Calculate(Tile, InTile);
        }


        public bool Equals(LayoutCoordinate other)
        {
            return Tile == other.Tile && InTile == other.InTile;
        }
    }
}
