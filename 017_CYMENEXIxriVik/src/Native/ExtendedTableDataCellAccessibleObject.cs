/*
 * Accessible object for a layout table cell. Its header or data role is chosen from the model
 * table's look flags before the base constructor runs. For header cells, the constructor then
 * records whether the cell heads its column, its row or both.
 */
using CYMENEX.Pdf;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Native {
	class ExtendedTableDataCellAccessibleObject : TableDataCellAccessibleObject, IExtendedAccessibleObject, ITableHeaderCellAccessibleObject {
		public ExtendedTableDataCellAccessibleObject(LayoutTableCell tableCell, string description = null, IAccessibleLink link = null)
			: base(GetTableCellAccessibleRole(tableCell), description, link) {
			// Both flags stay false for data cells, which include every cell of a table nested
			// inside another cell.
			if (AccessibleRole == AccessibleRole.TableHeaderCell) {
				Model.TableCell cell = tableCell.ModelTableCell.Cell;
				Model.Table table = cell.Table;
				IsColumnHeaderCell = (table.TableLook & TableLookTypes.ApplyFirstRow) != 0 && cell.IsFirstRow;
				IsRowHeaderCell = (table.TableLook & TableLookTypes.ApplyFirstColumn) != 0 && cell.IsFirstCellInRow;
			}
		}

		public PdfLogicalStructureElement LogicalStructureElement { get; set; }
		public bool IsRowHeaderCell { get; private set; }
		public bool IsColumnHeaderCell { get; private set; }
		/// <summary>
		/// Static so it can feed the base constructor call. Example: in a top-level table with
		/// ApplyFirstRow set, a first-row cell becomes a header cell; the same cell in a nested
		/// table stays a data cell.
		/// </summary>
		static AccessibleRole GetTableCellAccessibleRole(LayoutTableCell tableCell) {
			Model.TableCell cell = tableCell.ModelTableCell.Cell;
			Model.Table table = cell.Table;
			if (table.ParentCell != null)
				return AccessibleRole.TableDataCell;
			if ((table.TableLook & TableLookTypes.ApplyFirstRow) != 0 && cell.IsFirstRow)
				return AccessibleRole.TableHeaderCell;
			if ((table.TableLook & TableLookTypes.ApplyFirstColumn) != 0 && cell.IsFirstCellInRow)
				return AccessibleRole.TableHeaderCell;
			return AccessibleRole.TableDataCell;
		}
	}
}
