/*
 * Border changes are applied to whole rows or columns, then the affected cells are brought in
 * line. Apply runs the subclass's ApplyCore first and then ModifyCells, which updates the range's
 * existing cells before handing outline cells to the subclass. Each existing cell not already
 * claimed at this Index gets a fresh BorderInfo from its actual border plus the range context,
 * written back through SetBordersCore. Helpers clear borders selectively, walk a span of cell
 * indexes in a row, and enumerate rows that have a style applied.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia;

#endregion

namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Office.Utils;
    public abstract class RowColumnBordersModifierBase : RangeBordersModifier {
        protected RowColumnBordersModifierBase(int index, CellRange range, MergedBorderInfo info)
            : base(index, range, info) {
        }
        public override void Apply(RangeFormatModifierCollection modifiers) {
            ApplyCore(modifiers);
            ModifyCells(modifiers);
        }
        protected internal virtual void ModifyCells(RangeFormatModifierCollection modifiers) {
            ModifyExistingCells(modifiers);
            ModifyOutlineCells(modifiers);
        }
        protected void ClearExistingCellsBorder(CellRange range, BorderInfoBorderAccessor accessor, PerformClear performClear, RangeFormatModifierCollection modifiers, int index) {
            IEnumerator<ICellBase> enumerator = range.GetExistingCellsEnumerator(false);
            while (enumerator.MoveNext()) {
                ICell cell = enumerator.Current as ICell;
                // A cell is cleared only when all three hold: it carries border formatting, the
                // caller's predicate accepts it, and the modifier collection has no entry for it
                // at the given index.
                if (RangeBordersFormattingHelper.HasBorderFormatting(cell) && performClear(cell) && !modifiers.ContainsCell(cell, index))
                    ClearBorder(cell, accessor);
            }
        }
        protected void ModifyExistingCells(RangeFormatModifierCollection modifiers) {
            IEnumerator<ICellBase> enumerator = Range.GetExistingCellsEnumerator(false);
            while (enumerator.MoveNext()) {
                ICell cell = enumerator.Current as ICell;
                if (cell != null && !modifiers.ContainsCell(cell, Index)) {
                    BorderInfo current = new BorderInfo();
                    // Defaults come from the cell's current actual border, and
                    // PrepareCellBorderInfo then overlays the values derived from the range and
                    // the other modifiers.
                    PrepareDefaultBorderInfo(current, cell.ActualBorder);
                    PrepareCellBorderInfo(current, Range, cell.ColumnIndex, cell.RowIndex, modifiers, Index, false);
                    SetBordersCore(cell, current);
                }
            }
        }
        protected void CreateCellsCore(Row row, int start, int end) {
            // GetCell's result is discarded, so the call is made only for its effect; indexes run
            // from start to end inclusive, and the loop does nothing when start is greater than
            // end.
            for (int i = start; i <= end; i++)
                row.Cells.GetCell(i);
        }
        #region IndividualBorder
        protected IEnumerator<Row> GetExistingRowsWithFomatting(int nearRowIndex, int farRowIndex) {
            return Sheet.Rows.GetExistingRowsEnumerator(nearRowIndex, farRowIndex, false, HasRowFormat);
        }
        /// <summary>
        /// A row counts as formatted only when ApplyStyle is set.
        /// </summary>
        bool HasRowFormat(Row row) {
            return row.ApplyStyle;
        }
        #endregion
        #region ApplyCore
        protected abstract void ApplyCore(RangeFormatModifierCollection modifiers);
        #endregion
        #region ModifyOutlineCells
        protected abstract void ModifyOutlineCells(RangeFormatModifierCollection modifiers);
        #endregion
    }
}
