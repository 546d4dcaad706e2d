/*
 * Applies Win32 window regions to clip a popup, and marks it hidden by setting a near-zero opacity
 * that IsHiddenWithOpacity recognises.
 */
using System;
using CYMENEX.Utils.Drawing.Helpers;
using System.Drawing;
using Point = System.Drawing.Point;

namespace CYMENEX.Utils.Win {
	internal static class PopupToolUtils {
		const double ZeroOpacity = 0.001;
		public static void SetFormRegion(BasePopupToolWindow form, Rectangle rect) {
			IntPtr rgn = NativeMethods.CreateRectRgn(rect.Left, rect.Top, rect.Right, rect.Bottom);
			if(rgn != IntPtr.Zero)
				NativeMethods.SetWindowRgn(form.Handle, rgn, true);
		}
		public static void ResetFormRegion(BasePopupToolWindow form) {
			// Passing a null region removes any clipping, so the full window shows again.
			NativeMethods.SetWindowRgn(form.Handle, IntPtr.Zero, true);
		}
		public static void SetZeroRegion(BasePopupToolWindow form) {
			SetFormRegion(form, Rectangle.Empty);
		}
		public static void HideWithOpacity(BasePopupToolWindow form) {
			form.Opacity = ZeroOpacity;
		}
		public static bool IsHiddenWithOpacity(BasePopupToolWindow form) {
			// Compares with an Epsilon tolerance, so in effect only the exact value written by
			// HideWithOpacity counts as hidden.
			return Math.Abs(form.Opacity - ZeroOpacity) <= Double.Epsilon;
		}
	}
}
