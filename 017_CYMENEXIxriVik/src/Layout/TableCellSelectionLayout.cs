/*
 * A selection covering one whole table cell, from the first position of its first row to the last
 * position of its last row. Update takes the cell bounds computed by the cell's table view info.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Layout.TableLayout;
	using CYMENEX.IxriVik.Model;
	public class TableCellSelectionLayout : RowSelectionLayoutBase {
		public TableCellSelectionLayout(CYMENEX.IxriVik.Layout.TableLayout.TableCellViewInfo cell, Page page) : base(page, cell, null){
		}
		internal override DocumentLogPosition StartLogPosition { get { return Cell.GetFirstRow().GetFirstPosition(Cell.Cell.PieceTable).LogPosition; } }
		internal override DocumentLogPosition EndLogPosition { get { return Cell.GetLastRow().GetLastPosition(Cell.Cell.PieceTable).LogPosition; } }
		public override bool Update() {
			Bounds = Cell.TableViewInfo.GetCellBounds(Cell);
			return true;
		}
	}
}
