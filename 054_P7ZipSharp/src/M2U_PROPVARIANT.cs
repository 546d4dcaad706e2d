using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    // PROPVARIANT specifically for Managed2Unmanaged
    // for caveat see U2M's PROPVARIANT
    //
    // as a constraint only a wchar* prop is allowed to be returned from unmanaged code
    [StructLayout(LayoutKind.Sequential)]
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
        /// Only a wide-character string is valid in this direction.
        /// </summary>
        public VariantType vt;

        // must be a wchar string
        public IntPtr bstrVal;
    }
}
