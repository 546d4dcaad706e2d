/*
 * Carries one breadcrumb node's paint data to a node painter. The view info owns a single
 * instance, and the edit painter refills it through Init before each node is drawn. Its fields
 * therefore hold the last node loaded, and ResetAppearance clears only the appearance.
 */
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing {
    public class BreadCrumbNodeObjectInfoArgs : ObjectInfoArgs {
        string caption;
        bool showCaption;
        bool allowDropDown;
        Rectangle textBounds, dropDownButtonBounds;
        BreadCrumbEditViewInfo viewInfo;
        AppearanceObject paintAppearance;
        public BreadCrumbNodeObjectInfoArgs(BreadCrumbEditViewInfo viewInfo)
            : base() {
            this.caption = string.Empty;
            this.textBounds = Rectangle.Empty;
            this.viewInfo = viewInfo;
            this.paintAppearance = null;
            // Drop-down stays allowed until Init copies the node's own setting.
            this.allowDropDown = true;
        }
        public virtual void Init(BreadCrumbNodeInfo nodeInfo) {
            Bounds = nodeInfo.Bounds;
            State = nodeInfo.State;
            allowDropDown = nodeInfo.AllowDropDown;
            caption = nodeInfo.Caption;
            textBounds = nodeInfo.TextBounds;
            showCaption = nodeInfo.ShowCaption;
            dropDownButtonBounds = nodeInfo.DropDownButtonBounds;
            paintAppearance = nodeInfo.PaintAppearance;
        }
        public virtual void ResetAppearance() {
            // Only the appearance is cleared, so bounds, caption and state keep the last node's
            // values.
            paintAppearance = null;
        }
        public ObjectState DropDownButtonState {
            get {
                ObjectState res = this.State;
                // When drop-down is not allowed, the Pressed flag is masked out so the button
                // never draws pressed; for example, State Hot|Pressed yields Hot.
                if(!AllowDropDown) res &= ~ObjectState.Pressed;
                return res;
            }
        }
        public bool AllowDropDown { get { return allowDropDown; } }
        public string Caption { get { return caption; } }
        public bool ShowCaption { get { return showCaption; } }
        public Rectangle TextBounds { get { return textBounds; } }
        public Rectangle DropDownButtonBounds { get { return dropDownButtonBounds; } }
        public BreadCrumbEditViewInfo ViewInfo { get { return viewInfo; } }
        public AppearanceObject PaintAppearance { get { return paintAppearance; } }
        /// <summary>
        /// An empty drop-down rectangle means the node has no drop-down button.
        /// </summary>
        public bool HasDropDownButton { get { return this.DropDownButtonBounds != Rectangle.Empty; } }
    }
}
