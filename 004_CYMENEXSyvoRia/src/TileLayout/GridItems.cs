/*
 * Stores one grid axis as tiles. TileOffsets holds the first model index of each tile, and
 * tileItems holds the computed TileGridItems, or null where a tile is not yet calculated. A model
 * index is found by binary search, first over the offsets to pick a tile, then by model index
 * inside that tile. Near lookups round down to the preceding item and far lookups round up to the
 * following one, so a model index range maps to the items inside it. The enumerators and the
 * extent, offset and hit-test methods then work on those coordinate pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CYMENEX.SyvoRia.TileLayout {
	#region GridItems
	public class GridItems {
		readonly List<int> tileOffsets; 
		readonly TileGridItems[] tileItems;
		public GridItems(int count) {
			tileOffsets = new List<int>();
			tileItems = new TileGridItems[count];
		}
		public TileGridItems this[int index] { 
			get { return tileItems[index]; }
			set { tileItems[index] = value; }
		}
		[SuppressMessage("Microsoft.Design", "CA1043")]
		public GridItem this[LayoutCoordinate position] { get { return tileItems[position.Tile][position.InTile]; } }
		public List<int> TileOffsets { get { return tileOffsets; } }
		/// <summary>
		/// Returns the tile with the greatest offset not above modelIndex, or tile 0 for indices
		/// before all offsets. Example with offsets 0, 32, 64: index 40 is not found, its
		/// complement is 2, so tile 1 is returned; index 64 is found and returns 2.
		/// </summary>
		public int GetTileIndex(int modelIndex) {
			int index = tileOffsets.BinarySearch(modelIndex);
			if (index < 0) {
				index = ~index;
				return index == 0 ? 0 : index - 1;
			}
			return index < tileOffsets.Count ? index : tileOffsets.Count - 1;
		}
		public LayoutCoordinate GetGridPosition(int modelIndex) {
			int tileIndex = GetTileIndex(modelIndex);
			TileGridItems tile = this[tileIndex];
			if (tile == null)
				return LayoutCoordinate.Empty;
			// For a model index missing from the tile, such as a hidden row, Array.BinarySearch
			// gives a negative value, which goes into the coordinate as is.
			int itemIndex = tile.GetItemIndex(modelIndex);
			return new LayoutCoordinate(tileIndex, itemIndex);
		}
		public LayoutCoordinate GetNearGridPosition(int modelIndex) {
			int tileIndex = GetTileIndex(modelIndex);
			TileGridItems tile = this[tileIndex];
			// Steps back to the nearest computed tile, returning Empty when none precedes.
			while (tile == null) {
				tileIndex--;
				if (tileIndex == -1)
					return LayoutCoordinate.Empty;
				tile = this[tileIndex];
			}
			int itemIndex = tile.GetNearItemIndex(modelIndex);
			return LayoutCoordinate.GetCorrectedNearPosition(tileIndex, itemIndex, tile.Count);
		}
		public LayoutCoordinate GetNearGridPositionUnsafe(int modelIndex) { 
			int tileIndex = GetTileIndex(modelIndex);
			TileGridItems tile = this[tileIndex];
			while (tile == null) {
				tileIndex--;
				if (tileIndex == -1)
					return LayoutCoordinate.Empty;
				tile = this[tileIndex];
			}
			int itemIndex = tile.GetNearItemIndex(modelIndex);
			return new LayoutCoordinate(tileIndex, itemIndex);
		}
		public LayoutCoordinate GetNearGridPosition(int modelIndex, int minPaneIndex, int maxPaneIndex) {
			// An index below the pane gives Empty; one at or after the pane's end is clamped to
			// the exact position of maxPaneIndex.
			if (modelIndex < minPaneIndex)
				return LayoutCoordinate.Empty;
			if (modelIndex >= maxPaneIndex)
				return GetGridPosition(maxPaneIndex);
			return GetNearGridPosition(modelIndex);
		}
		public LayoutCoordinate GetFarGridPosition(int modelIndex) {
			int tileIndex = GetTileIndex(modelIndex);
			TileGridItems tile = this[tileIndex];
			// Steps forward to the nearest computed tile, returning Empty past the last tile.
			while (tile == null) {
				tileIndex++;
				if (tileIndex == tileItems.Length)
					return LayoutCoordinate.Empty;
				tile = this[tileIndex];
			}
			int itemIndex = tile.GetFarItemIndex(modelIndex);
			return LayoutCoordinate.GetCorrectedFarPosition(tileIndex, itemIndex, tileOffsets.Count, tile.Count);
		}
		public LayoutCoordinate GetFarGridPosition(int modelIndex, int minPaneIndex, int maxPaneIndex) {
			if (modelIndex > maxPaneIndex)
				return LayoutCoordinate.Empty;
			if (modelIndex <= minPaneIndex)
				return GetGridPosition(minPaneIndex);
			return GetFarGridPosition(modelIndex);
		}
		public void Clear() {
			tileOffsets.Clear();
			Array.Clear(tileItems, 0, tileItems.Length);
		}
		/// <summary>
		/// The first index is rounded up and the last rounded down, so only items whose model index
		/// lies inside the range are produced.
		/// </summary>
		public IEnumerable<LayoutCoordinate> Positions(int firstModelIndex, int lastModelIndex) {
			LayoutCoordinate firstPosition = GetFarGridPosition(firstModelIndex);
			LayoutCoordinate lastPosition = GetNearGridPosition(lastModelIndex);
			return Positions(firstPosition, lastPosition);
		}
		/// <summary>
		/// Yields every coordinate from first to last inclusive across tile boundaries, and nothing
		/// when either is empty or first lies in a later tile.
		/// </summary>
		public IEnumerable<LayoutCoordinate> Positions(LayoutCoordinate firstPosition, LayoutCoordinate lastPosition) {
			if (firstPosition.IsEmpty || lastPosition.IsEmpty)
				yield break;
			TileGridItems items = this[firstPosition.Tile];
			if (firstPosition.Tile == lastPosition.Tile) {
				for (int i = firstPosition.InTile; i <= lastPosition.InTile; i++)
					yield return new LayoutCoordinate(firstPosition.Tile, i);
			}
			else if (firstPosition.Tile > lastPosition.Tile)
				yield break;
			else {
				for (int i = firstPosition.InTile; i < items.Count; i++)
					yield return new LayoutCoordinate(firstPosition.Tile, i);
				for (int i = firstPosition.Tile + 1; i < lastPosition.Tile; i++) {
					items = this[i];
					for (int j = 0; j < items.Count; j++)
						yield return new LayoutCoordinate(i, j);
				}
				items = this[lastPosition.Tile];
				for (int i = 0; i <= lastPosition.InTile; i++)
					yield return new LayoutCoordinate(lastPosition.Tile, i);
			}
		}
		public IEnumerable<GridItem> Items(int firstModelIndex, int lastModelIndex) {
			LayoutCoordinate firstPosition = GetFarGridPosition(firstModelIndex);
			LayoutCoordinate lastPosition = GetNearGridPosition(lastModelIndex);
			return Items(firstPosition, lastPosition);
		}
		public IEnumerable<GridItem> Items(LayoutCoordinate firstPosition, LayoutCoordinate lastPosition) {
			if (firstPosition.IsEmpty || lastPosition.IsEmpty)
				yield break;
			TileGridItems tileGridItems = this[firstPosition.Tile];
			if (firstPosition.Tile == lastPosition.Tile) {
				for (int i = firstPosition.InTile; i <= lastPosition.InTile; i++)
					yield return tileGridItems[i];
			}
			else if (firstPosition.Tile > lastPosition.Tile)
				yield break;
			else {
				for (int i = firstPosition.InTile; i < tileGridItems.Count; i++)
					yield return tileGridItems[i];
				for (int i = firstPosition.Tile + 1; i < lastPosition.Tile; i++) {
					tileGridItems = this[i];
					for (int j = 0; j < tileGridItems.Count; j++)
						yield return tileGridItems[j];
				}
				tileGridItems = this[lastPosition.Tile];
				for (int i = 0; i <= lastPosition.InTile; i++)
					yield return tileGridItems[i];
			}
		}
		public int GetExtent(int firstModelIndex, int lastModelIndex) {
			LayoutCoordinate firstPosition = GetFarGridPosition(firstModelIndex);
			LayoutCoordinate lastPosition = GetNearGridPosition(lastModelIndex);
			return GetExtent(firstPosition, lastPosition);
		}
		/// <summary>
		/// Returns Int32.MinValue when either end is empty and -1 when first lies in a later tile
		/// than last. Otherwise it adds the partial first tile, the cached totals of whole tiles in
		/// between, where null tiles add nothing, and the partial last tile.
		/// </summary>
		public int GetExtent(LayoutCoordinate first, LayoutCoordinate last) {
			if (first.IsEmpty || last.IsEmpty)
				return Int32.MinValue;
			int extent = 0;
			TileGridItems tile = this[first.Tile];
			if (first.Tile == last.Tile) 
				extent = tile.GetExtent(first.InTile, last.InTile);
			else if (first.Tile > last.Tile)
				return -1;
			else {
				extent = tile.GetExtent(first.InTile, tile.Count - 1);
				for (int i = first.Tile + 1; i < last.Tile; i++) { 
					tile = this[i];
					if (tile == null)
						continue;
					extent += tile.Extent;
				}
				tile = this[last.Tile];
				extent += tile.GetExtent(0, last.InTile);
			}
			return extent;
		}
		public int GetOffset(int firstModelIndex, int lastModelIndex) {
			LayoutCoordinate firstPosition = GetFarGridPosition(firstModelIndex);
			LayoutCoordinate lastPosition = GetNearGridPosition(lastModelIndex);
			return GetOffset(firstPosition, lastPosition);
		}
		/// <summary>
		/// Extent from first through last minus last's own extent gives the distance from the start
		/// of first to the start of last.
		/// </summary>
		public int GetOffset(LayoutCoordinate first, LayoutCoordinate last) {
			int extent = GetExtent(first, last);
			if (extent == Int32.MinValue)
				return Int32.MinValue;
			return extent - this[last].Extent;
		}
		/// <summary>
		/// Treats offset as a flat item count over full tiles: offset 70 with tileSize 32 gives
		/// tile 2, item 6.
		/// </summary>
		public GridItem GetGridItemByOffset(int offset, int tileSize) {
			int tile = offset / tileSize;
			int inTile = offset % tileSize;
			return this[tile][inTile];
		}
		public int GetCount(LayoutCoordinate first, LayoutCoordinate last, int tileSize) {
			// Assumes each tile in between holds tileSize items: first (0,5) and last (2,3) with
			// size 32 give 64 + 3 - 5 + 1 = 63.
			return ((last.Tile - first.Tile) * tileSize) + last.InTile - first.InTile + 1;
		}
		/// <summary>
		/// Returns -1 outside the bounds. Otherwise each item's extent is added to a running edge
		/// that starts at boundsNear, and the model index of the first item whose far edge exceeds
		/// point is returned.
		/// </summary>
		public int GetModelIndexByPoint(int point, LayoutCoordinate first, LayoutCoordinate last, int boundsNear, int boundsFar) {
			if (point < boundsNear || point > boundsFar)
				return -1;
			if (first.Tile == last.Tile) {
				return GetModelIndexByPoint(point, first.Tile, first.InTile, x => last.InTile, ref boundsNear);
			}
			else {
				Func<int, int> fullInTileRange = x => x;
				int index = GetModelIndexByPoint(point, first.Tile, first.InTile, fullInTileRange, ref boundsNear);
				if (index < 0) {
					for (int i = first.Tile + 1; i < last.Tile; i++) {
						index = GetModelIndexByPoint(point, i, 0, fullInTileRange, ref boundsNear);
						if (index >= 0)
							return index;
					}
					index = GetModelIndexByPoint(point, last.Tile, 0, x => last.InTile, ref boundsNear);
				}
				return index;
			}
		}
		/// <summary>
		/// endInTile maps the tile's last index to the scan limit, which is the whole tile or
		/// last.InTile for the final tile. extent is passed by ref so the running edge carries into
		/// the next tile. Example: edge 100 and extents 20 and 30 with point 125 give 120 and then
		/// 150, so the second item's model index is returned.
		/// </summary>
		int GetModelIndexByPoint(int point, int tile, int startInTile, Func<int, int> endInTile, ref int extent) {
			TileGridItems tileGridItems = this[tile];
			int count = tileGridItems.Count;
			for (int i = startInTile; i <= endInTile(count - 1); i++) {
				GridItem gridItem = tileGridItems[i];
				extent += gridItem.Extent;
				if (point < extent)
					return gridItem.ModelIndex;
			}
			return -1;
		}
	}
	#endregion
	/// <summary>
	/// The array is sized to the tile's capacity until Trim shrinks it, so Count is the capacity
	/// while a tile is filled and the item count afterwards.
	/// </summary>
	public class TileGridItems : IEnumerable<GridItem> {
		GridItem[] items;
		int extent;
		public TileGridItems(int count) {
			items = new GridItem[count];
		}
		public GridItem this[int index] { 
			get { return items[index]; }
			set { items[index] = value; }
		}
		public int Count { get { return items.Length; } }
		public int FirstModelIndex{ get { return items[0].ModelIndex; } }
		public int LastModelIndex { get { return items[items.Length - 1].ModelIndex; } }
		/// <summary>
		/// Not derived from the items; GridCalculator sets it to the sum of their extents.
		/// </summary>
		public int Extent {
			get { return extent; }
			set { extent = value; }
		}
		public int GetItemIndex(int modelIndex) {
			return Array.BinarySearch(items, new GridItem(modelIndex, 0), new GridItemModelIndexComparer());
		}
		public int GetFarItemIndex(int modelIndex) {
			int index = GetItemIndex(modelIndex);
			return index < 0 ? ~index : index;
		}
		/// <summary>
		/// For an absent model index this returns the preceding item, or -1 before the first item;
		/// GetFarItemIndex returns the following item, or Count past the last.
		/// </summary>
		public int GetNearItemIndex(int modelIndex) {
			int index = GetItemIndex(modelIndex);
			return index < 0 ? ~index - 1 : index;
		}
		/// <summary>
		/// Only shrinks; a count at or above Count leaves the array unchanged.
		/// </summary>
		public void Trim(int count) {
			if (count < Count)
				Array.Resize(ref items, count);
		}
		#region IEnumerable<GridItem> Members
		public IEnumerator<GridItem> GetEnumerator() {
			return ((IEnumerable<GridItem>)items).GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return ((IEnumerable<GridItem>)items).GetEnumerator();
		}
		#endregion
		/// <summary>
		/// For the whole tile the cached Extent is returned instead of a sum.
		/// </summary>
		public int GetExtent(int first, int last) {
			if (first == 0 && last == Count - 1)
				return Extent;
			int extent = 0;
			for (int i = first; i <= last; i++)
				extent += items[i].Extent;
			return extent;
		}
	}
}
