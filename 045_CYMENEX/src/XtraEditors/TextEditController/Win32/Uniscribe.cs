/*
 * Declares calls into the Windows Uniscribe library (usp10.dll) for shaping, measuring and drawing
 * complex-script strings. A caller first runs ScriptStringAnalyse against a device context to get
 * an SSA handle. It then passes that handle to the size, drawing and caret-position calls, and
 * finally releases it with ScriptStringFree. ScriptFreeCache separately releases a SCRIPT_CACHE.
 * Every call except ScriptString_pSize returns an HRESULT as a plain int, so callers must check it
 * themselves.
 */
using System;
using System.Runtime.InteropServices;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraEditors.TextEditController.Win32 {
    // Native methods from USP10.DLL
    internal static class Uniscribe {
        /// <summary>
        /// Returns a native pointer to the SIZE of an analysed string, which lives inside the SSA.
        /// It must be read by marshalling, and never after the SSA is freed.
        /// </summary>
        [DllImport("usp10.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr ScriptString_pSize(IntPtr ssa);
        /// <summary>
        /// Draws the analysed string at (iX, iY), with iMinSel and iMaxSel giving the selected
        /// character range. fDisabled is marshalled as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("usp10.dll", CallingConvention = CallingConvention.StdCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        internal static extern int ScriptStringOut(IntPtr ssa, int iX, int iY, int uOptions,
            ref NativeMethods.RECT prc,
            int iMinSel, int iMaxSel, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] bool fDisabled);
        /// <summary>
        /// The cache struct is marshalled in and out, so the caller's copy receives the value
        /// Uniscribe leaves after freeing.
        /// </summary>
        [DllImport("usp10.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        internal static extern int ScriptFreeCache([In, Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref SCRIPT_CACHE psc);
        /// <summary>
        /// Writes to px the x offset of character icp in the analysed string; trailing picks the
        /// trailing edge over the leading one.
        /// </summary>
        [DllImport("usp10.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        internal static extern int ScriptStringCPtoX(IntPtr ssa, int icp, bool trailing, out int px);
        /// <summary>
        /// Analyses cString characters of pString against hdc and returns the SSA in pssa.
        /// SizeParamIndex 2 ties the length of piDx to cString.
        /// </summary>
        [DllImport("usp10.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        internal static extern int ScriptStringAnalyse(IntPtr hdc,
          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pString,
          int cString,
          int cGlyphs,
          int iCharset,
          int dwFlags,
          int iReqWidth,
          IntPtr psControl,
          IntPtr psState,
          [In, Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 2)]
			int[] piDx,
          ref SCRIPT_TABDEF pTabdef,
          [In] byte[] pbInClass,
          out IntPtr pssa);
        /// <summary>
        /// Takes the handle by reference so Uniscribe can clear the caller's variable after freeing
        /// it.
        /// </summary>
        [DllImport("usp10.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        public static extern int ScriptStringFree([In, Out] ref IntPtr pssa);
    }
}
