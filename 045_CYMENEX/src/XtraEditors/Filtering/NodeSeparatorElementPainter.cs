/*
 * Painters for the separators between filter elements, each tied to a single skin element whatever
 * the element type. The space and dot separators draw no text, and the word separator does. The
 * space and word separators fall back to fixed padding, scaled by the cache's scale factor, or by
 * the default scale when the cache has none.
 */
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeSeparatorElementPainter : NodeElementPainter {
        public NodeSeparatorElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }
        public override bool CanDrawText(NodeElementType type) {
            return false;
        }
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
            // Measuring always adds padding around the client and skips the skin's minimum size.
            return CalcBounds((NodeElementInfoArgs)e, client);
        }
        protected override Padding GetDefaultPadding(NodeElementInfoArgs e) {
            // This is used only when the skin element has no content margins.
            Padding defaultPadding = new Padding(2, 3, 2, 3);
            if(e.Cache.ScaleFactor == null) return ScaleUtils.ScalePadding(defaultPadding);
            return ScaleUtils.ScalePadding(defaultPadding, e.Cache.ScaleFactor.Value);
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelSeparatorSpace;
        }
    }
    public class NodeSeparatorWordElementPainter : NodeElementPainter {
        public NodeSeparatorWordElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }

        protected override Padding GetDefaultPadding(NodeElementInfoArgs e) {
            // Horizontal padding is 4 instead of the space separator's 2, which leaves room around
            // the word's text.
            Padding defaultPadding = new Padding(4, 3, 4, 3);
            if(e.Cache.ScaleFactor == null) return ScaleUtils.ScalePadding(defaultPadding);
            return ScaleUtils.ScalePadding(defaultPadding, e.Cache.ScaleFactor.Value);
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelSeparatorWord;
        }
    }
    public class NodeSeparatorDotElementPainter : NodeElementPainter {
        public NodeSeparatorDotElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }

        public override bool CanDrawText(NodeElementType type) {
            return false;
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelSeparatorDot;
        }
    }
}
