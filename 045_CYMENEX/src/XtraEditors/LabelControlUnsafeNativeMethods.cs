/*
 * Wraps two window calls for label controls: it picks the 32-bit or 64-bit SetWindowLong entry by
 * pointer size, and it sends a UI-state change message to a label's parent.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CYMENEX.XtraEditors.Native;

namespace CYMENEX.XtraEditors {
	internal static class LabelControlUnsafeNativeMethods {
		public static IntPtr SetWindowLong(HandleRef hWnd, int nIndex, HandleRef dwNewLong) {
			// IntPtr.Size is 4 only in a 32-bit process.
			if(IntPtr.Size == 4)
				return EditorsNativeMethods.SetWindowLongPtr32(hWnd, nIndex, dwNewLong);
			else
				return EditorsNativeMethods.SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
		}


		public static void UpdateParentUICuesState(LabelControl label) {
			int wparam = 0x30001;

			Control parent = label.Parent;
			// Reading Handle would create a window, so the method returns early when the parent
			// has none yet.
			if(parent == null || !parent.IsHandleCreated) {
				return;
			}

			EditorsNativeMethods.SendMessage(new HandleRef(parent, parent.Handle), (int)WM_EVENT_TYPES.WM_CHANGEUISTATE, (IntPtr)wparam, IntPtr.Zero);
		}
	}
}
