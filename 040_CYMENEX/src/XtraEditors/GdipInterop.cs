/*
 * Wraps the native GDI+ GdipWidenPath call, passing raw path, pen and matrix handles straight
 * through and returning its integer status code unchanged.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.XtraEditors {
	static class GdipInterop {
		[DllImport("gdiplus.dll")]
		static extern int GdipWidenPath(IntPtr path, IntPtr pen, IntPtr matrix, float flatness);
		[SecuritySafeCritical]
		public static int WidenPath(IntPtr path, IntPtr pen, IntPtr matrix, float flatness) {
			return GdipWidenPath(path, pen, matrix, flatness);
		}
	}
}
