/*
 * Exposes one resource tab of a category's tab area as an accessible page tab. The tab is looked
 * up on each call, first finding the category's tab area by category id and then the tab by
 * resource. Selecting it runs the scheduler's command that switches the active tab. When close
 * buttons are enabled in the view options, the tab carries a close-button child.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class ResourceTabAccessible : BaseSchedulerElementAccessible {
        public ResourceTabAccessible(SchedulerViewBase view, object resourceCategoryId, Resource resource)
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
            // The tab area is the resource header that is a TabArea of this category; headers of
            // any other type are skipped.
            return (View?.ViewInfo?.ResourceHeaders.Find(h => h is TabArea && h.ResourceCategory?.Id == CategoryId)) as TabArea;
        }
        public override object GetOwner() {
            return GetTab();
        }
        public override Rectangle ClientBounds => GetTab()?.Bounds ?? Rectangle.Empty;
        protected override AccessibleRole GetRole() {
            return AccessibleRole.PageTab;
        }
        protected override string GetName() {
            return Resource?.Caption;
        }
        protected override AccessibleStates GetState() {
            // Without a resource no state is reported; otherwise the tab is selected when its
            // category's SelectedResource is this same resource object.
            if(Resource == null)
                return AccessibleStates.None;
            var result = AccessibleStates.Selectable;
            if(Scheduler?.ResourceCategories.Find(c => c.Id == CategoryId)?.SelectedResource == Resource)
                result |= AccessibleStates.Selected;
            return result;
        }
        /// <summary>
        /// The selection flags are not inspected; any select request activates this tab.
        /// </summary>
        protected override void Select(AccessibleSelection flags) {
            if(Scheduler != null)
                Commands.SwitchActiveTabCommand.Execute(Scheduler.InnerControl, CategoryId, Resource);
        }
        /// <summary>
        /// Both child methods test the same ShowCloseButton option, so the reported count of one
        /// button matches the child that is added.
        /// </summary>
        protected override ChildrenInfo GetChildrenInfo() {
            return (Scheduler?.OptionsView.ResourceCategories.ShowCloseButton ?? false) ? new ChildrenInfo("Button", 1) : new ChildrenInfo();
        }
        protected override void OnChildrenCountChanged() {
            if(Scheduler?.OptionsView.ResourceCategories.ShowCloseButton ?? false)
                AddChild(new ResourceTabCloseButtonAccessible(View, CategoryId, Resource));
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
