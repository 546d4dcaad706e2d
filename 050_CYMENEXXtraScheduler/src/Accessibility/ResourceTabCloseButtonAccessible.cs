/*
 * Exposes the close button of one resource tab to accessibility clients. It finds the tab through
 * the category's tab area and the resource, then takes the first button of that tab's buttons
 * panel as the close button. Pressing it runs that button's command on the scheduler's inner
 * control.
 */
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class ResourceTabCloseButtonAccessible : BaseSchedulerElementAccessible {
        public ResourceTabCloseButtonAccessible(SchedulerViewBase view, object resourceCategoryId, Resource resource)
            : base(view) {
            this.resourceCategoryId = resourceCategoryId;
            this.resource = resource;
        }
        public object CategoryId { get { return resourceCategoryId; } }
        public Resource Resource { get { return resource; } }
        SchedulerHeaderTab GetTab() {
            return GetTabArea()?.HeaderTabs.Find(t => t.Resource == Resource);
        }
        TabArea GetTabArea() {
            return (View?.ViewInfo?.ResourceHeaders.Find(h => h is TabArea && h.ResourceCategory?.Id == CategoryId)) as TabArea;
        }
        /// <summary>
        /// Returns null when the tab, its buttons panel or its buttons are missing; otherwise
        /// returns the first button of the panel.
        /// </summary>
        IBaseButton GetButton() {
            var tab = GetTab();
            if(tab == null)
                return null;
            var buttonsPanel = tab.ButtonsPanel;
            if(buttonsPanel == null)
                return null;
            return buttonsPanel.Buttons?.FirstOrDefault();
        }
        public override object GetOwner() {
            return GetButton();
        }
        /// <summary>
        /// The bounds are those of the tab's whole buttons panel rather than of the single button.
        /// </summary>
        public override Rectangle ClientBounds => GetTab()?.ButtonsPanel?.Bounds ?? Rectangle.Empty;
        protected override AccessibleRole GetRole() {
            return AccessibleRole.PushButton;
        }
        protected override string GetName() {
            // The name is fixed and does not include the resource caption.
            return "Close";
        }
        protected override string GetDefaultAction() {
            // The "Press" action is offered only when the first panel button is a
            // CloseResourceSchedulerButton.
            return !(GetButton() is CloseResourceSchedulerButton) ? null : "Press";
        }
        protected override void DoDefaultAction() {
            if(Scheduler != null)
                ((GetButton() as CloseResourceSchedulerButton)).ExecuteCommand(Scheduler.InnerControl);
        }
        public override void Dispose() {
            if(IsDisposed)
                return;
            resourceCategoryId = null;
            resource = null;
            base.Dispose();
        }
        object resourceCategoryId;
        Resource resource;
    }
}
