/*
 * Builds a table's column grid sized to the first text column of the section holding a position,
 * and wraps it with the document model in a TableWidthResult. The column width is adjusted by the
 * table's left and right offsets and passed as the maximum width to a TableGridCalculator. Its
 * widths calculator comes from a virtual factory that the join variant overrides. TableWidthResult
 * then sums grid column widths for cells, merged cells and rows, and turns widths into
 * preferred-width values.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Tables.Native {
    #region TableWidthResultCalculator
    public class TableWidthResultCalculator {
        public TableWidthResult Calculate(Table table, DocumentLogPosition position, DocumentModel documentModel) {
            int columnWidth = CalculateColumnWidth(position, documentModel);
            return new TableWidthResult(CreateTableGrid(table, columnWidth, documentModel), documentModel);
        }
        /// <summary>
        /// Uses the first column of the section's column bounds, computed inside the page client
        /// area; every size here is in layout units from the model's converter.
        /// </summary>
        private int CalculateColumnWidth(DocumentLogPosition position, DocumentModel documentModel) {
            SectionIndex sectionIndex = documentModel.FindSectionIndex(position);
            Section section = documentModel.Sections[sectionIndex];
            CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter unitConverter = documentModel.ToDocumentLayoutUnitConverter;

            PageBoundsCalculator pageBoundsCalculator = new PageBoundsCalculator(unitConverter);
            ColumnsBoundsCalculator columnBoundsCalculator = new ColumnsBoundsCalculator(unitConverter);

            return columnBoundsCalculator.Calculate(section, pageBoundsCalculator.CalculatePageClientBounds(section))[0].Width;
        }
        protected virtual SimpleTableWidthsCalculator CreateTableWidthsCalculator(DocumentModel documentModel) {
            return new SimpleTableWidthsCalculator(documentModel.ToDocumentLayoutUnitConverter);
        }
        TableGrid CreateTableGrid(Table table, int columnWidth, DocumentModel documentModel) {
            TableCellVerticalBorderCalculator calculator = new TableCellVerticalBorderCalculator(table);
            int leftOffset = CalculateLayoutLeftOffset(table, calculator);
            int rightOffset = CalculateLayoutRightOffset(table, calculator);
            // The right offset is added and the left offset subtracted; for example, a 6000 column
            // with a left offset of 200 and a right offset of 100 gives 5900 as the cell width
            // limit.
            int actualCellMaxWidth = columnWidth + rightOffset - leftOffset;
            SimpleTableWidthsCalculator simpleTableWidthsCalculator = CreateTableWidthsCalculator(documentModel);
            TableGridCalculator gridCalculator = new TableGridCalculator(table, simpleTableWidthsCalculator, actualCellMaxWidth);
            return gridCalculator.CalculateTableGrid();
        }
        /// <summary>
        /// Converts the left offset from the border calculator out of model units into layout
        /// units, so it matches the column width.
        /// </summary>
        public int CalculateLayoutLeftOffset(Table table, TableCellVerticalBorderCalculator calculator) {
            int result = table.CalculateLeftOffset(calculator, false);
            return table.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(result);
        }
        public int CalculateLayoutRightOffset(Table table, TableCellVerticalBorderCalculator calculator) {
            int result = table.CalculateRightOffset(calculator, false);
            return table.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(result);
        }
    }
    #endregion

    #region JoinTableWidthResultCalculator
    public class JoinTableWidthResultCalculator : TableWidthResultCalculator {
        /// <summary>
        /// Swaps in a JoinTableWidthsCalculator; the rest of the grid building is inherited
        /// unchanged.
        /// </summary>
        protected override SimpleTableWidthsCalculator CreateTableWidthsCalculator(DocumentModel documentModel) {
            return new JoinTableWidthsCalculator(documentModel.ToDocumentLayoutUnitConverter);
        }
    }
    #endregion

    #region TableWidthResult
    public class TableWidthResult {
        readonly TableGrid grid;
        readonly DocumentModel documentModel;

        public TableWidthResult(TableGrid grid, DocumentModel documentModel) {
            this.grid = grid;
            this.documentModel = documentModel;
        }
        public TableGrid Grid { get { return grid; } }

        public int GetPreferredWidthValue(WidthUnitType type, int cellWidth) {
            switch (type) {
                case WidthUnitType.FiftiethsOfPercent:
                    // 5000 fiftieths of a percent stand for the full grid width, so a cell 1500
                    // wide in a 6000 grid maps to 1250, which is 25 percent.
                    return (int)MathUtils.MulDivTrunc(5000, cellWidth, Grid.GetWidth());
                case WidthUnitType.ModelUnits:
                    return documentModel.ToDocumentLayoutUnitConverter.ToModelUnits(cellWidth);
                case WidthUnitType.Nil:
                // Nil, Auto and any other type carry no width value, so they yield 0.
                case WidthUnitType.Auto:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sums grid widths from the cell's start column through its end column, inclusive; a cell
        /// spanning columns of widths 300 and 400 gives 700.
        /// </summary>
        public int GetCellWidth(TableCell cell) {
            int startColumnIndex = cell.GetStartColumnIndexConsiderRowGrid();
            int endColumnIndex = cell.GetEndColumnIndexConsiderRowGrid();
            int result = 0;
            for (int i = startColumnIndex; i <= endColumnIndex; i++)
                result += Grid[i].Width;
            return result;
        }

        /// <summary>
        /// Measures from grid column 0 through the end column of the row's last cell, which gives
        /// that row's right edge.
        /// </summary>
        int GetRowRightBorderCoordinate(TableRow row) {
            int lastColumnIndex = row.Cells.Last.GetEndColumnIndexConsiderRowGrid();
            int result = 0;
            for (int i = 0; i <= lastColumnIndex; i++)
                result += Grid[i].Width;
            return result;
        }

        /// <summary>
        /// Keeps the largest row right edge, so rows that end at different columns are all covered;
        /// a table with no rows gives 0.
        /// </summary>
        public int GetCurrentTableWidth(Table table) {
            int result = 0;
            for (int i = 0; i < table.Rows.Count; i++) {
                TableRow row = table.Rows[i];
                int x = GetRowRightBorderCoordinate(row);
                if (result < x)
                    result = x;
            }
            return result;
        }
        /// <summary>
        /// Spans from this cell's start column to the end column of the cell at endCellIndex in the
        /// same row, inclusive.
        /// </summary>
        public int GetMergedCellsWidth(TableCell cell, int endCellIndex) {
            int startColumnIndex = cell.GetStartColumnIndexConsiderRowGrid();
            TableRow row = cell.Row;

            int endColumnIndex = row.Cells[endCellIndex].GetEndColumnIndexConsiderRowGrid();
            int result = 0;
            for (int i = startColumnIndex; i <= endColumnIndex; i++)
                result += Grid[i].Width;
            return result;
        }
    }
    #endregion
}
