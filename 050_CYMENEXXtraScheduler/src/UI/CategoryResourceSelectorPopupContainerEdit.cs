/*
 * Provides an editor whose dropdown is the category resource selector. The constructor creates the
 * popup control, installs it as the editor's popup, and turns off the close button, resizing and
 * the border. SetParameters passes the scheduler and category id down to the selector. Dispose
 * releases the owned popup control and clears the reference, and the base cleanup still runs if
 * that release throws.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.UI {
	[DXToolboxItem(DXToolboxItemKind.Free)]
	internal class CategoryResourceSelectorPopupContainerEdit : XtraEditors.PopupContainerEdit {
		public CategoryResourceSelectorPopupContainerEdit() {
			CategoryResourceSelectorPopupControl = new CategoryResourceSelectorPopupControl();
			Properties.PopupControl = CategoryResourceSelectorPopupControl;
			Properties.ShowPopupCloseButton = false;
			Properties.PopupSizeable = false;
			BorderStyle = BorderStyles.NoBorder;
		}
		CategoryResourceSelectorPopupControl CategoryResourceSelectorPopupControl { get; set; }
		/// <summary>
		/// Forwards to the popup control, which forwards to the selector control.
		/// </summary>
		internal void SetParameters(SchedulerControl schedulerControl, object resourceCategoryId) {
			CategoryResourceSelectorPopupControl.SetParameters(schedulerControl, resourceCategoryId);
		}
		protected override void Dispose(bool disposing) {
			try {
				if(disposing && CategoryResourceSelectorPopupControl != null) {
					CategoryResourceSelectorPopupControl.Dispose();
					CategoryResourceSelectorPopupControl = null;
				}
			} finally {
				base.Dispose(disposing);
			}
		}
	}
}
