/*
 * Internal Uniscribe tab definition: a stop count, a scale, a pointer to the tab stop array, and
 * the origin.
 */
using System;
using System.Security;
using System.Runtime.CompilerServices;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    internal struct SCRIPT_TABDEF
    {
        public int cTabStops;
        public int iScale;
        public IntPtr pTabStops;
        public int iTabOrigin;
    }
}
