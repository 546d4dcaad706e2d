using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    // PROPVARIANT specifically for Unmanaged2Managed
    // if managed code returns a PROPVARIANT, the garbage collector will attempt to remove the variant itself
    // the calling C++ code will also attempt to to clear the variant, which will cause a runtime error because GC have been already free memory where BSTR point to
    // as a constraint of this PROPVARIANT: only a BSTR prop is allowed to be returned from managed code
    [StructLayout(LayoutKind.Sequential)]
    public struct U2M_PROPVARIANT
    {
        /// <summary>
        /// Four ushorts make eight bytes, so bstrVal starts at offset 8 as a native PROPVARIANT
        /// expects.
        /// </summary>
        public struct VariantType
        {
            public ushort type;
            /// <summary>
            /// Padding only, kept so the managed layout matches the native one.
            /// </summary>
            ushort wReserved1, wReserved2, wReserved3;
        }
        /// <summary>
        /// Only a BSTR type tag is allowed here, because the native side clears the value itself.
        /// </summary>
        public VariantType vt;

        // BSTR when vt == VT_BSTR
        // cast to C++ wchar_t will work because it is implicitely cast to IntPtr and then do a C-style cast
        public IntPtr bstrVal;
    }
}
