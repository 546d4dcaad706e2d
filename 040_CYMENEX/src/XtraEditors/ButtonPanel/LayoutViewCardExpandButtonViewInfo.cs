/*
 * View info for a layout view card expand button whose visual state is read from the group object
 * info args on the button instead of being stored.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonsPanelControl;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class LayoutViewCardExpandButtonViewInfo : GroupBoxButtonViewInfo
    {
        public LayoutViewCardExpandButtonViewInfo(IBaseButton button)
            : base(button, true)
        { }

        public override ObjectState State
        {
            get
            {
                var button = Button as LayoutViewCardExpandButton;
                if (button != null && button.GroupObjectInfoArgs != null)
                {
                    return button.GroupObjectInfoArgs.ButtonState;
                }
                return ObjectState.Normal;
            }
            // Assignments are dropped. State reports Normal when the button is not a
            // LayoutViewCardExpandButton or has no args.
            set { }
        }
    }
}
