/*
 * Hosts the selector control, docked to fill, and takes the selector's designed size so the popup
 * opens at that size. Because this container is the selector's Parent, the selector's OK and
 * Cancel buttons find it and close or cancel its owner editor. Dispose releases the hosted
 * control, clears the reference, and then runs the base cleanup in a finally block.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.AccessControls;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.UI {
	[DXToolboxItem(DXToolboxItemKind.Free)]
	internal class CategoryResourceSelectorPopupControl : XtraEditors.PopupContainerControl {
		public CategoryResourceSelectorPopupControl() {
			CategoryResourceSelectorControl = new CategoryResourceSelectorControl();
			CategoryResourceSelectorControl.Dock = DockStyle.Fill;
			Size = CategoryResourceSelectorControl.Size;
			Controls.Add(CategoryResourceSelectorControl);
		}
		CategoryResourceSelectorControl CategoryResourceSelectorControl { get; set; }
		internal void SetParameters(SchedulerControl schedulerControl, object resourceCategoryId) {
			CategoryResourceSelectorControl.SetParameters(schedulerControl, resourceCategoryId);
		}
		protected override void Dispose(bool disposing) {
			try {
				if(disposing && CategoryResourceSelectorControl != null) {
					CategoryResourceSelectorControl.Dispose();
					CategoryResourceSelectorControl = null;
				}
			} finally {
				base.Dispose(disposing);
			}
		}
	}
}
