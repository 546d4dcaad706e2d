/*
 * Paints the aggregate field operation element of a filter node with the filter panel name skin.
 * It drops the Center part and one edge part from whatever the base painter allows: the Bottom
 * part in left-to-right layout, the Top part in right-to-left.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.LocalizationExtend;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeAggregateFieldOperationElementPainter : NodeElementPainter {
        public NodeAggregateFieldOperationElementPainter(ISkinProvider skinProvider)
            : base(skinProvider) {
        }
        protected override SkinImagePart CalcSkinImageAllowedParts(bool rightToLeft) {
            // These are the reverse of the aggregate property painter's exclusions. Clearing a
            // flag with & ~ has no effect if the base never allowed that part.
            SkinImagePart excludeParts = rightToLeft ? SkinImagePart.Center | SkinImagePart.Top : SkinImagePart.Center | SkinImagePart.Bottom;
            return base.CalcSkinImageAllowedParts(rightToLeft) & ~excludeParts;
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelName;
        }
    }
}
