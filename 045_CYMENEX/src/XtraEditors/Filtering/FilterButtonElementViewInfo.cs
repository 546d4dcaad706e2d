/*
 * Action button element that is drawn only when the owner control always shows action buttons or
 * when this element's label is the one being hot-tracked; its width comes from its skin painter
 * when there is one.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterButtonElementViewInfo : FilterInteractiveElementViewInfo {
        public FilterButtonElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) { }

        protected override bool CanDrawElement() {
            // Both conditions must hold, so a break still hides the button even when the button
            // mode would show it.
            return base.CanDrawElement() && CanDrawButton();
        }

        protected virtual bool CanDrawButton() {
            return OwnerControl.ShowActionButtonMode == ShowActionButtonMode.Always || FilterViewInfo.OwnerControl.HotTrackLabelInfoViewInfo == FilterViewInfo;
        }

        protected override void DrawContent(GraphicsCache cache, Font font, Color foreColor, StringFormat format) {
            // With no skin painter for this element type, the inherited DrawButton draws the
            // button instead of the per-line painter loop.
            if(ElementPainter == null) {
                DrawButton(cache);
                return;
            }
            base.DrawContent(cache, font, foreColor, format);
        }

        public override int GetElementWidth(GraphicsCache cache, string text, Font font) {
            return GetActionElementWidth();
        }
        protected override int GetActionElementWidth() {
            // DPI is set before measuring so the padding and size limits are computed at the
            // control's scale.
            GInfo.EnsureGraphicsCacheDPI(OwnerControl.ScaleDPI);
            if(ElementPainter == null) return base.GetActionElementWidth();
            return LabelInfoHelper.ApplyPaddingAndSizeConstraints(ElementType, ElementPainter, GInfo.Cache, 0);
        }
    }
}
