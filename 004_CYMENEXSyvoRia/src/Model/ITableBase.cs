/*
 * Table contract for style resolution: the whole range, a settable style, per-cell actual
 * formatting and style element formatting infos.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    #region ITableBase
    public interface ITableBase {
        ActualTableStyleCellFormatting GetActualCellFormatting(CellPosition cellPosition);
        CellRangeBase WholeRange { get; }
        TableStyle Style { get; set; }
        IEnumerable<TableStyleFormatRangeInfo> GetStyleElementFormattingInfoes();
    }
    #endregion
}
