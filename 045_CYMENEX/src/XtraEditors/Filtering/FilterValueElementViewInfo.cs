/*
 * Value element that decides once, at construction, whether its clause's value is drawn as HTML,
 * and that shows a pressed non-editor element as hot instead.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterValueElementViewInfo : FilterInteractiveElementViewInfo {
        private bool allowHtmlDraw;
        public FilterValueElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) {
            // Because this runs in the constructor, AllowHtmlDraw stays fixed for the life of this
            // view info.
            CheckAllowHtmlDraw(infoText);
        }

        public override bool AllowHtmlDraw {
            get { return allowHtmlDraw; }
        }
        void CheckAllowHtmlDraw(LabelInfoText infoText) {
            NodeEditableElement editableElement = infoText.Tag as NodeEditableElement;
            // Without an editable tag the flag stays false, and plain text drawing is used.
            if(editableElement != null) {
                allowHtmlDraw = LabelInfoHelper.IsAllowHtmlDraw((Data.Filtering.Helpers.ClauseNode)editableElement.Node);
            }
        }
        protected internal override ObjectState CalcState() {
            ObjectState state = base.CalcState();
            // Editor elements keep the Pressed look from the base state.
            if(state == ObjectState.Pressed && !LabelInfoHelper.IsEditorElement(this))
                return ObjectState.Hot;
            return state;
        }
    }
}
