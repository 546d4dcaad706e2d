/*
 * Win32 helpers for placing overlays: clipping a window to a rectangle region, finding this
 * process's foreground window, and converting between screen and client coordinates. Each call is
 * independent and keeps no state.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Drawing;

namespace CYMENEX.XtraSplashScreen
{
    internal static class OverlayHelper
    {
        /// <summary>
        /// Clips hwnd to clipRect. Returns false only when the region cannot be created; the result
        /// of SetWindowRgn does not affect the return value.
        /// </summary>
        public static bool SetRectRegion(IntPtr hwnd, Rectangle clipRect)
        {
            IntPtr hRgn = NativeMethods.CreateRectRgn(clipRect);
            if (hRgn != IntPtr.Zero)
            {
                bool owned = false;
                try
                {
                    // After a successful SetWindowRgn the system owns the region. The handle is
                    // deleted here only when that call failed or threw.
                    owned = Convert.ToBoolean(NativeMethods.SetWindowRgn(hwnd, hRgn, false));
                }
                finally
                {
                    if (!owned)
                        NativeMethods.DeleteObject(hRgn);
                }
            }
            return hRgn != IntPtr.Zero;
        }

        public static IntPtr GetTopWindow()
        {
            return GetTopWindowFromForeground(NativeMethods.GetForegroundWindow());
        }

        internal static IntPtr GetTopWindowFromForeground(IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero)
                return IntPtr.Zero;
            var windowProcessId = GetWindowProcessId(hwnd);
            // A foreground window from another process is treated as no window at all.
            if (NativeMethods.GetCurrentProcessId() != windowProcessId)
                return IntPtr.Zero;
            var control = System.Windows.Forms.Control.FromHandle(hwnd) as System.Windows.Forms.ContainerControl;
            // The Windows Forms parking window is a hidden host for unparented controls, so it is
            // rejected as a foreground target.
            if (control != null && control.Text == "WindowsFormsParkingWindow" &&
                control.GetType().Name == "ParkingWindow")
                return IntPtr.Zero;
            return hwnd;
        }

        public static Rectangle? ClientRectToScreen(IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero)
            {
                return null;
            }
            var result = new NativeMethods.RECT();
            // GetClientRect gives a rectangle at the client origin. MapWindowPoints with two
            // points then moves both corners into screen coordinates, and a zero return yields
            // null.
            if (NativeMethods.GetClientRect(hwnd, ref result)
            && NativeMethods.MapWindowPoints(hwnd, IntPtr.Zero, ref result, 2) != 0)
            {
                return result.ToRectangle();
            }
            return null;
        }

        public static Rectangle? ScreenToClient(IntPtr hwnd, Rectangle clientRect)
        {
            if (hwnd == IntPtr.Zero)
            {
                return null;
            }
            var rect = new NativeMethods.RECT(clientRect);
            // Maps the rectangle from screen coordinates into hwnd's client coordinates. A zero
            // result from MapWindowPoints yields null.
            if (NativeMethods.MapWindowPoints(IntPtr.Zero, hwnd, ref rect, 2) == 0)
                return null;
            return rect.ToRectangle();
        }

        private static int GetWindowProcessId(IntPtr hwnd)
        {
            int processId;
            NativeMethods.GetWindowThreadProcessId(hwnd, out processId);
            return processId;
        }
    }
}
