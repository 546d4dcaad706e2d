/*
 * Applies merged border settings to an entire sheet. Apply runs three steps in order: column
 * borders, then existing formatted rows via RowsBordersModifier, then existing cells. The first
 * column takes the left outer border and inner vertical borders, and every column up to the
 * maximum index is ensured before the inner columns are styled.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class SheetBordersModifier : ColumnsBordersModifier {
		public SheetBordersModifier(int index, CellRange range, MergedBorderInfo info)
			: base(index, range, info) {
		}
		public override RangeFormatModifierType Type { get { return RangeFormatModifierType.Sheet; } }
		public override void Apply(RangeFormatModifierCollection modifiers) {
			ApplyCore(modifiers);
			ModifyExistingRowsWithFormatting(modifiers);
			ModifyCells(modifiers);
		}
		protected override void ApplyCore(RangeFormatModifierCollection modifiers) {
			int index = 0;
			// A non-null first column takes the left border, so inner-column styling starts at
			// position 1 instead of 0.
			Column firstColumn = TryGetFirstColumn();
			if (firstColumn != null) {
				SetBorders(firstColumn, HasLeftBorder, LeftLineStyle, LeftColorIndex, HasVerticalBorder, VerticalLineStyle, VerticalColorIndex);
				index++;
			}
			int lastColumnIndex = IndicesChecker.MaxColumnIndex;
			// Column ranges are created across the full span first, so TryGetColumnIndex can
			// locate the last column.
			Columns.CreateColumnRangesEnsureExist(0, lastColumnIndex);
			int right = Columns.TryGetColumnIndex(lastColumnIndex);
			ModifyInsideColumnsCore(Columns.InnerList, index, right);
		}
		protected internal override void ModifyCells(RangeFormatModifierCollection modifiers) {
			ModifyExistingCells(modifiers);
		}
		void ModifyExistingRowsWithFormatting(RangeFormatModifierCollection modifiers) {
			IEnumerator<Row> existingRowsWithFormatting = GetExistingRowsWithFomatting(0, IndicesChecker.MaxRowCount - 1);
			RowsBordersModifier.ModifyRows(this, modifiers, existingRowsWithFormatting);
		}
		Column TryGetFirstColumn() {
			Column column = Columns.TryGetColumn(0);
			if (column != null)
				if (PerformCreateIsolatedColumn(column, BorderSideAccessor.Left, HasLeftBorder, LeftLineStyle, LeftColorIndex))
			                return Columns.GetIsolatedColumn(0);
			        else
			                return column;
			        else {
			                // With no column at index 0, an isolated column is created only if
			                // some existing row starts at column 0; otherwise the method returns
			                // null.
			                IEnumerator<Row> exisingRows = GetExistingRows();
			                while (exisingRows.MoveNext()) {
			                        Row current = exisingRows.Current;
			                        if (current.FirstColumnIndex == 0)
			                                return Columns.GetIsolatedColumn(0);
			                }
			                return null;
			        }
		}
		protected internal IEnumerator<Row> GetExistingRows() {
			return Sheet.Rows.GetExistingRowsEnumerator(0, IndicesChecker.MaxRowIndex);
		}
	}
}
