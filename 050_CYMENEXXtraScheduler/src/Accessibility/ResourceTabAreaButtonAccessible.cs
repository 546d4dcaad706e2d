/*
 * Exposes one push button of a category's tab area to accessibility clients. It holds the button
 * object itself and finds the button's layout info in the tab area only to get bounds. Name, state
 * and default action come from the button's type and visibility.
 */
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class ResourceTabAreaButtonAccessible : BaseSchedulerElementAccessible {
        public ResourceTabAreaButtonAccessible(SchedulerViewBase view, object resourceCategoryId, SchedulerButton button)
            : base(view) {
            this.resourceCategoryId = resourceCategoryId;
            this.button = button;
        }
        public object CategoryId { get { return resourceCategoryId; } }
        public SchedulerButton Button { get { return button; } }
        /// <summary>
        /// Finds the category's tab area, then the info entry for this same button object. Returns
        /// null when either is missing, which gives empty bounds.
        /// </summary>
        XtraEditors.ButtonPanel.BaseButtonInfo GetButtonInfo() {
            var tabArea = (View?.ViewInfo?.ResourceHeaders.Find(h => h is TabArea && h.ResourceCategory?.Id == CategoryId)) as TabArea;
            var btns = tabArea?.ButtonsPanel?.ViewInfo?.Buttons as List<XtraEditors.ButtonPanel.BaseButtonInfo>;
            return btns?.Find(b => b.Button == Button);
        }
        public override object GetOwner() {
            return Button;
        }
        public override Rectangle ClientBounds => GetButtonInfo()?.Bounds ?? Rectangle.Empty;
        protected override AccessibleRole GetRole() {
            return AccessibleRole.PushButton;
        }
        protected override string GetName() {
            // A MoreResourcesSchedulerButton is named "More Resources"; any other button is named
            // "Add Resource".
            return Button is MoreResourcesSchedulerButton ? "More Resources" : "Add Resource";
        }
        protected override AccessibleStates GetState() {
            // A null or hidden button reports Invisible; a visible one reports no state flags.
            if(Button?.Visible != true)
                return AccessibleStates.Invisible;
            return AccessibleStates.None;
        }
        protected override string GetDefaultAction() {
            // Only a DefaultSchedulerButton offers the "Press" action, which DoDefaultAction
            // carries out by running the button's command on the inner control.
            return !(Button is DefaultSchedulerButton) ? null : "Press";
        }
        protected override void DoDefaultAction() {
            if(Scheduler != null)
                ((Button as DefaultSchedulerButton)).ExecuteCommand(Scheduler.InnerControl);
        }
        public override void Dispose() {
            if(IsDisposed)
                return;
            resourceCategoryId = null;
            button = null;
            base.Dispose();
        }
        object resourceCategoryId;
        SchedulerButton button;
    }
}
