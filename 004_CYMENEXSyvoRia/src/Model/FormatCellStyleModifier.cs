/*
 * Assigns a cell style only when the target also implements IStyleOwner; other targets are left
 * unchanged without error.
 */
namespace CYMENEX.SyvoRia.Model {
    public class FormatCellStyleModifier : IFormatModifier<CellStyleBase> {
        #region IFormatModifier implementation
        public void Modify(IFormatBaseBatchUpdateable acessor, CellStyleBase value) {
            IStyleOwner styleOwner = acessor as IStyleOwner;
            if (styleOwner != null)
                styleOwner.Style = value;
        }
        #endregion
    }
}
