/*
 * Operand covering cells from a start index to an end index that applies its borders to
 * TableCellBorders through a unit converter.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
    #region ICellRangeBordersOperand
    public interface ICellRangeBordersOperand {
        int StartIndex { get; set; }
        int EndIndex { get; set; }

        void ApplyProperties(TableCellBorders destination, Office.DocumentModelUnitConverter unitConverter);
    }
    #endregion
}
