using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    // PROPVARIANT specifically for Managed2Unmanaged
    // for caveat see U2M's PROPVARIANT
    //
    // the value is carried as the 8 bytes of the union, whatever its type
    [StructLayout(LayoutKind.Explicit)]
    public struct M2U_PROPVARIANT
    {
        /// <summary>
        /// Same eight-byte header as the U2M variant, so the pointer field lines up with native
        /// code.
        /// </summary>
        public struct VariantType
        {
            public ushort type;
            ushort wReserved1, wReserved2, wReserved3;
        }
        /// <summary>
        /// The type tag; unionMember holds the value's 8 bytes.
        /// </summary>
        [FieldOffset(0)] public VARTYPE vt;

        // a wchar string when vt == VT_BSTR
        [FieldOffset(8)] public IntPtr bstrVal;
        [FieldOffset(8)] public ulong unionMember;
    }
}
