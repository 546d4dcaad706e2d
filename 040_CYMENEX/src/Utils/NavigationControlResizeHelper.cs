/*
 * Handles window messages for a resizable navigation control so that its splitter drives native
 * Windows sizing. Hit-testing over the splitter reports a left or right border, non-client sizing
 * trims the content margins from the client area, and painting of that area is passed to the
 * control. Between WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE, each WM_WINDOWPOSCHANGING is rewritten:
 * the width is clamped to the minimum and maximum, widths up to twice the collapsed width snap to
 * the collapsed width, and Expanded follows the drag direction. prevWidth and isInSizingMode carry
 * state between these messages, and Dispose detaches the control so later messages are ignored.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Utils {
	using CYMENEX.Utils.Drawing.Utils;
	public class NavigationControlResizeHelper : IDisposable {
		IResizableNavigationControl control;
		bool isInSizingMode;
		protected IResizableNavigationControl Control {
			get { return control; }
		}
		public NavigationControlResizeHelper(IResizableNavigationControl control) {
			this.control = control;
		}
		/// <summary>
		/// A true result means the message was fully handled here. The enter and exit cases update
		/// state but return false so that default processing still runs.
		/// </summary>
		public bool ProcessResizeMessage(ref Message m) {
			if(Control == null || !Control.IsHandleCreated)return false;
			switch(m.Msg) {
				case NativeMethods.WM_NCHITTEST:
					return DoNCHitTest(ref m);
				case NativeMethods.WM_NCCALCSIZE:
					NCCalcSize(ref m);
					return true;
				case NativeMethods.WM_NCPAINT:
					Control.DrawNCArea(Control.Handle, m);
					return true;
				case NativeMethods.WM_ENTERSIZEMOVE:
					isInSizingMode = true;
					// Records the starting width so the first WINDOWPOSCHANGING can tell whether
					// the drag is shrinking or growing the control.
					prevWidth = Control.Size.Width;
					return false;
				case NativeMethods.WM_EXITSIZEMOVE:
					isInSizingMode = false;
					prevWidth = -1;
					Control.OnEndResizing();
					return false;
				case NativeMethods.WM_WINDOWPOSCHANGING:
					if(isInSizingMode) {
						if(ProcessWindowPosChanging(m.LParam)) return true;
					}
					return false;
			}
			return false;
		}
		int prevWidth = -1;
		bool isInUpdate;
		[System.Security.SecuritySafeCritical]
		protected bool ProcessWindowPosChanging(IntPtr intPtr) {
			if(isInUpdate) return false;
			NativeMethods.WINDOWPOS pos = (NativeMethods.WINDOWPOS)Marshal.PtrToStructure(intPtr, typeof(NativeMethods.WINDOWPOS));
			// When the control does not want position updates, only the min/max clamp is applied
			// and the collapse logic is skipped.
			if(!Control.ShouldUpdatePosition) {
				isInUpdate = true;
				try {
					pos = CheckMinMaxSize(pos);
					Marshal.StructureToPtr(pos, intPtr, false);
				}
				finally {
					isInUpdate = false;
				}
				return true;
			}
			int collapsedWidth = Control.GetCollapsedWidth();
			// Example: with a collapsed width of 40, any requested width up to 80 snaps to 40.
			int maxCollapseWidth = collapsedWidth * 2;
			// Expanded is toggled only when the drag goes against the current state (shrinking
			// while expanded or growing while collapsed), and never on the first message, before
			// prevWidth is known.
			bool updateExpanded = prevWidth != -1 && ((prevWidth > pos.cx && Control.Expanded) || (prevWidth < pos.cx && !Control.Expanded));
			isInUpdate = true;
			try {
				pos = CheckMinMaxSize(pos);
				if(pos.cx <= maxCollapseWidth) {
					pos = SetCollapsedBounds(pos, collapsedWidth);
					if(updateExpanded)
						Control.Expanded = false;
				} else {
					if(Control.SuppressUpdateSize)
						pos = SetCollapsedBounds(pos, collapsedWidth);
					if(updateExpanded)
						Control.Expanded = true;
				}
			}
			finally {
				isInUpdate = false;
			}
			// The snapped width is remembered, so the next direction check compares against what
			// was actually applied.
			prevWidth = pos.cx;
			pos.flags |= 0x0004;
			Marshal.StructureToPtr(pos, intPtr, false);
			return true;
		}
		NativeMethods.WINDOWPOS SetCollapsedBounds(NativeMethods.WINDOWPOS pos, int collapsedWidth) {
			pos.cx = collapsedWidth;
			if(Control.Dock == DockStyle.Right) {
				// Keeps a right-docked control flush with the parent's right edge by moving x as
				// the width shrinks.
				pos.x = Control.Parent.ClientRectangle.Width - collapsedWidth;
			}
			return pos;
		}
		NativeMethods.WINDOWPOS CheckMinMaxSize(NativeMethods.WINDOWPOS pos) {
			// A MaximumSize width of 0 means no upper limit. Example: with a maximum of 300 and a
			// requested 350, deltaW is -50, so cx becomes 300 and a right-docked x moves 50 right
			// to keep the right edge fixed.
			if(Control.MaximumSize.Width > 0) {
				if(pos.cx > Control.MaximumSize.Width) {
					int deltaW = Control.MaximumSize.Width - pos.cx;
					pos.cx += deltaW;
					if(Control.Dock == DockStyle.Right) {
						pos.x -= deltaW;
					}
				}
			}
			// Example: with a minimum of 100 and a requested 80, deltaW is 20, so cx becomes 100
			// and a right-docked x moves 20 left.
			if(pos.cx < Control.MinimumSize.Width) {
				int deltaW = Control.MinimumSize.Width - pos.cx;
				pos.cx += deltaW;
				if(Control.Dock == DockStyle.Right) {
					pos.x -= deltaW;
				}
			}
			return pos;
		}
		[System.Security.SecuritySafeCritical]
		protected virtual void NCCalcSize(ref Message m) {
			// A WParam of 1 means LParam points to NCCALCSIZE_PARAMS, whose first rectangle is
			// adjusted. Otherwise LParam points to a single RECT. Only left and right are inset;
			// top and bottom are unchanged.
			if(m.WParam == new IntPtr(1)) {
				NativeMethods.NCCALCSIZE_PARAMS p = (NativeMethods.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.NCCALCSIZE_PARAMS));
				p.rgrc0.Left +=  Control.ContentMargin.Left;
				p.rgrc0.Right -= Control.ContentMargin.Right;
				Marshal.StructureToPtr(p, m.LParam, false);
			} else {
				NativeMethods.RECT rect = (NativeMethods.RECT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.RECT));
				rect.Left +=  Control.ContentMargin.Left;
				rect.Right -= Control.ContentMargin.Right;
				Marshal.StructureToPtr(rect, m.LParam, false);
			}
			m.Result = IntPtr.Zero;
		}
		/// <summary>
		/// Converts the screen coordinates packed in LParam to coordinates relative to the window
		/// rectangle, which includes the non-client area.
		/// </summary>
		public Point GetPointFromMessage(Message m) {
			NativeMethods.RECT rect = new NativeMethods.RECT();
			NativeMethods.GetWindowRect(Control.Handle, ref rect);
			Point mpoint = NativeMethods.GetPoint(m.LParam);
			return new Point(mpoint.X - rect.Left, mpoint.Y - rect.Top);
		}
		protected virtual bool DoNCHitTest(ref Message m) {
			Point screenPoint = GetPointFromMessage(m);
			// HorzSplitterRect is compared in window-relative coordinates, despite the variable
			// name.
			if(Control.HorzSplitterRect.Contains(screenPoint)) {
				// The splitter sits on the left edge when exactly one of the following holds: the
				// layout is right-to-left, or the control is docked right. Otherwise it is on the
				// right edge.
				if(Control.IsRightToLeftLayout && Control.Dock != DockStyle.Right ||
					!Control.IsRightToLeftLayout && Control.Dock == DockStyle.Right)
					m.Result = new IntPtr(NativeMethods.HTLEFT);
				else
					m.Result = new IntPtr(NativeMethods.HTRIGHT);
				return true;
			}
			return false;
		}
		public void Dispose() {
			control = null;
		}
	}
}
