/*
 * Routes mouse wheel input from a control to its form's IMouseWheelContainer, then to the deepest
 * visible, enabled child under the pointer that implements IMouseWheelSupport. Smart processing is
 * on only while the settable flag is true and the cached system routing setting is off; otherwise
 * DoMouseWheel hands the event straight to the container. Each hop converts the location through
 * screen coordinates so it stays client-relative to its receiver.
 */
using CYMENEX.Data.Utils.Registry;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Drawing {
	public class MouseWheelHelper {
		/// <summary>
		/// Read once from DXSystemSettings and kept in this static field afterwards.
		/// </summary>
		static bool? isMouseWheelSystemRoutingEnabled = null;
		public static bool IsMouseWheelSystemRoutingEnabled() {
			if(isMouseWheelSystemRoutingEnabled != null)
				return isMouseWheelSystemRoutingEnabled.Value;
			isMouseWheelSystemRoutingEnabled = DXSystemSettings.IsMouseWheelSystemRoutingEnabled;
			return isMouseWheelSystemRoutingEnabled.Value;
		}
		static bool smartMouseWheelProcessing = true;
		/// <summary>
		/// Setting false always disables smart processing; setting true enables it only while
		/// system routing is off.
		/// </summary>
		public static bool SmartMouseWheelProcessing {
			get {
				if(smartMouseWheelProcessing)
					return !IsMouseWheelSystemRoutingEnabled();
				return smartMouseWheelProcessing;
			}
			set { smartMouseWheelProcessing = value; }
		}
		/// <summary>
		/// For an MDI child whose MDI parent is a MouseWheelContainerForm, that parent becomes the
		/// container. Returns true when the event was already handled or has now been routed,
		/// marking HandledMouseEventArgs handled.
		/// </summary>
		public static bool ProcessSmartMouseWheel(Control control, MouseEventArgs e) {
			if(!SmartMouseWheelProcessing) return false;
			MouseWheelContainerForm mainForm = control.FindForm() as MouseWheelContainerForm;
			IMouseWheelContainer container;
			if(mainForm != null && mainForm.IsMdiChild) {
				MouseWheelContainerForm parent = mainForm.MdiParent as MouseWheelContainerForm;
				if(parent != null) mainForm = parent;
				if(mainForm == null || !control.IsHandleCreated) return false;
				container = mainForm;
			} else {
				container = control.FindForm() as IMouseWheelContainer;
				if(mainForm == null && container == null || !control.IsHandleCreated) return false;
			}
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if(hme != null && hme.Handled) return true;
			// Converts from the control's client coordinates to the container's through screen
			// coordinates.
			Point point = control.PointToScreen(e.Location);
			Point point1 = container.Control.PointToClient(point);
			DXMouseEventArgs ea = Clone(DXMouseEventArgs.GetMouseArgs(e), point1);
			ProcessMouseWheel(container, ea);
			if(hme != null) hme.Handled = true;
			return true;
		}
		static DXMouseEventArgs Clone(DXMouseEventArgs source, Point newLocation) {
			return new DXMouseEventArgs(source.Button, source.Clicks, newLocation.X, newLocation.Y, source.Delta) { ishMouseWheel = source.IsHMouseWheel };
		}
		public static bool IsAllowSmartMouseWheel(Control control, MouseEventArgs e) { return ProcessSmartMouseWheel(control, e); }
		public static bool IsAllowSmartMouseWheel(Control control) {
			if((!SmartMouseWheelProcessing)) return false;
			return control.FindForm() is IMouseWheelContainer;
		}
		public static void DoMouseWheel(IMouseWheelContainer container, MouseEventArgs e) {
			if(SmartMouseWheelProcessing) ProcessMouseWheel(container, e);
			else container.BaseOnMouseWheel(e);
		}
		/// <summary>
		/// The container sees the event first; if it marks it handled, no child receives it.
		/// </summary>
		static void ProcessMouseWheel(IMouseWheelContainer container, MouseEventArgs e) {
			container.BaseOnMouseWheel(e);
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if(hme != null && hme.Handled) return;
			Control control = FindControl(e.Location, container.Control);
			if(control != container.Control) {
				Point pt = control.PointToClient(container.Control.PointToScreen(e.Location));
				ProcessControlMouseWheel(Clone(DXMouseEventArgs.GetMouseArgs(e), pt), control);
			}
		}
		static void ProcessControlMouseWheel(MouseEventArgs e, Control controlInPosition) {
			IMouseWheelSupport support = controlInPosition as IMouseWheelSupport;
			if(support != null) support.OnMouseWheel(e);
		}
		/// <summary>
		/// Depth-first search in child order: hidden, disabled, scrollbar and Ignore-flagged
		/// children are skipped, the first child containing the point is searched further, and
		/// parent is returned when none matches.
		/// </summary>
		static Control FindControl(Point point, Control parent) {
			for(int n = 0; n < parent.Controls.Count; n++) {
				Control ctrl = parent.Controls[n];
				if(CanIgnoreControl(ctrl)) continue;
				if(ctrl.Bounds.Contains(point)) {
					var mwInfo = ctrl as IMouseWheelSupportIgnore;
					if(mwInfo != null && mwInfo.Ignore) return ctrl;
					// Without created handles the point is passed down unconverted.
					Point p = parent.IsHandleCreated ? parent.PointToScreen(point) : point;
					Control res = FindControl(ctrl.IsHandleCreated ? ctrl.PointToClient(p) : point, ctrl);
					if(res != null) return res;
					return ctrl;
				}
			}
			return parent;
		}
		static bool CanIgnoreControl(Control ctrl) {
			if(!ctrl.Visible || !ctrl.Enabled) return true;
			if(ctrl is ScrollBarBase) return true;
			var mwInfo = ctrl as IMouseWheelSupportIgnore;
			if(mwInfo != null && mwInfo.Ignore) return true;
			return false;
		}
	}
}
