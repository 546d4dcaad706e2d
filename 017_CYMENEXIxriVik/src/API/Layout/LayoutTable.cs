/*
 * Wraps a laid-out table for the public layout API. Its outer borders and optional header are
 * created in the constructor, and its rows are created on first access. Both the bounds and the
 * text range are derived from the rows. The bounds take the horizontal extent of all rows and the
 * header, and the range runs from the first row that has a text range to the last one.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Layout.TableLayout;
    #region LayoutTable
    public class LayoutTable : RangedLayoutElementBase {
        readonly TableViewInfo table;
        readonly Lazy<LayoutTableRowCollection> tableRows;
        readonly Borders borders;
        readonly LayoutTableHeader header;
        internal LayoutTable(TableViewInfo table, LayoutElement parent)
            : base(parent) {
            this.table = table;
            // Each model row up to RowCount gets one LayoutTableRow, parented to this table, when
            // TableRows is first read.
            this.tableRows = new Lazy<LayoutTableRowCollection>(() => {
                LayoutTableRowCollection result = new LayoutTableRowCollection();
                for (int i = 0; i < table.RowCount; i++)
                    result.Add(new LayoutTableRow(table.Rows[i], this));
                return result;
            });
            // Borders are built from the table's actual left, right, top and bottom borders rather
            // than from any single row or cell.
            this.borders = DocumentLayoutHelper.CreateBorders(this, table.GetActualLeftBorder().Info, table.GetActualRightBorder().Info, table.GetActualTopBorder().Info, table.GetActualBottomBorder().Info);
            if (table.Header != null)
                this.header = new LayoutTableHeader(table.Header, this);
        }
        public LayoutTableRowCollection TableRows { get { return tableRows.Value; } }
        public override LayoutType Type { get { return LayoutType.Table; } }
        public Borders Borders { get { return borders; } }
        internal TableViewInfo ModelTable { get { return table; } }
        public LayoutTableHeader Header { get { return header; } }
        /// <summary>
        /// Left and right are the outermost edges over every row and the header. Top is the first
        /// row's top, or the header's top if that is higher, and bottom is the last row's bottom.
        /// For example, rows spanning x 10–200 and 5–190 with a header spanning 0–200 give left 0
        /// and right 200.
        /// </summary>
        protected override Rectangle GetBounds() {
            Rectangle firstBounds = TableRows.First.Bounds;
            Rectangle lastBounds = TableRows.Last.Bounds;
            int right = 0;
            int left = Int32.MaxValue;
            int top = firstBounds.Y;
            for (int i = 0; i < TableRows.Count; i++) {
                Rectangle rect = TableRows[i].Bounds;
                left = Math.Min(left, rect.Left);
                right = Math.Max(right, rect.Right);
            }
            if (Header != null) {
                top = Math.Min(top, Header.Bounds.Top);
                left = Math.Min(left, Header.Bounds.Left);
                right = Math.Max(right, Header.Bounds.Right);
            }
            return Rectangle.FromLTRB(left, top, right, lastBounds.Bottom);
        }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitTable(this); }
        /// <summary>
        /// A row whose cells are all empty reports a null range, so the search skips such rows from
        /// both ends. The table's range runs from the start of the first non-null row range to the
        /// end of the last one.
        /// </summary>
        internal override FixedRange CreateRange() {
            FixedRange firstRowRange = FindFirstNotEmptyRange(TableRows);
            FixedRange lastRowRange = FindLastNotEmptyRange(TableRows);
            Debug.Assert(firstRowRange != null);
            Debug.Assert(lastRowRange != null);
            int start = firstRowRange.Start;
            int end = lastRowRange.Start + lastRowRange.Length;
            return new FixedRange(start, end - start);
        }
        FixedRange FindFirstNotEmptyRange(LayoutTableRowCollection rows) {
            for (int i = 0; i < rows.Count; i++) {
                FixedRange range = rows[i].Range;
                if (range != null)
                    return range;
            }
            return null;
        }
        FixedRange FindLastNotEmptyRange(LayoutTableRowCollection rows) {
            for (int i = rows.Count - 1; i >= 0; i--) {
                FixedRange range = rows[i].Range;
                if (range != null)
                    return range;
            }
            return null;

        }
    }
    #endregion
}
