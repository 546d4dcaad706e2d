/*
 * P/Invoke into GDI+ that turns a path into its winding-mode outline using a matrix and flatness;
 * the int is the GDI+ status.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Pdf.Interop
{
    internal static class GdiplusInterop
    {
        #region Methods

        [DllImport("gdiplus.dll")]
        public static extern int GdipWindingModeOutline(IntPtr path, IntPtr matrix, float flatness);
        #endregion
    }
}
