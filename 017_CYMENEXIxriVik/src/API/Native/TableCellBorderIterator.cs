/*
 * Reports table cell border elements as the walk reaches the paragraphs where table cells begin,
 * plus one closing border after each table's last cell. A TablesState holds a cursor per table to
 * the next row to check, so finished rows are not scanned again. The prevPosition and
 * prevTablesIndex pair make a paragraph yield a border only once, except that several tables whose
 * first cells start at one paragraph each yield one. FindNearestPosition tells the caller where to
 * stop next; IteratorPositionElement then builds the border at the stopped position and advances
 * the row cursor.
 */
namespace CYMENEX.IxriVik.API.Native
{
    using System.Collections.Generic;
    using CYMENEX.Office.API.Internal;
    using CYMENEX.IxriVik.API.Native.Implementation;
    using CYMENEX.IxriVik.Model;


internal class TableCellBorderIterator : IAccessoryIterator

    {
        private readonly PieceTable pieceTable;
        private readonly UnitConverter unitConverter;
        private readonly DocumentLogPosition start;
        private readonly DocumentLogPosition end;
        /// <summary>
        /// Paragraph of the last reported border; -1 after Reset means none yet.
        /// </summary>
        private ParagraphIndex prevPosition;
        /// <summary>
        /// Tables already reported at prevPosition, letting several tables that start at the same
        /// paragraph each report once.
        /// </summary>
        private HashSet<int> prevTablesIndex;
        /// <summary>
        /// Table count taken at Reset and compared by CheckChanges.
        /// </summary>
        private int elementCount;
        private TablesState tablesState;

        public TableCellBorderIterator(PieceTable pieceTable, UnitConverter unitConverter, DocumentLogPosition start, DocumentLogPosition end)
        {
            this.pieceTable = pieceTable;
            this.unitConverter = unitConverter;
            this.start = start;
            this.end = end;
            Reset();
        }


        /// <summary>
        /// Requires TableCellBorder in the mask and searches from the first table not yet passed,
        /// returning the first border any table yields at the current paragraph.
        /// </summary>
        public IDocumentElement IteratorPositionElement(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            int tableIndex;
            if ((elementType & DocumentElementType.TableCellBorder) == 0 || !TryFindElementSequentIndex(out tableIndex))
                return null;

            var tableCount = pieceTable.Tables.Count;
            for (var i = tableIndex; i < tableCount; i++)
            {
                IDocumentElement element = null;
                if (TryCheckTableCellBorder(i, currentState, out element))
                    return element;
            }

            return null;
        }

        /// <summary>
        /// Walks tables from the first unpassed one, rows from each table's cursor, and every cell,
        /// returning the first cell start or end found ahead of the current position in table, row,
        /// cell order.
        /// </summary>
        public DocumentLogPosition? FindNearestPosition(DocumentElementType elementType, DocumentIteratorState currentState)
        {
            int startIndex;
            if ((elementType & DocumentElementType.TableCellBorder) == 0 || !TryFindElementSequentIndex(out startIndex))
                return null;

            var tablesCount = pieceTable.Tables.Count;
            for (var tIndex = startIndex; tIndex < tablesCount; tIndex++)
            {
                var table = pieceTable.Tables[tIndex];
                var rowsCount = table.Rows.Count;
                for (var rIndex = tablesState.LastRowIndex(tIndex); rIndex < rowsCount; rIndex++)
                {
                    var row = table.Rows[rIndex];
                    var cellsCount = row.Cells.Count;
                    for (var cIndex = 0; cIndex < cellsCount; cIndex++)
                    {
                        var cell = row.Cells[cIndex];
                        DocumentLogPosition result;
                        if (TryFindNearestElementPosition(tIndex, cell, currentState, out result))
                            return result;
                    }
                }
            }

            return null;
        }

        public void Reset()
        {
            // Paragraph -1 equals no real paragraph index, so the first border check never
            // collides with a previous one.
            prevPosition = new(-1);
            elementCount = pieceTable.Tables.Count;
            prevTablesIndex = new HashSet<int>();
            // Row cursors are rebuilt from the paragraphs holding the range start and end, so rows
            // wholly before the range start out skipped.
            tablesState = new TablesState(pieceTable.Tables, pieceTable.FindParagraphIndex(start), pieceTable.FindParagraphIndex(end));
        }

        public bool CheckChanges()
        {
            // Detects a change only through the number of tables.
            return elementCount == pieceTable.Tables.Count;
        }

        private bool TryFindNearestElementPosition(int tableIndex, TableCell cell, DocumentIteratorState currentState, out DocumentLogPosition result)
        {
            // The -1 value is used only by callers that ignore it when false is returned.
            result = new DocumentLogPosition(-1);
            var startPosition = cell.StartParagraphIndex;
            // A cell start counts only if its paragraph lies strictly between the current
            // paragraph and the range end paragraph and its log position is still ahead; otherwise
            // the cell's end paragraph is tried the same way, using that paragraph's end position.
            if (startPosition > currentState.CurrentParagraphIndex && startPosition < currentState.RangeEndParagraphIndex)
            {
                var logPosition = pieceTable.Paragraphs[startPosition].LogPosition;
                if (logPosition > currentState.CurrentPosition)
                {
                    result = logPosition;
                    return true;
                }
            }

            var endPosition = cell.EndParagraphIndex;
            if (endPosition > currentState.CurrentParagraphIndex && endPosition < currentState.RangeEndParagraphIndex)
            {
                var logPosition = pieceTable.Paragraphs[endPosition].EndLogPosition;
                if (logPosition > currentState.CurrentPosition)
                {
                    result = logPosition;
                    return true;
                }
            }

            return false;
        }

