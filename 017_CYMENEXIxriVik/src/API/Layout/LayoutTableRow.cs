/*
 * Wraps one laid-out table row, creating its cells on first access and deriving its text range
 * from the cells that are not empty.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Drawing;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.TableLayout;
    using CYMENEX.IxriVik.Model;

    #region LayoutTableRow
    public class LayoutTableRow : RangedLayoutElementBase {
        readonly TableRowViewInfoBase modelTableRow;
        readonly Lazy<LayoutTableCellCollection> tableCells;
        internal LayoutTableRow(TableRowViewInfoBase tableRow, LayoutElement parent)
            : base(parent) {
            this.modelTableRow = tableRow;
            this.tableCells = new Lazy<LayoutTableCellCollection>(() => {
                LayoutTableCellCollection result = new LayoutTableCellCollection();
                for (int i = 0; i < tableRow.Cells.Count; i++) {
                    TableCellViewInfo cell = tableRow.Cells[i];
                    // A cell listed here whose GetTableRow returns a different row is left out, so
                    // the cell is exposed only under the row it reports as its own.
                    if (tableRow == cell.GetTableRow())
                        result.Add(new LayoutTableCell(cell, this));
                }
                return result;
            });
        }
        internal TableRowViewInfoBase ModelTableRow { get { return modelTableRow; } }
        public LayoutTableCellCollection TableCells { get { return tableCells.Value; } }
        public override LayoutType Type { get { return LayoutType.TableRow; } }
        protected override Rectangle GetBounds() { return ModelTableRow.GetBounds(); }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitTableRow(this); }
        /// <summary>
        /// Returns null when the row has no non-empty cells, and LayoutTable then skips the row.
        /// Otherwise the range spans the smallest cell start to the largest cell end; cells at 10
        /// with length 5 and at 20 with length 3 give start 10 and length 13.
        /// </summary>
        internal override FixedRange CreateRange() {
            int start = Int32.MaxValue;
            int end = Int32.MinValue;
            bool isExist = false;
            foreach (LayoutTableCell cell in TableCells) {
                if (cell.IsEmpty)
                    continue;
                start = Math.Min(start, cell.Range.Start);
                end = Math.Max(end, cell.Range.Start + cell.Range.Length);
                isExist = true;
            }
            if (!isExist)
                return null;
            return new FixedRange(start, end - start);
        }
    }
    #endregion
}
