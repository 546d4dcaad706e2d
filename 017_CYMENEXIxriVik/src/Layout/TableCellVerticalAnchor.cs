/*
 * Holds one horizontal boundary in a table layout. It stores the boundary's vertical position, the
 * text indents above and below it, the borders running along it and the corners placed on it.
 * Position and indents can change after construction, while the border and corner lists are fixed
 * references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	public class TableCellVerticalAnchor : ITableCellVerticalAnchor {
		#region Fields
		int verticalPosition;
		int topTextIndent;
		int bottomTextIndent;
		readonly List<HorizontalCellBordersInfo> cellBorders;
		readonly List<CornerViewInfoBase> corners;
		#endregion
		public TableCellVerticalAnchor(int verticalPosition, int topTextIndent, int bottomTextIndent, List<HorizontalCellBordersInfo> cellBorders) {
			this.verticalPosition = verticalPosition;
			this.topTextIndent = topTextIndent;
			this.bottomTextIndent = bottomTextIndent;
			this.cellBorders = cellBorders;
			corners = new List<CornerViewInfoBase>();
		}
		#region ITableCellVerticalAnchor
		public int VerticalPosition { get { return verticalPosition; } }
		public int BottomTextIndent { get { return bottomTextIndent; } }
		#endregion
		public List<HorizontalCellBordersInfo> CellBorders { get { return cellBorders; } }
		public List<CornerViewInfoBase> Corners { get { return corners; } }
		public int TopTextIndent { get { return topTextIndent; } }
		/// <summary>
		/// Returns the thickest actual layout width among borders that are not between merged
		/// cells, truncated to an integer. An empty list gives 0.
		/// </summary>
		public int CalculateBorderThickness(TableBorderCalculator borderCalculator) {
			int result = 0;
			foreach (HorizontalCellBordersInfo item in CellBorders) {
				if (!item.IsBetweenMergedCells())
					result = Math.Max(result, (int)borderCalculator.GetActualWidthInLayoutUnits(item.Border));
			}
			return result;
		}
		/// <summary>
		/// The clone shares this anchor's CellBorders list but starts with a new, empty corner
		/// list. The debug assertion requires the original to have no corners yet.
		/// </summary>
		public TableCellVerticalAnchor CloneWithNewVerticalPosition(int newVerticalPostion) {
			TableCellVerticalAnchor result = new TableCellVerticalAnchor(newVerticalPostion, TopTextIndent, BottomTextIndent, CellBorders);
			Debug.Assert(Corners.Count == 0);
			return result;
		}
		public void MoveVertically(int deltaY) {
			verticalPosition += deltaY;
		}
		public void SetVerticalPosition(int value) {
			verticalPosition = value;
		}
		public void SetTopTextIndent(int value) {
			topTextIndent = value;
		}
		public void SetBottomTextIndent(int value) {
			bottomTextIndent = value;
		}
	}
}
