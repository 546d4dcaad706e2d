/*
 * Aggregates all actual format, font, alignment, border, fill, protection and related interfaces,
 * plus a settable cell style.
 */
namespace CYMENEX.SyvoRia.Model {
    #region IStyleOwner
    public interface IStyleOwner : IActualFormat, IActualRunFontInfo, IFontInfo, IFontInfoKey, IActualCellAlignmentInfo, IActualBorderInfo, IActualFillInfo, IActualCellProtectionInfo, IActualGradientFillInfo, IActualConvergenceInfo  {
        CellStyleBase Style { get; set; }
    }
    #endregion
}
