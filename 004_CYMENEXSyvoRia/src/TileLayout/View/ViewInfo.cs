/*
 * Works out which rows or columns fit on screen along one axis. ViewDimension walks tile-grouped
 * GridItems. Before it reads a tile, the CalculateGridItems delegate computes that tile. Item
 * extents are summed first over the frozen range and then over the unfrozen range, until the
 * available extent is used up. The unfrozen walk runs forward from the first visible item or
 * backward from the last. ScrollDimension then turns a calculated ViewDimension into scroll bar
 * values, and ViewInfo holds one ViewDimension for each axis.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.TileLayout.View
{
	public class ViewInfo
	{
		public ViewDimension X { get; set; }
		public ViewDimension Y { get; set; }
	}
	public class ViewDimension
	{
		public ViewDimension(GridItems gridItems, CalculateGridItems calculateGridItems)
		{
			GridItems = gridItems;
			CalculateGridItems = calculateGridItems;
			FirstFrozen = LayoutCoordinate.Empty;
			LastFrozen = LayoutCoordinate.Empty;
			FirstVisibleUnfrozen = LayoutCoordinate.Empty;
			LastVisibleUnfrozen = LayoutCoordinate.Empty;
		}
		public GridItems GridItems { get; private set; }
		/// <summary>
		/// Receives a first tile, a last tile and the items, and computes the items of those tiles.
		/// Each tile a walk reads is computed first, either directly or through the Safe position
		/// lookups.
		/// </summary>
		public CalculateGridItems CalculateGridItems { get; private set; }
		public int GroupExtent { get; set; }
		public int HeaderExtent { get; set; }
		public int HeadingsExtent { get; set; }
		/// <summary>
		/// CalculateDimension sets LastFrozenModelIndex one below the first unfrozen index. An
		/// unfrozen start of 0 therefore gives -1, which means there is no frozen pane.
		/// </summary>
		public bool HasFrozenPane { get { return LastFrozenModelIndex >= 0; } }
		public int FirstFrozenModelIndex { get; set; }
		public int LastFrozenModelIndex { get; set; }
		public LayoutCoordinate FirstFrozen { get; set; }
		public LayoutCoordinate LastFrozen { get; set; }
		public int FrozenExtent { get; set; }
		/// <summary>
		/// Split starts at the headings extent and grows by each frozen item's extent. It ends as
		/// the offset where the unfrozen area begins, and the main pane is placed there.
		/// </summary>
		public int Split { get; set; }
		public int FirstVisibleUnfrozenModelIndex { get; set; }
		public int LastVisibleUnfrozenModelIndex { get; set; }
		public LayoutCoordinate FirstVisibleUnfrozen { get; set; }
		public LayoutCoordinate LastVisibleUnfrozen { get; set; }
		public int UnfrozenExtent { get; set; }
		public int Extent { get; set; }
		public int MaxIndex { get; set; }
		public LayoutCoordinate Max { get; set; }
		/// <summary>
		/// Set when the last item walked forward runs past the available extent. The extent is then
		/// clamped, and ScrollDimension leaves that item out of its counts.
		/// </summary>
		public bool LastCellCutted { get; set; }
		public bool IsEmpty { get { return GridItems.TileOffsets.Count == 0; } }
		/// <summary>
		/// Fills the frozen part first, then hands what is left to the unfrozen walk. Reverse walks
		/// back from LastVisibleUnfrozenModelIndex, and forward walks on from
		/// FirstVisibleUnfrozenModelIndex. Extent ends as the sum of both parts.
		/// </summary>
		public void Calculate(int maxExtent, bool reverse)
		{
			if (HasFrozenPane)
			{
				CalculateGridItems(GridItems.GetTileIndex(FirstFrozenModelIndex), GridItems.GetTileIndex(LastFrozenModelIndex), GridItems);
				FirstFrozen = GridItems.GetFarGridPosition(FirstFrozenModelIndex);
				LastFrozen = GridItems.GetNearGridPositionUnsafe(LastFrozenModelIndex);
				foreach (GridItem item in GridItems.Items(FirstFrozen, LastFrozen))
				{
					Split += item.Extent;
					FrozenExtent += item.Extent;
					LastFrozenModelIndex = item.ModelIndex;
					// When the frozen items alone fill the view, the frozen part is cut at the
					// item reached. LastFrozen moves to that item, and nothing is left for the
					// unfrozen part.
					if (FrozenExtent >= maxExtent)
					{
						if (GridItems[LastFrozen].ModelIndex != LastFrozenModelIndex)
							LastFrozen = GridItems.GetGridPosition(LastFrozenModelIndex);
						FrozenExtent = maxExtent;
						break;
					}
				}
				maxExtent -= FrozenExtent;
			}
			FirstVisibleUnfrozen = GetFarGridPositionSafe(FirstVisibleUnfrozenModelIndex);
			// The unfrozen walk only runs when its start lies after the last frozen position.
			// Otherwise the unfrozen part stays empty with zero extent, and its first and last
			// model indices collapse to one.
			if (FirstVisibleUnfrozen > LastFrozen)
			{
				FirstVisibleUnfrozenModelIndex = GridItems[FirstVisibleUnfrozen].ModelIndex;
				// Max is the grid position at or before MaxIndex. MaxIndex is replaced by the
				// model index actually found there, so both describe the same item.
				Max = GetNearGridPositionSafe(MaxIndex);
				MaxIndex = GridItems[Max].ModelIndex;
				if (reverse)
					CalculateReverse(maxExtent);
				else
					CalculateForward(maxExtent);
			}
			else
			{
				FirstVisibleUnfrozen = LayoutCoordinate.Empty;
				if (reverse)
					FirstVisibleUnfrozenModelIndex = LastVisibleUnfrozenModelIndex;
				else
					LastVisibleUnfrozenModelIndex = FirstVisibleUnfrozenModelIndex;
			}
			Extent = FrozenExtent + UnfrozenExtent;
		}
		void CalculateForward(int maxExtent)
		{
			CalculateForwardCore(FirstVisibleUnfrozen.Tile, FirstVisibleUnfrozen.InTile, maxExtent);
		}
		/// <summary>
		/// Walks from the given start up to Max. The first tile must already be computed, and every
		/// later tile is computed as it is reached. A start past Max leaves nothing visible, so the
		/// last index equals the first.
		/// </summary>
		void CalculateForwardCore(int firstTile, int firstInTile, int maxExtent)
		{
			if (firstTile > Max.Tile)
				LastVisibleUnfrozenModelIndex = FirstVisibleUnfrozenModelIndex;
			else
			{
				if (firstTile == Max.Tile)
				{
					if (firstInTile > Max.InTile)
						LastVisibleUnfrozenModelIndex = FirstVisibleUnfrozenModelIndex;
					else
						CalculateTileForward(maxExtent, firstTile, firstInTile, x => Max.InTile);
				}
				else
				{
					// The remainder of the first tile is read. The walk only moves on to later
					// tiles when that tile did not fill the extent.
					if (!CalculateTileForward(maxExtent, firstTile, firstInTile, x => x))
						for (int tileIndex = firstTile + 1; ; tileIndex++)
						{
							if (tileIndex == Max.Tile)
							{
								// The tile of Max was computed when Calculate looked up Max. Only
								// its items up to Max.InTile are walked.
								CalculateTileForward(maxExtent, Max.Tile, 0, x => Max.InTile);
								break;
							}
							CalculateGridItems(tileIndex, tileIndex, GridItems);
							if (CalculateTileForward(maxExtent, tileIndex, 0, x => x))
								break;
						}
				}
			}
			LastVisibleUnfrozen = GridItems.GetGridPosition(LastVisibleUnfrozenModelIndex);
		}
		/// <summary>
		/// Adds items until the extent is reached, and returns false if the tile's range ends
		/// first. An overshooting last item is marked as cut. For example, with a max of 100 and
		/// items of 40, 40 and 40, the third item gives 120: LastCellCutted becomes true,
		/// UnfrozenExtent becomes 100, and the third item is the last visible one.
		/// </summary>
		bool CalculateTileForward(int maxExtent, int tileIndex, int inTileStartIndex, Func<int, int> inTileEndIndex)
		{
			TileGridItems tile = GridItems[tileIndex];
			for (int inTileIndex = inTileStartIndex; inTileIndex <= inTileEndIndex(tile.Count - 1); inTileIndex++)
			{
				GridItem item = tile[inTileIndex];
				UnfrozenExtent += item.Extent;
				LastVisibleUnfrozenModelIndex = item.ModelIndex;
				if (UnfrozenExtent >= maxExtent)
				{
					if (UnfrozenExtent > maxExtent)
					{
						LastCellCutted = true;
						UnfrozenExtent = maxExtent;
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Fills backward from the last item. If the walk stops at the unfrozen boundary with space
		/// left and the view is not yet at Max, the remaining space is filled forward after the
		/// last visible item.
		/// </summary>
		void CalculateReverse(int maxExtent)
		{
			CalculateReverseCore(maxExtent);
			FirstVisibleUnfrozen = GridItems.GetGridPosition(FirstVisibleUnfrozenModelIndex);
			if (UnfrozenExtent < maxExtent && LastVisibleUnfrozen < Max)
				CalculateForwardCore(LastVisibleUnfrozen.Tile, LastVisibleUnfrozen.InTile + 1, maxExtent);
		}
		/// <summary>
		/// Clamps the end to Max, then walks tiles backward down to FirstVisibleUnfrozen. The walk
		/// covers the rest of the last tile, then whole tiles in between, then the first tile from
		/// its end down to the start position.
		/// </summary>
		void CalculateReverseCore(int maxExtent)
		{
			if (LastVisibleUnfrozenModelIndex >= MaxIndex)
			{
				LastVisibleUnfrozen = Max;
				LastVisibleUnfrozenModelIndex = MaxIndex;
			}
			else
			{
				LastVisibleUnfrozen = GetNearGridPositionSafe(LastVisibleUnfrozenModelIndex);
				LastVisibleUnfrozenModelIndex = GridItems[LastVisibleUnfrozen].ModelIndex;
			}
			if (FirstVisibleUnfrozen.Tile == LastVisibleUnfrozen.Tile)
			{
				CalculateTileReverse(maxExtent, LastVisibleUnfrozen.Tile, x => LastVisibleUnfrozen.InTile, FirstVisibleUnfrozen.InTile);
				return;
			}
			if (CalculateTileReverse(maxExtent, LastVisibleUnfrozen.Tile, x => LastVisibleUnfrozen.InTile, 0))
				return;
			for (int tileIndex = LastVisibleUnfrozen.Tile - 1; tileIndex > FirstVisibleUnfrozen.Tile; tileIndex--)
			{
				CalculateGridItems(tileIndex, tileIndex, GridItems);
				if (CalculateTileReverse(maxExtent, tileIndex, x => x, 0))
					return;
			}
			CalculateGridItems(FirstVisibleUnfrozen.Tile, FirstVisibleUnfrozen.Tile, GridItems);
			CalculateTileReverse(maxExtent, FirstVisibleUnfrozen.Tile, x => x, FirstVisibleUnfrozen.InTile);
		}
		/// <summary>
		/// Stops before an item that would not fit whole, so the first visible item is never cut.
		/// For example, with a max of 100 and items of 30, 50 and 40 read from the end, the sum is
		/// 30, then 80; adding 40 would give 120. The walk returns true with UnfrozenExtent at 80
		/// and the 50-sized item first.
		/// </summary>
		bool CalculateTileReverse(int maxExtent, int tileIndex, Func<int, int> inTileStartIndex, int inTileEndIndex)
		{
			TileGridItems tile = GridItems[tileIndex];
			for (int inTileIndex = inTileStartIndex(tile.Count - 1); inTileIndex >= inTileEndIndex; inTileIndex--)
			{
				GridItem item = tile[inTileIndex];
				if (UnfrozenExtent + item.Extent > maxExtent)
					return true;
				UnfrozenExtent += item.Extent;
				FirstVisibleUnfrozenModelIndex = item.ModelIndex;
			}
			return UnfrozenExtent == maxExtent;
		}
		/// <summary>
		/// Computes the tile holding modelIndex, so its items can be read right after.
		/// </summary>
		int GetTileSafe(int modelIndex)
		{
			int tileIndex = GridItems.GetTileIndex(modelIndex);
			CalculateGridItems(tileIndex, tileIndex, GridItems);
			return tileIndex;
		}
		public LayoutCoordinate GetNearGridPositionSafe(int modelIndex)
		{
			int tileIndex = GetTileSafe(modelIndex);
			TileGridItems tile = GridItems[tileIndex];
			int inTileIndex = tile.GetNearItemIndex(modelIndex);
			LayoutCoordinate coordinate = LayoutCoordinate.GetCorrectedNearPosition(tileIndex, inTileIndex, tile.Count);
			// The corrected coordinate can name a different tile than the one looked up. That tile
			// is computed too, so callers can index into it directly.
			if (coordinate.Tile != tileIndex)
				CalculateGridItems(coordinate.Tile, coordinate.Tile, GridItems);
			return coordinate;
		}
		public LayoutCoordinate GetFarGridPositionSafe(int modelIndex)
		{
			int tileIndex = GetTileSafe(modelIndex);
			TileGridItems tile = GridItems[tileIndex];
			int inTileIndex = tile.GetFarItemIndex(modelIndex);
			LayoutCoordinate coordinate = LayoutCoordinate.GetCorrectedFarPosition(tileIndex, inTileIndex, GridItems.TileOffsets.Count, tile.Count);
			if (coordinate.Tile != tileIndex)
				CalculateGridItems(coordinate.Tile, coordinate.Tile, GridItems);
			return coordinate;
		}
		/// <summary>
		/// Yields the frozen items and then the unfrozen ones, skipping a part whose extent is
		/// zero.
		/// </summary>
		public IEnumerable<GridItem> Items()
		{
			if (FrozenExtent > 0)
				foreach (GridItem item in GridItems.Items(FirstFrozen, LastFrozen))
					yield return item;
			if (UnfrozenExtent > 0)
				foreach (GridItem item in GridItems.Items(FirstVisibleUnfrozen, LastVisibleUnfrozen))
					yield return item;
		}
	}
	public class ScrollDimension
	{
		public ScrollDimension(int totalCount)
		{
			TotalCount = totalCount;
		}
		public int ScrollIndex { get; set; }
		public int ScrollFirstModelIndex { get; set; }
		public int ScrollLastModelIndex { get; set; }
		public int MaxScrollIndex { get; set; }
		public int LargeChange { get; set; }
		public int TotalCount { get; set; }
		/// <summary>
		/// Derives scroll values along one axis. firstUnfrozenModelIndex is the scroll origin, and
		/// printRangeLastModelIndex is the furthest item the scroll range must reach. It does
		/// nothing when there is no grid or no unfrozen extent.
		/// </summary>
		public void Calculate(ViewDimension dimension, int firstUnfrozenModelIndex, int printRangeLastModelIndex, int tileSize)
		{
			if (dimension.IsEmpty || dimension.UnfrozenExtent == 0)
				return;
			GridItems gridItems = dimension.GridItems;
			LayoutCoordinate firstUnfrozen = dimension.GetFarGridPositionSafe(firstUnfrozenModelIndex);
			LayoutCoordinate lastUnfrozen = dimension.LastVisibleUnfrozen;
			int lastUnfrozenModelIndex = dimension.LastVisibleUnfrozenModelIndex;
			// A cut last item does not count as shown, so the end steps back one item. That step
			// needs an item before it.
			if (dimension.LastCellCutted && !lastUnfrozen.IsFirst())
			{
				lastUnfrozen.Decrement(tileSize);
				lastUnfrozenModelIndex--;
			}
			ScrollFirstModelIndex = dimension.FirstVisibleUnfrozenModelIndex;
			ScrollLastModelIndex = lastUnfrozenModelIndex;
			// Happens when the only visible item is cut. For example, first = 10 and last = 10
			// steps back to 9, so the last becomes 10 again and LargeChange becomes 1.
			if (ScrollFirstModelIndex > ScrollLastModelIndex)
			{
				ScrollLastModelIndex = ScrollFirstModelIndex;
				LargeChange = 1;
			}
			else
				LargeChange = gridItems.GetCount(dimension.FirstVisibleUnfrozen, lastUnfrozen, tileSize);
			// Counts items from the origin through the first visible item, less one.
			ScrollIndex = gridItems.GetCount(firstUnfrozen, dimension.FirstVisibleUnfrozen, tileSize) - 1;
			MaxScrollIndex = ScrollIndex + LargeChange;
			// When the print range reaches past the view, the items beyond it are added. The count
			// starts at lastUnfrozen, which LargeChange already holds, so one is taken off. Items
			// past MaxIndex are not counted.
			if (lastUnfrozenModelIndex < printRangeLastModelIndex)
			{
				LayoutCoordinate maxUnfrozen;
				if (printRangeLastModelIndex > dimension.MaxIndex)
					maxUnfrozen = dimension.Max;
				else
					maxUnfrozen = dimension.GetNearGridPositionSafe(printRangeLastModelIndex);
				MaxScrollIndex += gridItems.GetCount(lastUnfrozen, maxUnfrozen, tileSize) - 1;
			}
			// Up to here MaxScrollIndex counts the items, so one is taken off to make it the last
			// item's scroll index, as a scroll bar maximum is, wherever the view is scrolled.
			MaxScrollIndex--;
		}
	}
	public struct LayoutPageBreak
	{
		public int Position { get; set; }
		public bool IsCustom { get; set; }
		public int Start { get; set; }
		public int End { get; set; }
	}
}