        private bool TryFindElementSequentIndex(out int startIndex)
        {
            // LastTableIndex gives -1 once every table is passed, which makes both queries return
            // null.
            startIndex = tablesState.LastTableIndex;
            return startIndex != -1;
        }

        private bool TryCheckTableCellBorder(int tableIndex, DocumentIteratorState currentState, out IDocumentElement result)
        {
            result = null;
            var table = pieceTable.Tables[tableIndex];
            var rowsCount = table.Rows.Count;
            // Rows before the table's cursor were already handled.
            for (var rIndex = tablesState.LastRowIndex(tableIndex); rIndex < rowsCount; rIndex++)
            {
                var row = table.Rows[rIndex];
                // A row starting after the current paragraph cannot match yet, and the scan of
                // this table ends there.
                if (row.FirstCell.StartParagraphIndex > currentState.CurrentParagraphIndex)
                    break;

                var cellsCount = row.Cells.Count;
                for (var cIndex = 0; cIndex < cellsCount; cIndex++)
                {
                    var cell = row.Cells[cIndex];
                    if (CheckCell(tableIndex, cell, currentState))
                    {
                        // The border is placed at the current position and carries the matched
                        // cell's border properties.
                        result = new DocumentTableCellBorder(currentState.CurrentPosition.ToInt(), new ReadOnlyTableCellBorderProperties(cell, unitConverter));
                        return true;
                    }
                }
            }

            // When no cell matched, the paragraph just after the table's last cell is checked for
            // the closing border.
            return TryCheckLastCell(tableIndex, currentState, out result);
        }

        private bool CheckCell(int tableIndex, TableCell cell, DocumentIteratorState currentPosition)
        {
            if (!CheckTableCellStart(currentPosition))
                return false;

            // First cells in a table go through CheckFirstCellCore so that several tables sharing
            // a start paragraph each report; other cells report a paragraph only once.
            var result = cell.IsFirstCellInTable ?
                CheckFirstCellCore(tableIndex, cell.StartParagraphIndex, currentPosition.CurrentParagraphIndex) :
                CheckCellCore(tableIndex, cell.StartParagraphIndex, currentPosition.CurrentParagraphIndex);

            if (result)
            {
                // The cursor moves on only after a row's last cell; the final row of a table is
                // left for TryCheckLastCell to advance after the closing border.
                if (cell.IsLastCellInRow && !cell.IsLastCellInTable)
                    tablesState.NextRow(tableIndex);

                return true;
            }

            return false;
        }

        private bool TryCheckLastCell(int tableIndex, DocumentIteratorState currentPosition, out IDocumentElement result)
        {
            result = null;
            if (!CheckTableCellStart(currentPosition))
                return false;

            var table = pieceTable.Tables[tableIndex];
            // Targets the paragraph right after the last cell's end paragraph; for example, a last
            // cell ending at paragraph 12 gives a closing border when the walk reaches paragraph
            // 13.
            if (CheckCellCore(tableIndex, table.LastRow.LastCell.EndParagraphIndex + 1, currentPosition.CurrentParagraphIndex))
            {
                // Advances this table's row cursor; once it passes the last row the table counts
                // as passed and later scans skip it.
                tablesState.NextRow(tableIndex);
                // The closing border carries the end log position of the table's end paragraph
                // instead of cell properties.
                var logPosition = pieceTable.Paragraphs[table.EndParagraphIndex].EndLogPosition.ToInt();
                result = new DocumentTableCellBorder(currentPosition.CurrentPosition.ToInt(), new ReadOnlyTableCellBorderProperties(logPosition));
                return true;
            }

            return false;
        }


        /// <summary>
        /// With prevPosition 7 and table 2 already reported there, table 3 starting at paragraph 7
        /// is accepted because adding 3 to the set succeeds, while a repeat for table 2 fails. A
        /// new paragraph resets the set to just this table.
        /// </summary>
        private bool CheckFirstCellCore(int tableIndex, ParagraphIndex cellPosition, ParagraphIndex currentPosition)
        {
            var result = false;
            if (cellPosition == currentPosition)
            {
                if (cellPosition == prevPosition)
                {
                    result = prevTablesIndex.Add(tableIndex);
                }
                else
                {
                    prevPosition = cellPosition;
                    prevTablesIndex.Clear();
                    // insert current index
                    prevTablesIndex.Add(tableIndex);
                    result = true;
                }
            }

            return result;
        }

        private bool CheckTableCellStart(DocumentIteratorState currentPosition)
        {
            // Passes unless the walk is still in the range's first paragraph and already past its
            // start, so a range beginning mid-paragraph does not report the border of the cell
            // holding that paragraph.
            return currentPosition.CurrentParagraphIndex != currentPosition.RangeStartParagraphIndex ||
                currentPosition.CurrentPosition <= pieceTable.Paragraphs[currentPosition.CurrentParagraphIndex].LogPosition;
        }

        private bool CheckCellCore(int tableIndex, ParagraphIndex cellPosition, ParagraphIndex currentPosition)
        {
            // Accepts the current paragraph only if it differs from the one last reported, so a
            // paragraph yields at most one such border.
            var result = cellPosition == currentPosition && cellPosition != prevPosition;
            if (result)
            {
                prevPosition = cellPosition;
                prevTablesIndex.Clear();
                // insert current index
                prevTablesIndex.Add(tableIndex);
            }

            return result;
        }
    }
}
