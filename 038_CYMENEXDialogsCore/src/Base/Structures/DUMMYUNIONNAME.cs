/*
 * An explicit-layout union in which all three fields start at offset 0 and overlap.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    /// <summary>
    /// The fixed Size of 260 keeps the struct that large whatever its fields need.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 260)]
    struct DUMMYUNIONNAME
    {
        [FieldOffset(0)]
        public IntPtr pOleStr;
        [FieldOffset(0)]
        public uint uOffset;
        [FieldOffset(0)]
        public IntPtr cStr;
    }
}
