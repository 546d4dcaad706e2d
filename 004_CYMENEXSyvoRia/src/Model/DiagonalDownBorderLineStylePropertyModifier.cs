/*
 * Reads and writes the line style of a cell's downward diagonal border. ModifyFormat applies the
 * value fixed at construction, and Modify applies one supplied by the caller.
 */
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model {
    public class DiagonalDownBorderLineStylePropertyModifier : BorderPropertyModifier<XlBorderLineStyle> {
        public DiagonalDownBorderLineStylePropertyModifier(XlBorderLineStyle val) : base(val) { }

        #region IFormatModifier implementation
        public override void ModifyFormat(IFormatBaseBatchUpdateable cell) {
            cell.Border.DiagonalDownLineStyle = NewValue;
        }
        public override void Modify(IFormatBaseBatchUpdateable cell, XlBorderLineStyle value) {
            cell.Border.DiagonalDownLineStyle = value;
        }
        /// <summary>
        /// Reads ActualBorder, the cell's effective border. The overload below reads the format's
        /// own Border.
        /// </summary>
        public override XlBorderLineStyle GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ActualBorder.DiagonalDownLineStyle;
        }
        public override XlBorderLineStyle GetFormatPropertyValue(CellFormatBase format) {
            return format.Border.DiagonalDownLineStyle;
        }
        #endregion
    }
}
