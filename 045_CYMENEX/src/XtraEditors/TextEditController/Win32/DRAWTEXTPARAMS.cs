/*
 * Mirrors Win32 DRAWTEXTPARAMS; cbSize must hold the struct size, and the unsigned fields require
 * CLSCompliant(false).
 */
using System;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    [CLSCompliant(false)]
    public struct DRAWTEXTPARAMS
    {
        public uint cbSize;
        public int iTabLength;
        public int iLeftMargin;
        public int iRightMargin;
        public uint uiLengthDrawn;
    }
}
