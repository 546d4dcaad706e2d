/*
 * Wraps one laid-out table cell and exposes its text rows, nested tables, borders and text range
 * to the public layout API. Rows and nested tables are built lazily, and a third lazy list merges
 * both, keyed by range start, so they can be walked in document order. The cell's range is
 * computed from its paragraph indices in the piece table of the nearest IPieceTableContainer
 * ancestor, not from its children.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.TableLayout;
    using CYMENEX.IxriVik.Model;
    #region LayoutTableCell
    public class LayoutTableCell : RangedLayoutElementBase {
        readonly TableCellViewInfo tableCell;
        readonly Lazy<LayoutRowCollection> rows;
        readonly Lazy<LayoutTableCollection> nestedTables;
        readonly Lazy<SortedList<int, RangedLayoutElementBase>> sortedLayoutElements;
        readonly Borders borders;
        internal LayoutTableCell(TableCellViewInfo tableCell, LayoutElement parent)
            : base(parent) {
            this.tableCell = tableCell;
            this.rows = new Lazy<LayoutRowCollection>(() => {
                // The model cell is asked for its rows in the column of its table view info. The
                // helper's third argument is passed as true.
                RowCollection rows = tableCell.GetRows(tableCell.TableViewInfo.Column);
                return DocumentLayoutHelper.CreateLayoutRowCollection(rows, this, true);
            });
            this.nestedTables = new Lazy<LayoutTableCollection>(() => {
                // A cell without inner tables returns the helper's shared empty collection instead
                // of allocating a new one.
                if (tableCell.InnerTables.Count == 0)
                    return DocumentLayoutHelper.EmptyTableCollection;
                else {
                    LayoutTableCollection result = new LayoutTableCollection();
                    for (int i = 0; i < tableCell.InnerTables.Count; i++)
                        result.Add(new LayoutTable(tableCell.InnerTables[i], this));
                    return result;
                }
            });
            // Building this list forces Rows, NestedTables and the Range of each element.
            // SortedList.Add throws ArgumentException on a duplicate key, so no nested table and
            // row may start at the same position.
            this.sortedLayoutElements = new Lazy<SortedList<int, RangedLayoutElementBase>>(() => {
                SortedList<int, RangedLayoutElementBase> result = new SortedList<int, RangedLayoutElementBase>();
                foreach (LayoutTable table in NestedTables) {
                    result.Add(table.Range.Start, table);
                }
                foreach (LayoutRow row in Rows) {
                    result.Add(row.Range.Start, row);
                }
                return result;
            });
            this.borders = DocumentLayoutHelper.CreateBorders(this, tableCell.LeftBorder.Info, tableCell.RightBorder.Info, tableCell.TopBorder.Info, tableCell.BottomBorder.Info);
        }
        public LayoutRowCollection Rows { get { return rows.Value; } }
        public LayoutTableCollection NestedTables { get { return nestedTables.Value; } }
        internal SortedList<int, RangedLayoutElementBase> SortedLayoutElements { get { return sortedLayoutElements.Value; } }
        public override LayoutType Type { get { return LayoutType.TableCell; } }
        public Borders Borders { get { return borders; } }
        internal TableCellViewInfo ModelTableCell { get { return tableCell; } }
        /// <summary>
        /// Reading IsEmpty forces both lazy collections. LayoutTableRow.CreateRange uses it to
        /// leave empty cells out of the row's range.
        /// </summary>
        internal bool IsEmpty { get { return Rows.Count == 0 && NestedTables.Count == 0; } }
        protected override Rectangle GetBounds() { return ModelTableCell.GetBounds(); }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitTableCell(this); }
        /// <summary>
        /// Start is the log position of the first run of the cell's start paragraph, and end is the
        /// position at the start of the last run of its end paragraph. The added 1 includes that
        /// last position, so a start of 40 and an end of 55 give a length of 16.
        /// </summary>
        internal override FixedRange CreateRange() {
            IPieceTableContainer pieceTableContainer = this.GetParentByType<IPieceTableContainer>();
            PieceTable pieceTable = pieceTableContainer.PieceTable;
            Paragraph paragraph = pieceTable.Paragraphs[tableCell.Cell.StartParagraphIndex];
            Paragraph lastParagraph = pieceTable.Paragraphs[tableCell.Cell.EndParagraphIndex];
            DocumentModelPosition startPos = DocumentModelPosition.FromRunStart(pieceTableContainer.PieceTable, paragraph.FirstRunIndex);
            DocumentModelPosition endPos = DocumentModelPosition.FromRunStart(pieceTableContainer.PieceTable, lastParagraph.LastRunIndex);
            int start = ((IConvertToInt<DocumentLogPosition>)startPos.LogPosition).ToInt();
            int end = ((IConvertToInt<DocumentLogPosition>)endPos.LogPosition).ToInt();
            return new FixedRange(start, end - start + 1);
        }
    }
    #endregion
}
