/*
 * Immutable, inclusive index ranges of rows within a table and of cells within one row. Length
 * counts both ends, so Start 2 and End 4 give 3, and Start equal to End gives 1.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Model {
    public class TableRowInterval {
        public TableRowInterval(Table table, int start, int end) {
            Table = table;
            Start = start;
            End = end;
        }
        public Table Table { get; }
        public int Start { get; }
        public int End { get; }
        public int Length { get { return End - Start + 1; } }
    }
    public class SingleTableRowCellInterval {
        public SingleTableRowCellInterval(TableRow row, int start, int end) {
            TableRow = row;
            Start = start;
            End = end;
        }
        public TableRow TableRow { get; }
        public int Start { get; }
        public int End { get; }
        public int Length { get { return End - Start + 1; } }
    }
}
