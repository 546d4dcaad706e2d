/*
 * Paints the filter node buttons from skin glyphs. The add, delete and group-commands buttons use
 * the action-button skin element, while every other button type uses the operand-button skin.
 * Images are picked from a glyph strip that groups them in threes: normal, hot, pressed.
 * HasSkinImages reports whether the strip is long enough for a given button. Operand buttons are
 * widened by a skin-defined indent when bounds are measured. CalcContentBounds removes that indent
 * again, and UpdateElementInfoBounds makes the element bounds equal to the content bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Skins.Drawing;
using CYMENEX.XtraEditors.LocalizationExtend;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeButtonElementPainter : NodeElementPainter {
        public NodeButtonElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }
        /// <summary>
        /// Buttons never draw text, for any element type.
        /// </summary>
        public override bool CanDrawText(NodeElementType type) {
            return false;
        }
        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return IsNodeActionButton(elementType) ? CommonSkins.SkinNodeActionButton : CommonSkins.SkinNodeOperandButton;
        }
        bool IsNodeActionButton(NodeElementType elementType) {
            return elementType == NodeElementType.AddButton
                || elementType == NodeElementType.DeleteButton
                || elementType == NodeElementType.GroupCommandsButton;
        }
        /// <summary>
        /// Hot is tested before Pressed, so a state carrying both flags gets the hot image. For
        /// example, a pressed group-commands button gets 6 + 2 = 8, and a hot delete button gets 3
        /// + 1 = 4.
        /// </summary>
        protected override int CalcSkinImageIndex(NodeElementInfoArgs e) {
            const int offsetHotImage = 1;
            const int offsetPressedImage = 2;
            switch(e.Type) {
                case NodeElementType.DeleteButton:
                case NodeElementType.OperandPropertyButton:
                    const int startPropertiesImages = 3;
                    if((e.State & ObjectState.Hot) == ObjectState.Hot)
                        return startPropertiesImages + offsetHotImage;
                    if((e.State & ObjectState.Pressed) == ObjectState.Pressed)
                        return startPropertiesImages + offsetPressedImage;
                    return startPropertiesImages;
                case NodeElementType.GroupCommandsButton:
                case NodeElementType.OperandParameterButton:
                    const int startCommandImages = 6;
                    if((e.State & ObjectState.Hot) == ObjectState.Hot)
                        return startCommandImages + offsetHotImage;
                    if((e.State & ObjectState.Pressed) == ObjectState.Pressed)
                        return startCommandImages + offsetPressedImage;
                    return startCommandImages;
                default:
                    return base.CalcSkinImageIndex(e);
            }
        }
        /// <summary>
        /// The client rectangle is ignored. The size is the skin element's minimum size with all
        /// image parts, plus the operand indent.
        /// </summary>
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
            NodeElementInfoArgs args = e as NodeElementInfoArgs;
            SkinElementInfo info = GetSkinElementInfo(args, SkinImagePart.All);
            Rectangle bounds = SkinElementPainter.Default.CalcObjectMinBounds(info);
            bounds.Width += GetButtonIndent(args);
            return bounds;
        }
        /// <summary>
        /// Reads the operand indent from the skin while the skin's DPI is forced to the cache's
        /// scale factor. The fallback is 2 pixels, scaled horizontally by that factor when one is
        /// set. Non-operand buttons, or a missing skin element, give 0.
        /// </summary>
        int GetButtonIndent(NodeElementInfoArgs args) {
            if(IsOperandButton(args.Type)) {
                SkinElement backgroundSkinElement = GetBackgroundSkinElement(args.Type);
                if(backgroundSkinElement != null) {
                    using(SafeForcedSkinElementDpiChange.Create(backgroundSkinElement, args.Cache.ScaleFactor, false)) {
                        int defaultOperandIndent = args.Cache.ScaleFactor.HasValue ? 
                            ScaleUtils.ScaleHorizontal(2, args.Cache.ScaleFactor.Value) : ScaleUtils.ScaleValue(2, false);
                        return backgroundSkinElement.Properties.GetInteger(CommonSkins.OptOperandButtonIndent, defaultOperandIndent);
                    }
                }
            }
            return 0;
        }
        bool IsOperandButton(NodeElementType type) {
            return type == NodeElementType.OperandPropertyButton
                || type == NodeElementType.OperandValueButton
                || type == NodeElementType.OperandParameterButton;
        }
        /// <summary>
        /// Takes back the indent that CalcBoundsByClientRectangle added, so the content is narrower
        /// than the measured button by exactly that amount.
        /// </summary>
        public override Rectangle CalcContentBounds(NodeElementInfoArgs e) {
            Rectangle res = base.CalcContentBounds(e);
            res.Width -= GetButtonIndent(e);
            return res;
        }
        /// <summary>
        /// The base update runs first, and then the whole element bounds shrink to the content
        /// bounds.
        /// </summary>
        protected override void UpdateElementInfoBounds(NodeElementInfoArgs e) {
            base.UpdateElementInfoBounds(e);
            e.Bounds = e.ContentBounds;
        }
        /// <summary>
        /// The thresholds are the size of the group each button reaches: images 0-2, 3-5 or 6-8.
        /// For example, a group-commands button needs at least 9 images. Types not listed, or a
        /// missing glyph, return false.
        /// </summary>
        public bool HasSkinImages(NodeElementType elementType) {
            SkinElement e = GetBackgroundSkinElement(elementType);
            if(e != null && e.Glyph != null)
                switch(elementType) {
                    case NodeElementType.AddButton:
                    case NodeElementType.OperandValueButton:
                        return e.Glyph.ImageCount >= 3;
                    case NodeElementType.DeleteButton:
                    case NodeElementType.OperandPropertyButton:
                        return e.Glyph.ImageCount >= 6;
                    case NodeElementType.GroupCommandsButton:
                    case NodeElementType.OperandParameterButton:
                        return e.Glyph.ImageCount >= 9;
                }
            return false;
        }
    }
}
