/*
 * Value element that hosts an operand button. Its measured width includes the button, its draw
 * arguments flag a child element, and it shows as hot while its button is hot-tracked.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterOperandElementViewInfo : FilterValueElementViewInfo {
        public FilterOperandElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) { }

        public override int GetElementWidth(GraphicsCache cache, string text, Font font) {
            GInfo.AddGraphics(cache.Graphics, OwnerControl.ScaleDPI);
            try {
                // This is the width of an empty operand value button at the current scale. It is
                // added to the text width so the button fits inside the element, for example text
                // 60 plus button 18 gives 78.
                int buttonWidth = LabelInfoHelper.GetElementWidth(NodeElementType.OperandValueButton, OwnerControl.LookAndFeel, false, "", GInfo.Cache, font, null, false);
                int result = base.GetElementWidth(cache, text, font) + buttonWidth;
                return result;
            }
            finally {
                GInfo.ReleaseGraphics();
            }
        }
        protected internal override ObjectState CalcState() {
            ObjectState state = base.CalcState();
            FilterOperandButtonElementViewInfo opearandButtonInfo = FilterViewInfo.OwnerControl.HotTrackItem as FilterOperandButtonElementViewInfo;
            // The element is Hot when the hot-tracked item is an operand button lying inside its
            // bounds, or when a non-editor Value element would otherwise show as Pressed.
            if((opearandButtonInfo != null && ItemBounds.Contains(opearandButtonInfo.ItemBounds)) || (state == ObjectState.Pressed && !LabelInfoHelper.IsEditorElement(this) && (this.ElementType == NodeElementType.Value) ))
                return ObjectState.Hot;
            return state;
        }
        protected override NodeElementInfoArgs CreateInfoArgs(GraphicsCache cache, Rectangle bounds, string text, StringFormat format) {
            NodeElementInfoArgs baseArgs = base.CreateInfoArgs(cache, bounds, text, format);
            baseArgs.HasChildElement = true;
            return baseArgs;
        }
    }
}
