/*
 * Forwards scheduler mouse events to the button panels of resource header tab areas. Each event
 * walks the active view's resource headers and yields each tab area's panel handler, followed by
 * the handlers of its header tabs. The original Windows Forms mouse arguments are passed on to
 * each handler. The handlers are read again from the active view on every event.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Portable.Input;
using CYMENEX.XtraScheduler.Drawing;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace CYMENEX.XtraScheduler.Internal {
	class SchedulerButtonMouseHandler {
		public SchedulerButtonMouseHandler(SchedulerControl scheduler) {
			Scheduler = scheduler;
		}
		SchedulerControl Scheduler { get; }
		SchedulerViewInfoBase ViewInfo { get { return Scheduler.ActiveView.ViewInfo; } }
		public void OnMouseMove(PortableMouseEventArgs e) {
			foreach(XtraEditors.ButtonPanel.IButtonsPanelHandler panel in GetButtonsPanels())
				panel.OnMouseMove(e.OriginalEventArgs as MouseEventArgs);
		}
		public void OnMouseLeave() {
			foreach(XtraEditors.ButtonPanel.IButtonsPanelHandler panel in GetButtonsPanels())
				panel.OnMouseLeave();
		}
		public void OnMouseUp(PortableMouseEventArgs e) {
			foreach(XtraEditors.ButtonPanel.IButtonsPanelHandler panel in GetButtonsPanels())
				panel.OnMouseUp(e.OriginalEventArgs as MouseEventArgs);
		}
		public void OnMouseDown(PortableMouseEventArgs e) {
			foreach(XtraEditors.ButtonPanel.IButtonsPanelHandler panel in GetButtonsPanels())
				panel.OnMouseDown(e.OriginalEventArgs as MouseEventArgs);
		}
		IEnumerable<XtraEditors.ButtonPanel.IButtonsPanelHandler> GetButtonsPanels() {
			foreach(var headerBase in ViewInfo.ResourceHeaders) {
				TabArea tabArea = headerBase as TabArea;
				// Enumeration stops at the first header that is not a tab area, so tab areas after
				// it are not reached.
				if(tabArea == null)
					break;
				yield return tabArea.ButtonsPanel.Handler;
				foreach(SchedulerHeaderTab tab in tabArea.HeaderTabs)
					yield return tab.ButtonsPanel.Handler;
			}
		}
	}
}
