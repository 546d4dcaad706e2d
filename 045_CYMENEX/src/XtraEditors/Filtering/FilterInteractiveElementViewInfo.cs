/*
 * Element that reacts to the mouse and to focus by mapping its situation to a visual state, which
 * the painter uses to choose a skin image.
 */
using System.Drawing;

using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterInteractiveElementViewInfo : FilterElementViewInfo {

        public FilterInteractiveElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, NodeElementType elementType, ISkinProvider skinProvider, int width, Point location) : base(viewInfo, infoText, elementType, skinProvider, width, location) { }

        protected bool IsPressed {
            get { return IsActive && ViewInfo.IsPressed; }
        }
        protected internal override ObjectState CalcState() {
            // Checks run in priority order: pressed or editor gives Pressed, active gives Hot,
            // then focused gives Selected unless the element is an editor or action element;
            // anything else stays Normal.
            ObjectState state = ObjectState.Normal;
            if(IsPressed || LabelInfoHelper.IsEditorElement(this)) {
                state = ObjectState.Pressed;
            }else if (IsActive) {
                state = ObjectState.Hot;
            } else if (OwnerControl.FocusedItem == this && !LabelInfoHelper.IsEditorElement(this) && !LabelInfoHelper.IsActionElement(InfoText.Text) ) {
                state = ObjectState.Selected;
            }
            return state;
        }
    }
}
