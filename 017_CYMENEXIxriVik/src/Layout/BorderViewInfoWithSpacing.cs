/*
 * Builds the four outer border pieces of a table laid out with cell spacing. Each class takes the
 * table's actual border for its side and reports a matching BorderTypes value. The left and right
 * pieces get their geometry from a shared base. The top and bottom pieces compute a zero-height
 * rectangle spanning the row's cells plus one cell spacing at each end.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region LeftTableBorderWithSpacingViewInfo
	public class LeftTableBorderWithSpacingViewInfo : LeftRightTableBorderWithSpacingViewInfoBase {
		public LeftTableBorderWithSpacingViewInfo(TableRowViewInfoWithCellSpacing rowViewInfo)
			: base(rowViewInfo) {
		}
		/// <summary>
		/// The getter asks the table on every read, so it returns whatever the table's actual left
		/// border is at that moment.
		/// </summary>
		public override IBorderInfo Border { get { return TableViewInfo.GetActualLeftBorder().Info; } }
		public override BorderTypes BorderType { get { return BorderTypes.Left; } }
	}
	#endregion
	#region RightTableBorderWithSpacingViewInfo
	public class RightTableBorderWithSpacingViewInfo : LeftRightTableBorderWithSpacingViewInfoBase {
		public RightTableBorderWithSpacingViewInfo(TableRowViewInfoWithCellSpacing rowViewInfo)
			: base(rowViewInfo) {
		}
		public override IBorderInfo Border { get { return TableViewInfo.GetActualRightBorder().Info; } }
		public override BorderTypes BorderType { get { return BorderTypes.Right; } }
	}
	#endregion
	#region TopTableBorderWithSpacingViewInfo
	public class TopTableBorderWithSpacingViewInfo : TableBorderWithSpacingViewInfoBase {
		public TopTableBorderWithSpacingViewInfo(TableRowViewInfoWithCellSpacing rowViewInfo)
			: base(rowViewInfo) {
		}
		public override IBorderInfo Border { get { return TableViewInfo.GetActualTopBorder().Info; } }
		public override BorderTypes BorderType { get { return BorderTypes.Top; } }
		/// <summary>
		/// The line sits at the top anchor's position with no spacing offset. It reads Cells[0] and
		/// Cells.Last, so the row needs at least one cell.
		/// </summary>
		public override Rectangle GetBounds(TableViewInfo tableViewInfo) {
			int top = tableViewInfo.TopAnchor.VerticalPosition;
			TableCellViewInfo firstCell = RowViewInfo.Cells[0];
			int cellSpacing = Converter.ToLayoutUnits(RowViewInfo.CellSpacing);
			// Example: a first cell at Left 100 with spacing 10 gives x 90. A last cell at Left
			// 400 with Width 50 gives right 460, so the width is 370.
			int x = firstCell.Left - cellSpacing;
			TableCellViewInfo lastCell = RowViewInfo.Cells.Last;
			int right = lastCell.Left + lastCell.Width + cellSpacing;
			return new System.Drawing.Rectangle(x, top, right - x, 0);
		}
	}
	#endregion
	#region BottomTableBorderWithSpacingViewInfo
	public class BottomTableBorderWithSpacingViewInfo : TableBorderWithSpacingViewInfoBase {
		public BottomTableBorderWithSpacingViewInfo(TableRowViewInfoWithCellSpacing rowViewInfo)
			: base(rowViewInfo) {
		}
		public override IBorderInfo Border { get { return TableViewInfo.GetActualBottomBorder().Info; } }
		public override BorderTypes BorderType { get { return BorderTypes.Bottom; } }
		public override Rectangle GetBounds(TableViewInfo tableViewInfo) {
			ITableCellVerticalAnchor bottomAnchor = tableViewInfo.BottomAnchor;
			int cellSpacing = Converter.ToLayoutUnits(RowViewInfo.CellSpacing);
			// Unlike the top edge, the bottom line sits one cell spacing below the bottom anchor.
			// For example, anchor 500 and spacing 10 give y 510.
			int y = bottomAnchor.VerticalPosition + cellSpacing;
			TableCellViewInfo firstCell = RowViewInfo.Cells[0];
			int x = firstCell.Left - cellSpacing;
			TableCellViewInfo lastCell = RowViewInfo.Cells.Last;
			int right = lastCell.Left + lastCell.Width + cellSpacing;
			return new Rectangle(x, y, right - x, 0);
		}
	}
	#endregion
}
