/*
 * Treats two column ranges as equal when their spans match and their formats match, even when the
 * ranges belong to different workbooks.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
    class ColumnRangeByFormattingEqualityComparer : IEqualityComparer<IColumnRange> {
        public bool Equals(IColumnRange x, IColumnRange y) {
            if(x.StartIndex != y.StartIndex || x.EndIndex != y.EndIndex)
                return false;
            // Ranges in the same workbook share one format cache, so equal indices are enough.
            // Otherwise each index is looked up in its own workbook's cache, and the two formats
            // are compared by content.
            if((object)x.Sheet.Workbook == (object)y.Sheet.Workbook)
                return x.FormatIndex == y.FormatIndex;
            else {
                CellFormatBase xFormat = x.Sheet.Workbook.Cache.CellFormatCache[x.FormatIndex];
                CellFormatBase yFormat = y.Sheet.Workbook.Cache.CellFormatCache[y.FormatIndex];
                return xFormat.EqualsForDifferentWorkbooks(yFormat);
            }
        }

        public int GetHashCode(IColumnRange obj) {
            // The hash uses only the span, so ranges that Equals treats as equal always hash
            // alike; for example, columns 2..5 hash to 2 XOR 5 = 7.
            return obj.StartIndex ^ obj.EndIndex;
        }
    }
}
