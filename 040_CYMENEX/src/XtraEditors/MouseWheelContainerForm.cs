/*
 * Adds horizontal mouse-wheel dispatch and a MinimumSize setter that avoids re-entrant resizing.
 * OnMouseWheel hands wheel events to MouseWheelHelper. BaseOnMouseWheel is the interface entry
 * that routes horizontal events to OnMouseHWheel and all others to the base handler. When
 * MinimumSize changes on a top-level form that has a handle, DoChangeMinimumSize raises
 * minSizeChanging. It then sets the base value while the native window is detached and resizes
 * through SetWindowPos. While the counter is positive, size-only bounds changes and minimum-size
 * notifications are suppressed, and one notification is raised afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Helpers;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Base form with MouseWheelto horizontal scrolling support.
	/// </summary>
	[System.ComponentModel.DXToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class MouseWheelContainerForm : DForm, IMouseWheelContainer {
		Control IMouseWheelContainer.Control { get { return this; } }
		void IMouseWheelContainer.BaseOnMouseWheel(MouseEventArgs e) {
			// A horizontal event stops here and never reaches the base vertical handling.
			if(ControlHelper.IsHMouseWheel(e)) {
				OnMouseHWheel(e);
				return;
			}
			base.OnMouseWheel(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			MouseWheelHelper.DoMouseWheel(this, e);
		}
		/// <summary>
		/// Called when horizontal mouse wheel support
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMouseHWheel(MouseEventArgs e) {
		}
		public override Size MinimumSize {
			get { return base.MinimumSize; }
			set {
				// Before the handle exists, or when the value is unchanged, no native resizing is
				// needed.
				if(base.MinimumSize == value || !IsHandleCreated) {
					base.MinimumSize = value;
					return;
				}
				// Falls back to a plain assignment whenever the guarded path declines, such as for
				// a parented form, a missing field or a zero handle.
				if(!DoChangeMinimumSize(value)) {
					base.MinimumSize = value;
				}
			}
		}
		/// <summary>
		/// A count above zero marks an internal minimum-size change in progress.
		/// </summary>
		int minSizeChanging;
		protected bool IsMinimumSizeInternalChange { get { return minSizeChanging > 0; } }
		private bool DoChangeMinimumSize(Size value) {
			if(!IsHandleCreated || Parent != null)
				return false;
			// The decrement sits in finally so the counter returns to zero even if the assignment
			// or SetWindowPos throws.
			minSizeChanging++;
			try {
				// Process WinForms native WM_GETMINMAXINFO handling to prevent
				// SetWindowPos message reentrance
				FieldInfo fi = NativeField<Control>.Ensure("window");
				if(fi == null)
					return false;
				NativeWindow window = fi.GetValue(this) as NativeWindow;
				if(window == null)
					return false;
				// base.MinimumSize is set while the handle is detached; the returned handle is
				// then used to apply the bounds natively.
				IntPtr oldHandle = NativeWindowGuard.PerformActionWithoutHandle(window, delegate() {
					base.MinimumSize = value;
				});
				if(oldHandle == IntPtr.Zero)
					return false;
				// The window is resized to its current location and size without activation or a
				// z-order change, so it takes the new minimum into account.
				NativeMethods.SetWindowPos(oldHandle, IntPtr.Zero, Location.X, Location.Y,
					Size.Width, Size.Height, NativeVista.SetWindowPosFlags.SWP_NOACTIVATE | NativeVista.SetWindowPosFlags.SWP_NOZORDER);
			}
			finally {
				minSizeChanging--;
			}
			// Raised after the counter is back at zero, so it passes through to
			// OnFormMinimumSizeChanged.
			OnMinimumSizeChanged(EventArgs.Empty);
			return true;
		}
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			// Size-only bounds requests made during the internal change are dropped.
			if(IsMinimumSizeInternalChange && specified == BoundsSpecified.Size) {
				return;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
		/// <summary>
		/// Sealed so subclasses react through OnFormMinimumSizeChanged, which is filtered by the
		/// same flag.
		/// </summary>
		protected sealed override void OnMinimumSizeChanged(EventArgs e) {
			if(!IsMinimumSizeInternalChange) OnFormMinimumSizeChanged(e);
		}
		protected virtual void OnFormMinimumSizeChanged(EventArgs e) {
			if(!IsMinimumSizeInternalChange) base.OnMinimumSizeChanged(e);
		}
	}
}
