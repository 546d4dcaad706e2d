/*
 * Manages the Windows 11 corner preference of a top-level form and tidies up the owner window when
 * the form's handle is destroyed. WndProc passes every message to ProcessRoundedWindowCorners
 * before the base handler runs. On WM_CREATE the effective mode is computed by
 * GetRealWindowCornerMode, cached in currentWindowCornerMode and sent to DWM. On
 * WM_WINDOWPOSCHANGED corners are squared while the form is maximized and the cached mode is
 * reapplied after a restore. On WM_NCDESTROY, TaskbarIconHelper clears the taskbar icon.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Data.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.FormShadow;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Window like Form.
	/// </summary>
	[System.ComponentModel.DXToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DForm : Form, IFormShadowClient, ISupportsRoundBorders {
		private WindowCornerMode? currentWindowCornerMode;
		/// <summary>
		/// Dissables mixing of Windows rounding by WindowsFormSetings.AllowRoundedWindowCorners and DForm specified value.
		/// </summary>
		protected override void WndProc(ref Message m) {
			ProcessRoundedWindowCorners(m);
			// WM_NCDESTROY is the last message a window receives, so the icon reset runs just
			// before the native window goes away.
			if(m.Msg == (int)WindowsMessages.WM_NCDESTROY) {
				TaskbarIconHelper.ResetTaskbarIcon(this);
			}
			base.WndProc(ref m);
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected System.Windows.Forms.AccessibleObject GetStandardAccessibleObject() {
			return base.CreateAccessibilityInstance();
		}
		internal WindowCornerMode? CurrentWindowCornerMode { get { return currentWindowCornerMode; } }
		/// <summary>
		/// When rounding is not allowed, only the square-corner preference is sent on creation, so
		/// this form's own corner value is never mixed with the global setting.
		/// </summary>
		void ProcessRoundedWindowCorners(Message m) {
			// Creation always passes, so even a form with rounding disallowed gets its
			// square-corner preference written once.
			if(!GetAllowRoundedWindowCorners() && m.Msg != (int)WindowsMessages.WM_CREATE)
				return;
			if(m.Msg == (int)WindowsMessages.WM_CREATE) {
				SetWindowCornerMode(m.HWnd);
			}
			if(m.Msg == (int)WindowsMessages.WM_WINDOWPOSCHANGED && IsHandleCreated) {
				if(WindowState == FormWindowState.Maximized) {
					// The update is skipped when nothing is cached, when the cached value is 0, or
					// when it is already DoNotRound, so repeated position changes while maximized
					// call DWM only once.
					if(
						currentWindowCornerMode.HasValue &&
						(int)currentWindowCornerMode.Value != 0 &&
						currentWindowCornerMode.Value != WindowCornerMode.DoNotRound) {
						currentWindowCornerMode = WindowCornerMode.DoNotRound;
						SetWindowCornerModeCore(m.HWnd, currentWindowCornerMode.Value);
					}
				} else {
					// For example, maximizing caches DoNotRound; on restore the effective mode is
					// Round, which differs, so the mode is recomputed, cached and applied again.
					if(currentWindowCornerMode.HasValue && currentWindowCornerMode.Value != GetRealWindowCornerMode()) {
						SetWindowCornerMode(m.HWnd);
					}
				}
			}
		}
		/// <summary>
		/// Updates window corner modes.
		/// </summary>
		/// <param name="handle">Window handle.</param>
		protected virtual void SetWindowCornerMode(IntPtr handle) {
			WindowCornerMode val = GetRealWindowCornerMode();
			// The cache is updated even on systems where SetWindowCornerModeCore makes no native
			// call.
			currentWindowCornerMode = val;
			SetWindowCornerModeCore(handle, val);
		}
		static void SetWindowCornerModeCore(IntPtr handle, WindowCornerMode windowCornerModeCore) {
			// DWMWA_WINDOW_CORNER_PREFERENCE exists only on Windows 11.
			if(!WindowsVersionProvider.IsWindows11)
				return;
			NativeMethods.DwmSetWindowAttributeInt(handle,
				NativeVista.DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE,
				(int)windowCornerModeCore);
		}
		WindowCornerMode GetRealWindowCornerMode() {
			if(!GetAllowRoundedWindowCorners())
				return WindowCornerMode.DoNotRound;
			return GetWindowCornerMode();
		}
		/// <summary>
		/// Gets WindowCornerMode.
		/// </summary>
		/// <returns></returns>
		protected internal virtual WindowCornerMode GetWindowCornerMode() {
			// Subclasses override this to choose their own corner style; it is consulted only
			// while rounding is allowed.
			return WindowCornerMode.Round;
		}
		#region IFormShadowClient Members

		Form IFormShadowClient.Form { get { return this; } }

		#endregion

		#region ISupportsRoundBorders Members

		WindowCornerMode ISupportsRoundBorders.GetWindowCornerMode() {
			// Unlike GetRealWindowCornerMode, this also reports DoNotRound before Windows 11, so
			// outside callers see the corners actually drawn.
			if(!WindowsVersionProvider.IsWindows11 || !GetAllowRoundedWindowCorners())
				return WindowCornerMode.DoNotRound;
			return GetWindowCornerMode();
		}

		/// <summary>
		/// Gets allow rounded window corners
		/// </summary>
		/// <returns></returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected internal virtual bool GetAllowRoundedWindowCorners() {
			// By default the global WindowsFormsSettings value decides; overriding gives one form
			// its own rule.
			return WindowsFormsSettings.GetAllowRoundedWindowCorners();
		}
		#endregion
	}
}
