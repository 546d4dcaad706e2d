/*
 * Marks a row inside a table cell and keeps the cell's view info, which can be replaced after
 * construction.
 */
using CYMENEX.IxriVik.Layout.TableLayout;
namespace CYMENEX.IxriVik.Layout {
	#region TableCellRow
	public class TableCellRow : Row {
		#region Fields
		TableCellViewInfo cellViewInfo;
		#endregion
		public TableCellRow(TableCellViewInfo cellViewInfo) {
			this.cellViewInfo = cellViewInfo;
		}
		public TableCellViewInfo CellViewInfo {
			get { return cellViewInfo; }
			set { cellViewInfo = value; }
		}
		/// <summary>
		/// Always true here, letting callers tell cell rows apart from plain rows.
		/// </summary>
		public override bool IsTabelCellRow { get { return true; } }
		public override TableCellViewInfo GetCellViewInfo() {
			return cellViewInfo;
		}
	}
	#endregion
}
