/*
 * Page set grid made of one preliminary grid plus an optional repeated-area grid placed in front
 * of it. When the repeated grid is set, it takes slot 0 and the count becomes 2. Extents add both
 * grids, and enumeration yields every repeated item before every preliminary item. Setting
 * RepeatedAreaGrid back to null returns to a single grid.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public class PreliminaryPageSetGrid : IPageSetGrid
	{
		readonly PageGrid preliminaryGrid;
		PageGrid repeatedAreaGrid;
		public PreliminaryPageSetGrid(PageGrid preliminaryGrid)
		{
			Guard.ArgumentNotNull(preliminaryGrid, "preliminaryGrid");
			this.preliminaryGrid = preliminaryGrid;
		}
		public PageGrid PreliminaryGrid { get { return preliminaryGrid; } }
		public PageGrid RepeatedAreaGrid { get { return repeatedAreaGrid; } set { repeatedAreaGrid = value; } }
		public bool HasRepeatedAreaGrid { get { return repeatedAreaGrid != null; } }
		public int RepeatedAreaGridIndex { get { return HasRepeatedAreaGrid ? 0 : -1; } }
		public int Count { get { return HasRepeatedAreaGrid ? 2 : 1; } }
		public PageGrid this[int index]
		{
			get 
			{
				// With a repeated grid, any index other than 0 returns the preliminary grid,
				// including out-of-range ones; without one, every index does.
				if (HasRepeatedAreaGrid && index == 0)
					return repeatedAreaGrid;
				return preliminaryGrid;
			}
		}
		public int Extent { get { return preliminaryGrid.Extent + (HasRepeatedAreaGrid ? RepeatedAreaGrid.Extent : 0); } }
		public int ActualExtent { get { return preliminaryGrid.ActualExtent + (HasRepeatedAreaGrid ? RepeatedAreaGrid.ActualExtent : 0); } }
		/// <summary>
		/// Each of these lookups ignores its argument and returns the preliminary grid, even when a
		/// repeated grid is present.
		/// </summary>
		public PageGrid GetFirstGridByNearGridIndex(int index)
		{
			return preliminaryGrid;
		}
		public PageGrid GetLastGridByFarGridIndex(int index)
		{
			return preliminaryGrid;
		}
		public PageGrid GetFirstGridByModelIndex(int modelIndex)
		{
			return preliminaryGrid;
		}
		public PageGrid GetLastGridByModelIndex(int modelIndex)
		{
			return preliminaryGrid;
		}
		public IEnumerable<PageGridItem> GetPageGridItemEnumerable()
		{
			if (HasRepeatedAreaGrid)
			{
				int repeatedAreaGridCount = repeatedAreaGrid.Count;
				for (int i = 0; i < repeatedAreaGridCount; i++)
					yield return repeatedAreaGrid[i];
			}
			int preliminaryGridCount = preliminaryGrid.Count;
			for (int i = 0; i < preliminaryGridCount; i++)
				yield return preliminaryGrid[i];
		}	
	}
}
