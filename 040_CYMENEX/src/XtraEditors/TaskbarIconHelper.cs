/*
 * When a form that is hidden from the taskbar is destroyed, clears the large icon on its owner
 * window, which is read from the form's private ownerWindow field.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.XtraEditors
{
	static class TaskbarIconHelper
	{
		/// <summary>
		/// The field lookup is cached once it succeeds and retried on each call while it is null.
		/// </summary>
		private static FieldInfo fi_ownerWindow;
		static NativeWindow EnsureOwnerWindow(Form form) {
			if(fi_ownerWindow == null) {
				fi_ownerWindow = NativeField<Form>.Ensure("ownerWindow");
			}
			return fi_ownerWindow == null ? null : fi_ownerWindow.GetValue(form) as NativeWindow;
		}
		public static void ResetTaskbarIcon(Form form) {
			// Only forms hidden from the taskbar have their owner window's icon cleared.
			if(form == null || form.ShowInTaskbar) {
				return;
			}
			var ownerWnd = EnsureOwnerWindow(form);
			if(ownerWnd != null && ownerWnd.Handle != IntPtr.Zero) {
				// WM_SETICON with ICON_BIG and a zero icon handle removes the large icon.
				NativeMethods.SendMessage(ownerWnd.Handle, (int)WindowsMessages.WM_SETICON, (int)WindowsMessages.ICON_BIG, IntPtr.Zero);
			}
		}
	}
}
