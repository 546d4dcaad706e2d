namespace CYMENEX.SyvoRia.Model {
#if !SL && !WPF
#else
#endif
    using System.Collections.Generic;
    using CYMENEX.Office.Utils;

    public class RangeBorderFormatCache {
        readonly CellRange range;
        readonly Dictionary<int, IActualBorderInfo> rowBorderInfos;
        readonly Dictionary<int, IActualBorderInfo> columnBorderInfos;

        public RangeBorderFormatCache(CellRange range) {
            this.range = range;
            this.rowBorderInfos = new Dictionary<int, IActualBorderInfo>();
            this.columnBorderInfos = new Dictionary<int, IActualBorderInfo>();
            Populate();
        }
        Worksheet Sheet { get { return (Worksheet)range.Worksheet; } }
        public IActualBorderInfo TryGetBorderInfo(int columnIndex, int rowIndex) {
            IActualBorderInfo result;
            if (rowBorderInfos.TryGetValue(rowIndex, out result))
                return result;
            if (columnBorderInfos.TryGetValue(columnIndex, out result))
                return result;
            return Sheet.Workbook.StyleSheet.CellStyles.Normal.ActualBorder;
        }
        void Populate() {
            Worksheet sheet = (Worksheet)range.Worksheet;
            PopulateRowBorderInfos(sheet);
            PopulateColumnBorderInfos(sheet);
        }
        void PopulateRowBorderInfos(Worksheet sheet) {
            var rows = sheet.Rows.GetExistingRows(range.TopRowIndex, range.BottomRowIndex, false);
            foreach (Row row in rows) {
                if (RangeBordersFormattingHelper.HasBorderFormatting(row))
                    rowBorderInfos.Add(row.RowIndex, row);
            }
        }
        void PopulateColumnBorderInfos(Worksheet sheet) {
            IEnumerator<Column> columns = sheet.Columns.GetExistingColumnsEnumerator(range.LeftColumnIndex, range.RightColumnIndex, false);
            while (columns.MoveNext()) {
                Column column = columns.Current;
                if (RangeBordersFormattingHelper.HasBorderFormatting(column)) {
                    for (int i = column.StartIndex; i <= column.EndIndex; i++)
                        columnBorderInfos.Add(i, column);
                }
            }
        }
    }
}
