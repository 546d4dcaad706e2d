/*
 * Builds a popup menu listing the resources of one resource category whose header tabs are
 * currently hidden, and lets the user switch the category to one of them. PopulatePopupMenu finds
 * the tab area for the given category id among the active view's resource headers. It adds one
 * item per invisible tab, and each item carries its resource and category id. A click on an item
 * goes to OnClick, which makes that resource both the category's selected resource and the
 * scheduler's selected resource.
 */
using System;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Localization.Internal;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraScheduler.Localization;

namespace CYMENEX.XtraScheduler.Design {
    public class MoreResourcesPopupMenu : DXPopupMenu {
        SchedulerControl scheduler;
        public MoreResourcesPopupMenu(SchedulerControl scheduler) : base(null) { 
            this.scheduler = scheduler;
        }

        protected internal void PopulatePopupMenu(object resourceCategoryId) {
            SchedulerHeaderCollection headers = scheduler.ActiveView.ViewInfo.ResourceHeaders;
            // Headers that are not a TabArea, or a null header collection, leave the menu
            // unchanged.
            var tabArea = headers?.FirstOrDefault(x => x.ResourceCategory.Id == resourceCategoryId) as TabArea;
            if (tabArea == null) return;
            scheduler.ActiveView.GetFilteredResources();
            foreach(SchedulerHeaderTab headerTab in tabArea.HeaderTabs) {
                // Visible tabs are already shown in the header, so only hidden ones become menu
                // items.
                if(!headerTab.IsVisible)
                    Items.Add(new ResourceCategoryMenuItem(headerTab.Resource.Caption, OnClick, headerTab.Resource, resourceCategoryId));
            }
        }

        protected internal void OnClick(object sender, EventArgs e) {
            ResourceCategoryMenuItem item = sender as ResourceCategoryMenuItem;
            // Both assignments run inside one update block, and the finally ensures EndUpdate is
            // called even if the category lookup or an assignment throws.
            scheduler.BeginUpdate();
            try {
                scheduler.ResourceCategories.FirstOrDefault(x => x.Id == item.ResourceCategoryId).SelectedResource = item.Resource;
                scheduler.Selection.Resource = item.Resource;
            } finally {
                scheduler.EndUpdate();
            }
        }
    }

    public class ResourceCategoryMenuItem : SchedulerMenuItem {
        public ResourceCategoryMenuItem(string caption, EventHandler click, Resource resource, object resourceCategoryId)
            : base(caption, click ) {
                Resource = resource;
                ResourceCategoryId = resourceCategoryId;
        }

        protected internal Resource Resource { get; set; }
        protected internal object ResourceCategoryId { get; set; }
    }
}
