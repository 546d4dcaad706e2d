/*
 * Bundles the print ranges, page grids, comments, sparklines, drawing objects and merged ranges
 * that preliminary page layout reads. Merged ranges are also offered as a tree index that is built
 * lazily from the list.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine
{
	public class PreliminaryGridInfo
	{
		CellRange printRange;
		CellRange extendedPrintRange;
		PageGrid totalColumnGrid;
		PageGrid totalRowGrid;
		List<CellRange> mergedCells;
		CellRangesCachedRTree mergedCellTree;
		List<IDrawingObject> drawingObjects;
		public CellRange PrintRange { get { return printRange; } set { printRange = value; } }
		public CellRange ExtendedPrintRange { get { return extendedPrintRange; } set { extendedPrintRange = value; } }
		public PageGrid TotalColumnGrid { get { return totalColumnGrid; } set { totalColumnGrid = value; } }
		public PageGrid TotalRowGrid { get { return totalRowGrid; } set { totalRowGrid = value; } }
		public List<Comment> Comments { get; set; }
		public List<SparklinesForCopyInfo> Sparklines { get; set; }
		public List<IDrawingObject> DrawingObjects { get { return drawingObjects; } set { drawingObjects = value; } }
		public List<CellRange> MergedCells {
			get { return mergedCells; }
			set {
				// Assigning the same list is ignored, so a tree that is already built survives. A
				// different list drops the tree, so the next read rebuilds it from the new list.
				if (mergedCells == value)
					return;
				mergedCells = value;
				mergedCellTree = null;
			}
		}
		public CellRangesCachedRTree MergedCellTree {
			get {
				if (mergedCellTree != null)
					return mergedCellTree;
				mergedCellTree = new CellRangesCachedRTree();
				// With no merged list, an empty tree is cached and returned.
				if (mergedCells == null)
					return mergedCellTree;
				mergedCellTree.InsertRange(mergedCells);
				return mergedCellTree;
			}
		}
	}
}
