/*
 * Visitor that builds an IComparer<Row> for one sort field kind, applied to a column index within
 * a cell range.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    public interface ISortFieldVisitor {
        IComparer<Row> Visit(CellRange range, int columnIndex, ModelVariantValueSortField value);
        IComparer<Row> Visit(CellRange range, int columnIndex, ModelFontColorSortField value);
        IComparer<Row> Visit(CellRange range, int columnIndex, ModelFillSortField value);
    }
}
