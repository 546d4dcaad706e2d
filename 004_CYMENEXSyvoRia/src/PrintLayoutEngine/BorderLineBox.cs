/*
 * Computes the on-page rectangle of one border line segment from the page's column and row grids.
 * A segment spans grid items FirstGridIndex through LastGridIndex along its own axis and sits at
 * one grid index on the other axis. Its thickness comes from a caller-supplied table keyed by line
 * style. Double lines are centred on the grid edge; other styles start at it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region BorderLineBox
	public struct BorderLineBox {
		#region Fields
		int firstGridIndex;
		int lastGridIndex;
		int colorIndex;
		CYMENEX.Export.Xl.XlBorderLineStyle lineStyle;
		#endregion
		#region Properties
		public int FirstGridIndex { get { return firstGridIndex; } set { firstGridIndex = value; } }
		public int LastGridIndex { get { return lastGridIndex; } set { lastGridIndex = value; } }
		public int ColorIndex { get { return colorIndex; } set { colorIndex = value; } }
		public CYMENEX.Export.Xl.XlBorderLineStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
		#endregion
		/// <summary>
		/// The row grid index picks the line's vertical position. The column range gives its left
		/// edge and width, from the near edge of FirstGridIndex to the far edge of LastGridIndex. A
		/// style missing from the thickness table makes the dictionary lookup throw.
		/// </summary>
		public Rectangle GetHorizontalBounds(PageGrid gridColumns, PageGrid gridRows, int rowGridIndex, Dictionary<CYMENEX.Export.Xl.XlBorderLineStyle, int> lineThicknessTable) {
			int top = GetSecondaryNear(gridRows, rowGridIndex);
			int left = gridColumns[FirstGridIndex].Near;
			int width = gridColumns[LastGridIndex].Far - left;
			int height = lineThicknessTable[lineStyle];
			Rectangle result = new Rectangle(left, top, width, height);
			// Double lines move up by half their thickness so they straddle the edge. With
			// thickness 3, integer division moves Y up by 1.
			if (lineStyle == CYMENEX.Export.Xl.XlBorderLineStyle.Double)
				result.Y -= height / 2;
			return result;
		}
		/// <summary>
		/// Mirrors GetHorizontalBounds with the axes swapped: the column grid index fixes X, and
		/// the row range gives Y and height.
		/// </summary>
		public Rectangle GetVerticalBounds(PageGrid gridColumns, PageGrid gridRows, int columnGridIndex, Dictionary<CYMENEX.Export.Xl.XlBorderLineStyle, int> lineThicknessTable) {
			int left = GetSecondaryNear(gridColumns, columnGridIndex);
			int top = gridRows[FirstGridIndex].Near;
			int height = gridRows[LastGridIndex].Far - top;
			int width = lineThicknessTable[lineStyle];
			Rectangle result = new Rectangle(left, top, width, height);
			if (lineStyle == CYMENEX.Export.Xl.XlBorderLineStyle.Double)
				result.X -= width / 2;
			return result;
		}
		/// <summary>
		/// An index equal to or past Count means the line lies after the last item, so it uses that
		/// item's far edge. With 5 items, index 5 gives Last.Far, the bottom or right border of the
		/// final row or column.
		/// </summary>
		int GetSecondaryNear(PageGrid grid, int gridIndex) {
			return gridIndex >= grid.Count ? grid.Last.Far : grid[gridIndex].Near;
		}
	}
	#endregion
}
