/*
 * Paints filter node expression elements, always with the filter panel expression skin element
 * whatever the element type.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeExpressionElementPainter : NodeElementPainter {
        public NodeExpressionElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelExpression;
        }
    }
}
