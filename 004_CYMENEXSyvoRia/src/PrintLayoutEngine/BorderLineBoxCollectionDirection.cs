/*
 * Describes the two orientations in which borders are collected. A horizontal direction walks
 * along columns and a vertical direction walks along rows. Each maps its axes to cell border
 * sides, the page grid to walk, and the visibility test for a cell's column or row. GetGridOffset
 * returns the offset of the cross-axis grid: rows for the horizontal direction and columns for the
 * vertical one. Shared code in BorderDirectionBase can then run one algorithm for both
 * orientations by swapping the direction object.
 */
using CYMENEX.SyvoRia.Model;
#region HorizontalBorderDirection
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class HorizontalBorderDirection : BorderDirectionBase {
		/// <summary>
		/// Along a horizontal run, Left and Right are the sides crossed between neighbouring cells.
		/// Top and Bottom are the secondary sides that form the drawn horizontal lines.
		/// </summary>
		public override BorderSideAccessor NearPrimaryBorderAccessor { get { return BorderSideAccessor.Left; } }
		public override BorderSideAccessor FarPrimaryBorderAccessor { get { return BorderSideAccessor.Right; } }
		public override BorderSideAccessor NearSecondaryBorderAccessor { get { return BorderSideAccessor.Top; } }
		public override BorderSideAccessor FarSecondaryBorderAccessor { get { return BorderSideAccessor.Bottom; } }
		public override int GetPrimaryDirectionModelIndex(ICell cell) {
			return cell.ColumnIndex;
		}
		public override bool IsPrimaryContainerVisible(ICell cell) {
			// A column with no column range entry counts as visible. Only an existing range marked
			// not visible hides the cell.
			IColumnRange column = cell.Worksheet.Columns.TryGetColumnRange(cell.ColumnIndex);
			if (column == null || column.IsVisible)
				return true;
			return false;
		}
		public override PageGrid GetPrimaryGrid(Page page) {
			return page.GridColumns;
		}
		public override PageGrid GetSecondaryGrid(Page page) {
			return page.GridRows;
		}
		/// <summary>
		/// The row offset matches GetSecondaryGrid, which returns rows for this direction.
		/// </summary>
		public override int GetGridOffset(Page page) {
			return page.RowGridOffset;
		}
	}
	#endregion
	#region VerticalBorderDirection
	public class VerticalBorderDirection : BorderDirectionBase {
		public override BorderSideAccessor NearPrimaryBorderAccessor { get { return BorderSideAccessor.Top; } }
		public override BorderSideAccessor FarPrimaryBorderAccessor { get { return BorderSideAccessor.Bottom; } }
		public override BorderSideAccessor NearSecondaryBorderAccessor { get { return BorderSideAccessor.Left; } }
		public override BorderSideAccessor FarSecondaryBorderAccessor { get { return BorderSideAccessor.Right; } }
		public override int GetPrimaryDirectionModelIndex(ICell cell) {
			return cell.RowIndex;
		}
		public override bool IsPrimaryContainerVisible(ICell cell) {
			return cell.Worksheet.IsRowVisible(cell.RowIndex);
		}
		public override PageGrid GetPrimaryGrid(Page page) {
			return page.GridRows;
		}
		public override PageGrid GetSecondaryGrid(Page page) {
			return page.GridColumns;
		}
		public override int GetGridOffset(Page page) {
			// The column offset matches GetSecondaryGrid, which returns columns for this
			// direction.
			return page.ColumnGridOffset;
		}
	}
	#endregion
}
