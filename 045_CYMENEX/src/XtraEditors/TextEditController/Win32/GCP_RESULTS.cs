/*
 * Mirrors Win32 GCP_RESULTS; set lStructSize to the struct size, and the IntPtr fields point to
 * arrays that the caller allocates.
 */
using System;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    public struct GCP_RESULTS
    {
        public int lStructSize;
        public IntPtr lpOutString;
        public IntPtr lpOrder;
        public IntPtr lpDx;
        public IntPtr lpCaretPos;
        public IntPtr lpClass;
        public IntPtr lpGlyphs;
        public int nGlyphs;
        public int nMaxFit;
    }
}
