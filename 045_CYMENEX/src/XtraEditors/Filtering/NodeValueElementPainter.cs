/*
 * Paints filter node value elements. Additional operand properties use the filter panel property
 * skin, and other values use the value skin. Editing values get padding from a skin option,
 * falling back to 1 pixel on every side scaled by the cache's factor. When an element has a child
 * element, the text is moved aside by the width of an operand value button.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Skins.Drawing;
using CYMENEX.XtraEditors.LocalizationExtend;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeValueElementPainter : NodeElementPainter {
        public NodeValueElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }
        /// <summary>
        /// Only EditingValue takes this path. Its skin option is read with the DPI forced to the
        /// cache's scale factor, and the scaled default is used both as the option's fallback and
        /// when no skin element exists.
        /// </summary>
        protected override Padding GetPadding(NodeElementInfoArgs args) {
            if(args.Type == NodeElementType.EditingValue) {
                SkinElement backgroundSkinElement = GetBackgroundSkinElement(args.Type);
                if(backgroundSkinElement != null) {
                    using(SafeForcedSkinElementDpiChange.Create(backgroundSkinElement, args.Cache.ScaleFactor, false))
                        return backgroundSkinElement.Properties.GetPadding(CommonSkins.OptFilterPanelEditingValuePadding, new SkinPaddingEdges(GetDefaultPadding(args))).ToPadding();
                }
                return GetDefaultPadding(args);
            }
            else return base.GetPadding(args);
        }
        protected override Padding GetDefaultPadding(NodeElementInfoArgs e) {
            if(e.Type == NodeElementType.EditingValue) {
                Padding defaultPadding = new Padding(1, 1, 1, 1);
                return e.Cache.ScaleFactor.HasValue ? ScaleUtils.ScalePadding(defaultPadding, e.Cache.ScaleFactor.Value) : ScaleUtils.ScalePadding(defaultPadding);
            }
            return base.GetDefaultPadding(e);
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return elementType == NodeElementType.AdditionalOperandProperty ? CommonSkins.SkinFilterPanelProperty : CommonSkins.SkinFilterPanelValue;
        }
        protected override void UpdateElementInfoBounds(NodeElementInfoArgs e) {
            base.UpdateElementInfoBounds(e);
            if(e.HasChildElement)
                UpdateTextBounds(e);
        }
        /// <summary>
        /// Shifts X but keeps the width. In left-to-right layout X moves right by the button width.
        /// In right-to-left layout the text is right-aligned before the button. For example,
        /// content X=10 and width 100 (Right 110), with text 40 and button 16, gives X=54 in
        /// right-to-left and X=26 in left-to-right.
        /// </summary>
        void UpdateTextBounds(NodeElementInfoArgs e) {
            Rectangle contentBounds = e.ContentBounds;
            int buttonWidth = LabelInfoHelper.GetElementWidth(NodeElementType.OperandValueButton, this.SkinProvider, false, "", e.Cache, e.Appearance.Font, null, false);
            if (e.RightToLeft) {
                int textWidth = LabelInfoHelper.GetElementWidth(e.Text, e.Cache, e.Appearance.Font, e.Appearance.GetStringFormat(), false);
                contentBounds.X = contentBounds.Right - textWidth - buttonWidth;
            }
            else contentBounds.X += buttonWidth;
            e.ContentBounds = contentBounds;
        }
    }
}
