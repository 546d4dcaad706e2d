/*
 * Exposes a category's resource tab area as an accessible tab list whose children are its visible
 * tabs followed by its visible buttons. It looks up the tab area in the current layout by category
 * id and builds child accessibles from that layout. The selected child is found by asking each tab
 * child for its Selected state, which ResourceTabAccessible derives from the category's selected
 * resource.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class ResourceTabAreaAccessible : BaseSchedulerElementAccessible {
        public ResourceTabAreaAccessible(SchedulerViewBase view, object resourceCategoryId)
            : base(view) {
            this.resourceCategoryId = resourceCategoryId;
        }
        public object CategoryId { get { return resourceCategoryId; } }
        TabArea GetTabArea() {
            return (View?.ViewInfo?.ResourceHeaders.Find(h => h is TabArea && h.ResourceCategory?.Id == CategoryId)) as TabArea;
        }
        List<SchedulerHeaderTab> GetVisibleTabs() {
            return GetTabArea()?.HeaderTabs.FindAll(t => t.IsVisible);
        }
        List<XtraEditors.ButtonPanel.BaseButtonInfo> GetVisibleButtons() {
            // The buttons collection is used only when it is a list of BaseButtonInfo; otherwise
            // null comes back and is counted as zero buttons.
            var btns = GetTabArea()?.ButtonsPanel?.ViewInfo?.Buttons as List<XtraEditors.ButtonPanel.BaseButtonInfo>;
            // Only visible entries whose button is a SchedulerButton are kept.
            return btns?.FindAll(b => b.Button is SchedulerButton sb && sb.Visible);
        }
        public override object GetOwner() {
            return GetTabArea();
        }
        public override Rectangle ClientBounds => GetTabArea()?.Bounds ?? Rectangle.Empty;
        protected override AccessibleRole GetRole() {
            return AccessibleRole.PageTabList;
        }
        protected override string GetName() {
            // The name is chosen in this order: the category caption, then all tab captions
            // joined, such as "Alpha, Beta, Gamma" for three tabs, then a fixed text.
            string name = Scheduler?.ResourceCategories.Find(c => c.Id == CategoryId)?.Caption;
            if(!string.IsNullOrEmpty(name))
                return name;
            var area = GetTabArea();
            if(area != null && area.HeaderTabs.Count > 0) {
                string caption = area.HeaderTabs[0].Caption;
                for(int i = 1; i < area.HeaderTabs.Count; i++)
                    caption += ", " + area.HeaderTabs[i].Caption;
                return caption;
            }
            return "Resource Tabs";
        }
        protected override ChildrenInfo GetChildrenInfo() {
            var result = new ChildrenInfo();
            if(GetTabArea() != null) {
                // The "Tab" and "Button" counts come from the same visible-tab and visible-button
                // lookups that OnChildrenCountChanged adds from, so counts and children agree.
                result["Tab"] = GetVisibleTabs()?.Count ?? 0;
                result["Button"] = GetVisibleButtons()?.Count ?? 0;
            }
            return result;
        }
        protected override void OnChildrenCountChanged() {
            if(GetTabArea() != null) {
                var tabs = GetVisibleTabs();
                var btns = GetVisibleButtons();
                if(tabs != null) {
                    // Tabs are added before buttons, so tab children come first in child order.
                    foreach(var t in tabs) {
                        AddChild(new ResourceTabAccessible(View, CategoryId, t.Resource));
                    }
                }
                if(btns != null) {
                    foreach(var b in btns) {
                        AddChild(new ResourceTabAreaButtonAccessible(View, CategoryId, (SchedulerButton)b.Button));
                    }
                }
            }
        }
        protected override BaseAccessible GetSelected() {
            // Only tab children are considered, so a button is never returned as selected.
            return FindAccessible(a => (a is ResourceTabAccessible) && (a.State & AccessibleStates.Selected) != 0);
        }
        public override void Dispose() {
            if(IsDisposed)
                return;
            resourceCategoryId = null;
            base.Dispose();
        }
        object resourceCategoryId;
    }
}
