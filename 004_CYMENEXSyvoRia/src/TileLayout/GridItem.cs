/*
 * Pairs a row or column model index with its extent, and orders such pairs by model index.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace CYMENEX.SyvoRia.TileLayout  {
	#region GridItem
	[DebuggerDisplay("ModelIndex={ModelIndex} Extent = {Extent}")]
	public class GridItem {
		public GridItem(int modelIndex, int extent) {
			ModelIndex = modelIndex;
			Extent = extent;
		}
		public int ModelIndex { get; private set; }
		public int Extent { get; set; }
	}
	#endregion
	#region GridItemModelIndexComparer
	class GridItemModelIndexComparer : IComparer<GridItem> {
		#region IComparer<GridItem> Members
		/// <summary>
		/// TileGridItems.GetItemIndex uses this ordering to binary-search a tile.
		/// </summary>
		public int Compare(GridItem item1, GridItem item2) {
			return item1.ModelIndex - item2.ModelIndex;
		}
		#endregion
	}
	#endregion
}
