/*
 * Paints the aggregate property element of a filter node with the filter panel property skin. It
 * drops the Center part from the base painter's allowed parts, together with Top in left-to-right
 * layout or Bottom in right-to-left.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.LocalizationExtend;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeAggregatePropertyElementPainter : NodeElementPainter {
        public NodeAggregatePropertyElementPainter(ISkinProvider skinProvider)
            : base(skinProvider) {
        }
        protected override SkinImagePart CalcSkinImageAllowedParts(bool rightToLeft) {
            // These are the reverse of the aggregate field operation painter's exclusions, applied
            // to the same base set of parts.
            SkinImagePart excludeParts = rightToLeft ? SkinImagePart.Center | SkinImagePart.Bottom : SkinImagePart.Center | SkinImagePart.Top;
            return base.CalcSkinImageAllowedParts(rightToLeft) & ~excludeParts;
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelProperty;
        }
    }
}
