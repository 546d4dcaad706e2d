/*
 * Passed by ref to ImmSetCandidateWindow to place an IME candidate window, using an index, a
 * style, a point and an area rectangle.
 */
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.TextEditController.Win32;
namespace CYMENEX.XtraEditors.TextEditController.IME
{
    public struct CANDIDATEFORM
    {
        public int dwIndex;
        public int dwStyle;
        public POINT ptCurrentPos;
        public NativeMethods.RECT rcArea;
    }
}
